/*
 * Receives gesture deltas as strings, parses them, zooms the main camera by changing its
 * orthographic size, and turns the camera's parent about the Y axis.
 */
using UnityEngine;

public class FingerGestureScript : MonoBehaviour {
  
    public FingerGestureScript() {
    }

    public void Pinch(string delta) {

        float deltaValue = float.Parse(delta);

        // Each unit of delta shrinks the size by 0.03, so a pinch delta of "100" zooms in by 3.
        // The size is then clamped to the range 1 to 80.
        Camera.main.orthographicSize += deltaValue * -0.03f;

        Camera.main.orthographicSize = Mathf.Clamp(Camera.main.orthographicSize, 1, 80);
    }

    public void Rotate(string delta) {
        Vector3 eularAngelVelocity = Vector3.zero;

        // Rotation applies only when DetectTouchMovement reports a nonzero turn delta for this
        // frame.
        if (Mathf.Abs(DetectTouchMovement.turnAngleDelta) > 0) {
            eularAngelVelocity.y = float.Parse(delta);

            Camera.main.transform.parent.rotation *= Quaternion.Euler(eularAngelVelocity);
        }
    }
}
