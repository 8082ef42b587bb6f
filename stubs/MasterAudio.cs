// Stand-in for Master Audio (Dark Tonic): nothing sounds; it prints what would play and at which volume.
using System;
using UnityEngine;

namespace DarkTonic.MasterAudio { internal class Placeholder { } }

public static class MasterAudio
{
	public static float PlaylistMasterVolume = 1f;
	public static float MasterVolumeLevel = 1f;

	internal static void Reset () { PlaylistMasterVolume = MasterVolumeLevel = 1f; }

	// A sound's volume: the caller's share of its group's volume (the group object is named after the sound) and of the master volume.
	static float Volume (string sType, float volumePercentage)
	{
		float v = volumePercentage * MasterVolumeLevel;
		foreach (MasterAudioGroup g in UnityEngine.Object.FindObjectsOfType<MasterAudioGroup>())
			if (g.name == sType) v *= g.groupMasterVolume;
		return v;
	}

	public static void PlaySound (string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null, bool isChaining = false, bool isSingleSoundPlayed = false)
	{
		// The pitch, chaining and single-sound arguments are ignored here, whereas Master Audio
		// applies a given pitch to the variation it plays.
		float v = Volume(sType, volumePercentage);
		Debug.Log("MasterAudio: play " + sType + (variationName != null ? "/" + variationName : "") + " at volume " + v + (delaySoundTime > 0 ? " after " + delaySoundTime + " s" : ""));
	}

	public static void PlaySound3DAtTransformAndForget (string sType, Transform sourceTrans, float volumePercentage = 1f)
	{
		Debug.Log("MasterAudio: play " + sType + " at volume " + Volume(sType, volumePercentage) + " from " + sourceTrans.name);
	}

	public static void StopMixer () { Debug.Log("MasterAudio: stop all sounds"); }
}

public class PlaylistController : MonoBehaviour
{
	float volume = 1f, target = 1f, rate;
	Action faded;

	public void TriggerPlaylistClip (string clipName)
	{
		Debug.Log("MasterAudio: play music " + clipName + " at volume " + volume * MasterAudio.PlaylistMasterVolume);
	}

	public void FadeToVolume (float targetVolume, float fadeTime, Action callback = null)
	{
		target = targetVolume;
		faded = callback;
		rate = Mathf.Abs(target - volume) / fadeTime;
		if (fadeTime <= 0 || volume == target) { volume = target; Faded(); }
	}

	void Update ()
	{
		if (volume == target) return;
		volume = Mathf.MoveTowards(volume, target, rate * Time.deltaTime);
		if (volume == target) Faded();
	}

	void Faded ()
	{
		Debug.Log("MasterAudio: music at volume " + volume * MasterAudio.PlaylistMasterVolume);
		Action a = faded;
		faded = null;
		if (a != null) a();
	}
}

public class MasterAudioGroup : MonoBehaviour
{
	public float groupMasterVolume = 1f;
}
