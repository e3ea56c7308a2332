namespace telmeren.OpenGL.Math
{
    /// <summary>
    /// 3D point; coordinates and arithmetic come from Point.
    /// </summary>
    public class Point3D : Point
    {
        public Point3D(float X, float Y, float Z) : base(X, Y, Z)
        {
        }
        public Point3D(Point3D P) : base(P)
        {
        }
    }
}
