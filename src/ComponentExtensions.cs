//* @file                   ComponentExtensions.cs
//* @brief                  Extension methods for components.
//* @date                   13-Dec-2026

using UnityEngine;

/// <summary>
/// Extension methods for components.
/// </summary>
public static class ComponentExtensions
{
    /// <summary>
    /// The component of type T on the same object, added when there is none.
    /// </summary>
    public static T GetOrAddComponent<T>(this Component component) where T : Component
    {
        T found = component.GetComponent<T>();
        return found != null ? found : component.gameObject.AddComponent<T>();
    }
}
