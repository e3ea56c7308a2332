using System.Drawing;
namespace telmeren.OpenGL
{
    /// <summary>
    /// Surface appearance of an object: its colour.
    /// </summary>
    public class Material
    {
        private Color _Color = Color.Gray;
        public Material()
        {
        }
        public Color Color
        {
            get
            {
                return _Color;
            }
            set
            {
                _Color = value;
            }
        }
    }
}
