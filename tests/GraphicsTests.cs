/*
 * Draws into a 64×48 window cleared to blue and reads pixels back from the frame being drawn. The
 * tests cover colour keying and rotation of images, fill versus outline shapes, text, tile
 * placement, and sprite layering, movement and collision. Drawing happens inside render hooks,
 * where the GL context is current.
 */
using System.Drawing;
using OpenTK.Graphics.OpenGL;
using Xunit;

namespace OpenGameKit.Tests
{
    public class GraphicsTests
    {
        static readonly int[] Background = { 0, 0, 255 }, Red = { 255, 0, 0 }, Green = { 0, 255, 0 };

        static Scene BlueScene()
        {
            Scene scene = new Scene(64, 48);
            scene.BackColor = Color.Blue;
            return scene;
        }

        [Fact]
        public void AnImageKeysOutItsTransparentColourAndTurnsAboutItsCentre()
        {
            // A 4×2 image whose left two columns are white and right two are red. Keyed on white,
            // only the red half stays.
            string file = Window.Png(4, 2, (x, y) => x < 2 ? System.Drawing.Color.White : System.Drawing.Color.Red);
            int image = 0;
            int[] keyed = null, shown = null, turnedUp = null, turnedDown = null;
            Window.Render(BlueScene(), n =>
            {
                if (n < 2) return false;
                image = Graphics.LoadImage(file, Color.White);
                Graphics.DrawImage(image, 0, 0, 32, 16);
                // Rotated 90° about (48, 24), the 32×16 quad becomes a 16×32 column at x 40–56, y
                // 8–40. Texture u = 0 now runs along the top, so the keyed half is the upper part
                // and the red half is the lower part; (48, 14) and (48, 34) fall in each.
                Graphics.DrawImage(image, 32, 16, 32, 16, 90);
                keyed = Window.Pixel(8, 8);
                shown = Window.Pixel(24, 8);
                turnedUp = Window.Pixel(48, 14);
                turnedDown = Window.Pixel(48, 34);
                Graphics.DisposeImage(image);
                // A deleted name stops being a texture, which GL.IsTexture confirms inside the
                // context.
                Assert.False(GL.IsTexture(image));
                return true;
            });
            Assert.Equal(Background, keyed);
            Assert.Equal(Red, shown);
            Assert.Equal(Background, turnedUp);
            Assert.Equal(Red, turnedDown);
            // The size comes from reading the file again, not from GL.
            Assert.Equal(4, Graphics.GetImageWidth(file));
            Assert.Equal(2, Graphics.GetImageHeight(file));
        }

        [Fact]
        public void ShapesTakeTheFillColourAsBodyOrOutline()
        {
            int[] disc = null, beside = null, box = null, hollow = null;
            int outline = 0;
            Window.Render(BlueScene(), n =>
            {
                if (n < 2) return false;
                Graphics.SetFillColor(Color.Green);
                // A disc centred at (12, 12) with radius 8, so (12, 22), which is 10 below the
                // centre, lies outside it.
                Graphics.DrawCircle(12, 12, 8, false, true);
                Graphics.DrawRectangle(24, 4, 8, 8, false, true);
                Graphics.SetFillColor(Color.Red);
                // An outline-only square, 20×20, from (36, 4). Its centre (46, 14) stays
                // background, and the red count sits near the 80-pixel perimeter, with room for
                // how lines rasterise.
                Graphics.DrawRectangle(36, 4, 20, 20, true, false);
                disc = Window.Pixel(12, 12);
                beside = Window.Pixel(12, 22);
                box = Window.Pixel(28, 8);
                hollow = Window.Pixel(46, 14);
                outline = Window.Count(Red);
                return true;
            });
            Assert.Equal(Green, disc);
            Assert.Equal(Background, beside);
            Assert.Equal(Green, box);
            Assert.Equal(Background, hollow);
            Assert.InRange(outline, 60, 90);
        }

