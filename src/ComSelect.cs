/*
 * Base component that adds touch handling to a set of icons and turns taps and long touches into
 * subclass calls with the touched IconView. Build adds or reuses the component. UpdateIconView
 * wires each icon's ComTapObject and then calls OnIconRefresh, and OnDestroy removes the touch
 * setup again. With enableAdd, new icons are merged into the existing map instead of replacing it.
 */
using UnityEngine;
using System.Collections.Generic;
using Libra.Unity.UI;

public abstract class ComSelect : MonoBehaviour, ComIconLayoutGroup.ISelectHandler {

	//选择台可以设定是不是同时拥有多个
	public bool enableAdd = false;

	private IconView m_LastLongTouchIcon = null;
	private Dictionary<IconView, ComIcon> m_IconViewDic = new Dictionary<IconView, ComIcon>();
	private bool m_EnableAnim;

	/// <summary>
	/// Reuses a component of type T already on the object, so repeated Build calls only update
	/// enableAnim, which takes effect on the next UpdateIconView.
	/// </summary>
	public static T Build<T>(GameObject father, bool enableAnim = true) where T: ComSelect {
		T select = father.GetComponent<T>();
		if (select == null) {
			select = father.AddComponent<T>();
		}
		select.m_EnableAnim = enableAnim;
		return select;
	}

    public void Destroy()
    {
        DestroyImmediate(this);
    }

	public void Init() {
		OnInit();
	}

    public void ClearIcons()
    {
        m_IconViewDic.Clear();
        this.OnIconRefresh(m_IconViewDic);
    }

	public void UpdateIconView(Dictionary<IconView, ComIcon> dic) {
		// Dictionary.Add throws on an IconView already present, so with enableAdd each batch must
		// hold only new views.
		if (enableAdd) {
			foreach (KeyValuePair<IconView, ComIcon> obj in dic) {
				ComTapObject comtap= ComTapObject.SetupTouch(obj.Value.gameObject, m_EnableAnim);

				comtap.onTap = TapIcon;
				comtap.onLongTouch = LongTouchIcon;
				comtap.onTouchDown = TouchDownIcon;

				m_IconViewDic.Add (obj.Key, obj.Value);
			}
		}else{
			// The caller's dictionary itself is stored, so later changes the caller makes to it
			// are seen here.
			m_IconViewDic = dic;
			foreach (KeyValuePair<IconView, ComIcon> obj in m_IconViewDic) {
				ComTapObject comtap = ComTapObject.SetupTouch(obj.Value.gameObject, m_EnableAnim);

				comtap.onTap = TapIcon;
				comtap.onLongTouch = LongTouchIcon;
				comtap.onTouchDown = TouchDownIcon;
			}
		}
		OnIconRefresh(m_IconViewDic);
	}

	protected abstract void OnInit();

	protected abstract void OnIconRefresh(Dictionary<IconView, ComIcon> dic);

	protected void TapIcon(GameObject go) {
		ComIcon icon = go.GetComponent<ComIcon>();
		// Finds the IconView by a linear search over the map; a tapped icon that is not in it is
		// ignored.
		foreach (KeyValuePair<IconView, ComIcon> obj in m_IconViewDic) {
			if (icon.Equals(obj.Value)) {
				OnTapIcon(obj.Key);
				break;
			}
		}
	}

	protected void LongTouchIcon(GameObject go, float duration) {
		//由于长按事件会连续执行，需要添加一个bool防止循环执行
		if (m_LastLongTouchIcon == null) {
			ComIcon icon = go.GetComponent<ComIcon>();
			foreach (KeyValuePair<IconView, ComIcon> obj in m_IconViewDic) {
				if (icon.Equals(obj.Value)) {
					m_LastLongTouchIcon = obj.Key;
					OnLongTouchIcon(obj.Key);
					break;
				}
			}
		}
				
	}

	protected abstract void OnTapIcon(IconView iconView);


	protected void TouchDownIcon(GameObject go) {
		m_LastLongTouchIcon = null;
	}

	virtual protected void OnDestroy() {
		foreach (KeyValuePair<IconView, ComIcon> obj in m_IconViewDic) {
			GameObject go = obj.Value.gameObject;
			ComTapObject.UnsetupTouch(go);
		}
	}

	virtual protected void OnLongTouchIcon(IconView iconView) {

	}
}
