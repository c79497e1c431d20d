using UnityEngine;

public class CameraRes : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Forces a fixed 320 by 480 full-screen resolution once, when this object starts.
        Screen.SetResolution(320, 480, true);
    }
}
