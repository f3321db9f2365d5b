/*
 * Drives an enemy on foot that chases and shoots at the player. Each frame Update measures the
 * distance to gm.Player. Within detect the enemy runs toward the player; within approachDist it
 * stops, faces the player and starts the attack coroutine, whose shoot flag spaces shots delayshot
 * seconds apart. While there is no player or the car canvas is enabled, it only idles. CarControl
 * calls deathanim when the car hits the enemy fast enough.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAI : MonoBehaviour
{

    public GameManager gm;
    public Animator anim;
    /// <summary>
    /// Chase radius; approachDist is the inner radius where the enemy stops to shoot.
    /// </summary>
    public float detect;
    public float distance;
    public float approachDist = 2.0f;
    public float speed = 4.0f;
    public Transform target;
    public GameObject bullet;
    public GameObject death;
    public Transform attackpnt;
    public bool died;
    public float delayshot = 4f;
    public string attackAnim = "attack";
    public bool shoot = true;
    public bool run = true;
    public AudioClip shot;
    public AudioClip hurt;
    // Start is called before the first frame update
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        // If the player is absent or driving the car, the enemy idles and neither moves nor
        // attacks.
        if(gm.Player == false || gm.RCC.enabled == true)
        {
            anim.SetBool("idle", true);
        }
        else
        {


            distance = Vector3.Distance(gm.Player.transform.position, transform.position);
            if (distance <= detect && run)
            {
                transform.LookAt(gm.Player.transform);
                transform.position = Vector3.MoveTowards(transform.position, gm.Player.transform.position, speed * Time.deltaTime);
                anim.SetBool("run", true);

            }

            if (distance >= detect)
            {
                anim.SetBool("run", false);
            }

            if (distance <= approachDist && died == false)
            {

                // Clearing run turns off the first chase block. Movement between approachDist and
                // detect still comes from the block further down.
                run = false;
                transform.LookAt(gm.Player.transform);
                anim.SetBool("run", false);
                // shoot is the cooldown gate; without it, a new attack coroutine would start every
                // frame the player is in range.
                if (shoot)
                {
                    StartCoroutine(attack());
                }

            }
            if (distance >= approachDist && distance <= detect && died == false)
            {
                anim.SetBool("run", true);
                transform.LookAt(gm.Player.transform);
                transform.position = Vector3.MoveTowards(transform.position, gm.Player.transform.position, speed * Time.deltaTime);

            }

        }

    }

    public void damage()
    {
        anim.Play("hit");
        GetComponent<AudioSource>().PlayOneShot(hurt, 0.8f);
    }

    public void deathanim()
    {

        Instantiate(death, transform.position, transform.rotation);
        // The death prefab replaces the enemy at the same position and rotation.
        Destroy(gameObject);
    }

    IEnumerator attack()
    {

        shoot = false;
        anim.Play(attackAnim);
        GameObject newBullet = Instantiate(bullet, attackpnt.transform.position, Quaternion.identity);
        GetComponent<AudioSource>().PlayOneShot(shot, 0.8f);
        // The enemy has just looked at the player, so forward aims the bullet at them.
        newBullet.GetComponent<Rigidbody>().AddForce(transform.forward * 1000);

        yield return new WaitForSeconds(delayshot);
        shoot = true;
    }
}
