/*
 * Runs a Unity coroutine through a wrapper that watches every yielded value: the first one of type
 * T ends the routine and becomes Value, while a thrown exception or a Cancel call is stored and
 * rethrown when Value is read. Until then Value returns default(T). OverTime calls an action once
 * per frame with eased progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public static class MonoBehaviorExt
{
    public static Coroutine<T> StartCoroutine<T>(this MonoBehaviour obj, IEnumerator coroutine)
    {
        var coroutineObj = new Coroutine<T>();
        coroutineObj.coroutine = obj.StartCoroutine(coroutineObj.InternalRoutine(coroutine));
        return coroutineObj;
    }

    public static IEnumerator OverTime(this MonoBehaviour obj, float time, Func<float,float> f, Action<float> action)
    {
        float startTime = Time.time;

        while (Time.time - startTime < time)
        {
            // f maps the elapsed fraction 0 to 1, so half the time gives f(0.5); the last call
            // uses f(1), so the end value is always reached.
            var u = f((Time.time - startTime) / time);

            action(u);

            yield return null;
        }

        action(f(1));
    }
}

public class Coroutine<T>
{
    bool isCancelled;
    T returnVal;
    Exception e;

    // return the value of the coroutine
    public T Value
    {
        get
        {
            if (e != null)
                throw e;
            return returnVal;
        }
    }

    // aborts the running coroutine
    public void Cancel()
    {
        isCancelled = true;
    }

    public IEnumerator InternalRoutine(IEnumerator coroutine)
    {
        while (true)
        {
            // Cancel is checked only between steps, so the inner routine stops when it would next
            // resume.
            if (isCancelled)
            {
                this.e = new CoroutineCancelledException();
                yield break;
            }

            try
            {
                if (!coroutine.MoveNext())
                    break;
            }
            catch (Exception e)
            {
                this.e = e;
                break;
            }

            var yielded = coroutine.Current;
            // A yielded T ends the wrapper without reaching Unity; any other value is passed on,
            // so Unity still waits on it.
            if (yielded != null && yielded is T)
            {
                returnVal = (T)yielded;
                yield break;
            }
            yield return coroutine.Current;
        }
    }

    public Coroutine coroutine;
}

public class CoroutineCancelledException : Exception
{
    public CoroutineCancelledException() : base("Coroutine was cancelled") { }
}
