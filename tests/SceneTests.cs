/*
 * Checks scene-level behaviour without a window by calling Scene.Update directly with Game's
 * static CurrentScene and DeltaTime set by hand. The tests pin sprite bounce and fall, view
 * centring, the angle and distance helpers, and scripts. A script sees the scene as Sender, and a
 * failing script must surface as the library's own exception.
 */
using System;
using System.IO;
using Xunit;

namespace OpenGameKit.Tests
{
    public class SceneTests
    {
        [Fact]
        public void SolidSpritesThatMeetBounceWhileOthersFall()
        {
            Scene scene = new Scene(64, 48);
            // Sets Game's shared statics by hand; DeltaTime 1 makes one Update count as one whole
            // step.
            Game.CurrentScene = scene;
            Game.DeltaTime = 1;
            // All three sprites start at the same default position, so mover and wall overlap from
            // the start.
            Sprite mover = new Sprite(), wall = new Sprite(), ghost = new Sprite();
            mover.Move(3, 90);
            mover.Friction = 10;
            mover.Gravity = 2;
            ghost.Solid = false;
            ghost.Gravity = 0.5f;
            int hits = 0;
            mover.OnCollision += (s, e) => hits++;
            scene.AddSprite(mover);
            scene.AddSprite(wall);
            scene.AddSprite(ghost);
            scene.Update();
            // Pins the result of one update: mover meets the solid wall once, while the non-solid
            // ghost only falls by its gravity.
            Assert.Equal(-2, mover.Speed);
            Assert.Equal(0, mover.Direction);
            Assert.Equal(1, hits);
            Assert.Equal(0, mover.Y);
            Assert.Equal(0.5f, ghost.Y);
        }

        [Fact]
        public void FocusViewCentresTheViewOnThePoint()
        {
            Scene scene = new Scene(640, 480);
            scene.FocusView(100, 50);
            // Half of 640 × 480 is 320 and 240, so ViewX is 100 − 320 and ViewY is 50 − 240.
            Assert.Equal(-220, scene.ViewX);
            Assert.Equal(-190, scene.ViewY);
        }

        [Fact]
        public void LookAtMeasuresDegreesWithYGrowingDownward()
        {
            // Atan2 gives 90° for a target straight below (y grows downward) and 180° for one
            // straight to the left.
            Assert.Equal(90, GameMath.LookAt(0, 0, 0, 10));
            Assert.Equal(180, GameMath.LookAt(5, 5, -5, 5));
            Assert.Equal(5, GameMath.GetDistance(1, 1, 4, 5));
            Sprite sprite = new Sprite();
            sprite.MoveTowards(10, 10);
            Assert.Equal(-45, sprite.Direction);
        }

        [Fact]
        public void AScriptSeesTheHostTypesAndItsSceneAsSender()
        {
            string file = Path.GetTempFileName();
            // The script reaches the scene as Sender and reaches GameMath, Color and Sprite by
            // name.
            File.WriteAllText(file, "Sender.ViewX = GameMath.GetDistance(0, 0, 3, 4); Sender.BackColor = Color.Red; Sender.AddSprite(new Sprite());");
            Scene scene = new Scene(64, 48);
            scene.RunScript(file);
            Assert.Equal(5, scene.ViewX);
            // Assert.Same requires the very object that the script read from Color.Red.
            Assert.Same(Color.Red, scene.BackColor);
            Assert.Single(scene.SceneSprites);
        }

        [Fact]
        public void AFailingScriptRaisesTheLibrarysOwnException()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "Sender.NoSuchMethod();");
            Exception ex = Assert.Throws<Exception>(() => new Scene(64, 48).RunScript(file));
            // Assert.Throws requires a plain Exception carrying exactly this message.
            Assert.Equal("A error was throwen in a script file.", ex.Message);
        }
    }
}
