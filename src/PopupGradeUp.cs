/*
 * Celebrates a grade increase. Open sets the grade icon, the best combo and a tier label, then
 * plays a sound. It keeps the share and close buttons hidden, with isLock set, until a coroutine
 * reveals them three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupGradeUp : APopup {

    public GameObject btn_close;
    public GameObject btn_share;

    public UILabel lb_grade;
    public UILabel lb_combo;

    public UISprite icon_grade;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(btn_close).onClick = ClickClose;
        UIEventListener.Get(btn_share).onClick = ClickShare;
    }

    private void ClickShare(GameObject go)
    {
        KiwiCommon.Instance.SharePhoto();
    }


    private void ClickClose(GameObject go)
    {
        Defines.PlaySFX("Click");
        ClosePopup();
    }

    public override void Open()
    {
        base.Open();

        isLock = true;
        btn_share.SetActive(false);
        btn_close.SetActive(false);

        int grade = UserData.Instance.GetGrade();
        // The sprite name is built from the raw grade, so an ico_grade_N sprite must exist for
        // every grade GetGrade can return.
        icon_grade.spriteName = string.Format("ico_grade_{0}", grade);

        lb_combo.text = Defines.ReplacePrice(UserData.Instance.bestcombo);

        string value = string.Empty;
        int count = 1;
        // Grades below 6 are Bronze, below 11 Silver, otherwise Gold, and the number counts down
        // within a tier: grade 2 gives Bronze4, grade 8 gives Silver3 and grade 13 gives Gold3.
        if (grade < 6)
        {
            value = Localization.Get(Defines.CSVFormat(Defines.CSV.Game_Grade_Bronze));
            count = 6 - grade;
            lb_grade.text = string.Format("{0}{1}", value, count);
            Defines.ColorLabel(lb_grade, "FFA300");
            Defines.ColorLabel(lb_combo, "FFA300");
        }
        else if (grade < 11)
        {
            value = Localization.Get(Defines.CSVFormat(Defines.CSV.Game_Grade_Silver));
            count = 11 - grade;
            lb_grade.text = string.Format("{0}{1}", value, count);
            Defines.ColorLabel(lb_grade, "C8C8C8");
            Defines.ColorLabel(lb_combo, "C8C8C8");

        }
        else
        {
            value = Localization.Get(Defines.CSVFormat(Defines.CSV.Game_Grade_Gold));
            count = 16 - grade;
            lb_grade.text = string.Format("{0}{1}", value, count);
            Defines.ColorLabel(lb_grade, "FFE300");
            Defines.ColorLabel(lb_combo, "FFE300");
        }

        Defines.PlaySFX("GRADE_UP");

        StartCoroutine(IE_Button());
    }


    /// <summary>
    /// Each call to Open starts its own copy of this coroutine, and each copy re-enables the
    /// buttons and clears isLock when its wait ends.
    /// </summary>
    private IEnumerator IE_Button()
    {
        yield return new WaitForSeconds(3f);

        isLock = false;
        btn_share.SetActive(true);
        btn_close.SetActive(true);
    }
}
