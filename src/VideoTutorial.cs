using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Switches between the tutorial video and its window, then hands off to the main scene.
/// </summary>
public class VideoTutorial : MonoBehaviour
{
    public GameObject Win;
    public GameObject backBt;
    public VideoPlayer video;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Continue()
    {
        SceneManager.LoadScene("United");
    }

    public void Watch()
    {
        video.Play();
        // Win and backBt are always shown exclusively, so Back can restore the window.
        Win.SetActive(false);
        backBt.SetActive(true);
    }

    public void Back()
    {
        video.Pause();
        Win.SetActive(true);
        backBt.SetActive(false);
    }
}
