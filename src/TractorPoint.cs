using UnityEngine;


public class TractorPoint : MonoBehaviour

{
    public GameObject Tractor;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Copies the tractor's x and z at a fixed height of 460, and its full rotation, every
        // frame.
        transform.position = new Vector3(Tractor.transform.position.x , 460f , Tractor.transform.position.z);
        transform.rotation = Tractor.transform.rotation;
    }


}
