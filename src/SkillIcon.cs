/*
 * Fills a skill card with its icon, name, cost and type sprites. It colours the cost by comparing
 * it with two other MP values, and toggles a mask over the card.
 */
using UnityEngine;

using UnityEngine.UI;

public class SkillIcon : MonoBehaviour {

	public Image Card;

	[SerializeField]
	private Image Icon;

	[SerializeField]
	private Text Name;

	[SerializeField]
	private Text Mp;

	[SerializeField]
	private Image AttributeIcon;

	[SerializeField]
	private Image RangeIcon;

	[SerializeField]
    private GameObject UnactiveMask;
	


    public void SetIcon(Sprite icon,string name,int mp,int usemp,int chmp,Sprite attributeIcon,Sprite rangeIcon)
    {
        Icon.sprite = icon;
		AttributeIcon.sprite = attributeIcon;
		RangeIcon.sprite = rangeIcon;

		Name.text = name;
        Mp.text = usemp.ToString();

		ShowIcon();

		// When chmp covers usemp, the cost is purple if it differs from mp and near-white if it
		// equals mp, otherwise it is red; e.g. chmp 5, usemp 3, mp 3 gives near-white.
		if (chmp>=usemp)
		{
			if(usemp>mp)
			{
			Mp.color=new Color(230f/255f, 105f/255f, 1f);
			}
			else if(usemp<mp)
			{
			Mp.color=new Color(230f/255f, 105f/255f, 1f);
			}
			else
			{
			Mp.color=new Color(254f/255f, 1f, 1f);
			}
		}
		else
		{
			Mp.color=new Color(254f/255f, 42f/255f, 39f/255f);
		}
    }

	/// <summary>
	/// ShowIcon and HideIcon leave the Mp text and the Card image as they are.
	/// </summary>
	public void ShowIcon()
	{
		Icon.gameObject.SetActive(true);
		Name.gameObject.SetActive(true);
		AttributeIcon.gameObject.SetActive(true);
		RangeIcon.gameObject.SetActive(true);
	}

	public void HideIcon()
	{
		Icon.gameObject.SetActive(false);
		Name.gameObject.SetActive(false);
		AttributeIcon.gameObject.SetActive(false);
		RangeIcon.gameObject.SetActive(false);
	}

    /// <summary>
    /// SetSkillRelease shows the mask and SetSkillCanRelease hides it.
    /// </summary>
    public void SetSkillRelease()
    {
        UnactiveMask.SetActive(true);
    }

	public void SetSkillCanRelease()
	{
		UnactiveMask.SetActive(false);
	}
}
