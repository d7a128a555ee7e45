using UnityEngine;

/// <summary>
/// Spawns falling bass boxes behind the player, one per point of difficulty; zero or less spawns
/// none.
/// </summary>
public class dropthatbass : MonoBehaviour
{
    public GameObject bassbox;
    public GameObject playerRef;
    public int difficulty = 1;
    // Start is called before the first frame update
    void Start()
    {

        playerRef = GameObject.FindGameObjectWithTag("Player");
    }

    private void BassMakeBeat()
    {
        for (int i = 0; i < difficulty; i++)
        {
          // Random.Range with int arguments excludes the maximum, so x runs from -11 to 10; z is a
          // float range from 40 to 10 units behind the player.
          Instantiate(bassbox, new Vector3(Random.Range(-11, 11),  19, Random.Range(playerRef.transform.position.z - 40.0f, playerRef.transform.position.z - 10)), gameObject.transform.rotation);
        }
    }

    // Update is called once per frame
    void Update()
    {

        if(Input.GetKeyDown("r"))
        {
            BassMakeBeat();
        }
        
    }
}
