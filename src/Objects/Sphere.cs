/*
 * Draws a solid, opaque sphere of radius Size (20 by default) centred on a point, built from quads
 * on a latitude-longitude grid in steps of 0.2 radians. Draw shifts the modelview matrix to the
 * centre, emits all quads in one batch and shifts back by the opposite amount.
 */
using System;
using OpenTK.Graphics.OpenGL;
namespace telmeren.OpenGL.Objects
{
    public class Sphere : Object
    {
        private float _Size;
        private Point _Point;
        public Sphere(Point p)
        {
            _Point = p;
            Size = 20f;
        }
        public float Size
        {
            get
            {
                return _Size;
            }
            set
            {
                _Size = value;
            }
        }
        public override void Draw()
        {
            float stackStep = 0.2f;
            float sliceStep = 0.2f;
            GL.Translate(_Point.X, _Point.Y, _Point.Z);
            // Forces alpha to 255 whatever the alpha of Color.
            GL.Color4(System.Drawing.Color.FromArgb(255, Color));
            GL.Begin(PrimitiveType.Quads);
            float u = 0;
            // u runs 0, 0.2, up to 6.2 (32 slices) and v runs 0, 0.2, up to 3.0 (16 stacks),
            // giving 512 quads.
            while (u <= (System.Math.PI * 2))
            {
                float v = 0;
                while (v <= System.Math.PI)
                {
                    float x = (float)(Size * System.Math.Sin(v + stackStep) * System.Math.Cos(u + sliceStep));
                    float y = (float)(Size * System.Math.Sin(v + stackStep) * System.Math.Sin(u + sliceStep));
                    float z = (float)(Size * System.Math.Cos(v + stackStep));
                    float x2 = (float)(Size * System.Math.Sin(v) * System.Math.Cos(u + sliceStep));
                    float y2 = (float)(Size * System.Math.Sin(v) * System.Math.Sin(u + sliceStep));
                    float z2 = (float)(Size * System.Math.Cos(v));
                    float x3 = (float)(Size * System.Math.Sin(v) * System.Math.Cos(u));
                    float y3 = (float)(Size * System.Math.Sin(v) * System.Math.Sin(u));
                    float z3 = (float)(Size * System.Math.Cos(v));
                    float x4 = (float)(Size * System.Math.Sin(v + stackStep) * System.Math.Cos(u));
                    float y4 = (float)(Size * System.Math.Sin(v + stackStep) * System.Math.Sin(u));
                    float z4 = (float)(Size * System.Math.Cos(v + stackStep));
                    // Each point is sent as (y, z, x), so the sphere's pole axis, the cos v term,
                    // becomes GL's Y axis. The four corners are sent going around the quad.
                    GL.Vertex3(y4, z4, x4);
                    GL.Vertex3(y, z, x);
                    GL.Vertex3(y2, z2, x2);
                    GL.Vertex3(y3, z3, x3);
                    v += stackStep;
                }
                u += sliceStep;
            }
            GL.End();
            GL.Translate(-_Point.X, -_Point.Y, -_Point.Z);
        }
    }
}
