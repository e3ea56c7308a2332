/*
 * A list of drawable objects that is itself drawable, so lists can nest and their children share
 * one transform. Draw does nothing when the list is hidden. Otherwise it saves the OpenGL matrix,
 * applies translation, scale and rotations about X, Y and Z in that call order, draws each child
 * in list order under that transform, and restores the matrix. Color reads and writes through
 * whichever Material is current.
 */
using System.Collections.Generic;
using OpenTK.Graphics.OpenGL;
using System.Drawing;
namespace telmeren.OpenGL
{
    public class ObjectList : List<IDrawableObject>, IDrawableObject
    {
        /// <summary>
        /// Translation applied by Draw; the zero defaults leave positions unchanged.
        /// </summary>
        private float _TranslateX = 0;
        private float _TranslateY = 0;
        private float _TranslateZ = 0;

        /// <summary>
        /// Rotation angles are in degrees, as GL.Rotate takes them, and are applied about the X, Y
        /// and Z axes.
        /// </summary>
        private float _RotateX = 0;
        private float _RotateY = 0;
        private float _RotateZ = 0;
        private bool _Visible = true;
        private Material _Material = new Material();
        private DrawModes _DrawMode = DrawModes.SOLID;

        /// <summary>
        /// Scale factors default to 1, which leaves sizes unchanged.
        /// </summary>
        private float _ScaleX = 1f;
        private float _ScaleY = 1f;
        private float _ScaleZ = 1f;
        public ObjectList()
        {          
        }   
        public bool Visible {
            get
            {
                return _Visible;
            }
            set
            {
                _Visible = value;
            }
        }        
        /// <summary>
        /// Reads and writes the color of the current Material, so replacing Material also changes
        /// what Color returns.
        /// </summary>
        public Color Color
        {
            get
            {
                return _Material.Color;
            }
            set
            {
                _Material.Color = value;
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
        public DrawModes DrawMode
        {
            get
            {
                return _DrawMode;
            }
            set
            {
                _DrawMode = value;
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
        public void Draw()
        {
            // When hidden, neither the matrix nor any child is touched.
            if (_Visible)
            {
                // GL applies later calls to vertices first, so each child's points are rotated
                // about Z, then Y, then X, then scaled, then translated. For example, point
                // (1,0,0) with RotateZ 90 and TranslateX 5 ends up at (5,1,0).
                GL.PushMatrix();
                GL.Translate(_TranslateX, _TranslateY, _TranslateZ);
                GL.Scale(_ScaleX, _ScaleY, _ScaleZ);
                GL.Rotate(_RotateX, 1f, 0f, 0f);
                GL.Rotate(_RotateY, 0f, 1f, 0f);
                GL.Rotate(_RotateZ, 0f, 0f, 1f);
                foreach (IDrawableObject o in this)
                {
                    o.Draw();
                }
                // Popping restores the matrix saved above, so this list's transform does not reach
                // objects drawn after it.
                GL.PopMatrix();
            }
        }
    }
}
