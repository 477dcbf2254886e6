/*
 * Switches between 1x and 10x upgrade modes, stored in UserData.isUpgrade10 and shown by two
 * mutually exclusive icons.
 */
using UnityEngine;

public class UpgradeSpeed : MonoBehaviour {

    public GameObject button;
    public GameObject speed1x;
    public GameObject speed10x;

    void Start()
    {
        UIEventListener.Get(button).onClick = ClickChange;
    }

    private void ClickChange(GameObject go)
    {
        if(UserData.Instance.isUpgrade10)
        {
            UserData.Instance.isUpgrade10 = false;
        }
        else
        {
            UserData.Instance.isUpgrade10 = true;
        }
        UpdateState();
    }

    void OnEnable()
    {
        // The toggle is visible only when is10x is set, and this is checked each time the object
        // is enabled.
        button.SetActive(UserData.Instance.is10x);
        UpdateState();
    }

    private void UpdateState()
    {
        speed1x.SetActive(!UserData.Instance.isUpgrade10);
        speed10x.SetActive(UserData.Instance.isUpgrade10);
    }

}
