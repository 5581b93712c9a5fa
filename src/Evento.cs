using UnityEngine;
using UnityEngine.UI;

public class Evento : MonoBehaviour
{
    public Text age;
    public Text context;
    public Text people;
    public Text feeling;
    public Text message;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Arguments map in order to age, context, people, feeling and message.
    /// </summary>
    public void SetData(string a, string c, string p, string f, string m)
    {
        age.text = a;
        context.text = c;
        people.text = p;
        feeling.text = f;
        message.text = m;
    }

}