        [Fact]
        public void TextIsDrawnInLettersOfItsColour()
        {
            // The relative path is resolved against the working directory, so the font file must
            // be there.
            Graphics.CreateFont(0, "arial.ttf", 12);
            int narrow = 0, wide = 0, green = 0;
            Window.Render(BlueScene(), n =>
            {
                if (n == 2)
                {
                    Graphics.DrawText(0, "iiii", 0, 0, Color.Green);
                    // Each frame is cleared, so each count covers only this call's text.
                    // Anti-aliased edge pixels count as non-background even though they are not
                    // exactly green.
                    narrow = 64 * 48 - Window.Count(Background);
                }
                if (n == 3)
                {
                    Graphics.DrawText(0, "WWWW", 0, 0, Color.Green);
                    wide = 64 * 48 - Window.Count(Background);
                    green = Window.Count(Green);
                }
                return n == 3;
            });
            Assert.True(green > 0);
            Assert.True(narrow > 0);
            // Four W's cover far more pixels than four i's at the same size.
            Assert.True(wide > 2 * narrow);
        }

        [Fact]
        public void ADefinedTileIsDrawnAtItsGridCell()
        {
            // A 32×16 sheet: the left 16×16 is red and the right 16×16 is lime.
            string file = Window.Png(32, 16, (x, y) => x < 16 ? System.Drawing.Color.Red : System.Drawing.Color.Lime);
            Scene scene = BlueScene();
            int[] placed = null, left = null, above = null;
            Window.Render(scene, n =>
            {
                if (n == 1)
                {
                    scene.CurrentTileSheet = new TileSheet(file, 16, 16, Color.White);
                    scene.CurrentTileSheet.Define(1, 1, 0);
                    // Tile 1 is column 1, row 0, the lime half. Grid cell (2, 1) places it at x
                    // 32–48, y 16–32, so (40, 24) is inside while (24, 24) and (40, 8) are
                    // outside.
                    scene.SetTile(2, 1, 1);
                }
                placed = Window.Pixel(40, 24);
                left = Window.Pixel(24, 24);
                above = Window.Pixel(40, 8);
                return n == 3;
            });
            Assert.Equal(Green, placed);
            Assert.Equal(Background, left);
            Assert.Equal(Background, above);
        }

        [Fact]
        public void SpritesDrawByLayerAndMoveTowardsTheirTarget()
        {
            string red = Window.Png(8, 8, (x, y) => System.Drawing.Color.Red);
            string green = Window.Png(8, 8, (x, y) => System.Drawing.Color.Lime);
            Scene scene = BlueScene();
            Sprite top = null, under = null, near = null, walker = null;
            int[] stack = null;
            int walked = 0;
            Window.Render(scene, n =>
            {
                if (n == 1)
                {
                    // All four sprites are 8×8. top (layer 1) covers under (layer 0) at the same
                    // spot, so (2, 2) must show red.
                    top = new Sprite(red, 0, 0, 1, Color.White);
                    under = new Sprite(green, 0, 0, 0, Color.White);
                    near = new Sprite(green, 6, 6, 0, Color.White);
                    walker = new Sprite(green, 20, 20, 0, Color.White);
                    walker.Solid = false;
                    walker.Speed = 0.5f;
                    walker.MoveTowards(60, 60);
                    // The sprites are added during the first render hook, so the walker must be
                    // counted in exactly four later frames.
                    walker.OnSpriteRender += (s, e) => walked++;
                    scene.AddSprite(top);
                    scene.AddSprite(under);
                    scene.AddSprite(near);
                    scene.AddSprite(walker);
                }
                stack = Window.Pixel(2, 2);
                return n == 5;
            });
            Assert.Equal(Red, stack);
            Assert.Equal(4, walked);
            // The walker, not solid and so not stopped by the others, must leave (20, 20) while
            // staying well short of (60, 60).
            Assert.InRange(walker.X, 20.01f, 30);
            Assert.InRange(walker.Y, 20.01f, 30);
            top.CollisionMode = Sprite.CollisionType.Circle;
            Assert.True(top.CheckCollision(under));
            // near sits 6 right and 6 down from top. Their boxes overlap, but their centres are
            // 6√2 ≈ 8.5 apart, so the circle test and the rectangle test give different answers.
            Assert.False(top.CheckCollision(near));
            Assert.True(top.CheckCollision(near, Sprite.CollisionType.Rectangle));
        }
    }
}
