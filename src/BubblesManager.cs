/*
 * Edits and toggles speech bubbles. Two flags, flipped by ShowHideName and ShowHideMessage, switch
 * the yes/no indicator objects and are pushed to every Bubbles in the scene. WriteBubbles reads
 * the same flags, so newly written text follows the current toggle. OpenBubbles copies the
 * player's texts into the inputs, opens the panel and moves the camera aside. WriteBubbles closes
 * the panel through CloseBubbles before copying the inputs back.
 */
using UnityEngine;
using UnityEngine.UI;

public class BubblesManager : MonoBehaviour
{

    public static BubblesManager instance;

    public GameObject bubblePanel;
    public InputField namesInput;
    public InputField messageInput;

    public GameObject nameSi;
    public GameObject nameNo;
    public GameObject msgSi;
    public GameObject msgNo;

    bool showNames = true;
    bool showMessages = true;

    private void Awake()
    {
        // Each Awake overwrites the static reference, so the last instance to wake is the one
        // reached through instance.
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

    public void ShowHideName()
    {
        showNames = !showNames;


        if (showNames)
        {
            nameSi.SetActive(true);
            nameNo.SetActive(false);
        }
        else
        {
            nameSi.SetActive(false);
            nameNo.SetActive(true);
        }
       

        // Inactive objects are not returned by FindObjectsOfType, so their bubbles keep their old
        // state.
        foreach (Bubbles b in FindObjectsOfType<Bubbles>())
        {
            if (showNames)
                b.ShowBubbles(1);
            else
                b.HideBubbles(1);

        }

    }

    public void ShowHideMessage()
    {
        showMessages = !showMessages;

        if (showMessages)
        {
            msgSi.SetActive(true);
            msgNo.SetActive(false);
        }
        else
        {
            msgSi.SetActive(false);
            msgNo.SetActive(true);
        }
        
        foreach(Bubbles b in FindObjectsOfType<Bubbles>())
        {
            if(showMessages)
                b.ShowBubbles(2);
            else
                b.HideBubbles(2);

        }

    }

    public void WriteBubbles()
    {

        CloseBubbles();
        Bubbles b = CanvasMovement.instance.player.GetComponent<Bubbles>();

        // A blank name hides the dark bubble but leaves the old name text in place.
        if (string.IsNullOrWhiteSpace(namesInput.text))
        {
            b.darkBubble.SetActive(false);
        }
        else
        {
            if (showNames)
                b.darkBubble.SetActive(true);
            b.names.text = namesInput.text;
        }

        if (string.IsNullOrWhiteSpace(messageInput.text))
        {
            b.bubble.SetActive(false);
        }
        else
        {
            if (showMessages)
                b.bubble.SetActive(true);
            // Removes Environment.NewLine sequences so the message stays on one line, and writes
            // the result back so the input and the bubble match.
            messageInput.text = messageInput.text.Replace(System.Environment.NewLine, "");
            b.message.text = messageInput.text;
        }


    }

    public void OpenBubbles()
    {
      
        Bubbles b = CanvasMovement.instance.player.GetComponent<Bubbles>();
        namesInput.text = b.names.text;
        messageInput.text = b.message.text;
        bubblePanel.SetActive(true);
        CanvasMovement.instance.CloseAllWindows();

        // Moves the camera sideways to x 2.3 and sets Cam's distance to 5 with distancing on;
        // CloseBubbles sets x back to 0 but does not reset dis.
        Cam.instance.cam.transform.localPosition = new Vector3(2.3f, Cam.instance.cam.transform.localPosition.y, Cam.instance.cam.transform.localPosition.z);
        Cam.instance.dis = 5f;
        Cam.instance.distancing = true;
    }

    public void CloseBubbles()
    {
        
        bubblePanel.SetActive(false);
        CanvasMovement.instance.Back();
        Cam.instance.cam.transform.localPosition = new Vector3(0f,Cam.instance.cam.transform.localPosition.y, Cam.instance.cam.transform.localPosition.z);
    }
}
