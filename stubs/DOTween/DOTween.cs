// Stand-in for the DOTween plug-in (DG.Tweening; the plug-in is not available here): it keeps the
// live tweens, so that KillAll stops every move that was started.
using System.Collections.Generic;

namespace DG.Tweening
{
	public class Tween
	{
		public object target;
		bool killed;
		public bool IsActive() => !killed;
		public void Kill() { killed = true; DOTween.tweens.Remove(this); }
	}

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();

		internal static Tween Add(object target)
		{
			var t = new Tween { target = target };
			tweens.Add(t);
			return t;
		}

		public static int KillAll()
		{
			int n = tweens.Count;
			foreach (Tween t in tweens.ToArray()) t.Kill();
			return n;
		}
	}
}
