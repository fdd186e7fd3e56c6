/*
 * Mouse control for a bezier camera path animator on the same object: a left click toggles play
 * and pause, and a right click rewinds to the start and plays. Both act on button release.
 */
using UnityEngine;

public class SimplePathControl : MonoBehaviour 
{
    CameraPathBezierAnimator animator;

    // Use this for initialization
    void Start () {
        animator = GetComponent<CameraPathBezierAnimator> ();
    }
	
    // Update is called once per frame
    void Update () {
	    if (Input.GetMouseButtonUp(0)) {
            if (animator.isPlaying) {
                animator.Pause ();
            } else {
                animator.Play ();
            }
        }
        if (Input.GetMouseButtonUp(1)) {
            animator.Seek (0f);
            if (!animator.isPlaying) {
                animator.Play ();
            }
        }
    }
}
