/*
 * Cycles one object's material color around the hue wheel and mirrors it onto the third material
 * slot of a second object. Start paints the first material red and starts a chain of six
 * coroutines. Each coroutine moves one channel by delta per frame until it clamps at 0 or 1, then
 * starts the next. The order BUp, RDown, GUp, BDown, RUp, GDown passes magenta, blue, cyan, green,
 * yellow and back to red, while Update keeps the second material matching.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ColorChanging : MonoBehaviour {
    public GameObject obj;
    public GameObject obj2;

    Material materials;
    Material materials2;
    /// <summary>
    /// Per-frame step shared by every coroutine; at zero or below no channel reaches its bound, so
    /// the cycle stays on its current step.
    /// </summary>
    public float delta;

	void Start () {
        materials = obj.GetComponent<Renderer>().material;
        // Index 2 is the third material slot, so obj2's renderer needs at least three materials.
        materials2 = obj2.GetComponent<Renderer>().materials[2];

        materials.color = new Color(1f, 0, 0);
        materials2.color = materials.color;

        StartCoroutine(BUp());
	}

    void Update()
    {
        materials2.color = materials.color;
    }
    IEnumerator RUp()
    {
        // The 0.5 seed only lets the loop start; the clamped step decides when it ends. With delta
        // 0.25 and red at 0, red goes 0.25, 0.5, 0.75, 1 over four frames.
        float nextR = 0.5f;
        while (nextR < 1f)
        {
            nextR = materials.color.r + delta >= 1f ? 1f : materials.color.r + delta;
            materials.color = new Color(nextR, materials.color.g, materials.color.b);
            yield return null;
        }
        StartCoroutine(GDown());
    }

    IEnumerator GDown()
    {
        float nextG = 0.5f;
        while (nextG > 0f)
        {
            nextG = materials.color.g - delta < 0f ? 0f : materials.color.g - delta;
            materials.color = new Color(materials.color.r, nextG, materials.color.b);
            yield return null;
        }
        StartCoroutine(BUp());
    }
    IEnumerator BUp()
    {
        float nextB = 0.5f;
        while (nextB < 1f)
        {
            nextB = materials.color.b + delta >= 1f ? 1f : materials.color.b + delta;
            materials.color = new Color(materials.color.r, materials.color.g, nextB);
            yield return null;
        }
        StartCoroutine(RDown());
    }

    IEnumerator RDown()
    {
        float nextR = 0.5f;
        while (nextR > 0f)
        {
            nextR = materials.color.r - delta < 0f ? 0 : materials.color.r - delta;
            materials.color = new Color(nextR, materials.color.g, materials.color.b);
            yield return null;
        }
        StartCoroutine(GUp());
    }

    IEnumerator GUp()
    {
        float nextG = 0.5f;
        while (nextG < 1f)
        {
            nextG = materials.color.g + delta >= 1f ? 1f : materials.color.g + delta;
            materials.color = new Color(materials.color.r,nextG,materials.color.b);
            yield return null;
        }
        StartCoroutine(BDown());
    }

    IEnumerator BDown()
    {
        float nextB = 0.5f;
        while (nextB > 0f)
        {
            nextB = materials.color.b - delta < 0f ? 0 : materials.color.b - delta;
            materials.color = new Color(materials.color.r, materials.color.g, nextB);
            yield return null;
        }
        StartCoroutine(RUp());
    }
}
