using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using OpenGameKit;
using OpenTK.Graphics.OpenGL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OpenGameKit.Tests
{
    /// <summary>
    /// Runs the game loop in a real window (under Xvfb) and reads back what a frame drew.
    /// </summary>
    internal static class Window
    {
        /// <summary>
        /// Opens a window showing the scene and calls update and render with the count of each hook
        /// raised so far, until one returns true; then closes and drops the window.
        /// </summary>
        public static void Run(int width, int height, Scene scene, Func<int, bool> update, Func<int, bool> render)
        {
            int updates = 0, renders = 0;
            Game.GameEventHandler onUpdate = (s, e) =>
            {
                if (++updates > 600) throw new TimeoutException("the window ran 600 updates");
                if (update(updates)) Game.GmWnd.Close();
            };
            Game.GameEventHandler onRender = (s, e) => { if (render(++renders)) Game.GmWnd.Close(); };
            Game.CreateWindow(width, height, "OpenGameKit Tests");
            Game.CurrentScene = scene;
            Game.OnUpdate += onUpdate;
            Game.OnRender += onRender;
            try
            {
                Game.Run();
            }
            finally
            {
                Game.OnUpdate -= onUpdate;
                Game.OnRender -= onRender;
                Game.GmWnd.Dispose();
                Game.GmWnd = null;
            }
        }
        public static void Render(Scene scene, Func<int, bool> render)
        {
            Run(64, 48, scene, n => false, render);
        }
        /// <summary>
        /// The colour at (x, y) of the frame being drawn, from the window's top-left corner.
        /// </summary>
        public static int[] Pixel(int x, int y)
        {
            byte[] rgba = new byte[4];
            GL.ReadPixels(x, Game.Height - 1 - y, 1, 1, OpenTK.Graphics.OpenGL.PixelFormat.Rgba, PixelType.UnsignedByte, rgba);
            return new int[] { rgba[0], rgba[1], rgba[2] };
        }
        /// <summary>
        /// How many pixels of the frame being drawn have exactly that colour.
        /// </summary>
        public static int Count(int[] rgb)
        {
            byte[] frame = new byte[Game.Width * Game.Height * 4];
            GL.ReadPixels(0, 0, Game.Width, Game.Height, OpenTK.Graphics.OpenGL.PixelFormat.Rgba, PixelType.UnsignedByte, frame);
            int count = 0;
            for (int i = 0; i < frame.Length; i += 4)
            {
                if (frame[i] == rgb[0] && frame[i + 1] == rgb[1] && frame[i + 2] == rgb[2]) count++;
            }
            return count;
        }
        /// <summary>
        /// Writes a PNG of the given size whose pixels take the colour picks for them.
        /// </summary>
        public static string Png(int width, int height, Func<int, int, System.Drawing.Color> pick)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            using (Bitmap bmp = new Bitmap(width, height))
            {
                for (int x = 0; x < width; x++)
                    for (int y = 0; y < height; y++) bmp.SetPixel(x, y, pick(x, y));
                bmp.Save(file);
            }
            return file;
        }
        public static void Xdotool(string arguments)
        {
            string window = Game.GmWnd.WindowInfo.Handle.ToString();
            Process.Start("xdotool", "windowfocus --sync " + window + " " + arguments.Replace("%1", window)).WaitForExit();
        }
    }
}
