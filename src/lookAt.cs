/*
 * Turns its object every frame to face the destination transform.
 */
using UnityEngine;

public class lookAt : MonoBehaviour
{
    public Transform destination;

    void Update()
    {
        transform.LookAt(destination);
    }
}
