// Stand-in for iTween: PutOnPath, placing an object a fraction of the way along a path of points.
using UnityEngine;

public static class iTween
{
    /// <summary>
    /// Puts target's world position percent (clamped to 0..1) of the way along the straight-line
    /// path through the points, measured by length.
    /// </summary>
    public static void PutOnPath(GameObject target, Vector3[] path, float percent)
    {
        if (path == null || path.Length == 0)
            return;
        float p = percent < 0f ? 0f : (percent > 1f ? 1f : percent);

        float total = 0f;
        for (int i = 1; i < path.Length; i++)
            total += Distance(path[i - 1], path[i]);
        if (path.Length == 1 || total <= 0f)
        {
            target.transform.position = path[0];
            return;
        }
        if (p >= 1f)
        {
            target.transform.position = path[path.Length - 1];
            return;
        }

        float left = p * total;
        for (int i = 1; i < path.Length; i++)
        {
            Vector3 a = path[i - 1];
            Vector3 b = path[i];
            float length = Distance(a, b);
            if (left <= length && length > 0f)
            {
                float f = left / length;
                target.transform.position = new Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f);
                return;
            }
            left -= length;
        }
        target.transform.position = path[path.Length - 1];
    }

    static float Distance(Vector3 a, Vector3 b)
    {
        float dx = b.x - a.x;
        float dy = b.y - a.y;
        float dz = b.z - a.z;
        return (float)System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
    }
}
