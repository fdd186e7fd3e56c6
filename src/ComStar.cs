/*
 * Shows a rarity as the first N of a fixed star array; the enum overload also stores N for
 * recoloring and for a staggered pop-in animation.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ComStar : MonoBehaviour {

    [SerializeField]
    private GameObject[] m_GoStars;

    private int m_rare;

	public void Set(int rare){
		int max = m_GoStars.Length;
		int starCount = rare;
		for(int index = 0;index<max;index++){
			// Example: rare 3 with five stars activates indices 0–2.
			m_GoStars[index].gameObject.SetActive(index < starCount);
		}
	}

	public void Set(ConstantCharacterRare rare){
		Set((int)rare);
        // Only this overload records m_rare, which SetColor and StarAnimation iterate over.
        m_rare = (int)rare;
	}

    public void SetColor(Color color)
    {
        for(int i = 0; i < m_rare; i ++)
        {
            var image = m_GoStars[i].GetComponent<UnityEngine.UI.Image>();
            if (image != null)
            {
                image.color = color;
            }
        }
    }

    public IEnumerator StarAnimation()
    {
        float speedUnit = 1.0f / 60f;
        for(int i = 0; i < m_rare; i ++)
        {
            m_GoStars[i].gameObject.SetActive(true);
            m_GoStars[i].GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 1);
            m_GoStars[i].transform.localScale = new Vector3(2, 2, 2);
            m_GoStars[i].transform.DOScale(0.6f, 5 * speedUnit);
            // Waiting only for the shrink lets each star's settle tween overlap the next star's
            // pop.
            yield return new WaitForSeconds(5 * speedUnit);
            m_GoStars[i].transform.DOScale(1.0f, 3 * speedUnit);

        }
    }
}
