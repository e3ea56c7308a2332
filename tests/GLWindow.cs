using System;
using System.Drawing;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace telmeren.OpenGL.Tests
{
    /// <summary>
    /// A hidden 64 x 64 window whose GL context shows world -10..10 on both axes.
    /// </summary>
    public sealed class GLWindow : IDisposable
    {
        private readonly GameWindow _Window = new GameWindow(64, 64);

        public GLWindow()
        {
            _Window.MakeCurrent();
            GL.Viewport(0, 0, 64, 64);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            GL.Ortho(-10, 10, -10, 10, -100, 100);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();
            GL.ClearColor(Color.Black);
            GL.Clear(ClearBufferMask.ColorBufferBit);
        }

        /// <summary>
        /// The colour drawn at world (x, y).
        /// </summary>
        public Color Pixel(float x, float y)
        {
            byte[] rgba = new byte[4];
            GL.ReadPixels((int)((x + 10) * 3.2f), (int)((y + 10) * 3.2f), 1, 1, PixelFormat.Rgba, PixelType.UnsignedByte, rgba);
            return Color.FromArgb(rgba[0], rgba[1], rgba[2]);
        }

        public void Dispose()
        {
            _Window.Dispose();
        }
    }
}
