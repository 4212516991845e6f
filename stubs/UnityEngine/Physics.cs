// Stand-in for the Unity engine: box colliders, the three casts, the top-down camera and the mouse.
using System;

namespace UnityEngine
{
  public class BoxCollider : Component
  {
    public Vector3 center;
    public Vector3 size = new Vector3(1, 1, 1);
  }

  public static class Physics
  {
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) => Cast(origin, origin, 0f, direction, maxDistance, layerMask, out hitInfo);

    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Cast(ray.origin, ray.origin, 0f, ray.direction, maxDistance, layerMask, out hitInfo);

    public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance) => Cast(point1, point2, radius, direction, maxDistance, ~0, out _);

    /// <summary>
    /// Casts from both ends of the segment against each active box on the mask, grown by the radius,
    /// skipping a box that either end starts inside; reports the nearest hit within the distance.
    /// </summary>
    private static bool Cast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hitInfo)
    {
      hitInfo = default;
      direction = direction.normalized;
      float nearest = maxDistance;
      bool found = false;
      if (direction == Vector3.zero)
        return false;
      foreach (var box in Object.FindObjectsOfType<BoxCollider>())
      {
        if ((layerMask & 1 << box.gameObject.layer) == 0)
          continue;
        var half = box.size * 0.5f + new Vector3(radius, radius, radius);
        var min = box.transform.position + box.center - half;
        var max = box.transform.position + box.center + half;
        if (Inside(point1, min, max) || Inside(point2, min, max))
          continue;
        foreach (var origin in new[] { point1, point2 })
        {
          float near = 0f, far = nearest;
          if (Slab(origin.x, direction.x, min.x, max.x, ref near, ref far) && Slab(origin.y, direction.y, min.y, max.y, ref near, ref far)
            && Slab(origin.z, direction.z, min.z, max.z, ref near, ref far))
          {
            nearest = near;
            found = true;
            hitInfo = new RaycastHit { point = origin + direction * near, transform = box.transform };
          }
        }
      }
      return found;
    }

    private static bool Inside(Vector3 p, Vector3 min, Vector3 max) => p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;

    /// <summary>
    /// Narrows the part of the ray (near to far) that lies between the box's faces on one axis.
    /// </summary>
    private static bool Slab(float origin, float direction, float low, float high, ref float near, ref float far)
    {
      if (direction == 0f)
        return origin >= low && origin <= high;
      float a = (low - origin) / direction, b = (high - origin) / direction;
      near = Math.Max(near, Math.Min(a, b));
      far = Math.Min(far, Math.Max(a, b));
      return near <= far;
    }
  }

  public class Camera : Component
  {
    /// <summary>
    /// The camera looks straight down: screen point (x, y) lies x units along +x and y along +z from
    /// the point under it.
    /// </summary>
    public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position + new Vector3(position.x, 0, position.y), new Vector3(0, -1, 0));
  }

  public static class Input
  {
    public static Vector3 mousePosition;
  }
}
