// Stand-in for DOTween (DG.Tweening): a small replacement doing just what the game's scripts use.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public enum RotateMode
    {
        LocalAxisAdd
    }

    public abstract class Tween
    {
        internal abstract bool Alive();

        internal abstract float Step(float dt);

        internal abstract void Restart();
    }

    internal sealed class Tweener : Tween
    {
        readonly Object target;
        readonly float duration;
        readonly Action begin;
        readonly Action<float> apply;
        bool started;
        float elapsed;

        internal Tweener(Object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
        }

        internal override bool Alive()
        {
            return target != null;
        }

        internal override float Step(float dt)
        {
            if (!started)
            {
                begin();
                started = true;
            }
            elapsed += dt;
            // Progress is linear here, whereas real DOTween eases tweens with Ease.OutQuad unless
            // another ease is set.
            apply(duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1);
            return elapsed - duration;
        }

        internal override void Restart()
        {
            elapsed = 0;
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> tweens = new List<Tween>();
        int index;
        int loops = 1;
        int played;

        public Sequence Append(Tween tween)
        {
            DOTween.Remove(tween);
            tweens.Add(tween);
            return this;
        }

        public Sequence SetLoops(int loops)
        {
            this.loops = loops;
            return this;
        }

        public Sequence Play()
        {
            return DOTween.Add(this);
        }

        internal override bool Alive()
        {
            return tweens.TrueForAll(tween => tween.Alive());
        }

        internal override float Step(float dt)
        {
            while (index < tweens.Count)
            {
                dt = tweens[index].Step(dt);
                if (dt < 0)
                {
                    return dt;
                }
                index++;
            }
            played++;
            if (loops >= 0 && played >= loops)
            {
                return dt;
            }
            Restart();
            return -1;
        }

        internal override void Restart()
        {
            index = 0;
            foreach (Tween tween in tweens)
            {
                tween.Restart();
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();
        static DOTweenComponent runner;

        public static void Init()
        {
            if (runner == null)
            {
                GameObject holder = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(holder);
                runner = holder.AddComponent<DOTweenComponent>();
            }
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            Init();
            if (!active.Contains(tween))
            {
                active.Add(tween);
            }
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            active.Remove(tween);
        }

        internal static void Update(float dt)
        {
            foreach (Tween tween in active.ToArray())
            {
                if (!tween.Alive() || tween.Step(dt) >= 0)
                {
                    active.Remove(tween);
                }
            }
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMoveX(this Transform target, float to, float duration)
        {
            float from = 0;
            return Start(target, duration, () => from = target.position.x, t =>
            {
                Vector3 p = target.position;
                target.position = new Vector3(Mathf.Lerp(from, to, t), p.y, p.z);
            });
        }

        public static Tween DOMove(this Transform target, Vector3 to, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return Start(target, duration, () => from = target.position, t =>
            {
                Vector3 p = Vector3.Lerp(from, to, t);
                target.position = snapping ? new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z)) : p;
            });
        }

        public static Tween DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Vector3 from = Vector3.zero;
            return Start(target, duration, () => from = target.localScale, t =>
            {
                float wave = Mathf.Sin(t * Mathf.PI * (vibrato + 1)) * (1 - t);
                target.localScale = from + punch * (wave < 0 ? wave * elasticity : wave);
            });
        }

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Quaternion from = Quaternion.identity;
            return Start(target, duration, () => from = target.localRotation, t =>
            {
                target.localRotation = from * Quaternion.Euler(endValue * t);
            });
        }

        public static Tween DOColor(this Image target, Color to, float duration)
        {
            Color from = to;
            return Start(target, duration, () => from = target.color, t =>
            {
                target.color = Color.Lerp(from, to, t);
            });
        }

        static Tween Start(Object target, float duration, Action begin, Action<float> apply)
        {
            return DOTween.Add(new Tweener(target, duration, begin, apply));
        }
    }
}
