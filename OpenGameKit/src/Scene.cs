/*
 * Holds one screen's state: a view rectangle in scene units, a sparse tile map keyed by grid cell,
 * and a list of sprites. Update forwards to every sprite. Render draws the tiles through
 * CurrentTileSheet and then the sprites. The view fields, together with Game's window size, turn
 * window mouse positions into scene positions.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace OpenGameKit
{
    public class Scene
    {
        public float ViewX = 0;
        public float ViewY = 0;
        public int ViewWidth;
        public int ViewHeight;
        public Color BackColor = Color.Black;
        public TileSheet CurrentTileSheet = null;
        public List<Sprite> SceneSprites = new List<Sprite>();
        /// <summary>
        /// Maps a grid cell to a tile number. Only cells that have been set are drawn, and setting
        /// a cell again replaces its tile.
        /// </summary>
        private Dictionary<Point, int> Tiles = new Dictionary<Point, int>();

        public Scene(int viewWidth, int viewHeight)
        {
            ViewWidth = viewWidth;
            ViewHeight = viewHeight;
        }

        public void AddSprite(Sprite sprite)
        {
            SceneSprites.Add(sprite);
        }
        public void SetTile(int x, int y, int tile)
        {
            Tiles[new Point(x, y)] = tile;
        }
        public void RunScript(string file)
        {
            Game.RunScript(file, this);
        }
        public void FocusView(float x, float y)
        {
            // Puts the point at the centre of the view: a 64×48 view focused on (32, 24) gets
            // ViewX 0 and ViewY 0.
            ViewX = x - ViewWidth / 2f;
            ViewY = y - ViewHeight / 2f;
        }
        public float GetMouseSceneX()
        {
            // Scales the window position by view size over window size, then adds the view origin.
            // With a 64-wide window, a 32-wide view, ViewX 100 and mouse x 20, this gives 100 + 20
            // × 32 / 64 = 110.
            return ViewX + Game.GetMouseX() * ViewWidth / (float)Game.Width;
        }
        public float GetMouseSceneY()
        {
            return ViewY + Game.GetMouseY() * ViewHeight / (float)Game.Height;
        }
        public void Update()
        {
            // Adding to SceneSprites while this loop runs makes the List enumeration throw
            // InvalidOperationException.
            foreach (Sprite s in SceneSprites) s.Update();
        }
        /// <summary>
        /// Tiles first, then the sprites from the lowest Layer up, so higher layers land on top.
        /// </summary>
        public void Render()
        {
            foreach (KeyValuePair<Point, int> t in Tiles)
            {
                // Grid cell times tile size gives the pixel position. Once any tile is set,
                // CurrentTileSheet must be non-null and must define every tile number in use.
                CurrentTileSheet.DrawTile(t.Value, t.Key.X * CurrentTileSheet.TileWidth, t.Key.Y * CurrentTileSheet.TileHeight);
            }
            // OrderBy is stable, so sprites on the same Layer draw in the order they were added,
            // with later ones on top.
            foreach (Sprite s in SceneSprites.OrderBy(s => s.Layer)) s.Render();
        }
    }
}
