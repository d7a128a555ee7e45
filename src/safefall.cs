using UnityEngine;

/// <summary>
/// Teleports this object to a fixed respawn point once it falls below y = -10.
/// </summary>
public class safefall : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if(gameObject.transform.position.y < -10)
        {
            transform.position = new Vector3(0.3f, 5, 80);
        }
    }
}
