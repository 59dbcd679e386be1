// Stand-in for the unknown "Delay" plug-in: the MonoBehaviour extension this.Delay(seconds, action), run as a coroutine on the engine's frames.
using System;
using System.Collections;
using UnityEngine;

public static class MonoBehaviourExtensions
{
    /// <summary>Runs <paramref name="action"/> after <paramref name="seconds"/> of game time, as a coroutine of <paramref name="behaviour"/>.</summary>
    public static Coroutine Delay(this MonoBehaviour behaviour, float seconds, Action action)
    {
        return behaviour.StartCoroutine(Run(seconds, action));
    }

    static IEnumerator Run(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action?.Invoke();
    }
}
