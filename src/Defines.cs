using UnityEngine;
using System;

public class Defines {
	public const string packageName = "me.dalralia.WK";
	public const string storeURL 	= "market://details?id=" + packageName;
	public const string moreGameURL = "https://play.google.com/store/apps/dev?id=0000000000000000000";
	public const string facebookURL = "https://www.facebook.com/dalralia.WK/";

	#region Server URLs
	public static string webURL = string.Empty;
	public static string serverURL = string.Empty;
	public static BUILD_LEVEL buildLevel = BUILD_LEVEL.SERVICE;

	public static bool backspacePopup {get; set;}
	public static bool backspaceMenu {get; set;}
	public static bool isEffect {get; set;}
	public static bool isNeedUpdate {get; set;}
	#endregion
	
	public static bool HaveManager() {
		if(KiwiManager.Instance != null) {
			return true;
		}
		return false;
	}

	
	public static NoticeInfo Popup(NoticePopup.TYPE type, string msg){
		return KiwiManager.Instance.noticePopup.Open(type, msg);
	}
	#region - defines -
	public readonly static string[] TimeFormat = new string[3] { "{0:D2}:{1:D2}", "{0:D2}:{1:D2}:{2:D2}", "{0:D2}day {1:D2}:{2:D2}" };
	
	public static bool isMobile() {
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			return true;
		}
		return false;
	}
	
	public static void PlaySFX(string soundname) {
		if(!AudioController.DoesInstanceExist()) {
			return;
		}
		AudioController.Play(soundname);
	}
	public static void PlaySFX_Pitch(string soundname, float pitch) {
		if(!AudioController.DoesInstanceExist()) {
			return;
		}
		AudioObject obj = AudioController.Play(soundname);
		if(obj == null) {
			return;
		}
		obj.pitch = pitch;
	}
	
	public static void PlayMusic(string soundname) {
		if(!AudioController.DoesInstanceExist()) {
			return;
		}
		AudioController.PlayMusic(soundname);
	}
	
	public static void StopMusic() {
		if(!AudioController.DoesInstanceExist()) {
			return;
		}
		AudioController.StopMusic();
	}
	static float gameTime = 1f;
	public static float timeUnScale {
		get {
			// Unscaled delta ignores Time.timeScale but is still multiplied by gameTime; reading
			// also syncs DOTween's time scale.
			DG.Tweening.DOTween.timeScale = gameTime;
			return Time.unscaledDeltaTime * gameTime;
		}

		set {
			gameTime = value;
		}
	}
	public static float timeScale {
		get {
			// Reading this property also pushes gameTime into DOTween's global time scale, so
			// tweens follow the same multiplier.
			DG.Tweening.DOTween.timeScale = gameTime;
			// At a time scale of exactly 10 the frame delta is divided back by 10, so this value
			// ignores that speed-up; any other scale passes straight through.
			if(Time.timeScale == 10f) {
				return (Time.deltaTime / 10) * gameTime;
			}
			return Time.deltaTime * gameTime;
		}

		set {
			gameTime = value;
		}
	}
	
	public static TimeSpan GetRemainTime(float addtime) {
		if(addtime < 0) {
			addtime = 0;
		}
		// Adds the seconds to DateTime.MinValue and subtracts it back, so 3725 becomes a span of
		// 1h 2m 5s; negative input is clamped to zero first.
		TimeSpan remainTime = new DateTime().AddSeconds(addtime) - default(DateTime);
		return remainTime;
	}
	
	
	public static double GetRealTimeNow() {
		return Time.realtimeSinceStartup;
	}

	public static double GetTimeNow() {
			// Uses local time against a Unix epoch, so the result is shifted by the device's UTC
			// offset.
			return (DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds;

	}
	
	public static DateTime GetTimeNow(double addtime) {
		return new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(addtime);
	}
	
	public static TimeSpan GetTimeToSpan(int time) {
			TimeSpan ts = TimeSpan.FromSeconds(time);
			// Adds a fixed nine-hour offset on top of the epoch ticks, so 0 seconds yields a span
			// equal to the epoch ticks plus 9 hours.
			long utcTicks = new DateTime(1970, 1, 1, 9, 0, 0, 0).Ticks;
			long totalTicks = ts.Ticks + utcTicks;
			return TimeSpan.FromTicks(totalTicks);
	 }
	

	public static Vector3 GetOffset(Vector3 pos, float x, float y) {
		// Moves the point in screen pixels and converts back, so x and y are screen offsets; needs
		// a main camera.
		Vector3 copyPos = Camera.main.WorldToScreenPoint(pos);
		copyPos.x += x;
		copyPos.y += y;
		return Camera.main.ScreenToWorldPoint(copyPos);
	}

	public static void LocalizeLabel(UILabel label, string key) {
		if(label == null) {
			return;
		}
		// Existing keys get a UILocalize so the text follows language changes; unknown keys are
		// shown raw.
		if(Localization.Exists(key)) {
			UILocalize localize = NGUITools.AddMissingComponent<UILocalize>(label.gameObject);
			localize.ChangeKey(key);
		} else
		{
			label.text = key;
		}

	}

	public static void LocalizeLabel(UILabel label, CSV key) {
		if(label == null) {
			return;
		}
		// Unlike the string overload, an unknown key leaves the label text untouched.
		if(Localization.Exists(key.ToString())) {
			UILocalize localize = NGUITools.AddMissingComponent<UILocalize>(label.gameObject);
			localize.ChangeKey(key.ToString());
		}
		
	}

	public static void ColorLabel(UILabel label, string hex) {
		// Text already holding a colour close tag is left alone, so colouring is never nested
		// twice.
		if(label.text.IndexOf("[-]") != -1) {
			return;
		}
		label.text = HexToString(label.text, hex);
	}

	public static string ReplacePrice(int price)
	{
		return ReplacePrice((float)price);
	}

	public static string ReplacePrice(float price) 
	{
		// Thousands separators with no decimals: 1234567 becomes "1,234,567", following the
		// current culture.
		return string.Format("{0:#,##0}", price);
	}

	public static string HexToString (object text, string hex)
	{
		return string.Format ("[{0}]{1}[-]", hex, text.ToString());
	}
	public static string ColorToString(object text, Color color) {
		string hex = ColorToHex(color);
		return string.Format ("[{0}]{1}[-]", hex, text.ToString());
	}
	public static string ColorToHex(Color32 color) {
		// Alpha is dropped, so the result is always six hex digits, such as white as "FFFFFF".
		string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
		return hex;
	}
	public static string ColorToString(object text) {
		return ColorToString(text, Color.cyan);
	}

	public enum TextEnum
	{
		YES,
		NO,
		NOTICE,
		QUIT,

	}

	public enum EQUIP_KIND
	{
		HELMET,
		SHIELD,
		ARMOR,
		WEAPON,
		BOOTS,
	}
	public static EQUIP_KIND select_equipment_kind = EQUIP_KIND.WEAPON;

	#region Local
	public enum CSV {
		Base_OK,
		Base_YES,
		Base_NO,
		Base_Quit,
		Base_Notification,
		Base_CloudSave_LoadConfirm,
		Base_CloudSave_SaveConfirm,
		Base_CloudSave_Complete,
		Base_CloudSave_Fail,
		Base_CloudSave_AutoLoadConfirm,
		Base_CloudSave_Wait,
		Base_GameCenter_Login_Confirm,
		Base_Purchase_Already,
		Base_Version_Update,
		Base_LoginError,
		Base_LoginError_PlayGame,
		Game_Title,
		Game_ResetPopup,
		Game_ReviewPopup,
		Game_ShareText,
		Game_Shop_NoVideo,
		Game_Notification24hour,
		Game_Notification48hour,
		Game_Notification72hour,
		Game_SaveQuit,
		Game_ComingSoon,
		Game_UpgradePopup_Chance,
		Game_Shop_Min,
		Game_Repair_Complete,
		Game_Recovery_Complete,
		Game_TreasureRing_Effect,
		Game_TreasureNeck_Effect,
		Game_Equipment_Durability_Upgrade,
		Game_Equipment_Power_Upgrade,
		Game_Equipment_Critical_Upgrade,
		Game_Equipment_Health_Upgrade,
		Game_Equipment_Lifesteal_Upgrade,
		Game_Lock_100,
		Game_Grade_Bronze,
		Game_Grade_Silver,
		Game_Grade_Gold,
	}

	public static string GetLocalization(CSV csv) {
		return Localization.Get(csv.ToString());
	}

	public static string GetLocalization(string keyName) {
		return Localization.Get(keyName);
	}

	public static string CSVFormat(CSV csv) {
		return csv.ToString();
	}
	#endregion

	#endregion - defines -

	public enum BUILD_LEVEL
	{
		SERVICE,
		TEST,
	}

}
