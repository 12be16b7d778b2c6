using UnityEngine;

public class TrafficLight : MonoBehaviour

{
    /// <summary>
    /// True while the player is inside the trigger. Shared by all instances, so leaving any one
    /// clears it.
    /// </summary>
    public static bool count;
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
		if(other.gameObject.tag =="Player" )
		{
            count = true;
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag =="Player" )
		{
            count = false;
		}
	}
}
