/*
 * Lists the selectable view directions: six axis-aligned sides, isometric, and user-defined.
 */
namespace telmeren.OpenGL.Controls
{
    public enum View3D
    {
        TOP,
        BOTTOM,
        FRONT,
        BACK,
        LEFT,
        RIGHT,
        ISO,
        USERDEFINED
    }

}
