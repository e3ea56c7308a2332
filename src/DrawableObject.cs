/*
 * Keeps visibility and a per-axis scale, translation and rotation for a drawable object and
 * applies them around geometry that a subclass supplies. Draw pushes the current GL matrix,
 * multiplies in the transform, calls DrawSolid and pops, so the transform stays local to this
 * object and nests inside whatever transform is already on the stack. Subclasses provide Color and
 * DrawSolid.
 */
using System.Drawing;
using OpenTK.Graphics.OpenGL;
namespace telmeren.OpenGL
{
    /// <summary>
    /// Base of objects that draw themselves with their own visibility and transform.
    /// </summary>
    public abstract class DrawableObject : IDrawableObject
    {
        /// <summary>
        /// The defaults give the identity transform: visible, scale 1, no offset, no rotation.
        /// </summary>
        private bool _Visible = true;
        private float _ScaleX = 1f;
        private float _ScaleY = 1f;
        private float _ScaleZ = 1f;
        private float _TranslateX = 0;
        private float _TranslateY = 0;
        private float _TranslateZ = 0;
        /// <summary>
        /// Rotations are in degrees, as GL.Rotate takes them.
        /// </summary>
        private float _RotateX = 0;
        private float _RotateY = 0;
        private float _RotateZ = 0;
        public abstract Color Color { get; set; }
        public bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                _Visible = value;
            }
        }
        public float ScaleX
        {
            get
            {
                return _ScaleX;
            }
            set
            {
                _ScaleX = value;
            }
        }
        public float ScaleY
        {
            get
            {
                return _ScaleY;
            }
            set
            {
                _ScaleY = value;
            }
        }
        public float ScaleZ
        {
            get
            {
                return _ScaleZ;
            }
            set
            {
                _ScaleZ = value;
            }
        }
        public float TranslateX
        {
            get
            {
                return _TranslateX;
            }
            set
            {
                _TranslateX = value;
            }
        }
        public float TranslateY
        {
            get
            {
                return _TranslateY;
            }
            set
            {
                _TranslateY = value;
            }
        }
        public float TranslateZ
        {
            get
            {
                return _TranslateZ;
            }
            set
            {
                _TranslateZ = value;
            }
        }
        public float RotateX
        {
            get
            {
                return _RotateX;
            }
            set
            {
                _RotateX = value;
            }
        }
        public float RotateY
        {
            get
            {
                return _RotateY;
            }
            set
            {
                _RotateY = value;
            }
        }
        public float RotateZ
        {
            get
            {
                return _RotateZ;
            }
            set
            {
                _RotateZ = value;
            }
        }
        /// <summary>
        /// Draw calls this after the transform is in place, so it emits vertices in the object's
        /// own coordinates.
        /// </summary>
        public abstract void DrawSolid();
        /// <summary>
        /// Applies the transform in the order ObjectList.Draw uses: translate, scale, then rotate X, Y, Z.
        /// </summary>
        public void Draw()
        {
            // A hidden object neither draws nor touches the matrix stack.
            if (_Visible)
            {
                GL.PushMatrix();
                // GL multiplies each call on the right, so vertices are rotated about Z, then Y,
                // then X, then scaled, then moved: with translate (5,0,0) and scale 2, vertex
                // (1,0,0) ends at (7,0,0).
                GL.Translate(_TranslateX, _TranslateY, _TranslateZ);
                GL.Scale(_ScaleX, _ScaleY, _ScaleZ);
                GL.Rotate(_RotateX, 1f, 0f, 0f);
                GL.Rotate(_RotateY, 0f, 1f, 0f);
                GL.Rotate(_RotateZ, 0f, 0f, 1f);
                DrawSolid();
                // Popping restores the caller's matrix, so objects drawn afterwards do not inherit
                // this transform.
                GL.PopMatrix();
            }
        }
    }
}
