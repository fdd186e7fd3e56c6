/*
 * Cycles the renderer material's texture through textures, advancing one step whenever accumulated
 * time passes frameRate and wrapping after the last entry.
 */
using UnityEngine;

public class KeyAnimationScript : MonoBehaviour
{
    public string texturePropertyName = "_MainTex";
    public float frameRate = 0.02f;
    protected float deltaTime;
    public Texture2D[] textures;
    protected int currentIndex = 0;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        deltaTime += Time.deltaTime;

        if (deltaTime > frameRate)
        {
            // Resetting to zero instead of subtracting frameRate drops leftover time, so a long
            // frame never advances more than one texture.
            deltaTime = 0.0f;

            // The index is incremented before use, so the first texture shown is index 1, and
            // index 0 appears only after wrapping.
            currentIndex++;

            if (currentIndex >= textures.Length)
            {
                currentIndex = 0;
            }

            this.GetComponent<Renderer>().material.SetTexture(texturePropertyName, textures[currentIndex]);
        }
    }
}
