/*
 * Runs a passenger-boarding sequence once the bus covers four parking triggers. Update polls the
 * four static ParkPoint flags, and when all are true in the same frame it clears them, opens both
 * door animators, makes the player's rigidbody kinematic, hides both canvases, enables the cam
 * object and hides parkpoint before starting Wait. Wait swaps walking passengers for seated ones,
 * closes the doors, then restores physics and the canvases.
 */
using System.Collections;
using UnityEngine;

public class Stop_Bus : MonoBehaviour
{
    private GameObject player;
    public GameObject cam;
    public GameObject parkpoint;
    public GameObject civil_lady;
    public GameObject civil_lady_sit;
    public GameObject civil_lady1;
    public GameObject civil_lady_sit1;

    public GameObject civil_boy;
    public GameObject civil_boy_sit;
    public GameObject rcc_canvas;
    public GameObject main_canvas;
    public GameObject civil_man;
    public GameObject civil_man_sit;

    public GameObject civil_father;
    public GameObject civil_father_sit;
    public GameObject park_point_drop;
    public GameObject park_point;
    public GameObject people_pik;
    public Animator Door1;
    public Animator Door2;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        if ((ParkPoint.count && ParkPoint1.count && ParkPoint2.count && ParkPoint3.count))
        {
            // Clearing the flags first keeps the branch from firing again next frame and starting
            // a second Wait.
            ParkPoint.count = false;
            ParkPoint1.count = false;
            ParkPoint2.count = false;
            ParkPoint3.count = false;

            Door1.SetBool("open" , true);
            Door2.SetBool("open" , true);
            // Kinematic keeps physics from moving the bus while passengers board; Wait sets it
            // back.
            player.GetComponent<Rigidbody>().isKinematic = true;


            rcc_canvas.SetActive(false);
            main_canvas.SetActive(false);

            cam.SetActive(true);
            parkpoint.SetActive(false);
            StartCoroutine(Wait());
        }
    }
    IEnumerator Wait()
    {
        // Timeline from the trigger: walkers appear at 1 s, sit at 10 s and 10.3 s, control
        // returns at 11.3 s, and the park points swap at 12.3 s.
        yield return new WaitForSeconds(1f);
        civil_lady1.SetActive(true);
        civil_lady.SetActive(true);
        civil_boy.SetActive(true);

        civil_man.SetActive(true);
        civil_father.SetActive(true);
        yield return new WaitForSeconds(9f);
        civil_lady1.SetActive(false);
        civil_lady_sit1.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        civil_lady.SetActive(false);
        civil_boy.SetActive(false);
        civil_lady_sit.SetActive(true);
        civil_boy_sit.SetActive(true);

        civil_man.SetActive(false);
        civil_father.SetActive(false);
        civil_man_sit.SetActive(true);
        civil_father_sit.SetActive(true);

        Door1.SetBool("open" , false);
            Door2.SetBool("open" , false);

            Door1.SetBool("close" , true);
            Door2.SetBool("close" , true);


        yield return new WaitForSeconds(1f);
        cam.SetActive(false);
        people_pik.SetActive(false);
        player.GetComponent<Rigidbody>().isKinematic = false;
        rcc_canvas.SetActive(true);
        main_canvas.SetActive(true);

        yield return new WaitForSeconds(1f);
        park_point_drop.SetActive(true);
        park_point.SetActive(false);

    }
}
