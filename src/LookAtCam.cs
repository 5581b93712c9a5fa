/*
 * Turns an object toward the main camera and scales it to large while the pointer is over it,
 * otherwise to small; the EventSystem handlers and the OnMouse callbacks set one shared flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LookAtCam : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private bool over = false;
    public float small;
    public float large;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        try
        {
            transform.LookAt(Camera.main.transform);
        }catch{ }

        // Scale moves at most 0.2 in vector length per fixed step: going from uniform 1 to 2
        // covers about 1.73, which takes about nine steps.
        if(over)
            transform.localScale = Vector3.MoveTowards(transform.localScale, new Vector3(large, large,large) ,0.2f);
        else
            transform.localScale = Vector3.MoveTowards(transform.localScale, new Vector3(small, small, small), 0.2f);
    }
    private void OnMouseOver()
    {
        over = true;
      
    }

    private void OnMouseExit()
    {
        over = false;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
       
        over = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
      
        over = false;
    }
}
