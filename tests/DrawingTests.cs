/*
 * Checks drawing by rendering into a hidden GLWindow and reading single pixels back at world
 * coordinates. It covers a mesh's colour through a Scene, an ObjectList moving and hiding its
 * children, a Surface's centring, colour scale, grid and origin, and several object types landing
 * where their points are.
 */
using System.Collections.Generic;
using System.Drawing;
using OpenTK.Graphics.OpenGL;
using telmeren.Drawing;
using telmeren.OpenGL.Mesh;
using telmeren.OpenGL.Objects;
using Xunit;

namespace telmeren.OpenGL.Tests
{
    /// <summary>
    /// Tests in the GL collection run one at a time rather than in parallel, since each makes its
    /// own window's context current.
    /// </summary>
    [Collection("GL")]
    public class DrawingTests
    {
        /// <summary>
        /// These are built from components because System.Drawing Color equality also compares the
        /// known-colour name, so Color.Red never equals a colour read back with FromArgb.
        /// </summary>
        private static readonly Color Black = Color.FromArgb(0, 0, 0);
        private static readonly Color Red = Color.FromArgb(255, 0, 0);

        [Fact]
        public void SceneDrawsMeshInItsColour()
        {
            using (GLWindow window = new GLWindow())
            {
                Scene scene = new Scene();
                TriangleMesh mesh = MeshTests.Triangle();
                mesh.Color = Color.Red;
                scene.Objects.Add(mesh);

                scene.Render();
                // The test triangle spans (-5,-5), (5,-5) and (0,5); world (0,-2) lies inside it
                // on pixel (32, 25), while (-8,8) lies outside.
                Assert.Equal(Red, window.Pixel(0, -2));
                Assert.Equal(Black, window.Pixel(-8, 8));

                ((IDrawableObject)mesh).Color = Color.Lime;
                scene.Render();
                Assert.Equal(Color.FromArgb(0, 255, 0), window.Pixel(0, -2));
                scene.Dispose();
            }
        }

        [Fact]
        public void ObjectListMovesAndHidesItsObjects()
        {
            using (GLWindow window = new GLWindow())
            {
                Scene scene = new Scene();
                ObjectList list = new ObjectList();
                TriangleMesh mesh = MeshTests.Triangle();
                mesh.Color = Color.Red;
                list.Add(mesh);
                scene.Objects.Add(list);

                // At y = -4.5 the triangle spans x -4.75..4.75; moved by 5 it spans 0.25..9.75, so
                // x = 6 turns red and x = -4 falls outside.
                list.TranslateX = 5;
                scene.Render();
                Assert.Equal(Red, window.Pixel(6, -4.5f));
                Assert.Equal(Black, window.Pixel(-4, -4.5f));

                list.Visible = false;
                scene.Render();
                Assert.Equal(Black, window.Pixel(6, -4.5f));
            }
        }

        [Fact]
        public void SurfaceIsCentredColouredAndGridded()
        {
            float[,] x = new float[9, 9];
            float[,] y = new float[9, 9];
            float[,] z = new float[9, 9];
            for (int row = 0; row < 9; row++)
                for (int col = 0; col < 9; col++)
                {
                    x[row, col] = col;
                    y[row, col] = row;
                    // x and y are column and row 0..8, and z runs 0..1 along the columns to match
                    // the default 0..1 scale.
                    z[row, col] = col / 8f;
                }
            Surface surface = new Surface(x, y, z, ColorScale.Default);
            Assert.Equal(new Point(4, 4, 0.5f), surface.BoundingBox.Center);

            using (GLWindow window = new GLWindow())
            {
                surface.Draw();
                // Centred, the surface spans x -4..4; x = -3.5 is column 0.5 with z 0.0625, which
                // maps to green 31 and blue 223, and x = 3.5 gives z 0.9375, red 223 and green 31.
                Color low = window.Pixel(-3.5f, 1.5f);
                Color high = window.Pixel(3.5f, 1.5f);
                Assert.True(low.B > 150 && low.R < 50, low.ToString());
                Assert.True(high.R > 150 && high.B < 50, high.ToString());
                bool grid = false;
                for (float at = -0.6f; at <= 0.6f; at += 0.3f)
                    grid |= window.Pixel(at, 1.5f) == Black;
                Assert.True(grid, "no grid line along the middle column");
            }

            surface.Translate(new Point(1, 2, 3));
            Assert.Equal(new Point(5, 6, 3.5f), surface.BoundingBox.Center);
            Assert.Equal(new Point(5, 6, 0), surface.Origin);
            surface.Origin = new Point(0, 0, 0);
            Assert.Equal(new Point(0, 0, 0), surface.Origin);
            Assert.Equal(new Point(0, 0, 3.5f), surface.BoundingBox.Center);
        }

        [Fact]
        public void ObjectsDrawInTheirColourWhereTheirPointsAre()
        {
            float[,] px = { { -5, -5 }, { 5, 5 } };
            float[,] py = { { -5, 5 }, { -5, 5 } };
            float[,] pz = new float[2, 2];
            Sphere sphere = new Sphere(new Point(0, 0, 0));
            sphere.Size = 3;
            AssertDraws(new Line(new List<Point> { new Point(-5, 0, 0), new Point(5, 0, 0) }), 0, 0);
            AssertDraws(new Patches(px, py, pz), -5, 2);
            AssertDraws(new Plane(new Point(-5, -5, 0), new Point(5, -5, 0), new Point(5, 5, 0), new Point(-5, 5, 0)), 2, 2);
            AssertDraws(sphere, 1, 1);

            using (GLWindow window = new GLWindow())
            {
                // Added up, the sphere covers a point inside its outline twice: in front and behind.
                GL.Enable(EnableCap.Blend);
                GL.BlendFunc(BlendingFactorSrc.One, BlendingFactorDest.One);
                // Under additive blending, with depth testing left at the GL default of off, each
                // covering layer adds 16 of red.
                sphere.Color = Color.FromArgb(16, 0, 0);
                sphere.Draw();
                Assert.Equal(Color.FromArgb(32, 0, 0), window.Pixel(1, 0.5f));
                Assert.Equal(Color.FromArgb(32, 0, 0), window.Pixel(-1, -1.5f));
            }
        }

        /// <summary>
        /// Each object gets a freshly cleared window; the corner (8,-8) staying black shows it did
        /// not fill the whole view.
        /// </summary>
        private static void AssertDraws(Objects.Object drawable, float x, float y)
        {
            using (GLWindow window = new GLWindow())
            {
                drawable.Color = Color.Red;
                drawable.Draw();
                Assert.Equal(Red, window.Pixel(x, y));
                Assert.Equal(Black, window.Pixel(8, -8));
            }
        }
    }
}
