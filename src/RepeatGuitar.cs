using UnityEngine;

public class RepeatGuitar : MonoBehaviour
{
    private int positionCount;

    public GameObject fireBall;

    private void Start()
    {
    }
    private void Update()
    {
    }

    public void GuitarMakeBeat()
    {
        // positionCount goes 1, then 2, then resets to -1 so the next increment gives 0.
        positionCount++;
        float offSet = 0;

        // The offsets therefore cycle -1.25, +1.25, 0 and repeat.
        switch (positionCount) //instantiates guitar prefab of shooting fireballs every 0 and 2 with difference in x axis from player for 
        {
            //(hopefully) less obstruction when hitting red dots

            case 0:
                offSet = 0;
                break;

            case 1:
                offSet = -1.25f;
                break;

            case 2:
                offSet = 1.25f;
                positionCount = -1;
                break;

            default:
                Debug.Log("Error: Guitar has a broken string");
                break;
        }

        Vector3 guitarShoot = gameObject.transform.position + new Vector3(offSet, 0, 0); //offsets it because it is hovering over your head

        // The fireball is spawned in world space, not parented to the guitar.
        Instantiate(fireBall, guitarShoot, Quaternion.identity);
    }
}
