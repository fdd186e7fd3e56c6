/*
 * Icon for picking a gacha. Refresh shows a fixed ticket image for ticket gachas and loads the
 * button image from the data for all other types. Awake wires the toggle so onSelectGacha fires
 * only when the toggle turns on.
 */
using Libra.Unity.UI;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using Drarador.Unity.UI;

public class ComGachaIcon : ComIcon {

	[SerializeField]
	private Toggle m_Tgl;
	
	[SerializeField]
	private RawImageGetter m_ImgGetter;


	[SerializeField]
	private Image m_ticketImg;

	public UnityAction onSelectGacha = () => {};

	public void Refresh(GachaData data){
		if(data.gachaType == GachaData.GachaType.GachaTicket){
			m_ImgGetter.gameObject.SetActive(false);
			m_ticketImg.gameObject.SetActive(true);
		}else{
			m_ImgGetter.gameObject.SetActive(true);
			m_ticketImg.gameObject.SetActive(false);
			m_ImgGetter.LoadImage(data.btnImgUrl, data.btnImgName, string.Empty);
		}
	}

	public void Select()
	{
		// Setting isOn from code also raises onValueChanged when the value changes, so Select
		// fires onSelectGacha if the toggle was off.
		m_Tgl.isOn = true;
	}

	protected override void Awake () {
		base.Awake ();
		m_Tgl.onValueChanged.AddListener (delegate(bool isOn) {
			if(isOn) {
				onSelectGacha();
			}
		});
	}
}
