/*
 * Character sort that keeps the base order but moves the player's current volunteer character to
 * the front, and adds a volunteer sub-view to that character's icon.
 */
using System.Collections.Generic;
using Libra.Unity;
using Libra.Unity.UI;

public class VolunteerSetCharSort : CharSort
{

    public VolunteerSetCharSort()
    {
    }

    override public List<IconView> Sort(List<IconView> list)
    {
        List<IconView> sortList = base.Sort(list);
        // Only the first match moves. Example: the volunteer at index 4 is removed and inserted at
        // 0, and entries 0 to 3 shift to 1 to 4.
        for (int i = 0; i < sortList.Count; i++)
        {
            if(GameData.GetInstance().Player.playerFight.volunteerId == ((CharacterData)sortList[i].obj).id)
            {
                IconView view  = sortList[i];
                sortList.RemoveAt(i);
                sortList.Insert(0, view);
                break;
            }
        }
        return sortList;
    }

    override public void AddSubView(ComIcon icon, CharacterData charData)
    {
        // Other characters get nothing added here.
        if (charData.id == GameData.GetInstance().Player.playerFight.volunteerId)
        {
            icon.AddSubView("CurrentFormationSerialNum", new LegendSubVolunteerIcon());
        }
    }
}
