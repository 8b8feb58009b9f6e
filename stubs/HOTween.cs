// Stand-in for the HOTween plug-in (Holoville.HOTween), written from the game's calls, not HOTween's
// code: To moves a Transform's position along the waypoints of its HOPath, linear, optionally facing
// along the path and looping; a driver object that Init (or the first To) starts advances the tweens.
using System;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween.Path;

namespace Holoville.HOTween
{
    public enum EaseType { Linear }
    public enum LoopType { Restart }

    public static class HOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();

        public static void Init(bool permanentInstance, bool renameInstance, bool allowOverwrite)
        {
            if (GameObject.Find("HOTween") == null) new GameObject("HOTween").AddComponent<HOTweenDriver>();
        }

        public static Tweener To(Transform target, float duration, TweenParms parms)
        {
            Init(true, true, true);
            Tweener tween = new Tweener { target = target, duration = duration, parms = parms };
            tweens.Add(tween);
            return tween;
        }
    }

    public class TweenParms
    {
        internal PlugVector3Path path;
        internal int loops = 1;
        internal Action onComplete;

        /// <summary>Only "position" along a path is tweened.</summary>
        public TweenParms Prop(string property, PlugVector3Path path) { this.path = path; return this; }

        /// <summary>-1 loops for ever.</summary>
        public TweenParms Loops(int loops, LoopType loopType) { this.loops = loops; return this; }
        public TweenParms Ease(EaseType easeType) { return this; }
        public TweenParms OnComplete(Action callback) { onComplete = callback; return this; }
    }

    public class Tweener
    {
        internal Transform target;
        internal float duration;
        internal double elapsed;
        internal TweenParms parms;
        int loopsDone;

        /// <summary>False once it has ended or its target is gone.</summary>
        internal bool Advance(float deltaTime)
        {
            if (target == null) return false;
            elapsed += deltaTime;
            if (elapsed >= duration && (parms.loops < 0 || loopsDone + 1 < parms.loops))
            {
                elapsed -= duration;
                loopsDone++;
            }
            bool done = elapsed >= duration;
            parms.path.Place(target, done ? 1 : (float)(elapsed / duration));
            if (done && parms.onComplete != null) parms.onComplete();
            return !done;
        }
    }

    public class HOTweenDriver : MonoBehaviour
    {
        void Update()
        {
            foreach (Tweener tween in HOTween.tweens.ToArray())
                if (!tween.Advance(Time.deltaTime)) HOTween.tweens.Remove(tween);
        }
    }
}

namespace Holoville.HOTween.Path
{
    /// <summary>The waypoints of a path, set by the host.</summary>
    public class HOPath : MonoBehaviour
    {
        public Vector3[] nodes = new Vector3[0];
        public PlugVector3Path MakePlugVector3Path() { return new PlugVector3Path { nodes = nodes }; }
    }

    public class PlugVector3Path
    {
        internal Vector3[] nodes;
        bool orient;

        public PlugVector3Path OrientToPath() { orient = true; return this; }

        /// <summary>Puts the target at the fraction f of the path's length.</summary>
        internal void Place(Transform target, float f)
        {
            float total = 0;
            for (int i = 1; i < nodes.Length; i++) total += Vector3.Distance(nodes[i - 1], nodes[i]);
            float left = f * total;
            for (int i = 1; i < nodes.Length; i++)
            {
                float length = Vector3.Distance(nodes[i - 1], nodes[i]);
                if (left > length && i < nodes.Length - 1) { left -= length; continue; }
                target.position = Vector3.Lerp(nodes[i - 1], nodes[i], length > 0 ? left / length : 1);
                if (orient) target.LookAt(nodes[i] + (nodes[i] - nodes[i - 1]));
                return;
            }
        }
    }
}
