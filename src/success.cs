using UnityEngine;

/// <summary>
/// Finish trigger that sets the game state to Win when the player enters.
/// </summary>
public class success : MonoBehaviour
{
    public GameObject playerRef;
    public GameManager gameManager;
    public AudioClip winClip;
    // Start is called before the first frame update
    void Start()
    {
        playerRef = GameObject.FindGameObjectWithTag("Player");
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            playerRef.transform.rotation = Quaternion.identity;
            gameManager.State = GameState.Win;


        }

    }

    

    // Update is called once per frame
    void Update()
    {

    }

    


}
