// Stand-in for the Camera Path Animator asset (bezier camera paths): the animator a "CameraPath/*" prefab carries.
// A play runs for a fixed second of game time from one end of the path to the other, then raises AnimationFinished.
using UnityEngine;

public class CameraPathBezier : MonoBehaviour
{
	public Transform target;
}

public class CameraPathBezierAnimator : MonoBehaviour
{
	public enum modes
	{
		once,
		reverse
	}

	public delegate void AnimationFinishedEventHandler();

	public event AnimationFinishedEventHandler AnimationFinished;

	// Game seconds one play of the path takes.
	const float PlayTime = 1f;

	public CameraPathBezier _bezier;
	public Transform animationTarget;
	public modes mode = modes.once;

	bool playing;
	float _percentage;

	public bool isPlaying
	{
		get { return playing; }
	}

	public float percentage
	{
		get { return _percentage; }
	}

	void Awake()
	{
		if (_bezier == null)
		{
			_bezier = GetComponent<CameraPathBezier>();
		}
		if (_bezier == null)
		{
			_bezier = gameObject.AddComponent<CameraPathBezier>();
		}
	}

	public void Play()
	{
		if (!playing && (_percentage == (mode == modes.reverse ? 0f : 1f)))
		{
			_percentage = mode == modes.reverse ? 1f : 0f;
		}
		playing = true;
	}

	public void Pause()
	{
		playing = false;
	}

	public void Stop()
	{
		playing = false;
		_percentage = mode == modes.reverse ? 1f : 0f;
	}

	public void Seek(float value)
	{
		_percentage = Mathf.Clamp01(value);
	}

	void Update()
	{
		if (!playing)
		{
			return;
		}
		float step = Time.deltaTime / PlayTime;
		_percentage = Mathf.Clamp01(mode == modes.reverse ? _percentage - step : _percentage + step);
		if (_percentage == (mode == modes.reverse ? 0f : 1f))
		{
			playing = false;
			if (AnimationFinished != null)
			{
				AnimationFinished();
			}
		}
	}
}
