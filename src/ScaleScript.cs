/*
 * Grows the transform uniformly by scaleSpeed per second. With enableMaxScale on, once x reaches
 * maxScale every axis snaps to maxScale; from scale 1 at speed 2 that takes about 49.5 seconds.
 */
using UnityEngine;

public class ScaleScript : MonoBehaviour
{
    public float scaleSpeed = 2f;
    public float maxScale = 100;
    public bool enableMaxScale;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.localScale += Vector3.one * Time.deltaTime * scaleSpeed;

        if (enableMaxScale)
        {
            if (transform.localScale.x >= maxScale)
            {
                transform.localScale = Vector3.one * maxScale;
            }
        }
    }
}
