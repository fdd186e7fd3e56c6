using UnityEngine.UI;

/// <summary>
/// Wraps a UI Toggle so script code can attach a value to it and hear its changes with that value.
/// </summary>
public class ToggleUtils
{
	public delegate void DoToggle(bool isOn, object obj);
	public DoToggle onToggle;

	private Toggle _toggle;

	private object _obj;

	public ToggleUtils(Toggle toggle)
	{
		_toggle = toggle;
		_toggle.onValueChanged.AddListener(OnValueChanged);
	}

	public bool IsOn
	{
		get { return _toggle.isOn; }
		set { _toggle.isOn = value; }
	}

	public void BindObj(object obj)
	{
		_obj = obj;
	}

	private void OnValueChanged(bool isOn)
	{
		if (onToggle != null)
			onToggle(isOn, _obj);
	}
}
