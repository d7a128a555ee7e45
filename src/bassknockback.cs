/*
 * Removes itself after eight seconds. Half a second after spawning it retags itself "Bass", and on
 * touching a Player it throws that body up and forward and is destroyed.
 */
using UnityEngine;

public class bassknockback : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        Invoke("DestroyOnTime", 8);
        Invoke("DropShock", 0.5f);
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            other.GetComponent<Rigidbody>().velocity = new Vector3(0, 40, 20);
            Destroy(gameObject);
        }


    }

    private void DestroyOnTime()
    {
        Destroy(gameObject);
    }
    private void DropShock()
    {
        // With the new tag, the Bass checks in the knockback scripts apply to this object.
        gameObject.tag = "Bass";
    }


}
