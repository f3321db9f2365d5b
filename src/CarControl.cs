/*
 * Runs on the player's car: it counts down the level timer, turns the exit-car button on or off by
 * speed while the car canvas is shown, and kills enemies the car hits fast enough. Start copies
 * the level and time from the GameManager and points the guide arrow at the level's target. Update
 * then counts down until time runs out and reports failure once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CarControl : MonoBehaviour
{
    [HideInInspector]
    public GameObject[] parking;
    public GameManager gm;
    public GameObject arrow;
    public GameObject exitcar;
    public GameObject camera;
    public GameObject[] Parkingall;
    public Transform CarDownArrow;
    private int activateNext = 1;
    private int count;
    private int level;
    public Canvas RCC;
    public Image ExitCar;

    public float timeleft;
    public bool decreasetime;

    public Text Timeremain;

    private bool failer;
   


    void Start()
    {
        count = 0;
         level = gm.level;
        timeleft = gm.timeleft;
        if (!arrow)
        {
            Debug.LogError("Arrow not assigned");
        }
        else
        {
            // The arrow aims at the first child of the current level object and starts hidden.
            arrow.GetComponent<lookAt>().destination = gm.Levels[level].transform.GetChild(0);
            arrow.SetActive(false);
        }
    }


    // Update is called once per frame
    void Update()
    {
        System.TimeSpan t = System.TimeSpan.FromSeconds(timeleft);

       // Only minutes and seconds are formatted. For example, 125 seconds gives "02:05".
       string answer = string.Format("{1:D2}:{2:D2}",
                          t.Hours,
                          t.Minutes,
                          t.Seconds,
                          t.Milliseconds);
        float speed = GetComponent<RCC_CarControllerV3>().speed;
        // The exit button is offered only at speed 10 or below while the car canvas is enabled.
        // This check runs before the failure check, so it keeps updating after time runs out.
        if (speed > 10 && gm.RCC.enabled == true)
        {
            gm.ExitCar.enabled = false;

        }
        if (speed <= 10 && gm.RCC.enabled == true)
        {
            gm.ExitCar.enabled = true;

        }


        // Once failed, the countdown stops and showfailure is not called again.
        if (failer == true)
        {
            return;
        }
        if (decreasetime)
        {
            timeleft -= Time.deltaTime;
            Timeremain.text = "Time: " + answer;
        }
        

        if(timeleft <= 0)
        {
            failer = true;
            gm.showfailure();
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        float speed = GetComponent<RCC_CarControllerV3>().speed;
        // An enemy dies only if the car is moving faster than 5 on contact; slower contact does
        // nothing.
        if (other.gameObject.CompareTag("enemy") && speed > 5)
        {
            other.gameObject.GetComponent<EnemyAI>().deathanim();
        }

    }
}
