namespace telmeren.OpenGL.Math
{
    /// <summary>
    /// Direction in 3D, such as a face or vertex normal.
    /// </summary>
    public class Vector : Point3D
    {
        public Vector(float X, float Y, float Z) : base(X, Y, Z)
        {
        }
        public Vector(Vector V) : base(V)
        {
        }
    }
}
