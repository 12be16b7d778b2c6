using UnityEngine;

public class Door : MonoBehaviour {

    private Animator anim;
	// Use this for initialization
	void Start () {
        anim = gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Both bools are always set together, so the Animator never sees open and close true at once.
    /// </summary>
    public void Open()
    {
        anim.SetBool("open", true);
        anim.SetBool("close", false);
    }
    public void Close()
    {
        anim.SetBool("open", false);
        anim.SetBool("close", true);
    }
}
