/*
 * A singleton that starts the Character and spawns Evento cards filled with five text fields.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public GameObject evento;

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        else if(instance != this)
        {
            // A second GameManager destroys its own GameObject, which keeps the first one as
            // instance.
            Destroy(this.gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
   

    }

    public void Play()
    {
        Character.instance.Play();
    }

    public void InstantiateEvent(string a, string c, string p, string f, string m)
    {
        GameObject evt;
        // Spawns one unit above the character; SetData then fills the texts, and the card is
        // tilted 30 degrees around x.
        evt = Instantiate(evento, Character.instance.transform.position + new Vector3(0,1, 0), Quaternion.identity);
        evt.GetComponent<Evento>().SetData(a, c, p, f, m);
        evt.transform.eulerAngles = new Vector3(30, 0, 0);
    }


}
