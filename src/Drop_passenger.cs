/*
 * Each frame polls four static ParkPoint flags. Once all are set, it clears them, hides both
 * canvases, switches on cam1 and two seconds later calls Cam. Cam opens both doors, freezes the
 * Player rigidbody and starts Wait. Wait hides the park point, swaps seated passengers for
 * standing ones, closes the doors after eight seconds, restores the canvases and sets the static
 * drop flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Drop_passenger : MonoBehaviour
{
    GameObject player;
    public GameObject cam;
    public GameObject cam1;
    public GameObject parkpoint;
    public GameObject civil_lady;
    public GameObject civil_lady_sit;
    public GameObject civil_lady1;
    public GameObject civil_lady_sit1;
    public GameObject civil_boy;
    public GameObject civil_boy_sit;

    public GameObject rcc_canvas;
    public GameObject civil_man;
    public GameObject civil_man_sit;
    public GameObject civil_father;
    public GameObject civil_father_sit;
    public GameObject main_canvas;
    public Animator Door1;
    public Animator Door2;
    public static bool drop;
    // Use this for initialization
    void Start()
    {
        // drop is static, so all instances share it; it is reset at start and stays true once Wait
        // finishes.
        drop = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The Player is looked up by tag every frame; Cam uses this reference, so a tagged Player
        // must exist when it runs.
        player = GameObject.FindGameObjectWithTag("Player");
        if (ParkPoint.count && ParkPoint1.count && ParkPoint2.count && ParkPoint3.count)
        {
            // Clearing the flags before scheduling Cam stops later frames from triggering the
            // sequence again.
            ParkPoint.count = false;
            ParkPoint1.count = false;
            ParkPoint2.count = false;
            ParkPoint3.count = false;
            rcc_canvas.SetActive(false);
            main_canvas.SetActive(false);
            cam1.SetActive(true);
            Invoke("Cam", 2f);
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1);
        parkpoint.SetActive(false);
        yield return new WaitForSeconds(1);
        civil_man_sit.SetActive(false);
        civil_father_sit.SetActive(false);
        civil_boy_sit.SetActive(false);
        civil_lady_sit1.SetActive(false);
        civil_lady_sit.SetActive(false);
        civil_lady1.SetActive(true);
        civil_lady.SetActive(true);
        civil_boy.SetActive(true);
        civil_man.SetActive(true);
        civil_father.SetActive(true);
        yield return new WaitForSeconds(8f);

        // The "open" and "close" bools are always set as an opposite pair, the reverse of what Cam
        // sets.
        Door1.SetBool("open", false);
        Door2.SetBool("open", false);
        Door1.SetBool("close", true);
        Door2.SetBool("close", true);
        yield return new WaitForSeconds(1);
        rcc_canvas.SetActive(true);
        main_canvas.SetActive(true);
        drop = true;
    }
    void Cam()
    {
        cam.SetActive(true);
        Door1.SetBool("open", true);
        Door2.SetBool("open", true);
        Door1.SetBool("close", false);
        Door2.SetBool("close", false);
        player.GetComponent<Rigidbody>().isKinematic = true;
        StartCoroutine(Wait());
    }
}
