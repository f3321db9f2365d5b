/*
 * Each hit takes a quarter of the bar; emptying it shows the failure panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManController : MonoBehaviour
{
    public GameManager gm;
    public Image health;

    public void healthbar()
    {
        health.fillAmount -= 0.25f;
        if (health.fillAmount <= 0)
        {
            gm.showfailure();
        }
    }
}
