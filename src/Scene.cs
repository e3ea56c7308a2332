/*
 * Holds a list of drawable objects and renders them in one pass: it clears the color and depth
 * buffers, sets up two lights, draws each object in list order, then turns lighting back off and
 * flushes. Dispose releases those objects that implement IDisposable.
 */
using OpenTK.Graphics.OpenGL;
using System;

namespace telmeren.OpenGL
{
    public class Scene
    {
        #region Fields

        ObjectList _objects = new ObjectList();

        #endregion

        #region Constructors

        public Scene()
        {

        }

        #endregion

        #region Properties

        public ObjectList Objects
        {
            get { return _objects; }
        }

        #endregion

        #region Methods

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only list items that implement IDisposable are disposed; the others are left as
                // they are, and the list itself is not cleared.
                foreach (IDrawableObject iObj in _objects)
                    if (iObj is IDisposable)
                        (iObj as IDisposable).Dispose();
            }
        }

        public void Render()
        {
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);

            // The push/pop pair keeps any transforms that objects apply during Draw from leaking
            // into the caller's current matrix.
            GL.PushMatrix();

            // A fourth component of 0 makes both lights directional, shining from the direction of
            // the given vectors rather than from a point.
            float[] p1 = { 0, 0, 50, 0 };  // Specify Light 0
            float[] p2 = { 0, 50, 50, 0 };  // Specify Light 1

            float[] amb1 = {0.7f, 0.7f, 0.7f, 0.7f,};  // Specify Light 0 Ambience
            float[] amb2 = { 0.4f, 0.4f, 0.4f, 0.4f};  // Specify Light 1 Ambience

            GL.Light(LightName.Light0, LightParameter.Position, p1);
            GL.Light(LightName.Light0, LightParameter.Ambient, amb1);   // Set LIGHT0 Ambience


            GL.Light(LightName.Light1, LightParameter.Position, p2);
            GL.Light(LightName.Light1, LightParameter.Ambient, amb2);   // Set LIGHT1 Ambience

            GL.Enable(EnableCap.Lighting);
            GL.Enable(EnableCap.Light0);
            GL.Enable(EnableCap.Light1);



            foreach (IDrawableObject Obj in _objects)
                Obj.Draw();

            GL.Disable(EnableCap.Light1);
            GL.Disable(EnableCap.Light0);
            GL.Disable(EnableCap.Lighting);

            GL.PopMatrix();
            GL.Flush();
        }




        #endregion
    }

}
