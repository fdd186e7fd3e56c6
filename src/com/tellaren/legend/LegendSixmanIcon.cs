/*
 * Icon view for a PCharacter. Create wraps each character and sets obj, so selection handlers can
 * cast it back. OnView finds a ComSixMan under the icon and shows the character.
 */
using Libra.Unity.UI;
using System.Collections.Generic;
using UnityEngine;
using com.tellaren.legend.net.protocol;

namespace com.tellaren.legend
{
    public class LegendSixmanIcon : IconView
    {

        private ComSixMan m_ComSixMan;
        private PCharacter pCharacter;

        /// <summary>
        /// Private, so instances come only from Create, which also fills obj.
        /// </summary>
        private LegendSixmanIcon(PCharacter character)
        {
            pCharacter = character;
        }

        public override void OnView()
        {
            m_ComSixMan = comIcon.GetComponentInChildren<ComSixMan>();
            m_ComSixMan.Show(pCharacter);
        }

        public static List<IconView> Create(List<PCharacter> charalist)
        {
            List<IconView> list = new List<IconView>();
            foreach (PCharacter character in charalist)
            {
                IconView iconView = new LegendSixmanIcon(character);
                iconView.obj = (object)character;
                list.Add(iconView);
            }

            return list;

        }

    
    }
}
