/*
 * Walks a NavMeshAgent toward endPoint while swapping through the ages models. Play sets the
 * destination and starts the growth timer. Each frame, Update then advances one age every 15
 * seconds, and near the end it stops the agent and calls UIManager.Title. Stop and Continue pause
 * and resume by setting Time.timeScale.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    public static Character instance;
    private UnityEngine.AI.NavMeshAgent nav;
    public Transform endPoint;
    public Transform startPoint;
    public GameObject[] ages = new GameObject[0];

    private bool started = false;
    private float tGrowUp;
    int age = 0;


    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        nav = this.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>();

    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (started)
        {
            // With tGrowUp at 10, the next step comes once Time.time passes 25; the Length - 1
            // bound stops at the last model, so ages is never overrun.
            if (tGrowUp < Time.time - 15 && age < ages.Length - 1)
            {
                age++;
                HideAges();
                ages[age].SetActive(true);
                tGrowUp = Time.time;
            }

            if (Vector3.Distance(transform.position, endPoint.position) < 1f)
            {
                nav.isStopped = true;
                UIManager.instance.Title();
            }
        }
    }

    public void Play()
    {
        nav.destination = endPoint.position;
        tGrowUp = Time.time;
        started = true;
    }

    public void Stop()
    {
       nav.isStopped = true;
       Time.timeScale = 0;

    }

    public void Continue()
    {
        nav.isStopped = false;
        Time.timeScale = 1;
    }

    void Restart()
    {
        // The agent is disabled while the transform is moved, so the new position is set directly
        // instead of being driven by the agent.
        nav.enabled = false;
        this.transform.position = startPoint.position;
        nav.enabled = true;
        age = 0;
        HideAges();
        ages[0].SetActive(true);
    }

    void HideAges()
    {
        for (int p = 0; p < ages.Length; p++)
        {
            ages[p].SetActive(false);
        }
    }

}
