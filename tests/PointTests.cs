/*
 * Checks Point arithmetic and distances, the near-zero test and cleaning, and that a Vertex has no
 * usable normal until one is set.
 */
using System;
using telmeren.OpenGL.Math;
using telmeren.OpenGL.Mesh;
using Xunit;

namespace telmeren.OpenGL.Tests
{
    public class PointTests
    {
        [Fact]
        public void ArithmeticAndDistances()
        {
            Point u = new Point(1, 2, 3);
            Point v = new Point(4, 6, 3);
            Assert.Equal(new Point(5, 8, 6), u + v);
            Assert.Equal(new Point(-3, -4, 0), u - v);
            Assert.Equal(new Point(-1, -2, -3), -u);
            Assert.Equal(new Point(2, 4, 6), u * 2);
            Assert.Equal(new Point(0.5f, 1, 1.5f), u / 2);
            Assert.True(u != v);
            // The difference is (-3,-4,0), so the distance is 5 and its square is 25.
            Assert.Equal(5f, Point.Distance(u, v));
            Assert.Equal(25f, Point.DistanceSquared(u, v));
        }

        [Fact]
        public void NearZeroIsZeroAndCleansToZero()
        {
            Point p = new Point(1e-8f, -1e-8f, 0);
            Assert.True(p.IsZero());
            Point q = new Point(1e-8f, 0.5f, -1e-8f);
            Assert.False(q.IsZero());
            // Clean zeroes only the near-zero X and Z and keeps Y at 0.5.
            q.Clean();
            Assert.Equal(0f, q.X);
            Assert.Equal(0.5f, q.Y);
            Assert.Equal(0f, q.Z);
        }

        [Fact]
        public void VertexRefusesAZeroNormal()
        {
            Vertex v = new Vertex(1, 2, 3);
            // Assert.Throws requires the exact type, so the getter throws plain Exception while no
            // normal is set.
            Assert.Throws<Exception>(() => v.Normal);
            Assert.Equal(new Point(1, 2, 3), new Vertex(v));
            v.Normal = new Vector(0, 0, 1);
            Assert.Equal(1f, v.Normal.Z);
        }
    }
}
