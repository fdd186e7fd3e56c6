/*
 * Shows one instance slot in a grid and switches between a filled view, which has a name, an id
 * and a map image, and an empty placeholder view.
 */
using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.UI;

public class ComInstance : ComIcon
{
    [SerializeField]
    private GameObject m_GoActiveInstance;

    [SerializeField]
    private GameObject m_GoInactiveInstance;

    [SerializeField]
    private Text m_TxtName;

    [SerializeField]
    private Text m_TxtId;

	[SerializeField]
	private Image m_ImgInstance;

    /// <summary>
    /// Shows the filled view and hides the empty one, then fills the texts and the image from the
    /// data. A null itemData throws on its first field read.
    /// </summary>
    public void SetInstance( InstanceData itemData )
    {
        m_GoActiveInstance.SetActive(true);
        m_GoInactiveInstance.SetActive(false);
        m_TxtName.text = itemData.name;
        m_TxtId.text = itemData.id;
		PNGs.SetImage(m_ImgInstance , itemData.mapSpriteName , true);
    }
    /// <summary>
    /// Only toggles visibility, so the old name, id and image stay on the hidden filled view.
    /// </summary>
    public void SetEmpty()
    {
        m_GoActiveInstance.SetActive(false);
        m_GoInactiveInstance.SetActive(true);
    }
}
