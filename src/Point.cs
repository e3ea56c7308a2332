/*
 * A mutable 3D point with float coordinates, value-style equality and simple vector arithmetic;
 * each operator returns a new Point and leaves its operands unchanged. Equality compares
 * coordinates exactly, the hash is built from the same coordinates, and ToString writes them in
 * the same way in every culture.
 */
using System;
using System.Globalization;
namespace telmeren.OpenGL
{
    public class Point
    {
        protected float x;
        protected float y;
        protected float z;

        public Point()
        {
            x = 0.0f;
            y = 0.0f;
            z = 0.0f;
        }
        public Point(float X, float Y, float Z)
        {
            x = X;
            y = Y;
            z = Z;
        }
        public Point(Point P)
        {
            x = P.X;
            y = P.Y;
            z = P.Z;
        }
        public float X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
            }
        }
        public float Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
            }
        }
        public float Z
        {
            get
            {
                return z;
            }
            set
            {
                z = value;
            }
        }
        /// <summary>
        /// Returns a fresh point on each call, so changing the result never affects later uses of
        /// Origin.
        /// </summary>
        public static Point Origin
        {
            get
            {
                return new Point(0.0f, 0.0f, 0.0f);
            }
        }
        public static Point operator +(Point U, Point V)
        {
            return new Point(U.X + V.X, U.Y + V.Y, U.Z + V.Z);
        }
        public static Point operator -(Point U, Point V)
        {
            return new Point(U.X - V.X, U.Y - V.Y, U.Z - V.Z);
        }
        public static Point operator -(Point U)
        {
            return new Point(-U.X, -U.Y, -U.Z);
        }

        public static Point operator *(Point U, float a)
        {
            return new Point(U.X * a, U.Y * a, U.Z * a);
        }
        public static Point operator /(Point U, float a)
        {
            return new Point(U.X / a, U.Y / a, U.Z / a);
        }
        /// <summary>
        /// Exact float comparison: values that differ only by rounding compare unequal. A null
        /// operand throws when its coordinates are read.
        /// </summary>
        public static bool operator ==(Point U, Point V)
        {
            return U.X == V.X && U.Y == V.Y && U.Z == V.Z;
        }
        public static bool operator !=(Point U, Point V)
        {
            return !(U == V);
        }
        public override bool Equals(object obj)
        {
            return obj is Point && this == (Point)obj;
        }
        /// <summary>
        /// Made from the coordinates, so points that are equal hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            // Multiplication binds tighter than ^, so this is x ^ (y * 31) ^ (z * 961), where 961
            // = 31 * 31. The different weights make the hash depend on which coordinate holds a
            // value, not only on the set of values.
            return x.GetHashCode() ^ y.GetHashCode() * 31 ^ z.GetHashCode() * 961;
        }
        public override string ToString()
        {
            NumberFormatInfo NumFormat = new NumberFormatInfo();
            NumFormat.NumberDecimalSeparator = ".";
            // For example, "1.5;-2;0" in any culture.
            return x.ToString(NumFormat) + ";" + y.ToString(NumFormat) + ";" + z.ToString(NumFormat);
        }
        /// <summary>
        /// Euclidean distance: from (0,0,0) to (3,4,0) it is 5. DistanceSquared gives 25 for the
        /// same points without the square root, which is enough for comparing distances.
        /// </summary>
        public static float Distance(Point U, Point V)
        {
            return (float)System.Math.Sqrt((U.X - V.X) * (U.X - V.X) + (U.Y - V.Y) * (U.Y - V.Y) + (U.Z - V.Z) * (U.Z - V.Z));
        }
        public static float DistanceSquared(Point U, Point V)
        {
            return (U.X - V.X) * (U.X - V.X) + (U.Y - V.Y) * (U.Y - V.Y) + (U.Z - V.Z) * (U.Z - V.Z);
        }
        public bool IsZero()
        {
            return C.IsApproximatelyZero(x) && C.IsApproximatelyZero(y) && C.IsApproximatelyZero(z);
        }
        /// <summary>
        /// Sets each coordinate to exactly 0 where C.IsApproximatelyZero returns true for it and
        /// leaves the others unchanged. IsZero above is true only when that holds for all three
        /// coordinates.
        /// </summary>
        public void Clean()
        {
            if (C.IsApproximatelyZero(x)) x = 0.0f;
            if (C.IsApproximatelyZero(y)) y = 0.0f;
            if (C.IsApproximatelyZero(z)) z = 0.0f;
        }
    }
}
