/*
 * Receives a hit event from a character's animation and forwards it to the injected IHitProcess.
 * It does this only for ranged summon attacks, passing the stored one-time result, index and
 * action result.
 */
using UnityEngine;

namespace legend.battle.logic
{		
	/// <summary>
	/// 角色模型动画事件监听匹配器用来调用OnHit方法
	/// </summary>
	public class CharacterAnimationEventCallBack : MonoBehaviour {
		
		public AttackerAniType aniType = AttackerAniType.RunAndMelee; 
        public bool isFlyings = false;
		public OneTimeResult otr;				
		public ActionResult ar;
		private IHitProcess hitProcess;
		
		
		public int index;
		
		public void SetHitInterface(IHitProcess iHP)
		{
			hitProcess = iHP;
		}
		
		void Start () {
		
		}
		
		void Update () {
		
		}
		
		/// <summary>
		/// Unity animation events can call this private method by name. It does nothing unless the
		/// type is RangeSummonAttack and a handler has been set.
		/// </summary>
		private void OnHit()
		{
			if(aniType == AttackerAniType.RangeSummonAttack && hitProcess != null)
			{
				hitProcess.OnHitProcessRange(otr, 0, index, ar);
			}
		}
	}
}
