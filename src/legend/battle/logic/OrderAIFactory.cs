/*
 * Maps an AI strategy code to an order-choosing implementation through one shared instance. Code 1
 * gives weight-based, 2 gives sequence-based, and any other value falls back to weight-based. Each
 * call returns a new object.
 */
using UnityEngine; 
namespace legend.battle.logic
{
    public class OrderAIFactory
    {
        protected static OrderAIFactory instance = new OrderAIFactory();

        public OrderAIFactory()
        {
            
        }

        public static OrderAIFactory GetInstance()
        {
            return instance;
        }

        public IOrderAI CreateOrderAI(int aiStrategyType)
        {
            if (aiStrategyType == 1)//by weight
            {
                return new OrderAIByWeight();
            }
            else if (aiStrategyType == 2)//by sequence
            {
                return new OrderAIBySequence();
            }
            else
            {
                return new OrderAIByWeight();
            }
        }
    }
}
