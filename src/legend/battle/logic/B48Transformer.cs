/*
 * On creation, turns the creator into a mirror of buffThirdTarget and reports the copied character
 * type; on removal, transforms the creator back.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B48Transformer : Buff
	{
		public B48Transformer()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.NoTrigger;
			buffTip = "变形";
		}

		public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			buffCreator.TransformToCharacterMirror(buffThirdTarget.PosID);
			DoBuffResult doBuffResult = CreateDoBuffResult(buffCreator, buffReceiver, 0, cr, false);
			// The result carries the copied cType in buffRangeValue. If the third target is itself
			// mirroring someone, that mirror's cType is reported instead.
			doBuffResult.buff.buffRangeValue = (int)buffThirdTarget.cType;
			if (buffThirdTarget.isMirroring && buffThirdTarget.cMirror != null)
			{
				doBuffResult.buff.buffRangeValue = (int)buffThirdTarget.cMirror.cType;
			}
			ar.buffResultAfterHitList.Add(doBuffResult);
		}

		public override void DoWhenRemoved(CharacterResult cr, ActionResult ar, Turn turn)
		{
			buffCreator.TransformBackToSelf();
		}
	}
}
