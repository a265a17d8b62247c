/*
 * Holds an RGBA colour as four public integer channels, plus opaque presets with alpha 255. Game's
 * render step passes a scene's BackColor channels to System.Drawing.Color.FromArgb.
 */
namespace OpenGameKit
{
    public class Color
    {
        public int R;
        public int G;
        public int B;
        public int A;

        public Color(int r, int g, int b, int a)
        {
            this.R = r;
            this.G = g;
            this.B = b;
            this.A = a;
        }

        public static readonly Color Black = new Color(0, 0, 0, 255);
        public static readonly Color White = new Color(255, 255, 255, 255);
        public static readonly Color Red = new Color(255, 0, 0, 255);
        public static readonly Color Green = new Color(0, 255, 0, 255);
        public static readonly Color Blue = new Color(0, 0, 255, 255);
    }
}
