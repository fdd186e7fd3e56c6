/*
 * Pairs a Unity UI Dropdown with a list of bound objects, so a selected row yields an object and
 * not just text. Each selection change is reported to onTapItem with the row index and the bound
 * object. BindOption appends a row and its value at the same position, and GetValueObject reads
 * the value at the dropdown's current index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DropdownListUtils
{
	private bool _startup = false;

	private Dropdown _dropdown;

	/// <summary>
	/// 点中列表的回调。index为当前选中的列表序
	/// </summary>
	public delegate void TapItem(byte index, object val);
	public TapItem onTapItem;

	public DropdownListUtils(Dropdown dropdown)
	{
		_dropdown = dropdown;
		// The index is narrowed to byte, so row 256 reaches the callback as 0.
		_dropdown.onValueChanged.AddListener(index => { if (onTapItem != null) onTapItem((byte)index, GetValueObject()); });
	}

	// 存储选项列表关系的list
	private List<object> _valList = new List<object>();

	// 获取当前选项的值
	public object GetValueObject()
	{
		// Returns null when nothing was bound, even if rows were added with AddOption.
		if (_valList.Count == 0)
			return null;

		_startup = true;
		int index = _dropdown.value;
		return _valList[index];
	}

	public void AddOption(string text)
	{
		Dropdown.OptionData od = new Dropdown.OptionData();
		od.text = text;

		_dropdown.options.Add(od);

		BaseUtils.RefreshAnUIImage(_dropdown.gameObject);
	}

	public void BindOption(string text, object val)
	{
		Dropdown.OptionData od = new Dropdown.OptionData();
		od.text = text;

		_dropdown.options.Add(od);
		// The value is kept at the same position as its row, so that dropdown.value can index
		// _valList.
		_valList.Add(val);

		BaseUtils.RefreshAnUIImage(_dropdown.gameObject);
	}

	public void ClearOptions()
	{
		_dropdown.options.Clear();
		_valList.Clear();

		BaseUtils.RefreshAnUIImage(_dropdown.gameObject);
	}

	public void SetValue(int value)
	{
		_dropdown.value = value;
	}
}
