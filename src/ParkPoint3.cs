using UnityEngine;

public class ParkPoint3 : MonoBehaviour

{
    /// <summary>
    /// Static flag shared by every instance. It is never cleared here; Stop_Bus resets it.
    /// </summary>
    public static bool count = false;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            count = true;

        }
    }

}
