/*
 * Treats a float as zero when its magnitude is strictly below 1e-6.
 */
namespace telmeren.OpenGL
{
    /// <summary>
    /// Shared numeric helpers.
    /// </summary>
    public static class C
    {
        private const float _Tolerance = 1e-6f;
        public static bool IsApproximatelyZero(float value)
        {
            return System.Math.Abs(value) < _Tolerance;
        }
    }
}
