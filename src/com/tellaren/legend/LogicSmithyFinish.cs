/*
 * Popup controller that loads the forge-result prefab and shows the given equipment through
 * Refresh. Tapping escape closes it with Finish. GetPop is overridden to return true.
 */
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;

namespace com.tellaren.legend
{
    public class LogicSmithyFinish : LIBUnityUIObj<UISmithyFinish>
    {
        private EquipmentData m_EquipmentData;

        public LogicSmithyFinish(EquipmentData data)
        {
            m_EquipmentData = data;
        }

        protected override void OnCreate()
        {
            base.OnCreate();
            SetPrefab("UI/Smithy/UISmithyFinish");
            UIScript.onTapEsc = Finish;
            UIScript.Refresh(m_EquipmentData);
        }

        protected override bool GetPop()
        {
            return true;
        }
    }
}
