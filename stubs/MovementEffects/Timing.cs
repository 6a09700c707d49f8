// Stand-in for the More Effective Coroutines plug-in (MovementEffects.Timing; the plug-in is not
// available here): coroutines of floats run on a hidden object that outlives scene loads, so they
// go on whatever happens to their caller. A coroutine yields the scaled time to resume at; a time
// already past waits one frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MovementEffects
{
	public class Timing : MonoBehaviour
	{
		class Routine { public IEnumerator<float> body; public float resumeAt; public int frame; }

		static Timing instance;
		readonly List<Routine> routines = new List<Routine>();

		static Timing Instance
		{
			get
			{
				if (instance) return instance;
				var go = new GameObject("MovementEffects.Timing");
				DontDestroyOnLoad(go);
				return instance = go.AddComponent<Timing>();
			}
		}

		public static float WaitForSeconds(float waitTime) => Time.time + waitTime;

		// Runs the coroutine to its first yield at once.
		public static IEnumerator<float> RunCoroutine(IEnumerator<float> coroutine)
		{
			var r = new Routine { body = coroutine };
			if (Step(r)) Instance.routines.Add(r);
			return coroutine;
		}

		public static void KillCoroutine(IEnumerator<float> coroutine) { if (instance) instance.routines.RemoveAll(r => r.body == coroutine); }

		static bool Step(Routine r)
		{
			r.frame = Time.frameCount;
			try
			{
				if (!r.body.MoveNext()) return false;
				r.resumeAt = r.body.Current;
				return true;
			}
			catch (Exception e) { Debug.LogException(e); return false; }
		}

		void Update()
		{
			foreach (Routine r in routines.ToArray())
				if (r.frame < Time.frameCount && Time.time >= r.resumeAt && !Step(r)) routines.Remove(r);
		}
	}
}
