using UnityEngine;

public class ceiling : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Forces the player back down with a fixed velocity when they reach the ceiling trigger.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {

            other.GetComponent<Rigidbody>().velocity = new Vector3(0, -20, 1);
        }

    }
}
