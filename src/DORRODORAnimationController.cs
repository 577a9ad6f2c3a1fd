/*
 * A component whose per-frame Update currently performs no work.
 */
using UnityEngine;

public class DORRODORAnimationController : MonoBehaviour
{
    
    public void Update() {
    }
}
