/*
 * Abstract base for drawable shapes: each subclass implements Draw and reads the public Color
 * field, which starts as blue, while ID is a settable string with no default.
 */
using System;
using System.Drawing;
namespace telmeren.OpenGL.Objects
{
    public abstract class Object : IDrawable
    {
        private string _ID;
        public abstract void Draw();
        public Color Color = Color.Blue;
        protected Object()
        {
        }
        public string ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }
    }
}
