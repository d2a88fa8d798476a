/*
 * Starts windowed while the EnableFullScreen preference is 0, then switches to fullscreen one
 * second later and stores 1 there.
 */
using UnityEngine;

public class FullScreenController : MonoBehaviour
{
    void Awake()
    {
        if (PlayerPrefs.GetInt("EnableFullScreen") == 0)
        {
            Screen.fullScreen = false;
            Invoke("ShowFullScreen", 1f);
        }
    }

    void ShowFullScreen()
    {
        Screen.fullScreen = true;
        PlayerPrefs.SetInt("EnableFullScreen", 1);
    }

}
