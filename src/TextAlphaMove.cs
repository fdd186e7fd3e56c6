/*
 * Waits index * 0.7 s, then floats a text upward at 35 units per second while fading it out over 2
 * s, with a sibling AutoDestroyScript removing it when done.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextAlphaMove : MonoBehaviour
{
    private float DelayTime;
    private float m_DisappearTime = 2f;
    private float m_ExistTime =0;
    public int index = 0;
    private Text text;

    // Start is called before the first frame update
    void Start()
    {
        DelayTime = index * 0.7f;
        // Example: index 2 gives a 1.4 s delay and a 3.4 s lifetime, just long enough for a full
        // fade.
        GetComponent<AutoDestroyScript>().life = DelayTime + m_DisappearTime;
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if(m_ExistTime > DelayTime && text.color.a>0)
        {
            text.enabled = true;
            transform.localPosition += Vector3.up * 35 * Time.deltaTime;
            text.color = new Color(text.color.r, text.color.g, text.color.b, text.color.a - Time.deltaTime / m_DisappearTime);
        }
        else
        {
            // Time accumulates only until fading starts, since the other branch runs from then on.
            m_ExistTime += Time.deltaTime;
        }
    }
}
