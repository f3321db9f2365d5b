using UnityEngine;

public class Destroy : MonoBehaviour
{
    // Start is called before the first frame update
    public float destroytime;
    void Start()
    {
       // A bullet lives at most destroytime seconds.
       Destroy(gameObject, destroytime);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "Player")
        {
            other.gameObject.GetComponent<ManController>().healthbar();
        }
         // Any collision removes the bullet, after damaging the player if one was hit.
         Destroy(gameObject);
    }
}
