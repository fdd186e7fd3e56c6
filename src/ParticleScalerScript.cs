/*
 * Before each camera renders the object, passes its root's camera-space position and its world
 * scale to the material.
 */
using UnityEngine;

public class ParticleScalerScript : MonoBehaviour {
	
		public ParticleScalerScript()
		{
		}

		private void OnWillRenderObject()
		{
			GetComponent<Renderer>().material.SetVector("_Position", Camera.current.worldToCameraMatrix.MultiplyPoint(transform.root.position));
			GetComponent<Renderer>().material.SetVector("_Scale", transform.lossyScale);
		}
}
