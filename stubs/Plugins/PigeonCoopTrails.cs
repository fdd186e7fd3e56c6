// Stand-in for the Pigeon Coop Toolkit trails asset (Better Trails): the trail point the game's smoke trail derives from.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
	public class PCTrailPoint
	{
		public Vector3 Position;

		public virtual void Update(float deltaTime)
		{
		}
	}
}
