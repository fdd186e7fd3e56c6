/*
 * At start, cancels the root's scaling by giving this object the per-axis reciprocal of the root
 * scale; a zero axis stays zero.
 */
using UnityEngine;

public class Object3DScaleByUIScript : MonoBehaviour {


    void Start() {
        Vector3 temp = transform.root.localScale;
        float tempX = temp.x != 0 ? 1 / temp.x : 0;
        float tempY = temp.y != 0 ? 1 / temp.y : 0;
        float tempZ = temp.z != 0 ? 1 / temp.z : 0;
        transform.localScale = new Vector3(tempX, tempY, tempZ);




    }
}
