/*
 * Lets battle logic start a named animation with a wrap mode and check whether a named animation
 * is playing.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public interface IActor3D
	{
		void PlayAnimation(string name, AnimationWrapMode mode);

		bool IsPlayingAnimation(string name);
	}
}
