/*
 * Stores the chosen language as a code string under "lang" and as an index under "language", then
 * loads the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChangeLang : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    /// <summary>
    /// Any value other than 1 or 2, for example 0 or 7, falls back to English with index 0.
    /// </summary>
    public void Change(int lang)
    {
        if (lang == 2)
        {
            PlayerPrefs.SetString("lang", "uk");
            PlayerPrefs.SetInt("language", 2);
        }
        else if (lang == 1)
        {
            PlayerPrefs.SetString("lang", "es");
            PlayerPrefs.SetInt("language", 1);
        }
        else
        {
            PlayerPrefs.SetString("lang", "en");
            PlayerPrefs.SetInt("language", 0);
        }
        
        SceneManager.LoadScene("Menu");
    }
}
