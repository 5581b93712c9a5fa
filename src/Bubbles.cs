/*
 * Shows and hides a character's two speech bubbles: type 1 is the dark bubble holding names, type
 * 2 the bubble holding a message, and BubblesManager calls these on every Bubbles in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bubbles : MonoBehaviour
{
    public GameObject bubble;
    public GameObject darkBubble;
    public Collider collider;
    public Text names;
    public Text message;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ShowBubbles(int bubbleType)
    {
        // A bubble is shown only when its text has non-blank content.
        if(!string.IsNullOrWhiteSpace(names.text) && bubbleType == 1)
            darkBubble.SetActive(true);

        if(!string.IsNullOrWhiteSpace(message.text) && bubbleType == 2)
            bubble.SetActive(true);
    }

    public void HideBubbles(int bubbleType)
    {
        if(bubbleType == 2)
            bubble.SetActive(false);
        
        if(bubbleType == 1)
            darkBubble.SetActive(false);
        collider.enabled = false;
    }

    public void ShowNames()
    {
    }

}
