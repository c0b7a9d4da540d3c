/*
 * Samples a Bézier curve defined by the given control points using repeated linear interpolation
 * (de Casteljau's method), and returns the points at evenly spaced values of t from 0 to 1.
 */
using UnityEngine;

public class Curver
{
    public static Vector3[] MakeSmoothCurve(Vector3[] arrayToCurve, float smoothness)
    {
        int curveCount = 0;
        int SEGMENT_COUNT = 0;
        if (smoothness < 1.0f) smoothness = 1.0f;

        curveCount = arrayToCurve.Length;

        // For example, 3 points at a smoothness of 10 give 29 segments, so the loop returns 30
        // samples. An empty input makes the list capacity negative, and that throws.
        SEGMENT_COUNT = (int)(curveCount * Mathf.RoundToInt(smoothness)) - 1;

        System.Collections.Generic.List<Vector3> path;

        System.Collections.Generic.List<Vector3> pointList = new System.Collections.Generic.List<Vector3>(SEGMENT_COUNT);

        float tStep = 0;
        for (int pointInTimeOnCurve = 0; pointInTimeOnCurve < SEGMENT_COUNT + 1; pointInTimeOnCurve++)
        {
            tStep = Mathf.InverseLerp(0, SEGMENT_COUNT, pointInTimeOnCurve);

            // A fresh copy is needed for each sample because the inner loops overwrite it in place
            // until path[0] holds the point at t.
            path = new System.Collections.Generic.List<Vector3>(arrayToCurve);

            // Linearly interpolate between some points till there's just one point left at t
            for (int j = curveCount - 1; j > 0; j--)
            {
                for (int i = 0; i < j; i++)
                {
                    path[i] = (1 - tStep) * path[i] + tStep * path[i + 1];
                }
            }
            pointList.Add(path[0]);
        }

        return pointList.ToArray();
    }
}
