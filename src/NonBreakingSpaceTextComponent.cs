/*
 * Replaces every ordinary space in the Text with a non-breaking space each time its vertices are
 * marked dirty, so lines do not wrap at spaces.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class NonBreakingSpaceTextComponent : MonoBehaviour
{

    protected Text text;

    //&#160;
    
    public static readonly string no_breaking_space = "\u00A0";

    void Awake()
    {
        text = GetComponent<Text>();
        text.RegisterDirtyVerticesCallback(OnTextChange);

    }

    public void OnTextChange()
    {
        if (text.text.Contains( ' '.ToString() )) // 一个空格
        {
            text.text = text.text.Replace(" ", no_breaking_space);
        }
    }
    
}
