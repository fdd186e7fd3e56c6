/*
 * Each save/load row stores its index through Init and passes that index to SaveBtnEvent or
 * LoadBtnEvent when the matching button is clicked. Nothing happens if no handler is assigned.
 */
using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.UI;

public class FormationItemSaveLoadScript : BaseUGUI
{
	public GameObject saveBtn;
	public GameObject loadBtn;

	public InputField name;

	public delegate void BtnEvent(int i);

	public BtnEvent SaveBtnEvent;
	public BtnEvent LoadBtnEvent;

	private int index;

	// Use this for initialization
	void Start ()
	{
		AddBtnDelegateEvent(saveBtn, OnSaveBtn);
		AddBtnDelegateEvent(loadBtn, OnLoadBtn);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Until this is called, every click reports index 0.
	/// </summary>
	public void Init(int i)
	{
		index = i;
	}

	private void OnSaveBtn(GameObject obj)
	{
		if (SaveBtnEvent != null)
		{
			SaveBtnEvent (index);
		}
	}

	private void OnLoadBtn(GameObject obj)
	{
		if (LoadBtnEvent != null)
		{
			LoadBtnEvent(index);
		}
	}
}
