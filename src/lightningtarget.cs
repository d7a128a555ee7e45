/*
 * Shows this object at a small fixed scale while a shock is active and moves the TargetShock
 * object to the BassShock object. Otherwise the object is hidden at zero scale. BassMakeBeat
 * starts a shock that ends once kill, counted down by one each Update, reaches zero.
 */
using UnityEngine;

public class lightningtarget : MonoBehaviour
{
	public GameObject bassRef;
	public GameObject bassPlayer;
	public GameObject targetShock;
	public bool shock;
	public float kill;

	// Start is called before the first frame update
	void Start()
	{
		
		bassPlayer = GameObject.FindGameObjectWithTag("BassPlayer");
		targetShock = GameObject.FindGameObjectWithTag("TargetShock");
		bassRef = GameObject.FindGameObjectWithTag("BassShock");
	}

	public void BassMakeBeat()
	{
		shock = true;
		kill = 5;
	}

	void killShock()
	{
		shock = false;
	}
	// Update is called once per frame
	void Update()
	{
		exist();

		if (kill > 0)
		{
			kill--;
		}
		else
		{
			killShock();
		}

	}

	void exist()
	{
		if (shock)
		{
			transform.localScale = new Vector3(0.04f, 0.04f, 0.04f);
			// The tagged object is searched for again on every active frame, so a newer BassShock
			// object is followed.
			bassRef = GameObject.FindGameObjectWithTag("BassShock");
			targetShock.transform.position = bassRef.transform.position;
		}
		else
		{
			transform.localScale = new Vector3(0 , 0, 0);
		}

	}
}
