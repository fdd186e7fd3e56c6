using UnityEngine;
using UnityEngine.EventSystems;

namespace Libra.Unity.UI
{
    /// <summary>
    /// 拖动目标，挂载拖动逻辑的目标上
    /// </summary>
    public class DragMeTarget : MonoBehaviour
    {
    }
}
