/*
 * Friend search box. The search button passes the typed name to onTapSearch, unless the name
 * matches AppConst.DeviceId or is empty; in those cases a warning dialog appears instead.
 */
using Libra.Unity.UI;
using UnityEngine.UI;
using Libra;
using SimpleFramework;
using UnityEngine;

public class UISearchFriend : MonoBehaviour {
	[SerializeField]
	private Button m_BtnSearch;
	[SerializeField]
	private Button m_BtnEsc;
	[SerializeField]
	private InputField m_IFName;

	public delegate void DelegateSearch(string name);

	public DelegateSearch onTapSearch = (string a) => {};

	public UnityEngine.Events.UnityAction onTapEsc {
		set {
			this.m_BtnEsc.onClick.AddListener(value);
		}
	}

	// Use this for initialization
	void Awake () {
		m_BtnSearch.onClick.AddListener(delegate() {
			string currentName = m_IFName.text;
			// The AppConst.DeviceId comparison runs first, so that case shows its own warning
			// before the empty check.
			if (currentName.Equals(AppConst.DeviceId)) {
				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_69}"));
			} else if (string.IsNullOrEmpty(currentName)) {
				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_31}"));
			}else {
				onTapSearch(currentName);
			}
		});
	}
}
