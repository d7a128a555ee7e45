using UnityEngine;

public class KillTime : MonoBehaviour
{
    public float killTime;
    // Start is called before the first frame update
    void Start()
    {
        // DestroyOnTime is invoked by name, so renaming it silently stops the destroy.
        Invoke("DestroyOnTime", killTime);


    }

    void DestroyOnTime()
    {
        Destroy(gameObject);

    }
}
