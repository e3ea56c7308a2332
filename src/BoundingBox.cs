/*
 * Holds an axis-aligned box as six floats, given max then min for each axis, and derives its
 * centre as the midpoint on each axis; X from 0 to 8 gives 4, and swapping an axis's max and min
 * leaves the centre unchanged.
 */
namespace telmeren.OpenGL
{
    /// <summary>
    /// Axis-aligned box given by the extent along X, Y and Z.
    /// </summary>
    public class BoundingBox
    {
        private float _MaxX;
        private float _MinX;
        private float _MaxY;
        private float _MinY;
        private float _MaxZ;
        private float _MinZ;
        public BoundingBox(float maxX, float minX, float maxY, float minY, float maxZ, float minZ)
        {
            _MaxX = maxX;
            _MinX = minX;
            _MaxY = maxY;
            _MinY = minY;
            _MaxZ = maxZ;
            _MinZ = minZ;
        }
        public Point Center
        {
            get
            {
                return new Point((_MaxX + _MinX) / 2f, (_MaxY + _MinY) / 2f, (_MaxZ + _MinZ) / 2f);
            }
        }
    }
}
