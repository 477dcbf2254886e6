/*
 * Turns on immersive full-screen mode as soon as this object wakes.
 */
using UnityEngine;

public class KiwiAOS : MonoBehaviour
{
    void Awake()
    {
        ImmersiveMode.Instance.EnableImmersiveMode();
    }
}
