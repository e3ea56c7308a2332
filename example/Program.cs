/*
 * Loads the STL file named as the only argument, finds its axis-aligned extent, moves the mesh so
 * the box centre sits at the origin, and places it in a tilted ObjectList inside a Scene. A 640 x
 * 480 window then redraws the scene each frame with an orthographic view sized to the mesh,
 * turning the list one degree about Y per rendered frame.
 */
using System;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using telmeren.OpenGL;
using telmeren.OpenGL.Mesh;

namespace Example
{
    /// <summary>
    /// Shows the STL mesh named on the command line, turning slowly, until the window is closed.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("usage: mono Example.exe FILE.stl");
                return;
            }
            TriangleMesh mesh = new TriangleMesh(args[0]);
            // Seeding min with the largest float and max with its negation lets the first vertex
            // replace both on every axis.
            Point min = new Point(float.MaxValue, float.MaxValue, float.MaxValue);
            Point max = -min;
            foreach (Vertex v in mesh.Vertices)
            {
                min = new Point(System.Math.Min(min.X, v.X), System.Math.Min(min.Y, v.Y), System.Math.Min(min.Z, v.Z));
                max = new Point(System.Math.Max(max.X, v.X), System.Math.Max(max.Y, v.Y), System.Math.Max(max.Z, v.Z));
            }
            // The mesh turns about its centre, so the view holds the sphere around its box.
            Point center = (min + max) / 2f;
            // Half the box diagonal: a box from (0,0,0) to (2,2,1) has diagonal 3, so the radius
            // is 1.5.
            float radius = Point.Distance(min, max) / 2f;
            mesh.TranslateX = -center.X;
            mesh.TranslateY = -center.Y;
            mesh.TranslateZ = -center.Z;
            ObjectList list = new ObjectList();
            list.Add(mesh);
            list.RotateX = 30;
            Scene scene = new Scene();
            scene.Objects.Add(list);

            using (GameWindow window = new GameWindow(640, 480))
            {
                window.Title = "Example: " + args[0];
                window.Load += (sender, e) => GL.Enable(EnableCap.DepthTest);
                window.RenderFrame += (sender, e) =>
                {
                    // The X range is widened by the aspect ratio so the view is not stretched; at
                    // 640 x 480 it runs about ±1.33 radius.
                    float aspect = (float)window.Width / window.Height;
                    GL.Viewport(0, 0, window.Width, window.Height);
                    GL.MatrixMode(MatrixMode.Projection);
                    GL.LoadIdentity();
                    GL.Ortho(-radius * aspect, radius * aspect, -radius, radius, -radius, radius);
                    GL.MatrixMode(MatrixMode.Modelview);
                    GL.LoadIdentity();
                    list.RotateY += 1;
                    scene.Render();
                    window.SwapBuffers();
                };
                window.Unload += (sender, e) => scene.Dispose();
                window.Run(30);
            }
        }
    }
}
