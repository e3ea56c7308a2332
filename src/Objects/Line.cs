/*
 * Draws a 4-pixel-wide polyline in Color through the points in list order. The caller's list is
 * kept rather than copied, so later changes to it show on the next draw.
 */
using System.Collections.Generic;
using OpenTK.Graphics.OpenGL;
namespace telmeren.OpenGL.Objects
{
    public class Line : Object
    {
        private List<Point> _Points = new List<Point>();
        public Line(List<Point> points)
        {
            _Points= points;
        }
        public override void Draw()
        {
            GL.LineWidth(4f);
            GL.Begin(PrimitiveType.LineStrip);
            GL.Color3(Color);
            foreach (Point p in _Points)
            {
                GL.Vertex3(p.X, p.Y, p.Z);
            }            
            GL.End();
        }
    }
}
