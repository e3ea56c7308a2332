using System;
using System.Drawing;
namespace telmeren.Drawing
{
    /// <summary>
    /// Maps a value to a colour from blue at the low end through green to red at the high end;
    /// values outside the range take the colour of the nearer end.
    /// </summary>
    public class ColorScale
    {
        private float _Low;
        private float _High;
        public ColorScale(float low, float high)
        {
            _Low = low;
            _High = high;
        }
        public static ColorScale Default
        {
            get
            {
                return new ColorScale(0f, 1f);
            }
        }
        public Color GetColor(float value)
        {
            float t = Math.Max(0f, Math.Min(1f, (value - _Low) / (_High - _Low)));
            if (t < 0.5f)
            {
                return Color.FromArgb(0, (int)(510 * t), (int)(255 - 510 * t));
            }
            return Color.FromArgb((int)(510 * t - 255), (int)(510 - 510 * t), 0);
        }
    }
}
