/*
 * Draws closed outlines with a LineRenderer that JLine adds on Awake. Subclasses call the base
 * Awake first so lr exists, then pass points to Draw, which sets loop so the last point joins the
 * first. JLine_circle draws a unit circle from 36 points 10 degrees apart, and JLine_triangle an
 * equilateral triangle of radius 1.
 */
using UnityEngine;

public class JLine : MonoBehaviour
{
    [HideInInspector]
    public LineRenderer lr;

    protected virtual void Awake()
    {
        lr = gameObject.AddComponent<LineRenderer>();
    }

    public void SetWidth(float _width)
    {
        lr.widthMultiplier = _width;
    }

    public void SetColor(Color _color)
    {
        lr.startColor = _color;
        lr.endColor = _color;
    }

    protected void Draw(Vector3[] _points)
    {
        lr.loop = true;
        lr.positionCount = _points.Length;
        lr.SetPositions(_points);
    }
}

public class JLine_circle : JLine
{
    protected override void Awake()
    {
        base.Awake();
        Vector3[] points = new Vector3[36];
        for (int i = 0; i < points.Length; i++)
        {
            float ang = i * 10 * Mathf.Deg2Rad;
            points[i] = new Vector3(Mathf.Cos(ang), Mathf.Sin(ang), 0);
        }
        Draw(points);
    }
}

public class JLine_triangle : JLine
{
    protected override void Awake()
    {
        base.Awake();
        Draw(new Vector3[] { new Vector3(0, 1, 0), new Vector3(0.87f, -0.5f, 0), new Vector3(-0.87f, -0.5f, 0) });
    }
}
