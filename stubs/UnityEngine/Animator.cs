// Stand-in for UnityEngine.Animator / AnimatorStateInfo: keeps parameters and the played state; one-second clips
// whose normalizedTime runs with speed in game time.
using System.Collections.Generic;

namespace UnityEngine {
	public class Animator : Behaviour {
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state = "";
		float since, startTime, rate = 1f;
		float Normalized { get { return startTime + (Time.time - since) * rate; } }
		public float speed { get { return rate; } set { startTime = Normalized; since = Time.time; rate = value; } }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		/// <summary>
		/// The value is dropped, so no float parameter is kept; Unity stores it for the
		/// controller's transitions and blend trees.
		/// </summary>
		public void SetFloat(string name, float value) { }
		public void SetTrigger(string name) { parameters[name] = true; }
		public void ResetTrigger(string name) { parameters[name] = false; }
		public void Play(string stateName, int layer, float normalizedTime) {
			state = stateName;
			startTime = normalizedTime;
			since = Time.time;
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state, normalizedTime = Normalized }; }
	}

	public struct AnimatorStateInfo {
		internal string state;
		public float normalizedTime;
		public bool IsName(string name) { return state == name || state.EndsWith("." + name); }
	}
}
