using UnityEngine;

/// <summary>
/// Shows this object for a few frames after each bass beat, then hides it again.
/// </summary>
public class BassShockTrigger : MonoBehaviour
{
    public bool shock = false;
    public float kill = 0f;

    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Each beat resets the countdown, so beats closer than five frames apart keep the object
    /// visible without a gap.
    /// </summary>
    public void BassMakeBeat()
    {
        shock = true;
        kill = 5f;
    }

    void killShock()
    {
        shock = false;
    }

    // Update is called once per frame
    void Update()
    {
        exist();
        if (kill > 0f)
        {
            // Counts frames, not seconds: 5 keeps the object shown for about six Update calls,
            // depending on the frame rate.
            kill -= 1;
        }
        else
            killShock();
    }
    void exist()
    {
        if (shock)
        {
            this.transform.localScale = new Vector3(1f, 1f, 1f); //scales object to 1 to be seen
        }
        else
        {
            this.transform.localScale = new Vector3(0f, 0f, 0f);//makes it scaled to 0 so it can't be seen
        }
    }
}
