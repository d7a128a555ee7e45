using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a new random wall of drum balls under this object on every drum beat.
/// </summary>
public class RepeatDrums : MonoBehaviour
{
    int stackHeight;
    public GameObject go;
    public int difficulty = 1;

    private void Start()
    {
    }
    private void Update()
    {
    }

    public void DrumMakeBeat()//this is used to determine how and where the drum balls will spawn from the top of the screen, along with how many
    {
        var BallArray = new List<GameObject>();
        int[] drumsSkip = new int[8];
        int dir = -1;
        float columnOffset = 0f;
        Instantiate(go, gameObject.transform);

        switch (difficulty)
        {
            case 1:
                // Integer Random.Range excludes the max, so difficulty 1 gives stacks of 1 to 4,
                // difficulty 2 gives 1 to 9 and difficulty 3 gives 1 to 14.
                stackHeight = Random.Range(1, 5);
                break;

            case 2:
                stackHeight = Random.Range(1, 10);
                break;

            case 3:
                stackHeight = Random.Range(1, 15);
                break;

            // Any other difficulty keeps the last stackHeight, which starts at 0.
            default:
                Debug.Log("All Drum Sticks are Broken");
                break;
        }

        for (int i = 0; i < stackHeight; i++)
        {
            GameObject ball = Instantiate(go, gameObject.transform);
            // Stacked balls sit 0.625 units apart vertically.
            ball.transform.position += (Vector3.up * i * .625f);
        }

        //create array of random numbers so we can skip some drum balls from spawning
        for (int i = 0; i < 4; i++)//we want random to generate random embankments of cut off sections
        {
            // Picks four gap columns between 2 and 21 and also skips the column after each one.
            // Duplicate picks just leave fewer gaps.
            drumsSkip[i] = Random.Range(2, 22);
            drumsSkip[i + 4] = drumsSkip[i] + 1;
        }

        for (int i = 0; i < 24; i++)// for loop goes through an alternating direction to make them spawn on the left and right and mixes up 
        {//the skipped balls
            // Column x offsets run -1.125, +1.125, -2.25, +2.25 and so on, out to ±13.5 at columns
            // 22 and 23.
            if (dir == -1) //increase the width of the balls being instantiated every second pass, causes two balls to be instantiated on top of each other every second pass
            {
                columnOffset += 1.125f;
            }

            GameObject ball = Instantiate(go, gameObject.transform);
            BallArray.Add(ball); //adds to an array to determine where and if balls will spawn
            BallArray[i].transform.position += (Vector3.right * columnOffset * dir);

            // A skipped column still keeps its base ball; only the stack above it is left out.
            if (i != drumsSkip[0] && i != drumsSkip[1] && i != drumsSkip[2] && i != drumsSkip[3] && i != drumsSkip[4] && i != drumsSkip[5] && i != drumsSkip[6] && i != drumsSkip[7])
            {
                switch (difficulty)
                {
                    case 1:
                        stackHeight = Random.Range(1, 5);
                        break;

                    case 2:
                        stackHeight = Random.Range(1, 10);
                        break;

                    case 3:
                        stackHeight = Random.Range(1, 15);
                        break;

                    default:
                        Debug.Log("All Drum Sticks are Broken");
                        break;
                }


                for (int j = 0; j < stackHeight; j++)//determines height for lateral sticks
                {
                    GameObject stackBall = Instantiate(go, gameObject.transform);
                    stackBall.transform.position = (BallArray[i].transform.position + Vector3.up * j * .625f);
                }
            }
            dir *= -1;
        }
    }
}
