using UnityEngine;

public class CameraController : MonoBehaviour
{
    // Start is called before the first frame update

    void Start() 
    {
        
    }

    // Update is called once per frame
    void Update() 
    { 
        // The move is not scaled by deltaTime, so speed depends on frame rate.
        transform.Translate(
            Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")
        );
    }
}
