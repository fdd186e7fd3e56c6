/*
 * Leaves a fading trail behind a SpriteRenderer. Start builds a fixed pool of inactive copies of
 * the object, strips their children and this script, and gives each a FadeOutScript. While
 * enableTrailer is set, Update activates one idle copy every interval seconds, matching the
 * current position, rotation, scale, sprite and sorting order. Each copy fades its alpha to zero
 * over duration seconds and then deactivates, returning to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Libra.Unity
{
    /// <summary>
    /// Useage : Put this script on SpriteRenderer object.
    /// Set enableTrailer of any script. ( Prefer when active or disable this object )
    /// </summary>
    [RequireComponent(typeof(SpriteRenderer))]
    public class SpriteTrailerScript : MonoBehaviour
    {
        public bool enableTrailer;
        public float interval = 0.4f;
        public float duration = 0.7f;

        private SpriteRenderer m_OriginSprite;
        private List<SpriteRenderer> m_BackUpList = new List<SpriteRenderer>();
        private float m_LastCopyTime;

        private void Start()
        {
            m_OriginSprite = GetComponent<SpriteRenderer>();

            // The pool size is the most copies visible at once: with the defaults, 0.7 / 0.4 =
            // 1.75, rounded up to 2.
            int backupTimeMax = Mathf.CeilToInt(duration / interval);
            for (int i = 0; i < backupTimeMax; i++)
            {
                // create new image
                GameObject newImage = GameObject.Instantiate(gameObject) as GameObject;

                // destroy child
                int childCount = newImage.transform.childCount;
                // Children are removed so that only the sprite itself is copied.
                for (int childIndex = 0; childIndex < childCount; childIndex++)
                {
                    Destroy(newImage.transform.GetChild(childIndex).gameObject);
                }

                // destroy script
                Destroy(newImage.GetComponent<SpriteTrailerScript>());

                // add fadeout script
                FadeOutScript script = newImage.AddComponent<FadeOutScript>();
                script.duration = duration;

                newImage.SetActive(false);
                m_BackUpList.Add(newImage.GetComponent<SpriteRenderer>());
            }
        }


        private void Update()
        {
            if (enableTrailer && (Time.time - m_LastCopyTime ) > interval)
            {
                foreach (SpriteRenderer item in m_BackUpList)
                {
                    if (!item.gameObject.activeSelf)
                    {
                        item.gameObject.SetActive(true);
                        item.gameObject.transform.position = transform.position;
                        item.gameObject.transform.eulerAngles = transform.eulerAngles;
                        item.gameObject.transform.localScale = transform.localScale;
                        item.sprite = m_OriginSprite.sprite;
                        item.sortingOrder = m_OriginSprite.sortingOrder;
                        break;
                    }
                }
                // When every copy is still fading, none is shown this time, but the timer is still
                // reset.
                m_LastCopyTime = Time.time;
            }
        }
    }

    class FadeOutScript : MonoBehaviour
    {
        private SpriteRenderer m_Sprite;

        public float duration = 0.7f;

        private void Awake()
        {
            m_Sprite = GetComponent<SpriteRenderer>();
        }

        private void OnEnable()
        {
            Color color = m_Sprite.color;
            color.a = 1.0f;
            m_Sprite.color = color;
        }

        private void Update()
        {
            Color color = m_Sprite.color;
            // Alpha falls by 1/duration per second, so from 1 it reaches 0 after duration seconds,
            // 0.7 s by default; the copy then deactivates, and OnEnable resets alpha to 1 on
            // reuse.
            color.a = color.a - (1.0f / duration) * Time.deltaTime;
            if (color.a <= 0.0f)
            {
                color.a = 0.0f;
                gameObject.SetActive(false);
            }
            m_Sprite.color = color;
        }
    }
}
