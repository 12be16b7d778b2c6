using UnityEngine;

public class Minimap : MonoBehaviour

{
    public Transform player;
    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Runs after the player moves this frame; keeps its own height and follows the player's yaw.
    /// </summary>
    void LateUpdate()
    {

        Vector3 newPosition = player.position;
        newPosition.y = transform.position.y;
        transform.position = newPosition;
        transform.rotation = Quaternion.Euler(90f, player.eulerAngles.y, 0f);
    }
}
