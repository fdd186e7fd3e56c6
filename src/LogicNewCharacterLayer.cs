/*
 * Opens the new-character screen as a popup layer around a CharacterData, either built from a
 * PCharacter with Self ownership or passed in directly. OnCreate saves the scene's ambient light
 * and overrides it for the display. It then loads the prefab and hands the character to
 * UINewCharacterLayer, whose escape callback finishes the layer. OnDestroy restores the saved
 * lighting.
 */
using System;
using Libra.Unity.UI;
using UnityEngine;
using com.tellaren.legend.net.protocol;
using Object = UnityEngine.Object;


public class LogicNewCharacterLayer : LIBUnityUIObj<UINewCharacterLayer>
{
    public CharacterData m_CharData;

    #region

    private float originalAmbientIntensity;
    private Color originalAmbientColor;

    #endregion
    public LogicNewCharacterLayer(PCharacter character)
	{
        m_CharData = new CharacterData (character, legend.battle.logic.CharacterOwnership.Self, null);
	}

	public LogicNewCharacterLayer(CharacterData charData)
    {
        m_CharData = charData;
    }

    protected override void OnCreate()
	{
		base.OnCreate();

        // Saved only as r, g and b; the restore rebuilds it with the Color constructor's default
        // alpha of 1.
        originalAmbientColor = new Color(RenderSettings.ambientLight.r, RenderSettings.ambientLight.g, RenderSettings.ambientLight.b);
        originalAmbientIntensity = RenderSettings.ambientIntensity;

        RenderSettings.ambientIntensity = 1;

        RenderSettings.ambientLight = new Color(156f / 255f, 156f / 255f, 156f / 255f);

		SetPrefab ("UI/Settlement/UINewCharacterLayer");
		UIScript.SetCharacter (m_CharData);
		UIScript.onEsc = Finish;
	}

    protected override void OnDestroy()
    {
		base.OnDestroy();

        RenderSettings.ambientIntensity = originalAmbientIntensity;
        RenderSettings.ambientLight = new Color(originalAmbientColor.r, originalAmbientColor.g, originalAmbientColor.b);
    }

	protected override bool GetPop()
    {
		return true;
	}
}
