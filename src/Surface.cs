/*
 * Stores a grid of 3D points as three parallel row-by-column arrays and renders it with OpenGL as
 * triangles plus optional black grid lines. The constructor keeps the caller's arrays and computes
 * a bounding box, and Translate and the Origin setter shift the arrays in place and recompute it.
 * Draw centers the grid on that box, emits two triangles per cell, overlays lines spaced by
 * GridDensity, then undoes the centering.
 */
using System.Collections.Generic;
using System.Linq;
using OpenTK.Graphics.OpenGL;
using telmeren.Drawing;

namespace telmeren.OpenGL
{
    /// <summary>
    /// Defines a 3D surface consisting of a grid of triangular facets in 3D space.
    /// This grid (right-handed coordinate system) has the normal pointing upward (i.e. on its top).
    /// X coordinates represent the column position of the grid
    /// Y coordinates represent the row position of the grid
    /// Z coordinates represent the height of the grid on each X,Y point (above points).
    /// Note that X,Y,Z are single-precision floaing point values (since there is no very much purpose in calculating such an object in double precision).
    /// </summary>
    public class Surface : IDrawable
    {
        #region Fields

        /// <summary>
        /// These arrays are indexed [row, column], and Y and Z must be at least as large as X,
        /// which alone sets the counts, or indexing throws. They are the caller's own arrays, so
        /// Translate changes them for the caller too.
        /// </summary>
        private float[,] _xValues;
        private float[,] _yValues;
        private float[,] _zValues;

        private int _countRows;
        private int _countCols;

        public bool ShowColorMap = true;
        public bool IsVisibleGrid = true;
        public eGridDensity GridDensity = eGridDensity.Medium;

        public ColorScale ColorScale = ColorScale.Default;


        /// <summary>
        /// This holds the cached extents of all nodes and is refreshed only by _CalcBoundingBox.
        /// </summary>
        private BoundingBox _boundingBox;

        #endregion

        #region Constructors
        public Surface(float[,] X, float[,] Y, float[,] Z, ColorScale colorScale)
        {
            _xValues = X;
            _yValues = Y;
            _zValues = Z;

            _countRows = _xValues.GetLength(0);
            _countCols = _xValues.GetLength(1);

            ColorScale = colorScale;

            _CalcBoundingBox();


        }
        #endregion

        #region Properties

