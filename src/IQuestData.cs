/*
 * Quest entry data: link target, ids, texts, progress as a count over a total, rewards and
 * ConstantQuestState.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IQuestData
{
	TaskLink GetLink();

	int GetId();

	int GetLine();

	string GetQuestName();

	string GetQuestDesc();

	int GetQuestFinishCount();

	int GetQuestFinishTotal();

	List<IItemData> GetItemRewardList();

	List<CharacterData> GetCharacterRewardList();

	ConstantQuestState GetQuestState();
}
