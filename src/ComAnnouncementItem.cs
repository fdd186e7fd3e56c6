/*
 * Fills one announcement list entry from AnnouncementData with the subject, the release date and a
 * poster loaded by URL and name. Any serialized reference left unassigned is skipped.
 */
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;
using Drarador.Unity.UI;

public class ComAnnouncementItem : ComIcon
{
	[SerializeField]
	private Text m_TxtName;

	[SerializeField]
	private Text m_TxtData;

	[SerializeField]
	private RawImageGetter m_ImgPosterGetter;

	[SerializeField]
	private GameObject m_ObjNew;

	public void SetContent(AnnouncementData data)
	{
		if (m_TxtName != null)
		{
			m_TxtName.text = data.subject;
		}
		if (m_TxtData != null)
		{
			m_TxtData.text = data.releasedate;
		}
		if (m_ImgPosterGetter != null)
		{
			m_ImgPosterGetter.LoadImage(data.banner.posterUrl, data.banner.posterName, string.Empty);
		}
	}
}
