/*
 * Drives Game through the Window helper in a real window. The tests check that Run fails without a
 * window, that hooks fire in order, that each frame is cleared to the scene colour, that gravity
 * and DeltaTime advance, and that key and mouse edges last exactly one update. Static hooks added
 * here are removed in finally blocks so they cannot reach later tests.
 */
using System;
using System.Threading;
using Xunit;

namespace OpenGameKit.Tests
{
    public class GameTests
    {
        [Fact]
        public void RunWithoutAWindowThrowsItsOwnMessage()
        {
            // No CreateWindow has run here. Window.Run nulls Game.GmWnd after every test, so this
            // holds in any test order. Assert.Throws also requires the exact type Exception.
            Exception ex = Assert.Throws<Exception>(() => Game.Run());
            Assert.Equal("The run method was called but the window was never created.", ex.Message);
        }

        [Fact]
        public void TheLoopRaisesEveryHookAndClearsTheFrameWithTheSceneColour()
        {
            Scene scene = new Scene(64, 48);
            scene.BackColor = Color.Blue;
            Sprite falling = new Sprite();
            falling.Gravity = 2;
            scene.AddSprite(falling);
            string hooks = "";
            int[] pixel = null;
            Game.GameEventHandler onStart = (s, e) => hooks += "start ";
            Game.GameEventHandler onEnd = (s, e) => hooks += "end";
            Game.OnStart += onStart;
            Game.OnEnd += onEnd;
            float longest = 0;
            try
            {
                Window.Run(64, 48, scene, n =>
                {
                    // Keeps the largest DeltaTime seen. Update always returns false, so only
                    // render ends the run.
                    longest = Math.Max(longest, Game.DeltaTime);
                    return false;
                }, n =>
                {
                    if (n == 1) hooks += "render ";
                    // The 200 ms pause in one frame must show up as a later DeltaTime above 5.
                    if (n == 2) Thread.Sleep(200);
                    // The last read comes from the fourth frame, where nothing else is drawn, so
                    // it must be the blue BackColor that the frame was cleared to.
                    pixel = Window.Pixel(10, 10);
                    // Closing at the fourth render leaves exactly one "render" between "start" and
                    // "end".
                    return n == 4;
                });
            }
            finally
            {
                Game.OnStart -= onStart;
                Game.OnEnd -= onEnd;
            }
            Assert.Equal("start render end", hooks);
            Assert.Equal(new[] { 0, 0, 255 }, pixel);
            // At least one update has applied gravity 2 to the sprite's Y.
            Assert.True(falling.Y >= 2);
            Assert.True(longest > 5);
        }

        [Fact]
        public void KeysAndMouseClicksReachTheGameForOneUpdate()
        {
            Scene scene = new Scene(32, 24);
            scene.ViewX = 100;
            string seen = "";
            Window.Run(64, 48, scene, n =>
            {
                // The press must show as GetKey plus GetKeyDown in one update and as GetKey alone
                // in the next. After release it must show as GetKeyUp once, and then as nothing.
                if (n == 2) Window.Xdotool("keydown space");
                Game.Key key = Game.GetKey(), down = Game.GetKeyDown(), up = Game.GetKeyUp();
                if (seen == "" && key == Game.Key.Space && down == Game.Key.Space) seen = "pressed ";
                else if (seen == "pressed " && key == Game.Key.Space && down == Game.Key.None)
                {
                    seen += "held ";
                    Window.Xdotool("keyup space");
                }
                else if (seen == "pressed held " && key == Game.Key.None && up == Game.Key.Space) seen += "released ";
                else if (seen == "pressed held released " && up == Game.Key.None)
                {
                    seen += "once ";
                    // Moves the pointer to window point (20, 10) and clicks; Window.Xdotool
                    // replaces %1 with the window handle.
                    Window.Xdotool("mousemove --window %1 20 10 click 1");
                    return false;
                }
                // The click is recorded in the update where the button goes down, and the run ends
                // on the next update.
                if (Game.GetMouseDown() == Game.MouseKey.Left)
                {
                    seen += "click " + Game.GetMouseX() + "," + Game.GetMouseY() + " scene " + scene.GetMouseSceneX() + "," + scene.GetMouseSceneY();
                }
                else if (seen.Contains("click")) return true;
                return false;
            }, n => false);
            // The view is 32×24 inside a 64×48 window, with ViewX 100 and ViewY 0: x is 100 + 20 ×
            // 32/64 = 110, and y is 0 + 10 × 24/48 = 5.
            Assert.Equal("pressed held released once click 20,10 scene 110,5", seen);
        }
    }
}
