using System;

namespace OpenGameKit
{
    public static class GameMath
    {
        /// <summary>
        /// The angle in degrees from point 1 to point 2 in scene coordinates, where y grows downward.
        /// </summary>
        public static double LookAt(double x1, double y1, double x2, double y2)
        {
            return Math.Atan2(y2 - y1, x2 - x1) * 180.0 / Math.PI;
        }
        public static double GetDistance(double x1, double y1, double x2, double y2)
        {
            return Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
        }
    }
}
