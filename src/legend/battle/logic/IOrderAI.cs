/*
 * An AI gets an integer id through Init, and CreateOrder returns an Order for a character id using
 * the BattleManager.
 */
namespace legend.battle.logic
{
	public interface IOrderAI
	{
		void Init(int aiID);

		Order CreateOrder(int charID, BattleManager battleManager);
	}
}
