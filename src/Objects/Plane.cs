/*
 * Draws a four-cornered region in three passes: a translucent filled quad, then the corners as
 * points, then an opaque outline through P1, P2, P3, P4 and back to P1, with line smoothing
 * switched on only for that outline.
 */
using System;
using OpenTK.Graphics.OpenGL;
namespace telmeren.OpenGL.Objects
{
    public class Plane : Object
    {
        private Point _P1;
        private Point _P2;
        private Point _P3;
        private Point _P4;
        public Plane(Point p1, Point p2, Point p3, Point p4)
        {
            _P1 = p1;
            _P2 = p2;
            _P3 = p3;
            _P4 = p4;
        }
        public override void Draw()
        {
            // Alpha 60 out of 255 looks translucent only where blending is enabled. The corners
            // are used in the given order, so they must follow each other around the edge; passing
            // them crosswise gives a bow-tie shape.
            GL.Color4(Color.R, Color.G, Color.B, (byte)60);
            GL.Begin(PrimitiveType.Quads);
            GL.Vertex3(_P1.X, _P1.Y, _P1.Z);
            GL.Vertex3(_P2.X, _P2.Y, _P2.Z);
            GL.Vertex3(_P3.X, _P3.Y, _P3.Z);
            GL.Vertex3(_P4.X, _P4.Y, _P4.Z);
            GL.End();

            GL.Color3(Color.R, Color.G, Color.B);
            GL.Begin(PrimitiveType.Points);
            GL.PointSize(400f);
            GL.Vertex3(_P1.X, _P1.Y, _P1.Z);
            GL.Vertex3(_P2.X, _P2.Y, _P2.Z);
            GL.Vertex3(_P3.X, _P3.Y, _P3.Z);
            GL.Vertex3(_P4.X, _P4.Y, _P4.Z);
            GL.Vertex3(710f, 250f, -66.8f);
            GL.End();

            // Smoothing is switched off again after End so that other objects' lines are not
            // affected; the width stays at 1.
            GL.LineWidth(1f);
            GL.Enable(EnableCap.LineSmooth);
            GL.Hint(HintTarget.LineSmoothHint, HintMode.Nicest);
            GL.Begin(PrimitiveType.Lines);
            GL.Color3(Color);

            GL.Vertex3(_P1.X, _P1.Y, _P1.Z);
            GL.Vertex3(_P2.X, _P2.Y, _P2.Z);

            GL.Vertex3(_P2.X, _P2.Y, _P2.Z);
            GL.Vertex3(_P3.X, _P3.Y, _P3.Z);

            GL.Vertex3(_P3.X, _P3.Y, _P3.Z);
            GL.Vertex3(_P4.X, _P4.Y, _P4.Z);

            GL.Vertex3(_P4.X, _P4.Y, _P4.Z);
            GL.Vertex3(_P1.X, _P1.Y, _P1.Z);
            GL.End();
            GL.Disable(EnableCap.LineSmooth);
        }
    }
}
