/*
 * Spawns drummerParticle at one of the first four launchers, chosen at random. A P key press
 * spawns one; DrumMakeBeat spawns one to four. Integer Random.Range excludes its maximum, so
 * launchers needs at least four entries.
 */
using UnityEngine;

public class particleEngine : MonoBehaviour
{
    public GameObject drummerParticle;
    public GameObject[] launchers;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.P))
        {
            int launcher = Random.Range(0, 4);
            Instantiate(drummerParticle, launchers[launcher].transform.position, launchers[launcher].transform.rotation);
        }
    }

    void DrumMakeBeat()
    {
		int particleCount = Random.Range(1, 5);
		for(int j = 0; j < particleCount; j++)
        {
            int launcher = Random.Range(0, 4);
            Instantiate(drummerParticle, launchers[launcher].transform.position, launchers[launcher].transform.rotation);
        }

    }

}
