/*
 * At start, replaces the camera's projection with a frustum whose half-width is fixed from the
 * near plane and field of view, so the aspect ratio changes only the visible height.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraExpandByWidthScript : MonoBehaviour {
    // Use this for initialization
    void Start () {

        Camera cm = GetComponent<Camera>();

        float top = -1.775f * cm.nearClipPlane * Mathf.Tan(cm.fieldOfView * 0.5f * Mathf.Deg2Rad);
        float right = -top;
        float height = right / cm.aspect;
        float left = -height;

        // By position, top and right are passed as the horizontal bounds and left and height as
        // the vertical ones, height being the half-width divided by aspect.
        cm.projectionMatrix = PerspectiveOffCenter(top, right, left, height, cm.nearClipPlane, cm.farClipPlane);

    }

    /// <summary>
    /// Standard perspective frustum matrix; for the symmetric bounds passed here a and b are zero.
    /// </summary>
    private Matrix4x4 PerspectiveOffCenter(float left, float right, float bottom, float top, float near, float far){
        float x =  2 * near / (right - left);
        float y =  2 * near / (top - bottom);
        float a = (right + left) / (right - left);
        float b = (top + bottom) / (top - bottom);
        float c = -(far + near) / (far - near);
        float d = -(2 * far * near) / (far - near);
        float e = -1;
        Matrix4x4 m = new Matrix4x4 { [0, 0] = x, [0, 1] = 0, [0, 2] = a, [0, 3] = 0,
                                      [1, 0] = 0, [1, 1] = y, [1, 2] = b, [1, 3] = 0,
                                      [2, 0] = 0, [2, 1] = 0, [2, 2] = c, [2, 3] = d,
                                      [3, 0] = 0, [3, 1] = 0, [3, 2] = e, [3, 3] = 0 };
        return m;
    }
}
