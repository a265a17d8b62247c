/*
 * Opens a window, hooks four handlers to the game's events and then runs it. The start handler
 * fills a scene with a texture, two sprites, a tile sheet and a font; the update handler moves the
 * first sprite from keyboard and mouse input; render draws shapes and text; end releases the
 * loaded resources. All handlers share the static fields and depend on the start handler having
 * set them.
 */
using OpenGameKit;

namespace TestApp
{
	class Program
	{
		static Sprite MySprite;
		static Sprite MySprite2;
		static Scene MyScene = new Scene(640, 480);
		static int MyTexture;
		static TileSheet MySheet;

		static void Main(string[] args)
		{
			Game.CreateWindow(640, 480, "OpenGameKit Test App");
			// The handlers are attached before Run so they are in place when it starts.
			Game.OnStart += Game_OnStart;
			Game.OnUpdate += Game_OnUpdate;
			Game.OnRender += Game_OnRender;
			Game.OnEnd += Game_OnEnd;
			Game.Run();
		}

		static void Game_OnStart(object sender, GameEventArgs e)
		{
			Game.CurrentScene = MyScene;
			MyTexture = Graphics.LoadImage("Resources/test.png", Color.White);
			MySprite = new Sprite("Resources/test.png", 100, 100, 1, Color.White);
			MySprite.Move(2, 0);
			MySprite.Gravity = 1f;
			MyScene.AddSprite(MySprite);
			MySprite2 = new Sprite("Resources/test2.png", 300, 200, 0, Color.White);
			MyScene.AddSprite(MySprite2);
			MySheet = new TileSheet("Resources/test.png", 16, 16, Color.White);
			MySheet.Define(1, 1, 0);
			MyScene.CurrentTileSheet = MySheet;
			MyScene.SetTile(3, 3, 1);
			MyScene.BackColor = Color.Black;
			MyScene.RunScript("Resources/mapFile.js");
			Graphics.CreateFont(0, "Resources/arial.ttf", 12);
		}

		static void Game_OnUpdate(object sender, GameEventArgs e)
		{
			MySprite.ImageAngle = GameMath.LookAt(MySprite.X, MySprite.Y, 0, 0);
			MySprite.Speed = 1;
			// Key moves are scaled by DeltaTime; Space lowers Y, Quote raises it.
			if (Game.GetKey() == Game.Key.Space)
				MySprite.Y -= Game.DeltaTime;
			if (Game.GetKey() == Game.Key.Quote)
				MySprite.Y += Game.DeltaTime;
			if (Game.GetKey() == Game.Key.Left)
				MySprite.X -= Game.DeltaTime;
			if (Game.GetKey() == Game.Key.Right)
				MySprite.X += Game.DeltaTime;
			if (Game.GetKeyDown() == Game.Key.Escape)
				Game.Exit();
			if(Game.GetMouseDown() == Game.MouseKey.Left)
			{
				// A left click places the sprite at the mouse position in scene coordinates.
				MySprite.X = MyScene.GetMouseSceneX();
				MySprite.Y = MyScene.GetMouseSceneY();
			}
			// Runs after every move so the view centres on this frame's final position.
			MyScene.FocusView(MySprite.X, MySprite.Y);
		}

		static void Game_OnRender(object sender, GameEventArgs e)
		{
			Graphics.DrawImage(MyTexture, 16, 16, 32, 32);
			Graphics.SetFillColor(Color.Green);
			Graphics.DrawCircle(200, 200, 10, false, true);
			if (MySprite.CheckCollision(MySprite2))
			{
				Graphics.SetFillColor(Color.Red);
				Graphics.DrawRectangle(0, 0, 64, 64, false, true);
			}
			// Font id 0 is the one created in Game_OnStart.
			Graphics.DrawText(0, "Hello World!", 0, 0, Color.Green);
		}

		static void Game_OnEnd(object sender, GameEventArgs e)
		{
			Graphics.DisposeImage(MyTexture);
			MySprite.Dispose();
			MySprite2.Dispose();
		}
	}
}
