// A small working replacement for the DOTween tween library (DG.Tweening): DOMove moves a transform to
// its end position over the duration, and DOTweenAnimation replays its scale tween on DORestart and
// invokes onComplete when it ends. Written from the game's calls, not from DOTween's code.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public class Tweener
    {
        internal Transform target;
        internal Vector3 from;
        internal Vector3 to;
        internal float duration;
        internal float elapsed;
        internal System.Action onEnd;
        internal bool scale;

        internal bool Step(float dt)
        {
            if (!target) return true;
            elapsed += dt;
            float t = duration <= 0 ? 1f : elapsed / duration;
            Vector3 v = Vector3.Lerp(from, to, t);
            if (scale) target.localScale = v; else target.position = v;
            if (t < 1f) return false;
            if (onEnd != null) onEnd();
            return true;
        }
    }

    public static class DOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static bool hooked;

        internal static Tweener Add(Tweener tween)
        {
            if (!hooked)
            {
                hooked = true;
                Engine.frameUpdate += Update;
            }
            tweens.RemoveAll(t => t.target == tween.target && t.scale == tween.scale);
            tweens.Add(tween);
            return tween;
        }

        static void Update()
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.Step(Engine.deltaTime)) tweens.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener { target = target, from = target.position, to = endValue, duration = duration });
        }
    }

    /// <summary>A scale tween from zero to endValueV3 set up on an object, replayed by DORestart.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 1f;
        public Vector3 endValueV3 = Vector3.one;
        public UnityEvent onComplete = new UnityEvent();

        public void DORestart() { DORestart(false); }

        public void DORestart(bool fromHere)
        {
            DOTween.Add(new Tweener { target = transform, from = Vector3.zero, to = endValueV3, duration = duration, scale = true, onEnd = () => onComplete.Invoke() });
        }
    }
}
