/*
 * Pulses this object's x and z scale after each KeytarMakeBeat call. It also moves the object to a
 * random spot near the player whenever ticNumber reaches keyThresh, unless isEffect is set. Start
 * sets ticNumber to keyThresh, so the first Update relocates the object, and after that every
 * keyThresh-th beat does.
 */
using UnityEngine;

public class sizechanging : MonoBehaviour
{
    public float pingpoo;
    public float timeDown;
    public float ticNumber;
    public float keyThresh = 8.0f;



    public bool isEffect;
    public GameObject playerRef;


    // Start is called before the first frame update
    void Start()
    {
        playerRef = GameObject.FindGameObjectWithTag("Player");
        transform.localScale = new Vector3(pingpoo, transform.localScale.y, pingpoo);
        ticNumber = keyThresh;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.GetComponent<Rigidbody>().velocity = new Vector3(0, 10, 0);

        }

    }
    public void KeytarMakeBeat()
    {
        timeDown = 4;
        ticNumber += 1;
    }

    // Update is called once per frame
    void Update()
    {

       

        if (timeDown > 0)
        {
            // timeDown falls by 0.1 per frame from 4, so a pulse lasts about 40 frames and its
            // peak shrinks as PingPong's range narrows.
            timeDown -= 0.1f;

            pingpoo = Mathf.PingPong(Time.time * 20, timeDown);
            transform.localScale = new Vector3(pingpoo , transform.localScale.y, pingpoo);
        }

        if(ticNumber >= keyThresh)
        {
            ticNumber = 0;
            if (!isEffect)
            {
                // x is an integer from -11 to 10 and y from 1 to 3, while z is a float up to 20
                // units below the player's z.
                transform.position = new Vector3(Random.Range(-11, 11),  Random.Range(1, 4), Random.Range(playerRef.transform.position.z - 20.0f, playerRef.transform.position.z));
            }
        }

        


    }   

    
}
