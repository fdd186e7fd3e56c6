/*
 * Fills the level, name, experience and maximum experience labels from GameData once at Start, and
 * lets callers attach handlers to the system button.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class HUDPlayerAvatar : MonoBehaviour {

	[SerializeField] private Button m_BtnSystem;
	[SerializeField] private Text m_TxtLv;
	[SerializeField] private Text m_TxtNickName;
	[SerializeField] private Text m_TxtExp;
	[SerializeField] private Text m_TxtMaxExp;

	/// <summary>
	/// The setter only adds a listener, so assigning twice leaves both handlers attached.
	/// </summary>
	public UnityAction onTapSystem {
		set {
			m_BtnSystem.onClick.AddListener(value);
		}
	}

	// Use this for initialization
	void Start () {
		GameData gameData = GameData.GetInstance ();
		m_TxtLv.text = string.Empty + gameData.playerLv;
		m_TxtNickName.text = string.Empty + gameData.playerName;
		m_TxtExp.text = string.Empty + gameData.playerExp;
		m_TxtMaxExp.text = "/" + gameData.playerMaxExp;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
