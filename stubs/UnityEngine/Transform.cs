// Stand-in for the Unity engine: places, turns and the parent and child links of objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")";
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static readonly Quaternion identity = new Quaternion { w = 1 };

        /// <summary>Turns z degrees about z, then x about x, then y about y, as Unity does.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(0, y) * Axis(1, x) * Axis(2, z);
        }

        static Quaternion Axis(int axis, float degrees)
        {
            double half = degrees * Math.PI / 360;
            float sin = (float)Math.Sin(half);
            return new Quaternion { x = axis == 1 ? sin : 0, y = axis == 0 ? sin : 0, z = axis == 2 ? sin : 0, w = (float)Math.Cos(half) };
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion
            {
                x = a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                y = a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                z = a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                w = a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z
            };
        }

        /// <summary>The angles that Euler takes back to this turn, each from 0 to 360.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                double sinX = -2.0 * (y * z - w * x);
                double cosX = Math.Sqrt(Math.Pow(2.0 * (x * y + w * z), 2) + Math.Pow(1 - 2.0 * (x * x + z * z), 2));
                double ax = Math.Atan2(sinX, cosX), ay, az = 0;
                if (cosX < 1e-4)
                    ay = Math.Atan2(-2.0 * (x * z - w * y), 1 - 2.0 * (y * y + z * z));
                else
                {
                    ay = Math.Atan2(2.0 * (x * z + w * y), 1 - 2.0 * (x * x + y * y));
                    az = Math.Atan2(2.0 * (x * y + w * z), 1 - 2.0 * (x * x + z * z));
                }
                return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
            }
        }

        static float Degrees(double radians)
        {
            // Rounds each angle to three decimals, which Unity does not do.
            return (float)((Math.Round(radians * 180 / Math.PI, 3) + 360) % 360);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// A plain field that never follows the parent: moving a parent leaves its children in
        /// place, unlike Unity's world position.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
            }
        }

        /// <summary>Turns the object about its own axes.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void DetachChildren()
        {
            foreach (Transform child in children.ToArray())
                child.parent = null;
        }
    }
}
