/*
 * Drives the menu and event-entry interface by switching which panel GameObject is active. A
 * single static instance is kept, and each panel handler calls HideAll first so only one of intro,
 * register, memory, evento or title shows at a time. Registering starts GameManager play. An event
 * is then collected over a five-step sequence of panels, handed to GameManager, and Character
 * resumes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    public GameObject intro, register, memory, evento, title;
    public InputField ageEvent, contextEvent, peopleEvent, feelingEvent, messageEvent;
    /// <summary>
    /// Indexed by step from 0 to 4, so it needs at least five panels.
    /// </summary>
    public GameObject[] eventSteps = new GameObject[0];
    /// <summary>
    /// Current event step, from 0 to 4. Only InstantiateEvent sets it back to 0.
    /// </summary>
    int step = 0;
    public ParticleSystem menuParticles;

    /// <summary>
    /// Keeps the first instance in the static field and destroys the GameObject of any later copy.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            if (instance != this)
            {
                Destroy(gameObject);
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        HideAll();
        intro.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Play()
    {
        HideAll();
        register.SetActive(true);
    }

    string playerName;
    public int age;
    public InputField nameField;
    public InputField ageField;
    public void Register()
    {
        // If either field is empty, nothing happens and the register panel stays shown.
        if (!string.IsNullOrEmpty(nameField.text) &&
            !string.IsNullOrEmpty(ageField.text))
        {
            // Throws if the age text is not an integer, before the panels below switch.
            age = int.Parse(ageField.text);

            HideAll();
            menuParticles.gameObject.SetActive(false);
            memory.SetActive(true);

            playerName = nameField.text;

            GameManager.instance.Play();
        }
    }

    void HideAll()
    {
        intro.SetActive(false);
        register.SetActive(false);
        memory.SetActive(false);
        evento.SetActive(false);
        title.SetActive(false);
    }
    public void NewEvent()
    {
        Character.instance.Stop();
        HideAll();
        evento.SetActive(true);
        HideAllEvents();
        // Shows the current step's panel: step is not reset, so it resumes where a previous
        // unfinished event left off.
        eventSteps[step].SetActive(true);
    }

    public void EventSteps()//funcion asociada a los botones
    {
        // Tests run from step 4 down to 0 so each call advances at most one step. In ascending
        // order, moving from step 0 to 1 would let the step-1 test pass in the same call. After
        // step 4 submits, InstantiateEvent has cleared ageEvent, so the step-0 test below fails.
        if (step == 4 && !string.IsNullOrEmpty(messageEvent.text))
        {
            //instatiar evento
            HideAllEvents();
            InstantiateEvent();
        }
        if (step == 3 && !string.IsNullOrEmpty(feelingEvent.text))
        {
            step = 4;

            HideAllEvents();
            eventSteps[step].SetActive(true);
        }
        if (step == 2 && !string.IsNullOrEmpty(peopleEvent.text))
        {
            step = 3;
            HideAllEvents();
            eventSteps[step].SetActive(true);
        }
        if (step == 1 && !string.IsNullOrEmpty(contextEvent.text))
        {
            step = 2;
            HideAllEvents();
            eventSteps[step].SetActive(true);
        }
        if (step == 0 && !string.IsNullOrEmpty(ageEvent.text))
        {
            step = 1;
            HideAllEvents();
            eventSteps[step].SetActive(true);
        }
    }

    void HideAllEvents()
    {
        for (int i = 0; i < eventSteps.Length; i++)
        {
            eventSteps[i].SetActive(false);
        }
    }

    void InstantiateEvent()
    {
        // The five texts are read before being cleared below. Resetting step makes the next
        // NewEvent open at the first panel.
        GameManager.instance.InstantiateEvent(ageEvent.text, contextEvent.text, peopleEvent.text, feelingEvent.text, messageEvent.text);
        step = 0;
        ageEvent.text = "";
        contextEvent.text = "";
        peopleEvent.text = "";
        feelingEvent.text = "";
        messageEvent.text = "";
        HideAll();
        memory.SetActive(true);
        // Resumes the Character that NewEvent stopped.
        Character.instance.Continue();
    }

    public void Title()
    {
        HideAll();
        title.SetActive(true);
    }
}
