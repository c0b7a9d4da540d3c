// Stand-in for DOTween (DG.Tweening.Core): runs every live tween once a frame from the engine's Tick.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    internal static class TweenManager
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static bool subscribed;

        // Used by shakes; its own generator so the game's UnityEngine.Random sequence is untouched.
        public static System.Random Random = new System.Random(1);

        public static void Add(Tweener tweener)
        {
            if (!subscribed)
            {
                Engine.Tick += Update;
                Engine.Cleared += Clear;
                subscribed = true;
            }
            tweens.Add(tweener);
        }

        static void Update()
        {
            // Tweens started by a completion callback begin on the next frame.
            float deltaTime = Time.deltaTime;
            foreach (Tweener tweener in tweens.ToArray())
            {
                if (!tweener.Step(deltaTime))
                    tweens.Remove(tweener);
            }
        }

        static void Clear()
        {
            foreach (Tweener tweener in tweens)
                tweener.Kill();
            tweens.Clear();
            Engine.Tick -= Update;
            Engine.Cleared -= Clear;
            subscribed = false;
            Random = new System.Random(1);
        }
    }
}