        public BoundingBox BoundingBox
        {
            get { return _boundingBox; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Scans every node once for each axis's minimum and maximum. Because the start values are
        /// inverted, an empty grid yields MaxValue minima and MinValue maxima.
        /// </summary>
        private void _CalcBoundingBox()
        {
            int i, j;

            float minX = float.MaxValue;
            float maxX = float.MinValue;
            float minY = float.MaxValue;
            float maxY = float.MinValue;
            float minZ = float.MaxValue;
            float maxZ = float.MinValue;


            for (i = 0; i < _countRows; i++)
                for (j = 0; j < _countCols; j++)
                {

                    if (_xValues[i, j] > maxX) maxX = _xValues[i, j];
                    if (_xValues[i, j] < minX) minX = _xValues[i, j];

                    if (_yValues[i, j] > maxY) maxY = _yValues[i, j];
                    if (_yValues[i, j] < minY) minY = _yValues[i, j];

                    if (_zValues[i, j] > maxZ) maxZ = _zValues[i, j];
                    if (_zValues[i, j] < minZ) minZ = _zValues[i, j];
                }


            _boundingBox = new BoundingBox(maxX, minX,
                                            maxY, minY,
                                            maxZ, minZ);


        }



        /// <summary>
        /// Draws the Surface. This is a internal function.
        /// </summary>
        public void Draw()
        {
            // Translate bounding box to the center before drawing
            GL.Translate(-_boundingBox.Center.X,
                               -_boundingBox.Center.Y,
                               -_boundingBox.Center.Z);

            // The centering translation above happens outside this push, so it alters the caller's
            // matrix and is reversed explicitly after PopMatrix.
            GL.PushMatrix();
            // Filled triangles are pushed slightly back in depth so grid lines at the same
            // positions pass the depth test instead of flickering through the surface.
            GL.PolygonOffset(1.0f, 1.0f);
            GL.Enable(EnableCap.PolygonOffsetFill);


            // Each cell (i,j)-(i+1,j+1) is split along its diagonal into two triangles with the
            // same winding in index space. A 3x4 grid gives 2*2*3 = 12 triangles, and fewer than 2
            // rows or columns draws none.
            for (int i = 0; i < _countRows - 1; i++)
            {

                for (int j = 0; j < _countCols - 1; j++)
                {

                    ThreePointsFace(new Point(_xValues[i, j], _yValues[i, j], _zValues[i, j]),
                                       new Point(_xValues[i + 1, j], _yValues[i + 1, j], _zValues[i + 1, j]),
                                       new Point(_xValues[i + 1, j + 1], _yValues[i + 1, j + 1], _zValues[i + 1, j + 1]));


                    ThreePointsFace(new Point(_xValues[i + 1, j + 1], _yValues[i + 1, j + 1], _zValues[i + 1, j + 1]),
                                       new Point(_xValues[i, j + 1], _yValues[i, j + 1], _zValues[i, j + 1]),
                                       new Point(_xValues[i, j], _yValues[i, j], _zValues[i, j]));
                }
            }

            GL.Disable(EnableCap.PolygonOffsetFill);




            if (IsVisibleGrid)
            {
                Point pt;

                // Every skip-th column and row gets a line: Dense uses 2, Medium (also the
                // fallback) uses 4, and Coarse uses 8.
                byte skip = 1;
                switch (GridDensity)
                {
                    case eGridDensity.Dense:
                        skip = 2;
                        break;

                    case eGridDensity.Coarse:
                        skip = 8;
                        break;

                    default:
                    case eGridDensity.Medium:
                        skip = 4;
                        break;

                }

                System.Drawing.Color c = System.Drawing.Color.Black;


                // Dividing by a float avoids integer division and gives widths 0.2, 0.4 and 0.8,
                // so coarser grids get thicker lines.
                GL.LineWidth(skip / 10f);
                // Both passes share one Lines batch, where each pair of Vertex3 calls is one black
                // segment between neighbouring nodes.
                GL.Begin(PrimitiveType.Lines);
                GL.Color3(c.R / 255.0, c.G / 255.0, c.B / 255.0);

                // Draws lines down each chosen column. With 10 columns and Medium spacing, columns
                // 0, 4 and 8 are drawn, and the last column is not.
                for (int i = 0; i < _countCols; i++)
                {
                    if ((i % skip) == 0)
                    {
                        for (int j = 0; j < _countRows - 1; j++)
                        {
                            pt = new Point(_xValues[j, i], _yValues[j, i], _zValues[j, i]);
                            GL.Vertex3(pt.X, pt.Y, pt.Z);
                            pt = new Point(_xValues[j + 1, i], _yValues[j + 1, i], _zValues[j + 1, i]);
                            GL.Vertex3(pt.X, pt.Y, pt.Z);
                        }

                    }
                }

                for (int i = 0; i < _countRows; i++)
                {
                    if ((i % skip) == 0)
                    {
                        for (int j = 0; j < _countCols - 1; j++)
                        {
                            pt = new Point(_xValues[i, j], _yValues[i, j], _zValues[i, j]);
                            GL.Vertex3(pt.X, pt.Y, pt.Z);
                            pt = new Point(_xValues[i, j + 1], _yValues[i, j + 1], _zValues[i, j + 1]);
                            GL.Vertex3(pt.X, pt.Y, pt.Z);

                        }
                    }
                }

                GL.End();
            }

            GL.PopMatrix();


            // After draw, translate to the center again
            GL.Translate(_boundingBox.Center.X,
                               _boundingBox.Center.Y,
                               _boundingBox.Center.Z);
        }

        #region Utility


        /// <summary>
        /// Returns 1, each divisor strictly between 1 and N in ascending order, then N, so 12 gives
        /// [1,2,3,4,6,12]. N = 1 yields [1,1].
        /// </summary>
        private int[] _FindDivisors(int N)
        {
            List<int> l = new List<int>();
            l.Add(1);
            for (int i = 2; i < N; i++)
                if ((N % i) == 0) l.Add(i);
            l.Add(N);

            return l.ToArray();
        }
        #endregion

        /// <summary>
        /// Emits one triangle in its own Begin/End pair. With ShowColorMap, each vertex takes the
        /// ColorScale color for its Z height; otherwise all three are white. Dividing by 255.0 maps
        /// byte channels to OpenGL's 0-1 range.
        /// </summary>
        private void ThreePointsFace(Point p1, Point p2, Point p3)
        {
            System.Drawing.Color c;

            if (ShowColorMap)
            {
                GL.Begin(PrimitiveType.Triangles);

                c = ColorScale.GetColor(p1.Z);
                GL.Color3(c.R / 255.0, c.G / 255.0, c.B / 255.0);
                GL.Vertex3(p1.X, p1.Y, p1.Z);

                c = ColorScale.GetColor(p2.Z);
                GL.Color3(c.R / 255.0, c.G / 255.0, c.B / 255.0);
                GL.Vertex3(p2.X, p2.Y, p2.Z);

                c = ColorScale.GetColor(p3.Z);
                GL.Color3(c.R / 255.0, c.G / 255.0, c.B / 255.0);
                GL.Vertex3(p3.X, p3.Y, p3.Z);

                GL.End();
            }
            else
            {
                GL.Begin(PrimitiveType.Triangles);
                System.Drawing.Color c2 = System.Drawing.Color.White;

                GL.Color3(c2.R / 255.0, c2.G / 255.0, c2.B / 255.0);
                GL.Vertex3(p1.X, p1.Y, p1.Z);
                GL.Color3(c2.R / 255.0, c2.G / 255.0, c2.B / 255.0);
                GL.Vertex3(p2.X, p2.Y, p2.Z);
                GL.Color3(c2.R / 255.0, c2.G / 255.0, c2.B / 255.0);
                GL.Vertex3(p3.X, p3.Y, p3.Z);

                GL.End();
            }

        }

        /// <summary>
        /// Adds P to every node in place and recomputes the bounding box, so the next Draw centers
        /// on the moved grid.
        /// </summary>
        public void Translate(Point P)
        {
            for (int i = 0; i < _countRows; i++)
                for (int j = 0; j < _countCols; j++)
                {
                    _xValues[i, j] += P.X;
                    _yValues[i, j] += P.Y;
                    _zValues[i, j] += P.Z;
                }

            _CalcBoundingBox();
        }

        /// <summary>
        /// X is the midpoint of row 0's first and last X, Y is the midpoint of column 0's first and
        /// last Y, and Z is always 0. For X from 0 to 10 and Y from 0 to 20, that gives (5, 10, 0).
        /// </summary>
        public Point Origin
        {
            get
            {
                return new Point((_xValues[0, _countCols - 1] + _xValues[0, 0]) / 2f, (_yValues[_countRows - 1, 0] + _yValues[0, 0]) / 2f, 0f);
            }
            set
            {
                // Moves the whole grid through Translate by the difference between the new and
                // current origin.
                Translate(value - Origin);
            }
        }


        /// <summary>
        /// Chooses the grid-line spacing in Draw; any other value falls back to Medium's spacing of
        /// 4.
        /// </summary>
        public enum eGridDensity
        {
            Coarse = 0,
            Medium = 1,
            Dense = 2
        }
        #endregion
    }
}
