using UnityEngine;
using UnityEngine.UI;

public class AjusteCanvas : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

        Ajustar();
    }

    // Update is called once per frame
    void Update()
    {
        Ajustar();
    }

    void Ajustar()
    {
        // Between ratios 1.75 and 1.8 neither branch runs, so the previous match value is kept.
        if (((float)Screen.height / Screen.width) < 1.75f)
        {
            GetComponent<CanvasScaler>().matchWidthOrHeight = 0f;
        }
        if (((float)Screen.height / Screen.width) > 1.8f)
        {
            GetComponent<CanvasScaler>().matchWidthOrHeight = 1f;
        }

    }
}
