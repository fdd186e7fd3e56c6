using UnityEngine;


/// <summary>
/// Reads a two-finger gesture into static fields that other code polls. Every call resets them, so
/// they describe only the current frame.
/// </summary>
public class DetectTouchMovement : MonoBehaviour {
    const float pinchTurnRatio = Mathf.PI / 2;

    const float minTurnAngle = 1;
    // A rotation smaller that this value will not bi applied
    const float pinchRatio = 1;
    // Magic parameter to calibrate the map pinch speed
    const float minPinchDistance = 0.0f;
    // A pinch smaller than this value will not be applied

    const float panRatio = 1;
    // Magic parameter to calibrate the map panning speed
    const float minPanDistance = 0;
    // A pan smaller than this value will not be applied

    public static float turnAngleDelta;
    //Rotation in degree between last and this touch moves
    public static float turnAngle;
    public static float pinchDistanceDelta;
    public static float pinchDistance;
    public static GestureState state;
    public static bool AllowPinchAndRotateTogether = false;

    public DetectTouchMovement() {

    }

    public static void Calculate() {
        // Zeroed first so a frame with no movement reports no change.
        pinchDistance = pinchDistanceDelta = 0;
        turnAngle = turnAngleDelta = 0;

        // two fingers touch
        if (Input.touchCount == 2) {
            Touch touch0 = Input.touches[0];
            Touch touch1 = Input.touches[1];
            // At least one finger must have moved. If both are stationary, all values stay zero.
            if (touch0.phase == TouchPhase.Moved || touch1.phase == TouchPhase.Moved) {
                //1. Detect pinch
                if (state != GestureState.Rotate) {
                    pinchDistance = Vector2.Distance(touch0.position, touch1.position);
                    // The previous spread is rebuilt by subtracting each touch's deltaPosition.
                    // Fingers now 300 apart and 280 before give a delta of +20 (spreading).
                    float prevDistance = Vector2.Distance(touch0.position - touch0.deltaPosition, touch1.position - touch1.deltaPosition);
                    pinchDistanceDelta = pinchDistance - prevDistance;

                    // Once a pinch is active any change passes. Otherwise it must exceed
                    // minPinchDistance, and with 0 that is any nonzero change.
                    if (state == GestureState.Pinch || Mathf.Abs(pinchDistanceDelta) > minPinchDistance) {
                        pinchDistanceDelta *= pinchRatio;
                    }
                    else {
                        pinchDistance = pinchDistanceDelta = 0;
                    }
                }
            }
        }
        //one finger move
        else {
            // Any touch count other than two ends the gesture and clears all values.
            state = GestureState.NoAction;
            pinchDistance = pinchDistanceDelta = 0;
            turnAngle = turnAngleDelta = 0;
        }
    }

    /// <summary>
    /// Direction of pos1 to pos2 as 0-360 degrees counterclockwise from +x. Vector2.Angle only
    /// gives 0-180, so the cross product sign picks the lower half. For pos2 directly below pos1,
    /// 90 becomes 270.
    /// </summary>
    private static float Angle(Vector2 pos1, Vector2 pos2) {
        Vector2 from = pos2 - pos1;
        Vector2 to = new Vector2(1, 0);

        float result = Vector2.Angle(from, to);
        Vector3 cross = Vector3.Cross(from, to);

        if (cross.z > 0) {
            result = 360f - result;
        }

        return result;
    }

    void LateUpdate() {
    }
}
