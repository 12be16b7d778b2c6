using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{

    public float speed = 5f;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0f, 0f, speed);
    }
}
