using UnityEngine;

public enum UIUnlockLevelDialogType
{
	/// <summary>
	/// Implicit values: UnlockHard 0, UnlockChapter 1, UnlockStage 2.
	/// </summary>
	UnlockHard = 0,
	UnlockChapter,
	UnlockStage
}
