/*
 * Turns presses on the left and right buttons into TouchAction calls with the matching CONTROL
 * value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public enum CONTROL
    {
        LEFT, RIGHT
    }

    public GameObject btn_left;
    public GameObject btn_right;

    public System.Action<CONTROL> TouchAction;

    void Start()
    {
        UIEventListener.Get(btn_left).onPress = ClickButton;
        UIEventListener.Get(btn_right).onPress = ClickButton;
    }

    void ClickButton(GameObject go, bool isPress)
    {
        // onPress fires on both press and release. Only the press is forwarded, so each tap gives
        // one action.
        if (!isPress)
        {
            return;
        }

        if (go == btn_left)
        {
            if (TouchAction != null)
            {
                TouchAction(CONTROL.LEFT);
            }
        }
        else if (go == btn_right)
        {
            if (TouchAction != null)
            {
                TouchAction(CONTROL.RIGHT);
            }
        }
    }
}
