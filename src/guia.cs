/*
 * For a new file, opens the intro window with one page chosen by the stored template name;
 * CloseIntro hides every page and the window.
 */
using UnityEngine;

public class guia : MonoBehaviour
{
    public GameObject[] intro = new GameObject[0];
    public GameObject winIntro;

    // Start is called before the first frame update
    void Start()
    {
        // intro needs at least three entries: FirstStep uses index 1, ThisIsMe uses index 2, and
        // any other template name uses index 0.
        if (PlayerPrefs.GetString("file") == "new")
        {
            string s = PlayerPrefs.GetString("plantilla");

            if (s == "FirstStep")
            {
                intro[1].SetActive(true);
            }
            else if (s == "ThisIsMe")
            {
                intro[2].SetActive(true);
            }
            else
            {
                intro[0].SetActive(true);
            }

            winIntro.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CloseIntro()
    {

        for (int g = 0; g < intro.Length ; g++)
        {
            intro[g].SetActive(false);
        }
        winIntro.SetActive(false);
    }
}
