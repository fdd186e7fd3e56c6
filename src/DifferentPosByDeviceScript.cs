/*
 * Moves this object's local position to one of three preset transforms, chosen once in Awake by
 * whichever of three height-to-width ratios is closest to the screen's. If updateInRuntime is set,
 * it keeps copying that preset's position every frame.
 */
using UnityEngine;

public class DifferentPosByDeviceScript : MonoBehaviour
{
		public Transform iphone169Pos;
		public Transform iphone32Pos;
		public Transform ipad43Pos;

		public bool updateInRuntime;

		private Transform m_TargetTrans;

		void Awake ()
		{
				// A 960 by 640 screen gives 640 / 960 = 0.667, nearest r2, so iphone32Pos is
				// chosen.
				float r = (float)Screen.height / (float)Screen.width;
				float r1 = 0.5625f; // iphone5, iphone6
				float r2 = 0.66666666f;
				float r3 = 0.75f;

				float checkR1 = Mathf.Abs (r - r1);
				float checkR2 = Mathf.Abs (r - r2);
				float checkR3 = Mathf.Abs (r - r3);

				if (checkR1 < checkR2 && checkR1 < checkR3) {
						m_TargetTrans = iphone169Pos;
				} else if (checkR2 < checkR1 && checkR2 < checkR3) {
						m_TargetTrans = iphone32Pos;
				} else if (checkR3 < checkR1 && checkR3 < checkR2) {
						m_TargetTrans = ipad43Pos;
				}

				transform.localPosition = m_TargetTrans.localPosition;
		}

		void Update ()
		{
				if (updateInRuntime) {
						transform.localPosition = m_TargetTrans.localPosition;
				}
		}
}
