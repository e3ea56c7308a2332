/*
 * Contracts for anything the scene can render: IDrawable only draws itself, and IDrawableObject
 * adds visibility, a color and per-axis scale, translation and rotation settings for that object.
 */
using System.Drawing;

namespace telmeren.OpenGL
{
    public interface IDrawable
    {
        void Draw();
    }

    public interface IDrawableObject : IDrawable
    {
        bool Visible { get; set; }
        Color Color { get; set; }
        float ScaleX { get; set; }
        float ScaleY { get; set; }
        float ScaleZ { get; set; }

        float TranslateX { get; set; }
        float TranslateY { get; set; }
        float TranslateZ { get; set; }

        float RotateX { get; set; }
        float RotateY { get; set; }
        float RotateZ { get; set; }
    }

}
