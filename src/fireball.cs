/*
 * Raises a fireball by lerping from its spawn point to an offset above it. Near that height it
 * gets a forward push, and from then on its Rigidbody is nudged toward the player's x and y every
 * frame. Hitting the player knocks the player back and destroys the fireball. A Backwall hit or
 * the five-second timer also destroys it.
 */
using UnityEngine;

public class fireball : MonoBehaviour
{
    private bool islerping;
    private Vector3 starting;
    public Vector3 ending;
    public float percentage;
    public GameObject playerRef;

    public float thrust = 25.0f;
    public float aimThrust = 25.0f;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("DestroyThis", 5.0f);

        islerping = true;
        starting = transform.position;
        // ending starts as an offset from the spawn point and becomes an absolute point: spawn
        // (0,1,0) plus (0,5,0) gives (0,6,0).
        ending = starting + ending;
        playerRef = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {

        if (islerping)
        {
            LerpFireball();

        }
        else
        {
            aimingFire();
        }



    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.GetComponent<Rigidbody>().velocity = new Vector3(0, 5 , 30);
            Destroy(gameObject);
        }
        if(other.gameObject.tag == "Backwall")
        {
            Destroy(gameObject);
        }

    }

    void LerpFireball()
    {
        gameObject.transform.localPosition = Vector3.Lerp(starting, ending, percentage);
        // At 0.02 per frame, t reaches 1 after 50 frames. Lerp clamps t, so the fireball then
        // rests at ending until the height check passes.
        percentage += 0.02f;
        if(gameObject.transform.localPosition.y > ending.y - 0.5f)
        {
            islerping = false;
            gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * thrust);
        }
    }

    void aimingFire()
    {
		// The 0.2 dead band stops it from pushing back and forth across the player's x. Leftward
		// pushes are 0.8 of the rightward strength.
		if (gameObject.transform.position.x > playerRef.transform.position.x + 0.2)
        {
            gameObject.GetComponent<Rigidbody>().AddForce(Vector3.right * (-aimThrust * 0.8f));
        }
        if (gameObject.transform.position.x < playerRef.transform.position.x - 0.2)
        {
            gameObject.GetComponent<Rigidbody>().AddForce(Vector3.right * aimThrust);
        }

        // Vertical steering uses a third of aimThrust and has no dead band.
        if (gameObject.transform.position.y > playerRef.transform.position.y)
        {
            gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * (-aimThrust / 3));
        }
        if (gameObject.transform.position.y < playerRef.transform.position.y)
        {
            gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * (aimThrust / 3));
        }

    }

    public void DestroyThis()
    {
        Destroy(gameObject);
    }
}
