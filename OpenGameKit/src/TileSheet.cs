/*
 * Loads the sheet image into a texture once and keeps its pixel size. DrawTile turns a defined
 * tile number into a texture-coordinate sub-rectangle and draws it at tile size. Scene.Render
 * supplies the pixel positions from its grid.
 */
using System.Collections.Generic;
using System.Drawing;

namespace OpenGameKit
{
    /// <summary>
    /// One image cut into a grid of equal tiles; Define names a cell of that grid by a tile number.
    /// </summary>
    public class TileSheet
    {
        private int Image;
        private int ImageWidth;
        private int ImageHeight;
        internal int TileWidth;
        internal int TileHeight;
        private Dictionary<int, Point> Cells = new Dictionary<int, Point>();

        public TileSheet(string file, int tileWidth, int tileHeight, Color transparent)
        {
            Image = Graphics.LoadImage(file, transparent);
            ImageWidth = Graphics.GetImageWidth(file);
            ImageHeight = Graphics.GetImageHeight(file);
            TileWidth = tileWidth;
            TileHeight = tileHeight;
        }

        public void Define(int tile, int column, int row)
        {
            Cells[tile] = new Point(column, row);
        }
        internal void DrawTile(int tile, int x, int y)
        {
            // Throws KeyNotFoundException for a tile number that was never passed to Define.
            Point cell = Cells[tile];
            // u and v are one tile's share of the image width and height. A 32×16 sheet with 16×16
            // tiles gives u 0.5 and v 1, so cell (1, 0) samples u 0.5–1 and v 0–1, which is the
            // right half.
            float u = (float)TileWidth / ImageWidth;
            float v = (float)TileHeight / ImageHeight;
            Graphics.DrawTexture(Image, x, y, TileWidth, TileHeight, 0, cell.X * u, cell.Y * v, (cell.X + 1) * u, (cell.Y + 1) * v);
        }
    }
}
