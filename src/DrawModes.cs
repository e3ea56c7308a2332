using System;

namespace telmeren.OpenGL
{
    /// <summary>
    /// Indicates the Draw mode.
    /// </summary>
    [Flags]
    public enum DrawModes
    {
        WIREFRAME = 1,
        SOLID = 2,
        POINTS = 4
    }
}
