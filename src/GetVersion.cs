/*
 * Startup screen that posts a version request and compares the newest reported version with
 * Application.version. If the server's version is newer, it shows an update window with localized
 * notes. Otherwise it moves on to the Menu scene. A network or HTTP failure also moves on, after a
 * 3-second wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GetVersion : MonoBehaviour
{
    public Versiones versiones;
    public Text versionTx;

    public GameObject continueBt;
    public Text newVersionTx;
    public Text improvementsTx;
    public GameObject win;

    private string url = "https://www.studio-app.example/api/registro.php";

    // Start is called before the first frame update
    void Start()
    {
        versionTx.text = "Beta "+ Application.version;
        StartCoroutine(Updates());
       
    }

    public void DownloadNew()
    {
        Application.OpenURL("https://app.studio-app.example");
    }

    public void Continue()
    {
        SceneManager.LoadScene("Menu");
    }

    IEnumerator Updates()
    {
        WWWForm form = new WWWForm();
        form.AddField("version", "getVersion");
        using (UnityWebRequest www = UnityWebRequest.Post(url, form))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                yield return new WaitForSeconds(3);
                Continue();
            }
            else
            {

                versiones = JsonUtility.FromJson<Versiones>(www.downloadHandler.text);

                // Only items[0] is compared, and both sides are floats parsed with the invariant
                // culture: a server value of 1.3 against an app version of "1.2" opens the window.
                if (versiones.items[0].version > float.Parse(Application.version, System.Globalization.CultureInfo.InvariantCulture))
                {


                    win.SetActive(true);
                    newVersionTx.text = "Beta " + versiones.items[0].version.ToString(System.Globalization.CultureInfo.InvariantCulture);

                    // Language index 0 shows the English notes; any other index, including 2,
                    // shows the Spanish ones.
                    if(PlayerPrefs.GetInt("language") == 0)
                    {
                        improvementsTx.text = versiones.items[0].en;
                    }
                    else
                    {
                        improvementsTx.text = versiones.items[0].es;
                    }
                    continueBt.SetActive(true);
                }
                else
                {
                    yield return new WaitForSeconds(1.5f);
                    Continue();
                }


            }
        }
    }


}

[System.Serializable]
public class Version
{
    public string id;
    /// <summary>
    /// Kept as a float so it can be compared numerically with the parsed Application.version.
    /// </summary>
    public float version;
    public int code;
    public int forzar;
    public string es;
    public string en;
}



[System.Serializable]
public class Versiones
{
    /// <summary>
    /// Starts as an empty array; JsonUtility fills it from an "items" field in the response.
    /// </summary>
    public Version[] items = new Version[0];
}
