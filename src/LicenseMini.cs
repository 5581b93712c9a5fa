using UnityEngine;

/// <summary>
/// License helper with only the plans link and the no-license window. The instance is overwritten
/// by the last one to wake.
/// </summary>
public class LicenseMini : MonoBehaviour
{
    public static LicenseMini instance;

    public GameObject noLicence;


    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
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



}
