using System;
using System.Drawing;
using OpenTK;
using OpenTK.Graphics.OpenGL;


namespace OpenGameKit
{
    /// <summary>
    /// Holds an image handle and a float position. Each Update adjusts Speed, tests for hits
    /// against the other solid sprites in the current scene and applies gravity. Render then moves
    /// the sprite and draws it. Render uses the angle the last Update derived from Direction, so a
    /// new Direction takes effect only after the next Update.
    /// </summary>
    public class Sprite
    {
		private int Image;
		private int _Width;
		private int _Height;
		public int Width{ get{ return _Width; } private set{ _Width=value; } }
		public int Height{ get{ return _Height; } private set{ _Height=value; } }
		public float X;
		public float Y;
		/// <summary>
		/// Updated only after OnSpriteRender is raised, so handlers of that event still see the
		/// position from the end of the previous Render.
		/// </summary>
		public float PreX;
		public float PreY;
		public double ImageAngle;
		public int Layer;

		public event Game.GameEventHandler OnSpriteRender;
		public event Game.GameEventHandler OnCollision;

		public float Speed = 0.0f;
		/// <summary>
		/// In degrees; 0 moves along positive X.
		/// </summary>
		public int Direction = 0;
		public float Friction = 0.0f;
		public float Gravity = 0.0f;
		public bool Solid = true;
		private float SpriteDirection = 0.0f;
		public enum CollisionType
		{
			Rectangle,
			Circle,
			Tile
		}
		public CollisionType CollisionMode = CollisionType.Rectangle;
		/// <summary>
		/// Recomputed in every Update as Width/2 with integer division, so a 33-pixel-wide sprite
		/// gets 16; only the Circle test reads it.
		/// </summary>
		int CollisionRadius = 0;

		public Sprite()
		{
			// Both events get an empty handler here, so Update and Render can raise them without a
			// null check.
			OnSpriteRender += new Game.GameEventHandler(Sprite_OnSpriteRender);
			OnCollision += new Game.GameEventHandler(Sprite_OnCollision);
		}

		public Sprite(string image, int x, int y, int layer, Color transparent)
		{
			OnSpriteRender += new Game.GameEventHandler(Sprite_OnSpriteRender);
			OnCollision += new Game.GameEventHandler(Sprite_OnCollision);
			SetImage(image, transparent);
			X = x;
			Y = y;
			Layer = layer;
		}

		internal void Update(){
			CollisionRadius = Width/2;
			if(Friction!=0.0f) {
				// Friction 2 with a DeltaTime of 0.5 lowers Speed by 0.1 per Update.
				Speed -= (Friction/10) * Game.DeltaTime;
			}
			if(Speed < 0) {
				Speed = 0;
			}
			bool Collide = false;
			// Each hit negates Speed again, so hitting two sprites in the same Update leaves Speed
			// with its original sign.
			foreach(Sprite s in Game.CurrentScene.SceneSprites) {
				if(s!=this) {
					if(s.Solid) {
						if(Solid) {
							if(CheckCollision(s, CollisionMode)==true) {
								// A reversed Speed drives a single Render backward; the next
								// Update clamps it back to 0.
								Speed = -Speed;
								Direction = 0;
								OnCollision(this, new GameEventArgs());
								Collide = true;
							}
						}
					}
				}
			}
			// Gravity acts on Y directly, apart from Speed and Direction, and only when nothing
			// was hit in this Update.
			if(Collide==false) { Y += Gravity*Game.DeltaTime; }
			// Converts degrees to radians and negates them. A Direction of 90 gives -1.5708, so
			// Render's sine term is -1 and Y decreases.
			SpriteDirection = -Direction * 0.017453292f;
		}
		internal void Render() {
			float Xoffset = X;
			float Yoffset = Y;

			// Speed is applied here, not in Update. The position stays a float, and only the
			// drawing coordinates are truncated to int.
			Xoffset += (float)Math.Cos(SpriteDirection) * Speed * Game.DeltaTime;
			Yoffset += (float)Math.Sin(SpriteDirection) * Speed * Game.DeltaTime;

			OpenGameKit.Graphics.DrawImage(Image, (int)Xoffset, (int)Yoffset, Width, Height, ImageAngle);

			this.X = Xoffset;
			this.Y = Yoffset;

			OnSpriteRender(this, new GameEventArgs());
			PreX = X;
			PreY = Y;
		}
		public void SetImage(string file, Color transparent) {
			Image = OpenGameKit.Graphics.LoadImage(file, transparent);
			// The size is queried by file name, not by the returned handle.
			Width = OpenGameKit.Graphics.GetImageWidth(file);
			Height = OpenGameKit.Graphics.GetImageHeight(file);
		}
		/// <summary>
		/// Only this sprite's CollisionMode is used; the mode of s is ignored.
		/// </summary>
		public bool CheckCollision(Sprite s) { return CheckCollision(s, CollisionMode); }
		public bool CheckCollision(Sprite s, CollisionType ct) {
			if(ct==CollisionType.Rectangle) {
				int S1MIN_X=(int)X, S2MIN_X=(int)s.X, S1MAX_X=(int)X+Width, S2MAX_X=(int)s.X+s.Width,
					S1MIN_Y=(int)Y, S2MIN_Y=(int)s.Y, S1MAX_Y=(int)Y+Height, S2MAX_Y=(int)s.Y+s.Height;

				// Comparisons are strict, so rectangles whose edges only touch still count as
				// colliding.
				if (S1MAX_Y < S2MIN_Y) { return false; }
				if (S1MIN_Y > S2MAX_Y) { return false; }
				if (S1MAX_X < S2MIN_X) { return false; }
				if (S1MIN_X > S2MAX_X) { return false; }
			} else if(ct==CollisionType.Circle) {
				// Distance is measured between top-left corners and compared with this sprite's
				// half width.
				if(GameMath.GetDistance(X, Y, s.X, s.Y) > CollisionRadius) {
					return false;
				}
			} else if(ct==CollisionType.Tile) {

			}
			return true;
		}
		public void Move(float speed, int direction) {
			this.Speed = speed;
			this.Direction = direction;
		}
		public void MoveTowards(int x, int y) {
			// This sets only Direction, so the sprite stays still until Speed is above 0.
			Direction = -(int)GameMath.LookAt(X, Y, x, y);
		}
		public void DisposeImage() {
			OpenGameKit.Graphics.DisposeImage(Image);
		}
		public void Dispose() {
			OpenGameKit.Graphics.DisposeImage(Image);
			// This also frees the image, as DisposeImage does.
			GC.SuppressFinalize(this);
		}

		void Sprite_OnSpriteRender (object sender, GameEventArgs e)
		{

		}

		void Sprite_OnCollision (object sender, GameEventArgs e)
		{

		}
    }
}
