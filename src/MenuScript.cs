using UnityEngine;

public class MenuScript : UIMenuBase {
	/// <summary>
	/// Only the first six entries of btns are wired; a shorter array throws at Start.
	/// </summary>
	protected const int btnCount = 6;
	public GameObject[] btns;

	// Use this for initialization
	void Start () {
		for (int i = 0; i < btnCount; i++) 
		{
			AddBtnDelegateEvent(btns[i], OnBtns);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnBtns(GameObject _obj)
	{
		for (int i = 0; i < btnCount; i++)
		{
			if(_obj == btns[i])
			{
				// Button i loads scene i+1, so scene 0 is never loaded from here.
				Application.LoadLevel(i+1);
			}
		}
	}
}
