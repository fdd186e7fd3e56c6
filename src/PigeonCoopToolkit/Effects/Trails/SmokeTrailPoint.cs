/*
 * Trail point that, after the base update, drifts by RandomVec per second of elapsed time.
 */
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
    public class SmokeTrailPoint : PCTrailPoint 
    {
        public Vector3 RandomVec;

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
            Position += RandomVec*deltaTime;
        }
    }
}
