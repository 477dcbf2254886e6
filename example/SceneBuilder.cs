// The scenes of the game, built in code (the engine's scene files are not written here): the
// persistent manager object and SceneTitle, SceneLobby, SceneGame and SceneBoss.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace WK.Example
{
	public static class SceneBuilder
	{
		public static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			return go;
		}

		public static T Add<T>(GameObject parent, string name) where T : Component
		{
			T added = Child(parent, name).AddComponent<T>();
			Prepare(null, added);
			return Fill(added);
		}

		// Fills every empty public field of a GameObject or component type with a child object named
		// after the field, carrying that component, and so on down.
		public static T Fill<T>(T component) where T : Component
		{
			Fill(component, new HashSet<Type>());
			return component;
		}

		static void Fill(Component component, HashSet<Type> chain)
		{
			chain.Add(component.GetType());
			foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type type = field.FieldType;
				if (!typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
					continue;
				if ((field.GetValue(component) as UnityEngine.Object) != null || type.IsAbstract || chain.Contains(type))
					continue;
				Make(component, field, component.gameObject, chain);
			}
			chain.Remove(component.GetType());
		}

		// The field's object, made as a child of `under` and filled in its turn.
		static GameObject Make(Component component, FieldInfo field, GameObject under, HashSet<Type> chain)
		{
			Type type = field.FieldType;
			GameObject go = Child(under, field.Name);
			if (type == typeof(GameObject))
				field.SetValue(component, go);
			else if (type == typeof(Transform))
				field.SetValue(component, go.transform);
			else
			{
				Component added = go.AddComponent(type);
				Prepare(component, added);
				field.SetValue(component, added);
				Fill(added, chain);
			}
			return go;
		}

		// Makes the field `parent` of a component, and the named fields' objects under it, where the
		// game shows and hides them through that parent.
		static GameObject Under(Component component, string parent, params string[] fields)
		{
			HashSet<Type> chain = new HashSet<Type> { component.GetType() };
			GameObject holder = Make(component, component.GetType().GetField(parent), component.gameObject, chain);
			foreach (string field in fields)
				Make(component, component.GetType().GetField(field), holder, chain);
			return holder;
		}

		// What the generic step can't know, set on a new component before its fields are filled.
		static void Prepare(Component owner, Component added)
		{
			if (added is PoolManager pool)
			{
				GameObject prefab = Child(Prefabs(pool.gameObject), owner is GemEffect ? "gem" : "item");
				if (owner is GameItemManagerBase)
					Fill(prefab.AddComponent<GameItem>());
				else if (owner is HealUI)
					Fill(prefab.AddComponent<HealItem>());
				pool.prefab = prefab;
			}
			else if (added is GameBase game)
				game.itemManager = Add<GameItemManager>(game.gameObject, "itemManager");
			else if (added is MenuBoss boss)
			{
				boss.animEvent = Child(boss.gameObject, "animEvent").AddComponent<AnimationEventListener>();
				boss.anim_new_boss = boss.animEvent.gameObject.AddComponent<Animation>();
				boss.anim_new_boss.AddClipEvent(0.5f, "OnAnimationEvent", "ChangeBoss");
				boss.anim_new_boss.AddClipEvent(1.0f, "OnAnimationEvent", "ShowUI");
				Under(boss, "goBoss", "btn_battle");
			}
			else if (added is PopupShop shop)
			{
				for (int i = 1; i <= 7; i++)
				{
					ShopItem item = Child(shop.gameObject, "item" + i).AddComponent<ShopItem>();
					item.itemNo = i;
					shop.itemList.Add(Fill(item));
					// No banner and the 10x speed have no rate or time to show.
					if (i >= 6) { UnityEngine.Object.Destroy(item.lb_rate.gameObject); UnityEngine.Object.Destroy(item.lb_time.gameObject); }
				}
			}
			else if (added is PopupTreasure treasure)
			{
				Under(treasure, "goRing");
				Under(treasure, "goNeck");
				Under(treasure, "goBuy", "icon_ring", "lb_option", "lb_price", "lb_rate", "btn_buy", "btn_soldout");
				for (int i = 1; i <= 12; i++)
				{
					treasure.ringList.Add(Add<RingItem>(treasure.goRing, "ring" + i));
					treasure.neckList.Add(Add<NeckItem>(treasure.goNeck, "neck" + i));
				}
				treasure.tg_ring = Add<UIToggle>(treasure.gameObject, "tg_ring");
				treasure.tg_neck = Add<UIToggle>(treasure.gameObject, "tg_neck");
				treasure.tg_ring.group = treasure.tg_neck.group = 1;
				treasure.tg_ring.value = true;
			}
			else if (added is PopupUgradeEquipmentResult result)
			{
				Under(result, "goSuccess", "btn_close1");
				Under(result, "goFail", "btn_close2");
			}
			else if (added is PopupUpgradeEquipment upgrade)
				Under(upgrade, "goToggle", "tg_success");
			else if (added is ComboUI combo)
			{
				Under(combo, "root", "lb_combo");
				Under(combo, "slder_fever").SetActive(false);
			}
			else if (added is SleepUI sleep)
				Under(sleep, "goUI", "slider_timer").SetActive(false);
			else if (added is LobbyMenu menu)
			{
				Under(menu, "btn_recovery", "lb_recoveryTime");
				Under(menu, "btn_repair", "lb_repairTime");
			}
		}

		// An inactive holder for the pools' prefabs, so that they never run.
		static GameObject Prefabs(GameObject near)
		{
			Transform root = near.transform.root;
			Transform holder = root.Find("prefabs");
			if (holder == null)
			{
				holder = Child(root.gameObject, "prefabs").transform;
				holder.gameObject.SetActive(false);
			}
			return holder.gameObject;
		}

		// Builds a scene's root object inactive, adds its parts, hides its popups, then starts it.
		static GameObject Scene<T>(string name, Action<GameObject> parts) where T : SceneBase
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			T scene = Fill(go.AddComponent<T>());
			parts(scene.root);
			foreach (APopup popup in go.GetComponentsInChildren<APopup>(true))
				popup.gameObject.SetActive(false);
			go.SetActive(true);
			return go;
		}

		public static void Register(string serverUrl)
		{
			EngineHost.RegisterScene("SceneTitle", () => Scene<SceneTitle>("SceneTitle", root => { }));
			EngineHost.RegisterScene("SceneLobby", () => Scene<SceneLobby>("SceneLobby", Lobby));
			EngineHost.RegisterScene("SceneGame", () => Scene<SceneGame>("SceneGame", root =>
			{
				Add<GameManager>(root, "GameManager");
				Play(root);
			}));
			EngineHost.RegisterScene("SceneBoss", () => Scene<SceneGame>("SceneBoss", root =>
			{
				Add<BossManager>(root, "BossManager");
				Add<HealUI>(root, "HealUI");
				Play(root);
			}));
			Manager(serverUrl);
		}

		static void Lobby(GameObject root)
		{
			LobbyManager lobby = Add<LobbyManager>(root, "LobbyManager");
			Add<LobbyTopUI>(root, "LobbyTopUI");
			Add<WeaponInfo>(root, "WeaponInfo");
			Add<GradeUI>(root, "GradeUI");
			Add<Buff>(root, "Buff");
			Add<Buff2>(root, "Buff2");
			Add<PowerBeyond>(root, "PowerBeyond");
			// The 10x switch sits in the upgrade popup, which reads is10x each time it opens.
			Add<UpgradeSpeed>(lobby.popupUpgradeEquipment.gameObject, "UpgradeSpeed");
		}

		// The parts that a round and a boss battle share.
		static void Play(GameObject root)
		{
			Add<GemEffect>(root, "GemEffect");
			Add<EffectManager>(root, "EffectManager");
		}

		// The persistent manager object: KiwiManager starts the title scene.
		static GameObject Manager(string serverUrl)
		{
			GameObject go = new GameObject("KiwiManager");
			go.SetActive(false);
			KiwiManager manager = go.AddComponent<KiwiManager>();
			manager.startScene = KiwiManager.SceneName.SceneTitle;
			Fill(manager);
			manager.noticePopup.gameObject.SetActive(false);
			Fill(go.AddComponent<LoadingUI>());
			go.AddComponent<KiwiCommon>();
			Kiwi_WWW www = go.AddComponent<Kiwi_WWW>();
			www.serverList.Add(new ServerInfo { server = www.server, osType = www.osType, version = 1.0f, serverURL = serverUrl, webURL = serverUrl });
			go.AddComponent<GlobalOption>();
			go.AddComponent<AudioController>();
			go.AddComponent<KiwiAOS>();
			go.AddComponent<KiwiAOS_GooglePlay>();
			go.AddComponent<KiwiAOS_Purchase>();
			go.AddComponent<KiwiAOS_UnityAds>();
			go.AddComponent<KiwiAOS_AdColony>();
			go.AddComponent<KiwiAOS_Admob>();
			KiwiDAU dau = go.AddComponent<KiwiDAU>();
			dau.id = "wk";
			dau.url = serverUrl + "cwidget/{0}/ffffff000000.png";
			go.SetActive(true);
			return go;
		}
	}
}
