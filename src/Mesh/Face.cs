/*
 * Stores a triangle as three vertex references plus a face normal and a Material, and draws it in
 * immediate mode. Draw sets the material colour, then sends V1, V2 and V3 in that order, each with
 * its own vertex normal rather than the face normal.
 */
using System.Collections.Generic;
using OpenTK.Graphics.OpenGL;
namespace telmeren.OpenGL.Mesh
{
    /// <summary>
    /// Triangle of three vertices with a face normal, drawn in its material's colour.
    /// </summary>
    public class Face
    {
        private Vertex _V1;
        private Vertex _V2;
        private Vertex _V3;
        private List<Vertex> _Vertices = new List<Vertex>();
        private Math.Vector _Normal;
        /// <summary>
        /// Each face starts with its own gray Material; assigning one Material to several faces
        /// makes them share colour changes.
        /// </summary>
        private Material _Material = new Material();
        public Face(Vertex v1, Vertex v2, Vertex v3)
        {
            _V1 = v1;
            _V2 = v2;
            _V3 = v3;
        }
        public Vertex V1
        {
            get
            {
                return _V1;
            }
            set
            {
                _V1 = value;
            }
        }
        public Vertex V2
        {
            get
            {
                return _V2;
            }
            set
            {
                _V2 = value;
            }
        }
        public Vertex V3
        {
            get
            {
                return _V3;
            }
            set
            {
                _V3 = value;
            }
        }
        public List<Vertex> Vertices
        {
            get
            {
                return _Vertices;
            }
        }
        public Math.Vector Normal
        {
            get
            {
                return _Normal;
            }
            set
            {
                _Normal = value;
            }
        }
        public Material Material
        {
            get
            {
                return _Material;
            }
            set
            {
                _Material = value;
            }
        }
        /// <summary>
        /// The colour is given both as material, for lit drawing, and as current colour, for
        /// unlit drawing.
        /// </summary>
        public void Draw()
        {
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.AmbientAndDiffuse, _Material.Color);
            GL.Color3(_Material.Color);
            GL.Begin(PrimitiveType.Triangles);
            // The V1, V2, V3 order is the winding GL uses to tell front faces from back faces.
            foreach (Vertex v in new Vertex[] { _V1, _V2, _V3 })
            {
                // The normal must come before its vertex, because GL attaches the current normal
                // when Vertex3 is called; each vertex's Normal must already be set, since its
                // getter throws when none is set.
                GL.Normal3(v.Normal.X, v.Normal.Y, v.Normal.Z);
                GL.Vertex3(v.X, v.Y, v.Z);
            }
            GL.End();
        }
    }
}
