/*
 * Draws a wireframe over a grid of 3D points given as three same-shaped arrays of X, Y and Z,
 * indexed [x, y], with the grid sizes taken from the X array. Draw first joins each point to its
 * next neighbour along both indexes with thin lines, then redraws the two outer rows and two outer
 * columns at width 2.
 */
using System;
using System.Drawing;
using OpenTK.Graphics.OpenGL;
namespace telmeren.OpenGL.Objects
{
    public class Patches : Object
    {
        private float[,] _X;
        private float[,] _Y;
        private float[,] _Z;
        public Patches(float[,] x, float[,] y, float[,] z)
        {
            _X = x;
            _Y = y;
            _Z = z;
        }
        public override void Draw()
        {
            Point p;
            // w and h come from _X only, so _Y and _Z must be at least as large or indexing
            // throws. For w = 3 and h = 2, the first pass draws 2 segments in each of 2 rows and
            // the second pass draws 1 segment in each of 3 columns.
            int w = _X.GetLength(0);
            int h = _X.GetLength(1);
            GL.LineWidth(0.05f);
            GL.Color3(Color);
            GL.Begin(PrimitiveType.Lines);
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < (w - 1); x++)
                {
                    p = new Point(_X[x, y], _Y[x, y], _Z[x, y]);
                    GL.Vertex3(p.X, p.Y, p.Z);
                    p = new Point(_X[x + 1, y], _Y[x + 1, y], _Z[x + 1, y]);
                    GL.Vertex3(p.X, p.Y, p.Z);
                }
            }
            for (int x = 0; x < w; x++)
            {
                for (int y = 0; y < (h - 1); y++)
                {
                    p = new Point(_X[x, y], _Y[x, y], _Z[x, y]);
                    GL.Vertex3(p.X, p.Y, p.Z);
                    p = new Point(_X[x, y + 1], _Y[x, y + 1], _Z[x, y + 1]);
                    GL.Vertex3(p.X, p.Y, p.Z);
                }
            }
            GL.End();
            // Width 2 stays set after Draw returns.
            GL.LineWidth(2f);
            GL.Begin(PrimitiveType.Lines);
            // These are the rows at y = 0 and y = h - 1; when h is 1, both are row 0, which is
            // then drawn twice.
            foreach (int y in new int[] { 0, h - 1 })
            {
                for (int x = 0; x < (w - 1); x++)
                {
                    p = new Point(_X[x, y], _Y[x, y], _Z[x, y]);
                    GL.Vertex3(p.X, p.Y, p.Z);
                    p = new Point(_X[x + 1, y], _Y[x + 1, y], _Z[x + 1, y]);
                    GL.Vertex3(p.X, p.Y, p.Z);
                }
            }
            foreach (int x in new int[] { 0, w - 1 })
            {
                for (int y = 0; y < (h - 1); y++)
                {
                    p = new Point(_X[x, y], _Y[x, y], _Z[x, y]);
                    GL.Vertex3(p.X, p.Y, p.Z);
                    p = new Point(_X[x, y + 1], _Y[x, y + 1], _Z[x, y + 1]);
                    GL.Vertex3(p.X, p.Y, p.Z);
                }
            }
            GL.End();

        }
        /// <summary>
        /// Draws one filled triangle with A at alpha 60 out of 255 and B and C opaque. With
        /// blending and smooth shading on, the corner at A is the most transparent.
        /// </summary>
        private void Render(Point A, Point B, Point C)
        {
            GL.Begin(PrimitiveType.Triangles);
            GL.Color4(Color.R, Color.G, Color.B, (byte)60);
            GL.Vertex3(A.X, A.Y, A.Z);
            GL.Color3(Color);
            GL.Vertex3(B.X, B.Y, B.Z);
            GL.Color3(Color);
            GL.Vertex3(C.X, C.Y, C.Z);
            GL.End();
        }
    }
}
