/*
 * Popup controller for choosing a forge material. It shows the given equipment; when the UI
 * reports a pick, it forwards the choice to onSelectMaterial and then closes with Finish. Escape
 * closes without calling the callback.
 */
using Libra.Unity;
using Libra.Unity.UI;

namespace com.tellaren.legend
{
    public class LogicSmithySelectMaterial : LIBUnityUIObj<UISmithySelectMaterial>
    {
        private EquipmentData m_EquipmentData;
        /// <summary>
        /// An empty default keeps the call in OnCreate valid when no caller subscribes.
        /// </summary>
        public UISmithySelectMaterial.SelectMaterial onSelectMaterial = delegate (EquipmentData data) { };
        public LogicSmithySelectMaterial(EquipmentData data)
        {
            m_EquipmentData = data;
        }
        protected override void OnCreate()
        {
            base.OnCreate();
            SetPrefab("UI/Smithy/UISmithySelectMaterial");
            UIScript.onTapEsc = Finish;
            UIScript.onSelectMaterial = delegate (EquipmentData data)
            {
                onSelectMaterial(data);
                Finish();
            };
            UIScript.Refresh(m_EquipmentData);
        }

        protected override bool GetPop()
        {
            return true;
        }
    }
}
