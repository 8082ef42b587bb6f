// Stand-in for Camera Path Animator (Jasper Stocker): a played path lasts `pathTime` seconds, then raises AnimationFinishedEvent.
using System;
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour
{
	public float pathTime = 3f;
	public event Action AnimationFinishedEvent;
	float time;
	bool playing;

	public void Play () { playing = true; }

	public void Stop () { playing = false; time = 0; }

	void Update ()
	{
		if (!playing) return;
		time += Time.deltaTime;
		if (time < pathTime) return;
		Stop();
		if (AnimationFinishedEvent != null) AnimationFinishedEvent();
	}
}
