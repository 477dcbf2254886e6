using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 옵션이나 언어 선택 관련해서 다루는 스크립트
/// </summary>
public class GlobalOption : MonoBehaviour {
	Language currentLanguage;
	public Language selectLanguage;
	public enum Language {
		Default,
		English,
		Korean,
		Japanese,
		ChineseSimplified,
		ChineseTraditional,
		French,
		German,
		Thai,
		Spanish,
		Italian,
		Portuguese,
		Polish,
		Russian,
		Arabic,
	}

	public enum Event {
		Localize,
	}

	private static GlobalOption instance = null;
	public static GlobalOption Instance {
		get {
			return instance;
		}
	}
	void SetSystemLanguage() {
		switch(Application.systemLanguage) {
			case SystemLanguage.Korean:
				selectLanguage = Language.Korean;
				break;

			case SystemLanguage.Japanese:
				selectLanguage = Language.Japanese;
				break;

			case SystemLanguage.ChineseSimplified:
				selectLanguage = Language.ChineseSimplified;
				break;

			case SystemLanguage.ChineseTraditional:
				selectLanguage = Language.ChineseTraditional;
				break;

			case SystemLanguage.French:
				selectLanguage = Language.French;
				break;

			case SystemLanguage.German:
				selectLanguage = Language.German;
				break;

			case SystemLanguage.Thai:
				selectLanguage = Language.Thai;
				break;

			case SystemLanguage.Spanish:
				selectLanguage = Language.Spanish;
				break;

			case SystemLanguage.Italian:
				selectLanguage = Language.Italian;
				break;

			case SystemLanguage.Portuguese:
				selectLanguage = Language.Portuguese;
				break;

			case SystemLanguage.Polish:
				selectLanguage = Language.Polish;
				break;

			case SystemLanguage.Russian:
				selectLanguage = Language.Russian;
				break;

			case SystemLanguage.Arabic:
				selectLanguage = Language.Arabic;
				break;

			default:

				selectLanguage = Language.English;
				
				break;
		}
		ChangeLocalize(selectLanguage);
	}
	void Awake() {
		// A second instance is switched off, so its Update cannot replace the chosen language.
		if(instance == null) {
			instance = this;
		} else {
			enabled = false;
			return;
		}

		LoadCSV();

		if(selectLanguage != Language.Default) {
			ChangeLocalize(selectLanguage);
		}
		else
		{
			// A stored value of Default (also the value when nothing is stored) falls back to the
			// device language.
			int _select = ObscuredPrefs.GetInt("Localization");
		
			if(_select == (int)Language.Default)
			{
				SetSystemLanguage();
			} else
			{
				selectLanguage = (Language)_select;
				ChangeLocalize(selectLanguage);
			}
		}
	}

	void LoadCSV() {
		TextAsset[] list = Resources.LoadAll<TextAsset>("CSV/Localization");
		for(int i = 0; i < list.Length; ++i) {
			// Every CSV under Resources/CSV/Localization is merged into the localization table.
			Localization.LoadCSV(list[i], true);
		}
	}

	void Update() {
		if(selectLanguage == Language.Default)
		{
			SetSystemLanguage();
			// While Default is selected the device language is applied every frame, and since
			// selectLanguage is then replaced, this runs only once.
			return;
		}
		if(currentLanguage == selectLanguage) {
			return;
		}

		ChangeLocalize(selectLanguage);
	}

	void ChangeLocalize(Language lang) {
		currentLanguage = lang;
		// Saving each change means the next launch restores this language rather than the device
		// one.
		ObscuredPrefs.SetInt("Localization", (int)lang);
		
		// The enum name must match the language column name in the CSV files.
		Localization.language = lang.ToString();

		// Listeners refresh their texts after the language has been switched.
		EventManager.Broadcast(GlobalOption.Event.Localize);
	}
}
