// Stand-in for DOTween: the two Transform tweens that the scripts call, run as coroutines on the
// engine stand-in's frames in scaled time, moving straight (no easing).
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Empty here, so nothing such as SetEase or a callback can be chained, unlike DOTween's
    /// Tweener.
    /// </summary>
    public class Tweener
    {
    }

    public static class ShortcutExtensions
    {
        static readonly System.Random random = new System.Random();

        public static Tweener DOMoveX(this Transform target, float endValue, float duration) => Run(target, MoveX(target, endValue, duration));

        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            // randomness is not passed on, so every direction is drawn at random; DOTween uses it
            // to bound each shake's angle.
            return Run(target, Shake(target, duration, strength, vibrato, snapping, fadeOut));
        }

        static Tweener Run(Transform target, IEnumerator tween)
        {
            (target.GetComponent<TweenRunner>() ?? target.gameObject.AddComponent<TweenRunner>()).StartCoroutine(tween);
            return new Tweener();
        }

        static IEnumerator MoveX(Transform target, float x, float duration)
        {
            float from = target.position.x;
            for (float t = 0; t < duration - 1e-4f;)
            {
                yield return null;
                t += Time.deltaTime;
                Vector3 p = target.position;
                p.x = t < duration - 1e-4f ? from + (x - from) * t / duration : x;
                target.position = p;
            }
        }

        // A new offset within strength, vibrato times a second, smaller toward the end when fadeOut.
        static IEnumerator Shake(Transform target, float duration, float strength, int vibrato, bool snapping, bool fadeOut)
        {
            Vector3 start = target.position;
            float next = 0;
            for (float t = 0; t < duration - 1e-4f; t += Time.deltaTime)
            {
                if (t >= next)
                {
                    next += 1f / vibrato;
                    float reach = strength * (fadeOut ? 1 - t / duration : 1) * (float)random.NextDouble();
                    double angle = random.NextDouble() * 2 * Math.PI;
                    Vector3 p = start + new Vector3((float)Math.Cos(angle) * reach, (float)Math.Sin(angle) * reach);
                    target.position = snapping ? new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), p.z) : p;
                }
                yield return null;
            }
            target.position = start;
        }
    }

    class TweenRunner : MonoBehaviour
    {
    }
}
