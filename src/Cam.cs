/*
 * While distancing is set, moves the camera's local z toward -dis by at most 0.2 per frame and
 * clears the flag once MoveTowards lands exactly on the target; Awake stores the instance in a
 * static.
 */
using UnityEngine;

public class Cam : MonoBehaviour
{
    public static Cam instance;

    public Camera cam;
    public float dis = 10f;
    public bool distancing = false;

    private void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (distancing)
        {
            Vector3 p = cam.transform.localPosition;
            cam.transform.localPosition = Vector3.MoveTowards(p, new Vector3(p.x, p.y, -dis), 0.2f);
            if (cam.transform.localPosition.z == -dis)
                distancing = false;
        }
    }
}
