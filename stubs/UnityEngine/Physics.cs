// Stand-in for Unity's transforms, camera and physics raycasts. There is no 3D world here: a collider
// holds the rectangle of the screen it covers, and a ray from a screen point hits the collider under it.
using System.Linq;

namespace UnityEngine;

public class Transform : Component
{
    public Transform parent { get; set; }

    public Vector3 localPosition { get; set; }

    public Vector3 position => parent == null ? localPosition : parent.position + localPosition;
}

public class RectTransform : Transform
{
    public Vector2 anchoredPosition
    {
        get => localPosition;
        set => localPosition = value;
    }
}

public sealed class Camera : Component
{
    public static Camera main => FindObjectOfType<Camera>();
    public Ray ScreenPointToRay(Vector3 position) => new Ray(position, new Vector3(0, 0, 1));
}

public class Collider : Component
{
    /// <summary>
    /// Stand-in: the part of the screen the collider covers, as the camera sees it.
    /// </summary>
    public Rect screenRect;
}

public struct Ray
{
    public Vector3 origin;
    public Vector3 direction;

    public Ray(Vector3 origin, Vector3 direction)
    {
        this.origin = origin;
        this.direction = direction;
    }
}

public struct RaycastHit
{
    public Collider collider { get; internal set; }
}

public static class Physics
{
    public static bool Raycast(Ray ray, out RaycastHit hit)
    {
        hit = new RaycastHit
        {
            collider = GameObject.ActiveComponents.OfType<Collider>().FirstOrDefault(c => c.screenRect.Contains(ray.origin))
        };
        return hit.collider != null;
    }
}
