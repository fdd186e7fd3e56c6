/*
 * Shows an empty character slot in the arena grid by setting the avatar to a 100 by 100 empty
 * sprite, and removes that image object on destroy.
 */
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;

public class LegendChallengeArenaGridIcon : LegendBaseIcon
{
	public override void OnView()
	{
		Image image = base.GetImage("Avatar", true);
		image.rectTransform.sizeDelta = new Vector2(100f, 100f);
		IconHelper.SetImage(image, "character_empty_D");
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		Image image = base.GetImage("Avatar", true);
		Object.DestroyImmediate(image.gameObject);
	}
}
