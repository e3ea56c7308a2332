/*
 * Builds STL input in text and binary form and checks that TriangleMesh reads it both from a path
 * and from a stream. It checks the facet count, vertex positions scaled down by 10, vertex normals
 * taken from the facet normal, vertex-to-face links, and that the file is closed afterwards.
 * Triangle supplies the mesh the drawing tests share.
 */
using System.IO;
using System.Text;
using telmeren.OpenGL.Mesh;
using Xunit;

namespace telmeren.OpenGL.Tests
{
    public class MeshTests
    {
        /// <summary>
        /// Two facets; the first spans world -5..5 once read (file values are divided by 10).
        /// </summary>
        public const string TextStl =
            "solid test\n" +
            "  facet normal 0 0 1\n" +
            "    outer loop\n" +
            "      vertex -50 -50 0\n" +
            "      vertex 50 -50 0\n" +
            "      vertex 0 50 0\n" +
            "    endloop\n" +
            "  endfacet\n" +
            "  facet normal 0 0 -1\n" +
            "    outer loop\n" +
            "      vertex 10 20 30\n" +
            "      vertex 0.5 -2.5 1e1\n" +
            "      vertex 0 0 0\n" +
            "    endloop\n" +
            "  endfacet\n" +
            "endsolid test\n";

        /// <summary>
        /// Reads the text STL from an in-memory stream, so each caller gets a fresh mesh without
        /// touching the disk.
        /// </summary>
        public static TriangleMesh Triangle()
        {
            return new TriangleMesh(new MemoryStream(Encoding.ASCII.GetBytes(TextStl)));
        }

        [Fact]
        public void TextFileReadsEveryVertexOfEachFacet()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, TextStl);
            TriangleMesh mesh = new TriangleMesh(path);

            Assert.Equal(2, mesh.Faces.Count);
            Assert.Equal(6, mesh.Vertices.Count);
            Face first = mesh.Faces[0];
            Assert.Equal(new Point(-5, -5, 0), first.V1);
            Assert.Equal(new Point(5, -5, 0), first.V2);
            Assert.Equal(new Point(0, 5, 0), first.V3);
            Assert.Equal(new Point(1, 2, 3), mesh.Faces[1].V1);
            // 0.5, -2.5 and 1e1 read back as 0.05, -0.25 and 1, so decimal and exponent forms are
            // both parsed before the division by 10.
            Assert.Equal(new Point(0.05f, -0.25f, 1), mesh.Faces[1].V2);
            // A vertex's normal comes from its facet's normal line, here 0 0 -1.
            Assert.Equal(new Point(0, 0, -1), mesh.Faces[1].V3.Normal);
            // Each vertex links back to the face that holds it.
            Assert.Same(first, first.V1.Faces[0]);
            Assert.Equal(new Point(-5, -5, 0), Triangle().Faces[0].V1);
            // Throws while the mesh still holds the file open.
            File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void BinaryStreamAndFileAreRead()
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            // A header that starts with "solid" and holds bytes that are not ASCII.
            byte[] header = new byte[80];
            Encoding.UTF8.GetBytes("solid Müller ©").CopyTo(header, 0);
            writer.Write(header);
            // The facet count is a 4-byte integer, followed for each facet by 12 floats (normal
            // (1,0,0), then three vertices) and a 2-byte attribute count: 80 + 4 + 50 = 134 bytes.
            writer.Write(1);
            foreach (float f in new float[] { 1, 0, 0, 0, 10, 20, 0, -30, 40, 50, 60, 70 })
            {
                writer.Write(f);
            }
            writer.Write((ushort)0);
            // Rewinding lets the stream constructor read from the header; ToArray copies the whole
            // buffer whatever the position.
            stream.Position = 0;
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, stream.ToArray());

            foreach (TriangleMesh mesh in new TriangleMesh[] { new TriangleMesh(stream), new TriangleMesh(path) })
            {
                Assert.Single(mesh.Faces);
                Assert.Equal(3, mesh.Vertices.Count);
                Assert.Equal(new Point(0, 1, 2), mesh.Faces[0].V1);
                // Read values are the written ones divided by 10: (0,10,20) becomes (0,1,2) and
                // (50,60,70) becomes (5,6,7).
                Assert.Equal(new Point(5, 6, 7), mesh.Faces[0].V3);
                Assert.Equal(new Point(1, 0, 0), mesh.Faces[0].V2.Normal);
            }
            // Opening with no sharing succeeds only if the mesh closed the file.
            File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            File.Delete(path);
        }
    }
}
