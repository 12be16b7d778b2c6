using UnityEngine;

public class Bus_Rotation : MonoBehaviour {
    public float speed = 5f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // This is not scaled by Time.deltaTime, so the turn rate follows the frame rate: 5 degrees
        // a frame at 60 fps is 300 degrees a second.
        transform.Rotate(0f, speed , 0f);
	}
}
