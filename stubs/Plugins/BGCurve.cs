// Stand-in for the BGCurve plug-in (BansheeGz.BGSpline.Curve and .Components), a small working
// replacement: a closed curve of straight segments through its points, each point with named
// fields, and the cursor components that move an object round it.
using System;
using System.Collections.Generic;
using BansheeGz.BGSpline.Curve;
using UnityEngine;

namespace BansheeGz.BGSpline.Curve
{
    public class BGCurvePoint
    {
        private readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public Vector3 PositionWorld;

        public T GetField<T>(string name)
        {
            object value;
            return fields.TryGetValue(name, out value) ? (T)value : default(T);
        }

        public void SetField<T>(string name, T value)
        {
            fields[name] = value;
        }
    }

    public class BGCurve : MonoBehaviour
    {
        private readonly List<BGCurvePoint> points = new List<BGCurvePoint>();

        public BGCurvePoint[] Points
        {
            get { return points.ToArray(); }
        }

        public BGCurvePoint this[int index]
        {
            get { return points[index]; }
        }

        public BGCurvePoint AddPoint(Vector3 position)
        {
            BGCurvePoint point = new BGCurvePoint { PositionWorld = position };
            points.Add(point);
            return point;
        }

        /// <summary>The distance round the closed curve from point 0 to each point, and in all.</summary>
        internal float[] Distances()
        {
            float[] distances = new float[points.Count + 1];
            for (int i = 0; i < points.Count; i++)
            {
                distances[i + 1] = distances[i] + Vector2.Distance(points[i].PositionWorld, points[(i + 1) % points.Count].PositionWorld);
            }
            return distances;
        }

        /// <summary>The segment that a distance ratio falls in, and the point and direction there.</summary>
        internal int Locate(float ratio, out Vector3 position, out Vector3 direction)
        {
            float[] distances = Distances();
            float distance = ratio * distances[points.Count];
            int i = 0;
            while (i < points.Count - 1 && distance >= distances[i + 1])
            {
                i++;
            }
            Vector3 from = points[i].PositionWorld;
            direction = points[(i + 1) % points.Count].PositionWorld - from;
            float length = distances[i + 1] - distances[i];
            position = length > 0f ? from + direction * ((distance - distances[i]) / length) : from;
            return i;
        }
    }
}

namespace BansheeGz.BGSpline.Components
{
    public class BGCcCursor
    {
        private float ratio;

        /// <summary>Where the cursor stands round the curve, from 0 up to 1.</summary>
        public float DistanceRatio
        {
            get { return ratio; }
            set { ratio = value - (float)Math.Floor(value); }
        }
    }

    /// <summary>
    /// Moves its cursor round the closed curve each frame at the "speed" field (units a second) of
    /// the point last passed, raising PointReached for each point passed.
    /// </summary>
    public class BGCcCursorChangeLinear : MonoBehaviour
    {
        public class PointReachedArgs : EventArgs
        {
            public int PointIndex { get; private set; }

            public PointReachedArgs(int pointIndex)
            {
                PointIndex = pointIndex;
            }
        }

        public BGCcCursor Cursor = new BGCcCursor();

        public event EventHandler<PointReachedArgs> PointReached;

        private void Update()
        {
            BGCurve curve = GetComponent<BGCurve>();
            float[] distances = curve.Distances();
            int count = curve.Points.Length;
            if (count < 2 || distances[count] <= 0f)
            {
                return;
            }
            Vector3 position, direction;
            int from = curve.Locate(Cursor.DistanceRatio, out position, out direction);
            float before = Cursor.DistanceRatio * distances[count];
            float after = before + curve[from].GetField<float>("speed") * Time.deltaTime;
            Cursor.DistanceRatio = after / distances[count];
            for (int i = from + 1; i <= count && distances[i] <= after; i++)
            {
                if (PointReached != null)
                {
                    PointReached(this, new PointReachedArgs(i % count));
                }
            }
        }
    }

    /// <summary>
    /// Applies the curve's point and direction at the cursor to ObjectToManipulate each frame.
    /// </summary>
    public abstract class BGCcCursorObject : MonoBehaviour
    {
        public Transform ObjectToManipulate;

        private void Update()
        {
            if (ObjectToManipulate)
            {
                Vector3 position, direction;
                GetComponent<BGCurve>().Locate(GetComponent<BGCcCursorChangeLinear>().Cursor.DistanceRatio, out position, out direction);
                Apply(position, direction);
            }
        }

        protected abstract void Apply(Vector3 position, Vector3 direction);
    }

    public class BGCcCursorObjectTranslate : BGCcCursorObject
    {
        protected override void Apply(Vector3 position, Vector3 direction)
        {
            ObjectToManipulate.position = position;
        }
    }

    public class BGCcCursorObjectRotate : BGCcCursorObject
    {
        protected override void Apply(Vector3 position, Vector3 direction)
        {
            ObjectToManipulate.rotation = Quaternion.Euler(0f, 0f, (float)(Math.Atan2(direction.y, direction.x) * 180.0 / Math.PI));
        }
    }

    public class BGCcCursorObjectScale : MonoBehaviour
    {
        public Transform ObjectToManipulate;
    }
}
