using UnityEngine;

/// <summary>
/// Pushes the player forward and throws bass objects up, replacing their velocity; both need
/// Rigidbody components.
/// </summary>
public class keytairknockback : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);

        }

        if (other.gameObject.tag == "Bass")
        {
            other.GetComponent<Rigidbody>().velocity = new Vector3(0, 10, 5);

        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
