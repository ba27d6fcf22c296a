//* @file                   CoroutineManager.cs
//* @brief                  This manages all coroutines.        
//* @date                   20-Aug-2018
using System.Collections;
using System.Reflection;
using UnityEngine;

/// <summary>
/// This is generic coroutine manager.
/// </summary>
public sealed class CoroutineManager
{
    /// <summary>
    /// The private constructor runs once, through the static field below. It creates a host
    /// GameObject because a plain class cannot run coroutines on its own.
    /// </summary>
    private CoroutineManager()
    {
        GameObject go = new GameObject("CoroutineHandler");
        // This keeps the host alive across scene loads, so coroutines started here are not stopped
        // when a scene unloads.
        Object.DontDestroyOnLoad(go);
        behaviour =
           go.AddComponent<CoroutineBehaviour>();
    }

    public static CoroutineManager Instance
    {
        get { return instance; }
    }

    private static readonly CoroutineManager instance =
       new CoroutineManager();

    private class CoroutineBehaviour : MonoBehaviour
    {
    }

    private CoroutineBehaviour behaviour;

    /// <summary>
    /// This functions starts the coroutine.
    /// </summary>
    /// <param name="routine"></param>
    public void StartCoroutine(IEnumerator routine)
    {
        behaviour.StartCoroutine(routine);
    }

    /// <summary>
    /// This starts target's coroutine method of that name.
    /// </summary>
    public void StartCoroutine(object target, string methodName)
    {
        behaviour.StartCoroutine(Routine(target, methodName));
    }

    public void StartCoroutine(object target, string methodName, object value)
    {
        behaviour.StartCoroutine(Routine(target, methodName, value));
    }

    private static IEnumerator Routine(object target, string methodName, params object[] args)
    {
        // The method is found by name, public or not. If no such method exists, GetMethod returns
        // null and Invoke throws. If the return value is not an IEnumerator, the cast throws.
        return (IEnumerator)target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
    }
}
