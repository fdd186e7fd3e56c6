/*
 * Makes an Image pulse by stepping its alpha every frame while keeping the RGB read in Start.
 * Alpha rises by 0.01 once it is at or below 0.2 and falls by 0.02 once it is at or above 0.9.
 * Because the step is per frame, the pulse speed depends on the frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeInAndFadeOut : MonoBehaviour {
    float delta;
    float r;
    float g;
    float b;
    float a;

    // Use this for initialization
    void Start() {
        r = gameObject.GetComponent<Image>().color.r;
        g = gameObject.GetComponent<Image>().color.g;
        b = gameObject.GetComponent<Image>().color.b;
        delta = -0.01f;
    }

    // Update is called once per frame
    void Update() {
        // From 0.9 down to 0.2 takes 35 frames at -0.02, and the climb back takes 70 frames at
        // +0.01. Between the bounds the previous direction carries on.
        if (gameObject.GetComponent<Image>().color.a <= 0.2f) {
            delta = 0.01f;
        }
        else {
            if (gameObject.GetComponent<Image>().color.a >= 0.9f) {
                delta = -0.02f;
            }
        }

        a = gameObject.GetComponent<Image>().color.a + delta;

        gameObject.GetComponent<Image>().color = new Color(r, g, b, a);
    }
}
