/*
 * Holds inspector-set references to the material icon slots and the target equipment icon.
 */
using Libra.Unity.UI;
using UnityEngine;

namespace com.tellaren.legend
{
    public class SmithyIconPosScript : MonoBehaviour
    {
        public ComIcon[] materialList;
        public ComIcon targetEquipment;
    }
}
