using UnityEngine;

public class spinMe : MonoBehaviour
{
    public Vector3 spinAxis;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(spinAxis, 100.0f);
    }
}
