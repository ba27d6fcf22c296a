//* @file                   CoroutineManager.cs
//* @brief                  This manages all coroutines.        
//* @date                   20-Aug-2018
using System.Collections;
using UnityEngine;

/// <summary>
/// This is generic coroutine manager.
/// </summary>
public sealed class CoroutineManager
{
    private CoroutineManager()
    {
        GameObject go = new GameObject("CoroutineHandler");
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

    public void StartCoroutine(string methodName)
    {
        behaviour.StartCoroutine(methodName);
    }

    public void StartCoroutine(string methodName, object value)
    {
        behaviour.StartCoroutine(methodName, value);
    }
}
