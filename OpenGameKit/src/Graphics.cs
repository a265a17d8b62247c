/*
 * Wraps OpenTK immediate-mode OpenGL to draw images, shapes and text, with all state held in
 * static fields. SetFillColor stores FillColor, which colours every later DrawCircle and
 * DrawRectangle. CreateFont fills numbered slots in Fonts, and DrawText reads them. Images and
 * text share one path: LoadBitmap copies a System.Drawing bitmap into a new GL texture, and
 * DrawTexture draws any sub-rectangle of a texture as a rotated quad. LoadImage returns a texture
 * name that the caller keeps and later passes to DrawImage and DisposeImage, while DrawText makes
 * and deletes its own texture on each call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Runtime.InteropServices;
using OpenTK.Graphics.OpenGL;
using GLPixelFormat = OpenTK.Graphics.OpenGL.PixelFormat;

namespace OpenGameKit
{
    /// <summary>
    /// Immediate-mode drawing in the projection Game sets up: scene coordinates, y grows downward.
    /// </summary>
    public static class Graphics
    {
        /// <summary>
        /// Used by every shape call until it is changed, and starts white.
        /// </summary>
        private static Color FillColor = Color.White;
        /// <summary>
        /// Maps a slot number to a font. A later CreateFont on the same slot overwrites it.
        /// </summary>
        private static Dictionary<int, Font> Fonts = new Dictionary<int, Font>();

        // Mono's libgdiplus finds a font file's letters only once fontconfig knows the file.
        [DllImport("libfontconfig.so.1")]
        private static extern int FcConfigAppFontAddFile(IntPtr config, string file);

        #region Images

        /// <summary>
        /// Returns a GL texture name that the caller owns until DisposeImage. The bitmap is
        /// disposed once its pixels are uploaded.
        /// </summary>
        public static int LoadImage(string file, Color transparent)
        {
            using (Bitmap bmp = new Bitmap(file))
            {
                return LoadBitmap(bmp, transparent);
            }
        }
        /// <summary>
        /// Opens and decodes the file again just to read its size. TileSheet pairs these calls with
        /// LoadImage to work out texture fractions.
        /// </summary>
        public static int GetImageWidth(string file)
        {
            using (Image img = Image.FromFile(file)) return img.Width;
        }
        public static int GetImageHeight(string file)
        {
            using (Image img = Image.FromFile(file)) return img.Height;
        }
        /// <summary>
        /// Stretches the whole texture to width × height, without rotation.
        /// </summary>
        public static void DrawImage(int image, int x, int y, int width, int height)
        {
            DrawImage(image, x, y, width, height, 0);
        }
        public static void DrawImage(int image, int x, int y, int width, int height, double angle)
        {
            DrawTexture(image, x, y, width, height, angle, 0, 0, 1, 1);
        }
        public static void DisposeImage(int image)
        {
            GL.DeleteTexture(image);
        }

        /// <summary>
        /// Uploads the bitmap as a texture, every pixel of the transparent colour made fully transparent
        /// (null keeps all pixels).
        /// </summary>
        private static int LoadBitmap(Bitmap bmp, Color transparent)
        {
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            int[] pixels = new int[bmp.Width * bmp.Height];
            // Format32bppArgb rows take exactly 4 × Width bytes, so one copy of Width × Height
            // ints reads every row.
            Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
            // The pixels now live in the managed array, so the lock is released before they are
            // changed.
            bmp.UnlockBits(data);
            if (transparent != null)
            {
                // Alpha is masked off on both sides, so pixels match on RGB alone. A white key
                // gives 0xFFFFFF, and an opaque white pixel 0xFFFFFFFF masks to that same value
                // and is set to 0, which is fully transparent.
                int key = System.Drawing.Color.FromArgb(255, transparent.R, transparent.G, transparent.B).ToArgb() & 0xFFFFFF;
                for (int i = 0; i < pixels.Length; i++)
                {
                    if ((pixels[i] & 0xFFFFFF) == key) pixels[i] = 0;
                }
            }
            int texture = GL.GenTexture();
            GL.BindTexture(TextureTarget.Texture2D, texture);
            // The min filter must be set to a non-mipmap mode, because GL's default expects
            // mipmaps, which are never built here; without it the texture is incomplete. Nearest
            // filtering also keeps pixel edges sharp.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);
            // Each 0xAARRGGBB int lies in little-endian memory as bytes B, G, R, A, hence Bgra.
            // Array row 0 is the bitmap's top row, so v = 0 is the top of the image.
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, bmp.Width, bmp.Height, 0, GLPixelFormat.Bgra, PixelType.UnsignedByte, pixels);
            return texture;
        }
        /// <summary>
        /// Draws the part (u1, v1)-(u2, v2) of a texture stretched to the rectangle, turned by angle
        /// degrees about its centre.
        /// </summary>
        internal static void DrawTexture(int image, int x, int y, int width, int height, double angle, float u1, float v1, float u2, float v2)
        {
            // Each corner is the centre plus its half-size offset (±w, ±h), turned by the rotation
            // matrix. Because y grows downward, a positive angle turns clockwise on screen. At 90°
            // (cos 0, sin 1), the top-left corner (cx − w, cy − h) moves to (cx + h, cy − w).
            double cos = Math.Cos(angle * Math.PI / 180.0), sin = Math.Sin(angle * Math.PI / 180.0);
            double cx = x + width / 2.0, cy = y + height / 2.0, w = width / 2.0, h = height / 2.0;
            GL.Enable(EnableCap.Texture2D);
            GL.BindTexture(TextureTarget.Texture2D, image);
            // White vertex colour makes GL's default modulate mode show texels unchanged. Without
            // it, the last FillColor set by a shape call would tint the image.
            GL.Color4(1f, 1f, 1f, 1f);
            GL.Begin(PrimitiveType.Quads);
            GL.TexCoord2(u1, v1); GL.Vertex2(cx - w * cos + h * sin, cy - w * sin - h * cos);
            GL.TexCoord2(u2, v1); GL.Vertex2(cx + w * cos + h * sin, cy + w * sin - h * cos);
            GL.TexCoord2(u2, v2); GL.Vertex2(cx + w * cos - h * sin, cy + w * sin + h * cos);
            GL.TexCoord2(u1, v2); GL.Vertex2(cx - w * cos - h * sin, cy - w * sin + h * cos);
            GL.End();
            // Switched off again so that later shape calls draw plain colour instead of sampling
            // this texture.
            GL.Disable(EnableCap.Texture2D);
        }

        #endregion

        #region Shapes

        public static void SetFillColor(Color color)
        {
            FillColor = color;
        }
        /// <summary>
        /// The outline and the filled body are both drawn in the fill colour; (x, y) is the centre.
        /// </summary>
        public static void DrawCircle(int x, int y, int radius, bool outline, bool fill)
        {
            // Sends the colour as bytes, alpha included, and it covers both the body pass and the
            // outline pass.
            GL.Color4((byte)FillColor.R, (byte)FillColor.G, (byte)FillColor.B, (byte)FillColor.A);
            // The body is drawn first, so the outline lands on top of it.
            if (fill) DrawCirclePoints(PrimitiveType.TriangleFan, x, y, radius);
            if (outline) DrawCirclePoints(PrimitiveType.LineLoop, x, y, radius);
        }
        public static void DrawRectangle(int x, int y, int width, int height, bool outline, bool fill)
        {
            GL.Color4((byte)FillColor.R, (byte)FillColor.G, (byte)FillColor.B, (byte)FillColor.A);
            if (fill) DrawRectanglePoints(PrimitiveType.Quads, x, y, width, height);
            if (outline) DrawRectanglePoints(PrimitiveType.LineLoop, x, y, width, height);
        }
        private static void DrawCirclePoints(PrimitiveType type, int x, int y, int radius)
        {
            GL.Begin(type);
            // Places 64 rim points π/32 (5.625°) apart. A TriangleFan that starts at the first rim
            // point covers the whole convex polygon, and a LineLoop joins the last point back to
            // the first.
            for (int i = 0; i < 64; i++)
            {
                GL.Vertex2(x + radius * Math.Cos(i * Math.PI / 32), y + radius * Math.Sin(i * Math.PI / 32));
            }
            GL.End();
        }
        private static void DrawRectanglePoints(PrimitiveType type, int x, int y, int width, int height)
        {
            GL.Begin(type);
            // The corners go in order around the edge, which both Quads and LineLoop need.
            GL.Vertex2(x, y);
            GL.Vertex2(x + width, y);
            GL.Vertex2(x + width, y + height);
            GL.Vertex2(x, y + height);
            GL.End();
        }

        #endregion

        #region Text

        public static void CreateFont(int slot, string file, int size)
        {
            // The path is made absolute because it is passed both to GDI+ and to fontconfig.
            string path = Path.GetFullPath(file);
            PrivateFontCollection pfc = new PrivateFontCollection();
            pfc.AddFontFile(path);
            FcConfigAppFontAddFile(IntPtr.Zero, path);
            // Only the first family in the file is used, and the font is looked up by that
            // family's name. The size is in points, Font's default unit.
            Fonts[slot] = new Font(pfc.Families[0].Name, size);
        }
        /// <summary>
        /// Draws the text with its top-left corner at (x, y), through a texture made for this call.
        /// </summary>
        public static void DrawText(int slot, string text, int x, int y, Color color)
        {
            // Throws KeyNotFoundException if CreateFont never filled this slot.
            Font font = Fonts[slot];
            Size size;
            // The 1×1 bitmap only supplies a Graphics object to measure with. Size.Ceiling rounds
            // the float size up so that no glyph edge is cut off.
            using (Bitmap measure = new Bitmap(1, 1))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(measure))
            {
                size = Size.Ceiling(g.MeasureString(text, font));
            }
            // Math.Max keeps the bitmap at least 1×1, because Bitmap rejects a zero size. A new
            // bitmap starts fully transparent, so only the letters become opaque.
            using (Bitmap bmp = new Bitmap(Math.Max(size.Width, 1), Math.Max(size.Height, 1)))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
            using (SolidBrush brush = new SolidBrush(System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B)))
            {
                // Anti-aliasing gives letter edges partial alpha, so only the inner pixels of each
                // letter keep the exact colour.
                g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                g.DrawString(text, font, brush, 0, 0);
                // Null skips colour keying. The bitmap is drawn at its own pixel size, one texel
                // per pixel.
                int texture = LoadBitmap(bmp, null);
                DrawTexture(texture, x, y, bmp.Width, bmp.Height, 0, 0, 0, 1, 1);
                // Deleted straight after drawing, so every call uploads a fresh texture.
                GL.DeleteTexture(texture);
            }
        }

        #endregion
    }
}
