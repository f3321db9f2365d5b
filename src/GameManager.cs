/*
 * Holds shared level state and UI references; showfailure reveals the panel that ends a run.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public int level;
    public float timeleft;
    public GameObject[] Levels;
    public GameObject Player;
    public Canvas RCC;
    public Image ExitCar;
    public GameObject failure;

    public void showfailure()
    {
        failure.SetActive(true);
    }
}
