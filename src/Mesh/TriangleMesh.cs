/*
 * Loads a triangle mesh from STL data, text or binary, into flat vertex and face lists, divides
 * every coordinate by 10, and renders the mesh through a cached OpenGL display list. Both
 * constructors parse the same way: text is read line by line, keyed on "facet", and binary is read
 * as fixed 50-byte records after an 84-byte preamble. After loading, each vertex normal is
 * recomputed from the normals of its faces. DrawSolid compiles the faces into a display list on
 * first use and again after a Color change, and later calls replay that list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Drawing;
using OpenTK.Graphics.OpenGL;
using telmeren.OpenGL.Math;
namespace telmeren.OpenGL.Mesh
{
    /// <summary>
    /// Mesh loaded from an STL file or stream, text or binary: text when the first line contains
    /// "solid" and the length is not that of a binary file with its face count. Vertices are
    /// never shared between faces: each face gets three new vertices, so every vertex belongs to
    /// exactly one face.
    /// </summary>
    public class TriangleMesh : DrawableObject, IDisposable
    {
        /// <summary>
        /// Divisor for every loaded coordinate, but not for normals: a file value of 25.0 becomes
        /// 2.5.
        /// </summary>
        private float _Scale = 10f;
        /// <summary>
        /// Holds the color; DrawSolid assigns this material to every face before each list compile.
        /// </summary>
        private Material _Material = new Material();
        private List<Vertex> _Vertices = new List<Vertex>();
        private List<Face> _Faces = new List<Face>();
        /// <summary>
        /// -1 means no display list name has been generated yet; DrawSolid tests both fields for it
        /// before calling GL.GenLists.
        /// </summary>
        private int _DisplayListSolid = -1;
        private int _DisplayListWire = -1;
        /// <summary>
        /// True when the compiled list is out of date. It starts true, the Color setter sets it,
        /// and DrawSolid clears it after recompiling.
        /// </summary>
        private bool _Recreate = true;
        /// <summary>
        /// Reads the file at fileName. The first line is always read through a StreamReader; for
        /// binary data that reader is closed and the file reopened, so parsing restarts at byte 0.
        /// </summary>
        public TriangleMesh(string fileName)
        {
            StreamReader readFile = new StreamReader(fileName);
            // The large starting capacities avoid repeated growth for big meshes; TrimExcess after
            // parsing returns the unused space.
            _Vertices = new List<Vertex>(585000);
            _Faces = new List<Face>(150000);
            // For an empty file ReadLine returns null, and the ToLower call below then throws a
            // NullReferenceException.
            string readLine = readFile.ReadLine();
            // The check is case-insensitive and looks anywhere in the first line. Binary files
            // whose header happens to contain "solid" are told apart by their length.
            if (readLine.ToLower().Contains("solid") && !_IsBinary(readFile.BaseStream))
            {
                // Reads to the end; lines whose first token is not "facet", such as "endfacet" and
                // "endsolid", are passed over by the test below.
                while ((readLine = readFile.ReadLine()) != null)
                {
                    readLine = readLine.TrimStart();
                    // Splits on runs of spaces and tabs, so a blank line gives no entries.
                    string[] splitLine = readLine.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    // A facet line has the form "facet normal nx ny nz", so the three normal
                    // components sit at indexes 2 to 4.
                    if (splitLine.Length > 0 && splitLine[0] == "facet")
                    {
                        Face face = new Face(null, null, null);
                        // Parsing uses "." as the decimal separator whatever the current culture.
                        // A token that fails to parse yields 0, because the result of TryParse is
                        // ignored.
                        NumberFormatInfo provider = new NumberFormatInfo();
                        provider.NumberDecimalSeparator = ".";
                        float.TryParse(splitLine[2], NumberStyles.Float, provider, out float x);
                        float.TryParse(splitLine[3], NumberStyles.Float, provider, out float y);
                        float.TryParse(splitLine[4], NumberStyles.Float, provider, out float z);
                        face.Normal = new Math.Vector(x, y, z);
                        // Skips the "outer loop" line. The next line read is the first "vertex"
                        // line, and the keyword is removed from it.
                        readFile.ReadLine();
                        readLine = readFile.ReadLine();
                        readLine = readLine.Replace("vertex", string.Empty);
                        readLine = readLine.TrimStart();
                        splitLine = readLine.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        // Each pass builds one new vertex, so a facet always adds three vertices
                        // that no other face shares.
                        for (int i = 0; i < 3; i++)
                        {
                            // The first pass reads the line trimmed above, later passes the line
                            // trimmed at the end of the previous pass.
                            float.TryParse(splitLine[0], NumberStyles.Float, provider, out float v1);
                            float.TryParse(splitLine[1], NumberStyles.Float, provider, out float v2);
                            float.TryParse(splitLine[2], NumberStyles.Float, provider, out float v3);
                            // Coordinates are divided by _Scale, while the normal is copied
                            // unscaled from the face.
                            Vertex v = new Vertex(v1 / _Scale, v2 / _Scale, v3 / _Scale);
                            // Links both ways: the vertex records its face and the face lists the
                            // vertex. The normal pass at the end relies on this link.
                            v.Faces.Add(face);
                            face.Vertices.Add(v);
                            v.Normal = new Math.Vector(face.Normal);
                            _Vertices.Add(v);
                            // Also stores the vertex in the face slot named by its order, V1 to
                            // V3, which matches its order in face.Vertices.
                            switch (i)
                            {
                                case 0:
                                    face.V1 = v;
                                    break;
                                case 1:
                                    face.V2 = v;
                                    break;
                                case 2:
                                    face.V3 = v;
                                    break;
                            }
                            // After the third vertex this read consumes the "endloop" line, so the
                            // outer loop next reads "endfacet" and skips it.
                            readLine = readFile.ReadLine();
                            readLine = readLine.Replace("vertex", string.Empty);
                            readLine = readLine.TrimStart();
                            splitLine = readLine.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        }
                        _Faces.Add(face);
                    }
                }
                readFile.Close();
            }
            else
            {
                //mesh is encoded in binary
                readFile.Close();
                // Open the file for reading.
                BinaryReader br = new BinaryReader(File.OpenRead(fileName));
                // Read the 80-byte header.
                br.ReadBytes(80);
                // Number of 50-byte face records that follow. The loop reads exactly this many,
                // and data shorter than that makes BinaryReader throw an EndOfStreamException.
                int faceCount = br.ReadInt32();

                // Now read each polygon: 
                for (int j = 0; j < faceCount; j++)
                {
                    // Each record holds a normal and three vertices, 12 little-endian floats or 48
                    // bytes, followed by the 2-byte attribute count.
                    Face face = new Face(null, null, null);

                    // Normal
                    float x = br.ReadSingle();
                    float y = br.ReadSingle();
                    float z = br.ReadSingle();
                    face.Normal = new Math.Vector(x, y, z);

                    // Three points: 
                    for (int i = 0; i < 3; i++)
                    {
                        float v1 = br.ReadSingle();
                        float v2 = br.ReadSingle();
                        float v3 = br.ReadSingle();

                        // Same scaling and linking as the text path, so both formats produce
                        // identical structures.
                        Vertex v = new Vertex(v1 / _Scale, v2 / _Scale, v3 / _Scale);

                        v.Faces.Add(face);
                        face.Vertices.Add(v);
                        v.Normal = new Math.Vector(face.Normal);
                        _Vertices.Add(v);
                        switch (i)
                        {
                            case 0:
                                face.V1 = v;
                                break;
                            case 1:
                                face.V2 = v;
                                break;
                            case 2:
                                face.V3 = v;
                                break;
                        }
                    }

                    // Attribute byte count (no reason to save this value, but we read it for the seek)
                    br.ReadUInt16();
                    _Faces.Add(face);
                }
                br.Close();
            }
            // Frees the spare capacity left by the large initial sizes.
            _Vertices.TrimExcess();
            _Faces.TrimExcess();
            //compute vertices normals
            foreach (Vertex v in _Vertices)
            {
                Math.Vector norVertex = new Math.Vector(0, 0, 0);
                // Every vertex built above has exactly one face, so c is 1 and the result equals
                // that face's normal. With two faces whose normals are (0,0,1) and (1,0,0), the
                // result would be (0.5,0,0.5), which is not rescaled to unit length.
                int c = v.Faces.Count;
                foreach (Face face in v.Faces)
                {
                    norVertex.X += face.Normal.X;
                    norVertex.Y += face.Normal.Y;
                    norVertex.Z += face.Normal.Z;
                }

                v.Normal = new Math.Vector(norVertex.X / c, norVertex.Y / c, norVertex.Z / c);
            }
        }
        /// <summary>
        /// Parses the same way as the file constructor, but reads from a stream supplied by the
        /// caller and leaves it open. The binary path rewinds that stream and reads it again
        /// through a BinaryReader.
        /// </summary>
        public TriangleMesh(Stream stream)
        {
            StreamReader readFile = new StreamReader(stream);
            _Vertices = new List<Vertex>(585000);
            _Faces = new List<Face>(150000);
            string readLine = readFile.ReadLine();
            // _IsBinary gets the stream itself, whose position is wherever the StreamReader's
            // buffering left it. _IsBinary restores that position, so the reader's later text
            // reads are not disturbed.
            if (readLine.ToLower().Contains("solid") && !_IsBinary(stream))
            {
                while ((readLine = readFile.ReadLine()) != null)
                {
                    readLine = readLine.TrimStart();
                    string[] splitLine = readLine.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (splitLine.Length > 0 && splitLine[0] == "facet")
                    {
                        Face face = new Face(null, null, null);
                        NumberFormatInfo provider = new NumberFormatInfo();
                        provider.NumberDecimalSeparator = ".";
                        float.TryParse(splitLine[2], NumberStyles.Float, provider, out float x);
                        float.TryParse(splitLine[3], NumberStyles.Float, provider, out float y);
                        float.TryParse(splitLine[4], NumberStyles.Float, provider, out float z);
                        face.Normal = new Math.Vector(x, y, z);
                        readFile.ReadLine();
                        readLine = readFile.ReadLine();
                        readLine = readLine.Replace("vertex", string.Empty);
                        readLine = readLine.TrimStart();
                        splitLine = readLine.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < 3; i++)
                        {
                            float.TryParse(splitLine[0], NumberStyles.Float, provider, out float v1);
                            float.TryParse(splitLine[1], NumberStyles.Float, provider, out float v2);
                            float.TryParse(splitLine[2], NumberStyles.Float, provider, out float v3);
                            Vertex v = new Vertex(v1 / _Scale, v2 / _Scale, v3 / _Scale);
                            v.Faces.Add(face);
                            face.Vertices.Add(v);
                            v.Normal = new Math.Vector(face.Normal);
                            _Vertices.Add(v);
                            switch (i)
                            {
                                case 0:
                                    face.V1 = v;
                                    break;
                                case 1:
                                    face.V2 = v;
                                    break;
                                case 2:
                                    face.V3 = v;
                                    break;
                            }
                            readLine = readFile.ReadLine();
                            readLine = readLine.Replace("vertex", string.Empty);
                            readLine = readLine.TrimStart();
                            splitLine = readLine.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        }
                        _Faces.Add(face);
                    }
                }
            }
            else
            {
                //mesh is encoded in binary
                readFile.BaseStream.Position = 0;
                // The rewind is needed because the StreamReader has already consumed the first
                // bytes; without Position = 0 the header read would start partway into the data.
                BinaryReader br = new BinaryReader(stream);
                // Read the 80-byte header.
                br.ReadBytes(80);
                // The count is read as a signed int, so a stored count above int.MaxValue comes
                // out negative and the loop runs zero times.
                int faceCount = br.ReadInt32();

                // Now read each polygon: 
                for (int j = 0; j < faceCount; j++)
                {
                    Face face = new Face(null, null, null);

                    // Normal
                    float x = br.ReadSingle();
                    float y = br.ReadSingle();
                    float z = br.ReadSingle();
                    face.Normal = new Math.Vector(x, y, z);

                    // Three points: 
                    for (int i = 0; i < 3; i++)
                    {
                        float v1 = br.ReadSingle();
                        float v2 = br.ReadSingle();
                        float v3 = br.ReadSingle();

                        Vertex v = new Vertex(v1 / _Scale, v2 / _Scale, v3 / _Scale);

                        v.Faces.Add(face);
                        face.Vertices.Add(v);
                        v.Normal = new Math.Vector(face.Normal);
                        _Vertices.Add(v);
                        switch (i)
                        {
                            case 0:
                                face.V1 = v;
                                break;
                            case 1:
                                face.V2 = v;
                                break;
                            case 2:
                                face.V3 = v;
                                break;
                        }
                    }

                    // Attribute byte count (no reason to save this value, but we read it for the seek)
                    br.ReadUInt16();
                    _Faces.Add(face);
                }
            }
            _Vertices.TrimExcess();
            _Faces.TrimExcess();
            //compute vertices normals
            foreach (Vertex v in _Vertices)
            {
                Math.Vector norVertex = new Math.Vector(0, 0, 0);
                int c = v.Faces.Count;
                foreach (Face face in v.Faces)
                {
                    norVertex.X += face.Normal.X;
                    norVertex.Y += face.Normal.Y;
                    norVertex.Z += face.Normal.Z;
                }

                v.Normal = new Math.Vector(norVertex.X / c, norVertex.Y / c, norVertex.Z / c);
            }
        }
        /// <summary>
        /// True when the stream is exactly as long as a binary file with the face count stored
        /// after its 80-byte header. The stream is left where it was.
        /// </summary>
        private static bool _IsBinary(Stream stream)
        {
            // A stream that cannot seek is reported as not binary, so its format then rests on the
            // "solid" test alone.
            if (!stream.CanSeek)
            {
                return false;
            }
            long position = stream.Position;
            byte[] count = new byte[4];
            // Bytes 80 to 83, right after the header, hold the face count.
            stream.Position = 80;
            stream.Read(count, 0, 4);
            stream.Position = position;
            // Each face record is 50 bytes, so 2 faces need 84 + 2 * 50 = 184 bytes. The 50L keeps
            // the product in long, so counts near uint.MaxValue do not overflow.
            return stream.Length == 84 + 50L * BitConverter.ToUInt32(count, 0);
        }
        /// <summary>
        /// Returns the live list, not a copy, so callers can edit the mesh in place. The compiled
        /// display list picks up such edits only when _Recreate is set, which only the Color setter
        /// does here.
        /// </summary>
        public List<Vertex> Vertices
        {
            get
            {
                return _Vertices;
            }
        }
        public List<Face> Faces
        {
            get
            {
                return _Faces;
            }
        }
        /// <summary>
        /// Setting a color marks the list for recompiling, because the list replays the GL calls
        /// recorded while it was compiled.
        /// </summary>
        public override Color Color {
            get {
                return _Material.Color; 
            }
            set
            {
                _Material.Color = value;
                _Recreate = true;
            }
        }
        /// <summary>
        /// Needs a current GL context. The first call reserves list names. Whenever _Recreate is
        /// set, the list is deleted and recompiled from all faces; it is then replayed, so an
        /// unchanged mesh costs one CallList per frame.
        /// </summary>
        public override void DrawSolid()
        {
            if (_DisplayListSolid == -1)
            {
                _DisplayListSolid = GL.GenLists(1);
            }
            if (_DisplayListWire == -1)
            {
                _DisplayListWire = GL.GenLists(1);
            }
            if (_Recreate)
            {
                // Deleting first frees the old contents under the same name. NewList in Compile
                // mode records the faces' GL calls without drawing them, so the CallList below
                // does the drawing.
                GL.DeleteLists(_DisplayListWire, 1);
                GL.NewList(_DisplayListWire, ListMode.Compile);
                foreach (Face f in _Faces)
                {
                    f.Material = _Material;
                    f.Draw();
                }
                GL.EndList();

                _Recreate = false;
            }
            GL.CallList(_DisplayListWire);
        }
        #region IDisposable Support   
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Releases both lists, and only on an explicit Dispose, because GL calls need the
        /// context thread. There is no finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                GL.DeleteLists(_DisplayListSolid, 1);
                GL.DeleteLists(_DisplayListWire, 1);
            }
        }
        #endregion

    }
}
