using System;
using Xunit;

namespace OpenGameKit.Tests
{
    public class GameTests
    {
        [Fact]
        public void RunWithoutAWindowThrowsItsOwnMessage()
        {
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
            try
            {
                Window.Render(scene, n =>
                {
                    if (n == 1) hooks += "render ";
                    pixel = Window.Pixel(10, 10);
                    return n == 3;
                });
            }
            finally
            {
                Game.OnStart -= onStart;
                Game.OnEnd -= onEnd;
            }
            Assert.Equal("start render end", hooks);
            Assert.Equal(new[] { 0, 0, 255 }, pixel);
            Assert.True(falling.Y >= 2);
        }

        [Fact]
        public void KeysAndMouseClicksReachTheGameForOneUpdate()
        {
            Scene scene = new Scene(32, 24);
            scene.ViewX = 100;
            string seen = "";
            Window.Run(64, 48, scene, n =>
            {
                if (n == 2) Window.Xdotool("keydown space");
                if (seen == "" && Game.GetKey() == Game.Key.Space)
                {
                    seen = "held ";
                    Window.Xdotool("keyup space");
                }
                if (seen == "held " && Game.GetKey() == Game.Key.None && Game.GetKeyUp() == Game.Key.Space && Game.GetKeyDown() == Game.Key.Space)
                {
                    seen += "released ";
                    Window.Xdotool("mousemove --window %1 20 10 click 1");
                    return false;
                }
                if (Game.GetMouseDown() == Game.MouseKey.Left)
                {
                    seen += "click " + Game.GetMouseX() + "," + Game.GetMouseY() + " scene " + scene.GetMouseSceneX() + "," + scene.GetMouseSceneY();
                }
                else if (seen.Contains("click")) return true;
                return false;
            }, n => false);
            Assert.Equal("held released click 20,10 scene 110,5", seen);
        }
    }
}
