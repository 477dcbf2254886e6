using UnityEngine;

/// <summary>
/// Grade badge: sprite from the grade number, best combo tinted by grade band.
/// </summary>
public class GradeUI : MonoBehaviour 
{
	public UISprite icon_grade;
	public UILabel lb_combo;
	public GameObject btn_grade;

	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get(btn_grade).onClick = ClickGrade;

		int grade = UserData.Instance.GetGrade();
		icon_grade.spriteName = string.Format("ico_grade_{0}",grade);
		lb_combo.text = Defines.ReplacePrice(UserData.Instance.bestcombo);

		// Bronze (below 6), Silver (6 to 10) and Gold (11 or more) each get their own colour.
		if(grade<6)
		{
			Defines.ColorLabel(lb_combo,"FFA300");
		}
		else if(grade<11)
		{
			Defines.ColorLabel(lb_combo,"C8C8C8");
		}
		else
		{
			Defines.ColorLabel(lb_combo,"FFE300");
		}
	}

	void ClickGrade(GameObject go)
	{
		EventManager.Broadcast(LobbyManager.EVENT.POPUP_OPEN,LobbyManager.POPUP_LIST.GRADE_GUIDE);
	}
}
