/*
 * Activates and checks a license key against a remote license API and keeps the result in
 * PlayerPrefs. Start uses the stored key, productId and date to decide whether to show the start
 * window and the upgrade button, and it clears the key once the stored date has passed. SendInfo
 * checks the input length and runs Sender. Sender sends a GET with Basic auth for the key and
 * parses the JSON into Response. For recognised products it stores date, key and productId, then
 * checks status and expiry. The ventana window shows short messages for three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;

public class LicenseManager : MonoBehaviour
{
    public static LicenseManager instance;

    private string url = "https://app.studio-app.example/wp-json/lmfwc/v2/licenses/";

    public GameObject startWin;
    public InputField key;
    public GameObject ventana;
    public Text message;
    public GameObject noLicence;
    public GameObject upgradeBt;

    [SerializeField]
    public Response response;

    [SerializeField]
    public Error error;


    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // An empty stored key means nothing is activated yet, so the key entry window opens.
        if (PlayerPrefs.GetString("key") == "")
        {
            startWin.SetActive(true);
        }
        else
        {
            if(PlayerPrefs.GetInt("productId") == 585)
            {
                upgradeBt.SetActive(false);
            }
            else
            {
                upgradeBt.SetActive(true);
            }

            // The date is written with DateTime.ToString and read back with DateTime.Parse, and
            // both use the current culture.
            if (PlayerPrefs.GetString("date") != "" && DateTime.Now > DateTime.Parse(PlayerPrefs.GetString("date")))
            {
                Debug.Log("License finished");
                PlayerPrefs.SetString("key", "");
                upgradeBt.SetActive(true);
                ventana.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SendInfo()
    {
        // Keys shorter than 10 characters never reach the server.
        if (key.text.Length < 10)
        {
            StartCoroutine(ShowError("Please enter a valid license key"));
           
        }
        else
        {
            StartCoroutine(Sender(key.text, false));
        }
    }

    public void Continue()
    {
        startWin.SetActive(false);
    }

    public void GetLicense()
    {


        Application.OpenURL("https://app.studio-app.example/plans/");
    }

    public void OpenNoLicence()
    {
        noLicence.SetActive(true);
    }

    public void CloseNoLicence()
    {
        noLicence.SetActive(false);
    }

    public void Open()
    {
        startWin.SetActive(true);
        noLicence.SetActive(false);
    }

    IEnumerator Sender(string k, bool priv)
    {

        // When priv is true the connecting window is skipped; every call shown passes false.
        if (!priv)
        {
            message.text = "Connecting...";
            ventana.SetActive(true);
        }

        // The key is URL-escaped and appended to the base path as its last segment.
        string uri = url + Uri.EscapeDataString(k);

        UnityWebRequest www = UnityWebRequest.Get(uri);

        string username = "YOUR_CONSUMER_KEY";
        string password = "YOUR_CONSUMER_SECRET";

        www.SetRequestHeader("AUTHORIZATION", authenticate(username, password));
        yield return www.SendWebRequest();
        Debug.Log("respuesta: " + www.downloadHandler.text);

        
        if (www.isNetworkError || www.isHttpError)
        {
            // On failure the body is read as an Error so that its message field can be shown.
            error = JsonUtility.FromJson<Error>(www.downloadHandler.text);
            message.text = error.message;
            yield return new WaitForSeconds(3);
            ventana.SetActive(false);
        }
        else
        {
         
            response = JsonUtility.FromJson<Response>(www.downloadHandler.text);

            // Products 588 and 585 are stored the same way. 585 also hides the upgrade button and
            // shows a different message, and Start hides that button again when 585 is the stored
            // productId.
            if (response.data.productId == 588)
            {
                PlayerPrefs.SetString("date", response.data.expiresAt);
                // When expiresAt is empty, the expiry is computed as createdAt plus validFor days:
                // created on day 1 with validFor 30 gives day 31.
                if (PlayerPrefs.GetString("date") == "")
                    PlayerPrefs.SetString("date", DateTime.Parse(response.data.createdAt).AddDays(response.data.validFor).ToString());
                PlayerPrefs.SetString("key", k);
                PlayerPrefs.SetInt("productId", response.data.productId);
                message.text = "Personal license actived";
                yield return new WaitForSeconds(3);
                ventana.SetActive(false);
                Continue();
            }
            else if(response.data.productId == 585)
            {
                upgradeBt.SetActive(false);
                PlayerPrefs.SetString("date", response.data.expiresAt);
                if (PlayerPrefs.GetString("date") == "")
                    PlayerPrefs.SetString("date", DateTime.Parse(response.data.createdAt).AddDays(response.data.validFor).ToString());
                PlayerPrefs.SetString("key", k);
                PlayerPrefs.SetInt("productId", response.data.productId);
                message.text = "Profesional license actived";
                yield return new WaitForSeconds(3);
                ventana.SetActive(false);
                Continue();
            }
            else
            {
                // Any other product clears the stored key, so Start asks for a key again on the
                // next run.
                PlayerPrefs.SetString("key", "");
                message.text = "License is not actived";
                upgradeBt.SetActive(false);
                yield return new WaitForSeconds(3);
                ventana.SetActive(false);
            }


            // These checks run after the product branch, so the stored key is still cleared when
            // status is 4 or the expiry has passed.
            if (response.data.status == 4)
            {
                message.text = "License finished";
                PlayerPrefs.SetString("key", "");
                upgradeBt.SetActive(false);
                yield return new WaitForSeconds(3);
                ventana.SetActive(false);

            }

            // Only the first 10 characters of expiresAt are parsed.
            if (DateTime.Now > DateTime.Parse(response.data.expiresAt.Substring(0, 10)))
            {
                message.text = "License finished";
                PlayerPrefs.SetString("key", "");
                upgradeBt.SetActive(false);
                yield return new WaitForSeconds(3);
                ventana.SetActive(false);

            }
        }

       
    } 

    private string authenticate(string username, string password)
    {

        string auth = username + ":" + password;

        // The user:password pair is encoded as ISO-8859-1 bytes and then in Base64, which gives
        // the HTTP Basic scheme value.
        auth = System.Convert.ToBase64String(System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(auth));
        auth = "Basic " + auth;
        return auth;
    }

    IEnumerator ShowError(string msg)
    {
        message.text = msg;
        ventana.SetActive(true);
        yield return new WaitForSeconds(3);
        ventana.SetActive(false);
    }
}

[Serializable]
public class Error
{

    public string code;
    public string message;
    public DataError data;
}

[Serializable]
public class DataError
{
    public int status;
}

[Serializable]
public class Response
{
    /// <summary>
    /// Field names must match the JSON keys for JsonUtility to fill them; keys with no matching
    /// field are ignored.
    /// </summary>
    public bool succes;
    public ResponseData data;
}

[Serializable]
public class ResponseData
{
   
        public int id;
        public int orderId;
        public int productId;
        public int userId;
        public string licenseKey;
        public string expiresAt;
        public int validFor;
        public int source;
        public int status;
        public int timesActivates;
        public int timesActivatesMax;
        public string createdAt;
        public int createdBy;
        public string updatedAt;
        public int updatedBy;
    
}
