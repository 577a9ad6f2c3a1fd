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
        transform.Translate(
            Input.GetAxis("Horizontal") * Time.deltaTime, 0, Input.GetAxis("Vertical") * Time.deltaTime
        );
    }
}
