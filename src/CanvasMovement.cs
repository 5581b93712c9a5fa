/*
 * Holds a set of windows: CloseAllWindows hides each one, and Back does the same and then shows
 * windows[0], the main one. Awake stores the instance in a static.
 */
using UnityEngine;

public class CanvasMovement : MonoBehaviour
{
    public static CanvasMovement instance;

    public GameObject player;
    public GameObject[] windows = new GameObject[0];

    private void Awake()
    {
        instance = this;
    }

    // The first window is the main one.
    public void CloseAllWindows()
    {
        for (int w = 0; w < windows.Length; w++)
        {
            windows[w].SetActive(false);
        }
    }

    public void Back()
    {
        CloseAllWindows();
        windows[0].SetActive(true);
    }
}
