/*
 * Moves this camera around a loop of five locations: the four player spots, then the back of the
 * hall. Each frame it eases from the location just reached toward the next one and turns toward
 * whichever player is nearest. Start fills the player and location arrays that Update indexes, so
 * their order sets the route. Start also shows cam2 with cam1 hidden, and 4.5 seconds later
 * ChangeCam swaps them.
 */
using UnityEngine;

public class SecondaryCameraController : MonoBehaviour
{

    public GameObject bassLoc, guitarLoc, drumsLoc, keysLoc, backOfHall;
    public GameObject bassPlayer, guitarPlayer, drumsPlayer, keysPlayer;
    private GameObject[] players = new GameObject[4];
    private GameObject[] locations = new GameObject[5];
    public float distance = 0.3f;
    public float fraction = 0.1f;
    public float percentage;
    private GameObject target;
    private GameObject camTarget;
    private GameObject previous;
    /// <summary>
    /// Starts at 1 to match the first target set in Start, guitarLoc, with the lerp beginning from
    /// bassLoc.
    /// </summary>
    private int locationIndex = 1;

    public Camera cam1;
    public Camera cam2;

    // Start is called before the first frame update
    void Start()
    {
        players[0] = bassPlayer;
        players[1] = guitarPlayer;
        players[2] = drumsPlayer;
        players[3] = keysPlayer;

        locations[0] = bassLoc;
        locations[1] = guitarLoc;
        locations[2] = drumsLoc;
        locations[3] = keysLoc;
        locations[4] = backOfHall;

        
        target = locations[1];
        previous = locations[0];
        camTarget = bassPlayer;

        


        cam1.enabled = false;
        cam2.enabled = true;

        // Invoke looks up ChangeCam by its name string, so the string and the method name must
        // stay in step.
        Invoke("ChangeCam", 4.5f);
        
    }

    // Update is called once per frame
    void Update()
    {
        target = locations[locationIndex];

        // On arrival within distance, the index advances 0..4 and wraps from 4 back to 0.
        // Percentage resets so the next leg eases out from the location just reached.
        if (Vector3.Distance(gameObject.transform.position, locations[locationIndex].transform.position) < distance)
        {
            previous = target;
            percentage = 0;
            if(locationIndex < 4)
            {
                locationIndex++;
            }
            else
            {
                locationIndex = 0;
            }
        } 
		lerpCamera();


        foreach (GameObject g in players)
        {
            // The target switches only when another player is strictly closer, so after the loop
            // camTarget is the nearest player and ties keep the current one.
            if (Vector3.Distance(gameObject.transform.position, g.transform.position) < Vector3.Distance(gameObject.transform.position, camTarget.transform.position))
            {
                camTarget = g;
            }
        }
        transform.LookAt(camTarget.transform.position);

    }

    void lerpCamera()
    {
        // Per-frame step: with fraction 0.1 a leg takes about 10 frames. The step that passes 1
        // lands on the location (Lerp clamps t); if it is still not reached, the lerp restarts
        // from previous.
        percentage += fraction;
        if(percentage < 1 + fraction)
        {
			transform.position = Vector3.Lerp(previous.transform.position, target.transform.position, percentage);
        }
        else
        {
            percentage = 0;
        }
       
        
    }

    public void ChangeCam()
    {
    	cam2.enabled = false;
        cam1.enabled = true;
    }
}
