/*
 * Holds only the ShowAD event key for an AdColony video request.
 */
using UnityEngine;

public class KiwiIOS_AdColony : MonoBehaviour
{
    public enum EVENT
    {
        ShowAD
    }
}
