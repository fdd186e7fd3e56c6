/*
 * Pulses an image's alpha and the object's scale forever with DOTween, using AnimationCurves built
 * in the constructor as the easing.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
public class ProtectTimesEffect : MonoBehaviour {
	
	[SerializeField]
	private Image image;

	AnimationCurve 	alphaAnimationCure;
	AnimationCurve  scaleAnimationCure;

	public	float	Duration = 5f;
	public	float	alpha = 0.2f;
	
	Keyframe[] alphakeyFrame = new Keyframe[3];

	Keyframe[] scalekeyFrame = new Keyframe[3];

	public ProtectTimesEffect()
	{
		// Alpha key values 0, 1, 0 make each cycle rise to the fade target and fall back again.
		alphakeyFrame[0].value =0;
		alphakeyFrame[1].value =1;
		alphakeyFrame[2].value =0;

		alphakeyFrame[0].time  =0.1f;
		alphakeyFrame[1].time =2.5f;
		alphakeyFrame[2].time  =5f;

		scalekeyFrame[0].value =1f;
		scalekeyFrame[1].value =1.3f;

		scalekeyFrame[0].time  =2.5f;
		scalekeyFrame[1].time  =5f;



		alphaAnimationCure	= new AnimationCurve(alphakeyFrame);
		scaleAnimationCure = new AnimationCurve(scalekeyFrame);
	}
	void Start () {
		// SetLoops(-1) repeats both tweens without end, each lasting Duration seconds per loop.
		image.DOFade(1f,Duration).SetEase(alphaAnimationCure).SetLoops(-1);
		transform.DOScale(1.1f,Duration).SetEase(scaleAnimationCure).SetLoops(-1);
	}
	
	void Update () {
	
	}


}
