/*
 * Material picker for one forge slot. Refresh lists owned items matching the template id of
 * srcData.itemid, and Confirm reports the chosen piece through onSelectMaterial.
 */
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;

public class UISmithySelectMaterial : MonoBehaviour
{
	public delegate void SelectMaterial(EquipmentData data);

	[SerializeField]
	private ComIconLayoutGroup m_LayoutGroup;

	[SerializeField]
	private Button m_BtnConfirm;

	[SerializeField]
	private Button m_BtnEsc;

	private EquipmentData m_SelectedEquipment;

	public SelectMaterial onSelectMaterial = delegate
	{
	};

	public UnityEngine.Events.UnityAction onTapEsc
	{
		set
		{
			m_BtnEsc.onClick.AddListener(value);
		}
	}

	public void Refresh(EquipmentData srcData)
	{
		// The previous pick is cleared, and a fresh single-select records each new choice, so
		// Confirm does nothing until an icon is chosen again.
		m_SelectedEquipment = null;
		m_LayoutGroup.SetIconData(LegendItemIcon.Create(GameData.GetInstance().GetItemDataByTemplateId(srcData.itemid), false));
		ComSingleSelect comSingleSelect = ComSelect.Build<ComSingleSelect>(base.gameObject);
		comSingleSelect.onSelect = delegate(IconView iconView)
		{
			m_SelectedEquipment = (EquipmentData)iconView.obj;
			return true;
		};
		m_LayoutGroup.SetSelectHandler(comSingleSelect);
		m_LayoutGroup.Build(true);
	}

	private void Awake()
	{
		m_BtnConfirm.onClick.AddListener(delegate
		{
			if (m_SelectedEquipment != null)
			{
				onSelectMaterial(m_SelectedEquipment);
			}
		});
	}
}
