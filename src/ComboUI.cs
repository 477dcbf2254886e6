/*
 * Tracks the running combo and the best combo of the round. The count is shown on each success and
 * hidden when a miss resets the combo to zero.
 */
using UnityEngine;
using DG.Tweening;

public class ComboUI : MonoBehaviour
{
    public enum EVENT
    {
        FEVER
    }

    public int combo { get; set; }
	public int comboTop { get; set; }
    public GameObject root;
    public UILabel lb_combo;
    public UISlider slder_fever;

    void Start()
    {
        root.SetActive(false);
        combo = 0;
    }

    public void OnCombo(bool success)
    {
        root.transform.DOComplete();
        if (success)
        {
            combo += 1;
			if(comboTop < combo)
			{
				comboTop = combo;
			}

            // FEVER is broadcast at combo 100 and at every multiple of 300 (300, 600, ...);
            // GameBase answers it with StartFever.
            if(combo == 100)
            {
                EventManager.Broadcast(EVENT.FEVER);
            }

            if(combo % 300 == 0)
            {
                EventManager.Broadcast(EVENT.FEVER);
            }
            
            if (combo >= 1)
            {
                lb_combo.text = combo.ToString();
				
                root.SetActive(true);
            }
        }
        else
        {
            root.SetActive(false);

            combo = 0;
        }
    }
}
