/*
 * Selection list of tournament rank entries: tapping an icon casts its attached object to
 * PTournamentRank and passes it to onSelectTournamentRank.
 */
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using Libra.Unity.UI;

public class ComSelectTournamentRank : ComSelect
{
    public delegate void MailAction(PTournamentRank pCharacter);

    static MailAction ail;
    /// <summary>
    /// Defaults to a no-op so OnTapIcon can invoke it without a null check, unless someone assigns
    /// null.
    /// </summary>
    public MailAction onSelectTournamentRank = (PTournamentRank pCharacter) =>
	{
		return;
	};

    protected override void OnInit()
    {

    }

    protected override void OnIconRefresh(Dictionary<IconView, ComIcon> dic)
    {
        foreach (var item in dic)
        {
            PTournamentRank pCharacter = (PTournamentRank)item.Key.obj;
            ComTournamentRankIcon icon = (ComTournamentRankIcon)item.Value;
        }
    }

    protected override void OnTapIcon(IconView iconView)
    {
        PTournamentRank pCharacter = (PTournamentRank)iconView.obj;
        onSelectTournamentRank(pCharacter);
    }
}
