/*
 * Exposes back and browse buttons. Each setter adds the given action as another click listener, so
 * assigning twice leaves both actions registered.
 */
using UnityEngine.UI;
using Libra.Unity.UI;

public class UIFormationCity : BaseUGUI {
    [UnityEngine.SerializeField]
    private Button m_BtnBack;
    [UnityEngine.SerializeField]
    private Button m_BtnBrowse;

    public UnityEngine.Events.UnityAction onTapBack {
        set {
            m_BtnBack.onClick.AddListener (value);
        }
    }

    public UnityEngine.Events.UnityAction onTapBrowse {
        set {
            m_BtnBrowse.onClick.AddListener (value);
        }
    }
}
