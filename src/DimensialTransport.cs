/*
 * Switches the "_StencilTest" integer on every listed material between 3 and 6 whenever a collider
 * enters this object's trigger. Start sets them all to 3 through the same coroutine used for later
 * changes.
 */
using UnityEngine;
using System.Collections;

public class DimensialTransport : MonoBehaviour
{
    public Material[] materials;
    bool isInside;
    // Start is called before the first frame update
    void Start()
    {
        OutsidePortal();
    }
    private void OnTriggerEnter(Collider other) {
        // The first material's value alone picks the direction, so the others are forced to match
        // it.
        if(materials[0].GetInt("_StencilTest") == 6){
            foreach (Material material in materials) {
                material.SetInt("_StencilTest", 3);
            }
            Debug.Log("Equal");
        }
        else {
            foreach (Material material in materials) {
                material.SetInt("_StencilTest", 6);
            }
            Debug.Log("Not Equal");
        }
    }
    void OutsidePortal() {
        StartCoroutine (DelayChangeMat(3));
    }
    void InsidePortal() {
        StartCoroutine (DelayChangeMat(6));
    }
    IEnumerator DelayChangeMat (int stencilNum) {
        foreach (Material material in materials) {
            material.SetInt("_StencilTest", stencilNum);
        }
        // The materials are already set before this yield.
        yield return new WaitForSeconds(0);
    }
}
