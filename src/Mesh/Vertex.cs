/*
 * A Point3D position that also carries a normal and the list of faces it belongs to, which lets
 * the mesh code link vertices and faces both ways. The arithmetic operators work on coordinates
 * only and build fresh vertices, and equality compares coordinates exactly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using telmeren.OpenGL.Math;
namespace telmeren.OpenGL.Mesh
{
    public class Vertex : Point3D
    {
        private List<Face> _Faces = new List<Face>();
        //NORMALE
         private Math.Vector _Normal = new Math.Vector(0,0,0);
        public Vertex(float X, float Y, float Z) : base(X, Y, Z)
        {

        }
        public Vertex(Point3D P) : base(P)
        {

        }
        /// <summary>
        /// Copy constructor: the new vertex uses the same List of faces as V, so a face added to
        /// one vertex shows up in the other.
        /// </summary>
        public Vertex(Vertex V)
            : base(V.X, V.Y, V.Z)
        {
            _Faces = V.Faces;
            _Normal = V._Normal;
        }
        public Math.Vector Normal
        {
            get
            {
                if (_Normal.IsZero())
                {
                    throw new Exception("Empty vector");
                }
                return _Normal;
            }
            set
            {
                _Normal = value;
            }
        }

        public List<Face> Faces
        {
            get
            {
                return _Faces;
            }
        }
        /// <summary>
        /// Results are built from coordinates only, so they start with an empty face list and a
        /// zero normal, and their Normal getter throws like that of any unset vertex.
        /// </summary>
        public static Vertex operator +(Vertex U, Vertex V)
        {
            return new Vertex(U.X + V.X, U.Y + V.Y, U.Z + V.Z);
        }
        public static Vertex operator -(Vertex U, Vertex V)
        {
            return new Vertex(U.X - V.X, U.Y - V.Y, U.Z - V.Z);
        }
        public static Vertex operator -(Vertex U)
        {
            return new Vertex(-U.X, -U.Y, -U.Z);
        }

        public static Vertex operator *(Vertex U, float a)
        {
            return new Vertex(U.X * a, U.Y * a, U.Z * a);
        }
        public static Vertex operator *(float a, Vertex U)
        {
            return new Vertex(U.X * a, U.Y * a, U.Z * a);
        }
        public static Vertex operator /(Vertex U, float a)
        {
            return new Vertex(U.X / a, U.Y / a, U.Z / a);
        }
        /// <summary>
        /// Exact float comparison. Null operands throw; Equals is false for a non-Vertex.
        /// </summary>
        public static bool operator ==(Vertex U, Vertex V)
        {
            return U.X == V.X && U.Y == V.Y && U.Z == V.Z;
        }
        public static bool operator !=(Vertex U, Vertex V)
        {
            return !(U == V);
        }
        public override bool Equals(object obj)
        {
            return obj is Vertex && this == (Vertex)obj;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Writes "x;y;z" with "." as the decimal separator in any culture, for example
        /// "1.5;-2;0.25".
        /// </summary>
        public override string ToString()
        {
            NumberFormatInfo NumFormat = new NumberFormatInfo();
            NumFormat.NumberDecimalSeparator = ".";
            return X.ToString(NumFormat) + ";" + Y.ToString(NumFormat) + ";" + Z.ToString(NumFormat);
        }
    }
}
