/*
 * Lets a tutorial step attach callbacks to its next-step button; each assignment adds one more
 * listener and keeps the earlier ones.
 */
using Libra.Unity;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TapToNextTutorialScript : UITutorialScript 
{
    [SerializeField]
    private Button m_BtnNextStep;

    public UnityAction onTapNextStep
    {
        set
        {
            m_BtnNextStep.onClick.AddListener( value );    
        }
    }
}
