/*
 * Text help page view: SetText shows the text in its label, and ESC exposes the close button to
 * the controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHelpPage : MonoBehaviour {
	public	ScrollRect scrollRect;
	[SerializeField]
	private UnityEngine.UI.Text m_UIText;
	[SerializeField]
	private Button m_EscBtn;
    private bool setContent = false;
    protected float time;
	private string m_Text;
	public Button ESC {
		get {
			return m_EscBtn;
		}
	}
	public void SetText(string text){
		m_Text = text;
		m_UIText.text = m_Text;
	}
	void Update () {
	}
}
