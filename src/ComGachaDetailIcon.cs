/*
 * Shows a gacha detail banner image loaded from the data's URL and name. Assigning onTapDetail
 * removes every earlier click listener on the detail button.
 */
using Libra.Unity.UI;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using Drarador.Unity.UI;

public class ComGachaDetailIcon : ComIcon {

	[SerializeField]
	private Button m_BtnDetail;
	
	[SerializeField]
	private RawImageGetter m_ImgGetter;

	public UnityAction onTapDetail{
		set {
			m_BtnDetail.onClick.RemoveAllListeners();
			m_BtnDetail.onClick.AddListener(value);
		}
	}

	public void Refresh(GachaDetailData data){
		m_ImgGetter.LoadImage(data.imgUrl, data.imgName, string.Empty);
	}
}
