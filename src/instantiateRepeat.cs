using UnityEngine;

/// <summary>
/// Holds a prefab reference and has no behaviour of its own.
/// </summary>
public class instantiateRepeat : MonoBehaviour
{
    public GameObject go;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
