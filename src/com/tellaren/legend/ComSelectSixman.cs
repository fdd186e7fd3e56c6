/*
 * Selection handler for a layout of character icons. A tap casts the icon's attached object to
 * PCharacter and passes it to onSelectSixMan. Icon refresh only casts each entry and changes
 * nothing.
 */
using UnityEngine;
using UnityEngine.Assertions;
using Libra.Unity.UI;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;

namespace com.tellaren.legend {

	public class ComSelectSixman : ComSelect {
		
        public delegate void MailAction(PCharacter pCharacter);
		/// <summary>
		/// Starts as an empty delegate, so a tap before any listener is assigned does nothing
		/// instead of throwing.
		/// </summary>
		public MailAction onSelectSixMan = delegate( PCharacter pCharacter) {};
                                    
		protected override void OnInit(){

		}

		protected override void OnIconRefresh(Dictionary<IconView, ComIcon> dic){
			
			foreach( KeyValuePair<IconView, ComIcon> kvp in dic) {
                PCharacter characterData = (PCharacter)kvp.Key.obj;

                ComSixMan characterIcon = (ComSixMan)kvp.Value;  
			}
		}

        protected override void OnTapIcon(IconView iconView)
        {
           onSelectSixMan((PCharacter)iconView.obj);       
        }

    }
}
