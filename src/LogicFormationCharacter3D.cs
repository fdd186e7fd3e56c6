/*
 * Shows a character's 3D view in a popup built from its prefab, and finishes this object when the
 * view's image callback fires.
 */
using UnityEngine;
using Libra.Unity.UI;
using Libra.Unity;

public class LogicFormationCharacter3D : LIBUnityUIObj<UIFormationCharacter3D>
{
	public CharacterData characterData;
	public LogicFormationCharacter3D(CharacterData charData):base()
	{
		characterData = charData;
	}
	protected override void OnCreate ()
	{
		base.OnCreate ();
		
		SetPrefab("UI/Formation/UIFormationCharacter3D");

		UIScript.ShowCharacter3D (characterData);

		UIScript.onCharacter3DImg = Finish;
	}
	
	protected override bool GetPop () {
		return 	true;
	}
}
