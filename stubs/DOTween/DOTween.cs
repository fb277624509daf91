// Small working replacement of DOTween (DG.Tweening): DOMove tweens a transform's position for
// real, advanced each frame by the Unity stand-in; SetLoops repeats it (-1 forever), Yoyo going
// back and forth. Linear easing.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }

    public class Tweener
    {
        static readonly List<Tweener> running = new List<Tweener>();
        static bool ticking;

        readonly Transform target;
        Vector3 from, to;
        readonly float duration;
        float elapsed;
        int loops = 1, done;
        LoopType loopType;

        internal Tweener(Transform target, Vector3 to, float duration)
        {
            this.target = target; from = target.position; this.to = to; this.duration = duration;
            if (!ticking) { ticking = true; Host.frameTick += TickAll; }
            running.Add(this);
        }

        public Tweener SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops; this.loopType = loopType;
            return this;
        }

        static void TickAll()
        {
            foreach (Tweener t in running.ToArray())
                if (t.target == null || !t.Tick()) running.Remove(t);
        }

        // Advances the tween; false once all its loops are played.
        bool Tick()
        {
            elapsed += Time.deltaTime;
            while (elapsed >= duration)
            {
                target.position = to;
                done++;
                if (loops >= 0 && done >= loops) return false;
                elapsed -= duration;
                if (loopType == LoopType.Yoyo) { Vector3 swap = from; from = to; to = swap; }
                else target.position = from;
            }
            target.position = Vector3.Lerp(from, to, elapsed / duration);
            return true;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, endValue, duration);
        }
    }
}
