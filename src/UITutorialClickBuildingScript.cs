/*
 * Points the tutorial highlight at a named building. SetTargetBuilding picks the first
 * TapObjectScript that reports that name, subscribes to its taps and shows the tip. Each Update
 * then projects the building's world position into UI space, so the light follows the camera. A
 * tap on the building calls the base onClick, and OnDestroy removes the listener and resets
 * ignoreTutorialBlock.
 */
using System;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;

public class UITutorialClickBuildingScript : UITutorialScript, ITapObjectListener
{
    private TapObjectScript m_TargetBuilding;

    public void SetTargetBuilding( string buildinName, string tips )
    {
        TapObjectScript[] scripts = UnityEngine.Object.FindObjectsOfType<TapObjectScript>();
        foreach (var item in scripts)
        {
            // Stops at the first match; if none matches, no target is set and UpdatePos does
            // nothing.
            if(item.IsThisBuilding( buildinName ))
            {
                Debug.Log("script "+item.name+" go "+item.gameObject.name);
                m_TargetBuilding = item;
                // Set here and turned back off in OnDestroy, together with the listener removal.
                m_TargetBuilding.ignoreTutorialBlock = true;
                m_TargetBuilding.AddListener( this );
                
                tutorialResource.SetTips(tips);

                UpdatePos();
                break;
            }
        }
    }

    public void OnTapObject( TapObjectScript script )
    {
        onClick();
    }

    protected override void Update()
    {
        base.Update();

        UpdatePos();
    }

    private void UpdatePos()
    {
        if( m_TargetBuilding != null && Camera.main != null )
        {
            // Converts the world position to screen pixels through the main camera, then to
            // root-view coordinates for SetLightPos.
            Vector3 clickPos = Camera.main.WorldToScreenPoint ( m_TargetBuilding.transform.position  );
            
            Vector2 posInRootView = UIRootScript.GetGameScreenPosFromDevicePos( clickPos );
            tutorialResource.SetLightPos( posInRootView, false );

        }
    }

    void OnDestroy()
    {
        if( m_TargetBuilding != null )
        {
            m_TargetBuilding.ignoreTutorialBlock = false;
            m_TargetBuilding.RemoveListener( this );
        }
    }
}
