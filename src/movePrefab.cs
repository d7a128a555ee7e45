/*
 * Slides the object along world forward by speed units per frame, so its pace depends on frame
 * rate. It is removed after five seconds or on hitting a Player or Backwall. A Player is knocked
 * back; a Bass body is pushed, but this object stays.
 */
using UnityEngine;

public class movePrefab : MonoBehaviour
{
    public float speed;


    // Start is called before the first frame update
    void Start()
    {
        Invoke("DestroyOnTime", 5);

    }


    // Update is called once per frame
    void Update()
    {
        gameObject.transform.position += Vector3.forward * speed;
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            other.GetComponent<Rigidbody>().velocity = new Vector3(0, 5, 20);
            Destroy(gameObject);
        }

        if(other.gameObject.tag == "Backwall")
        {
            Destroy(gameObject);
        }

        if (other.gameObject.tag == "Bass")
        {
            other.GetComponent<Rigidbody>().velocity = new Vector3(0, 5, 5);
            
        }

    }
    void DestroyOnTime()
    {
        Destroy(gameObject);
    }

}
