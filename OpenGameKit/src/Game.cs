/*
 * Runs a single OpenTK window as the game loop and exposes it through static members. CreateWindow
 * builds the window and attaches its load, resize, update, render, close, keyboard and mouse
 * handlers. Run then blocks in the window loop, which needs CurrentScene set, because the resize,
 * update and render handlers all read it. Each update rebuilds the projection from the scene view,
 * computes DeltaTime, raises OnUpdate and updates the scene. It then clears the one-update input
 * flags that the key and mouse handlers set. RunScript runs a JScript file with these engine types
 * exposed to it.
 */
using System;
using OpenTK;
using System.ComponentModel;
using System.Drawing;
using OpenTK.Graphics.OpenGL;
using OpenTK.Graphics;
using OpenTK.Input;
using System.IO;
using Microsoft.ClearScript.Windows;
using InputKey = OpenTK.Input.Key;

namespace OpenGameKit
{
    public static class Game
    {
        /// <summary>
        /// The scene that is projected, updated and drawn each frame. It must be assigned before
        /// the window loop starts, since the resize, update and render handlers read its view and
        /// colour with no null check.
        /// </summary>
        public static Scene CurrentScene = null;
        /// <summary>
        /// Window created by CreateWindow and null until then. Every property getter and setter and
        /// both mouse position getters go through it, so they need a window to exist.
        /// </summary>
        internal static GameWindow GmWnd = null;
        /// <summary>
        /// Time since the last update, counted in updates at the rate Run asks for, so it is about 1
        /// at full speed and grows when frames take longer.
        /// </summary>
        public static float DeltaTime = 1;

        #region Events

        /// <summary>
        /// Signature shared by the four lifecycle events. The window handlers raise them with a
        /// null sender and a new, empty GameEventArgs.
        /// </summary>
        public delegate void GameEventHandler(object sender, GameEventArgs e);
        /// <summary>
        /// Raised once from the window's Load handler, after the clear colour and blending have
        /// been set up.
        /// </summary>
        public static event GameEventHandler OnStart;
        /// <summary>
        /// Raised each update before the scene updates, while this update's key and mouse flags are
        /// still set.
        /// </summary>
        public static event GameEventHandler OnUpdate;
        /// <summary>
        /// Raised each render after the scene has drawn and before the buffers swap, so anything
        /// drawn here appears on top of the scene.
        /// </summary>
        public static event GameEventHandler OnRender;
        /// <summary>
        /// Raised from the window's Closing handler, which also runs when Exit closes the window.
        /// </summary>
        public static event GameEventHandler OnEnd;

        #endregion

        #region Properties

        /// <summary>
        /// Reads or sets the client area width in pixels. The setter keeps the current height, and
        /// Height does the reverse.
        /// </summary>
        public static int Width
        {
            get
            {
                return GmWnd.ClientSize.Width;
            }
            set
            {
                GmWnd.ClientSize = new Size(value, GmWnd.ClientSize.Height);
            }
        }
        public static int Height
        {
            get
            {
                return GmWnd.ClientSize.Height;
            }
            set
            {
                GmWnd.ClientSize = new Size(GmWnd.ClientSize.Width, value);
            }
        }
        /// <summary>
        /// Reports true only for the Fullscreen window state. The setter pairs each state with a
        /// border: hidden in fullscreen and fixed otherwise, which matches the fixed border
        /// CreateWindow starts with.
        /// </summary>
        public static bool Fullscreen
        {
            get
            {
                if (GmWnd.WindowState == WindowState.Fullscreen) return true;
                else return false;
            }
            set
            {
                if (value)
                {
                    GmWnd.WindowState = WindowState.Fullscreen;
                    GmWnd.WindowBorder = WindowBorder.Hidden;
                }
                else
                {
                    GmWnd.WindowState = WindowState.Normal;
                    GmWnd.WindowBorder = WindowBorder.Fixed;
                }
            }
        }
        public static string Title
        {
            get
            {
                return GmWnd.Title;
            }
            set
            {
                GmWnd.Title = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces any existing window with a new one of the given client size and title. The old
        /// window is closed and disposed first, so only one window exists at a time. The new
        /// window's handlers are then attached, and Run must be called afterwards to start its
        /// loop.
        /// </summary>
        public static void CreateWindow(int width, int height, string title)
        {
            //destroy any old windows
            if(GmWnd != null)
            {
                GmWnd.Close();
                GmWnd.Dispose();
                GmWnd = null;
            }

            //create new window
            GmWnd = new GameWindow();

            //set window properties
            GmWnd.ClientSize = new Size(width, height);
            GmWnd.Title = title;
            // A fixed border keeps the user from dragging the window to a new size, so size
            // changes go through Width and Height.
            GmWnd.WindowBorder = WindowBorder.Fixed;

            //link events
            GmWnd.Load += GmWnd_Load;
            GmWnd.Resize += GmWnd_Resize;
            GmWnd.UpdateFrame += GmWnd_UpdateFrame;
            GmWnd.RenderFrame += GmWnd_RenderFrame;
            GmWnd.Closing += GmWnd_Closing;
            // The keyboard and mouse handlers only record state in the input fields below. Games
            // read that state through the Get methods during an update.
            GmWnd.Keyboard.KeyUp += GmWnd_KeyUp;
            GmWnd.Keyboard.KeyDown += GmWnd_KeyDown;
            GmWnd.Mouse.ButtonUp += Mouse_ButtonUp;
            GmWnd.Mouse.ButtonDown += Mouse_ButtonDown;
        }
        /// <summary>
        /// Starts the window loop and blocks until the window closes. Empty handlers are subscribed
        /// to the four events first, so the window handlers, which invoke the events directly, find
        /// at least one subscriber. The loop asks for 60 updates and 30 renders per second, and
        /// DeltaTime is scaled against that update rate.
        /// </summary>
        public static void Run()
        {
            //link events
            OnStart += Game_OnStart;
            OnUpdate += Game_OnUpdate;
            OnRender += Game_OnRender;
            OnEnd += Game_OnEnd;

            //run window
            if (GmWnd != null) GmWnd.Run(60.0, 30.0);
            else
            {
                throw new Exception("The run method was called but the window was never created.");
            }
        }
        /// <summary>
        /// Closes the window, which fires the Closing handler and so OnEnd, then ends the whole
        /// process with exit code 0. Code after a call to Exit does not run.
        /// </summary>
        public static void Exit()
        {
            if (GmWnd != null) GmWnd.Close();
            Environment.Exit(0);
        }
        /// <summary>
        /// Runs a JScript file in a new ClearScript engine. The engine gets the engine types under
        /// their own names, so a script can call static members such as Game.CreateWindow, plus the
        /// caller's object as Sender. A fresh engine per call means no script globals carry over
        /// between calls. Any failure, from reading the file or running the script, is rethrown as
        /// a plain Exception without the original as inner exception, and the engine and reader are
        /// disposed either way.
        /// </summary>
        public static void RunScript(string file, object sender)
        {
            JScriptEngine se = null;
            StreamReader sr = null;
            try
            {
                //create script engine
                se = new JScriptEngine();

                //register all engine objects to the script
                se.AddHostType("Game", typeof(OpenGameKit.Game));
                se.AddHostType("GameMath", typeof(OpenGameKit.GameMath));
                se.AddHostType("Color", typeof(OpenGameKit.Color));
                se.AddHostType("TileSheet", typeof(OpenGameKit.TileSheet));
                se.AddHostType("Sprite", typeof(OpenGameKit.Sprite));
                se.AddHostType("Scene", typeof(OpenGameKit.Scene));
                se.AddHostType("Graphics", typeof(OpenGameKit.Graphics));
                // Sender is exposed as an object instance rather than a type, so a script can read
                // and call its members directly.
                se.AddHostObject("Sender", sender);

                //run script
                sr = new StreamReader(file);
                // The whole file is read into one string and executed in a single call.
                se.Execute(sr.ReadToEnd());
            }
            catch(Exception)
            {
                throw new Exception("A error was throwen in a script file.");
            }
            finally
            {
                // Disposal is null-checked because either constructor may have thrown before its
                // variable was assigned.
                if (se != null) se.Dispose();
                if (sr != null) sr.Dispose();
            }
        }

        #endregion

        #region Internals

        /// <summary>
        /// Runs once when the window loads. It clears to black and enables alpha blending, so each
        /// drawn pixel is mixed by its source alpha before OnStart is raised. For example, a pixel
        /// with alpha 128 over white ends up about half its own colour and half white.
        /// </summary>
        private static void GmWnd_Load(object sender, EventArgs e)
        {
            GL.ClearColor(System.Drawing.Color.Black);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            OnStart(null, new GameEventArgs());
        }
        /// <summary>
        /// Fits the GL viewport to the new client size and rebuilds the projection from the current
        /// scene view. Because Ortho maps the view size onto the whole viewport, the scene view is
        /// stretched to the window rather than cropped.
        /// </summary>
        private static void GmWnd_Resize(object sender, EventArgs e)
        {
            GL.Viewport(0, 0, GmWnd.ClientSize.Width, GmWnd.ClientSize.Height);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            // Ortho passes ViewHeight as bottom and 0 as top, so y grows downward from the
            // top-left corner, as in window coordinates.
            GL.Ortho(0, CurrentScene.ViewWidth, CurrentScene.ViewHeight, 0, -1, 1);
            // Shifting by the negated view position moves the camera: with ViewX 100, world x 100
            // lands on the left edge.
            GL.Translate(-CurrentScene.ViewX, -CurrentScene.ViewY, 0);
        }
        /// <summary>
        /// Runs each update tick. The projection is rebuilt here as well as on resize, so moving or
        /// resizing the scene view takes effect on the next update.
        /// </summary>
        private static void GmWnd_UpdateFrame(object sender, FrameEventArgs e)
        {
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            GL.Ortho(0, CurrentScene.ViewWidth, CurrentScene.ViewHeight, 0, -1, 1);
            GL.Translate(-CurrentScene.ViewX, -CurrentScene.ViewY, 0);
            // e.Time is seconds since the last update, so multiplying by the target rate gives
            // elapsed updates. At a 60 Hz target, 1/60 s gives 1 and a 0.05 s stall gives 3.
            // Per-update movement scaled by DeltaTime therefore stays steady in real time.
            DeltaTime = (float)(e.Time * GmWnd.TargetUpdateFrequency);
            // A zero elapsed time would freeze anything scaled by DeltaTime, so it falls back to
            // one full update.
            if (DeltaTime == 0) DeltaTime = 1;
            // The OnUpdate hook runs before the scene update, so changes it makes to scene objects
            // are seen in the same tick.
            OnUpdate(null, new GameEventArgs());
            CurrentScene.Update();

            // Mouse and key edge flags are cleared only after both the hook and the scene have seen
            // them, so a click or key press is reported for exactly one update.
            MouseKeyUp = MouseKey.None;
            MouseKeyDown = MouseKey.None;
            KeyUp = Key.None;
            KeyDown = Key.None;
        }
        /// <summary>
        /// Clears to the scene's background, draws the scene, raises OnRender and swaps buffers, in
        /// that order.
        /// </summary>
        private static void GmWnd_RenderFrame(object sender, FrameEventArgs e)
        {
            // FromArgb takes alpha first and throws ArgumentException for any channel outside 0 to
            // 255, so BackColor channels must stay in that range.
            GL.ClearColor(System.Drawing.Color.FromArgb(CurrentScene.BackColor.A, CurrentScene.BackColor.R, CurrentScene.BackColor.G, CurrentScene.BackColor.B));
            GL.Clear(ClearBufferMask.ColorBufferBit);
            CurrentScene.Render();
            OnRender(null, new GameEventArgs());
            GmWnd.SwapBuffers();
        }
        /// <summary>
        /// Raises OnEnd but leaves the cancel argument untouched, and OnEnd handlers only receive
        /// GameEventArgs, so they cannot stop the close.
        /// </summary>
        private static void GmWnd_Closing(object sender, CancelEventArgs e)
        {
            OnEnd(null, new GameEventArgs());
        }
        /// <summary>
        /// Records which of the three buttons went down; other buttons leave the flag unchanged.
        /// Only one button is stored, so two presses in the same update leave the later one.
        /// </summary>
        private static void Mouse_ButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Button == MouseButton.Left) MouseKeyDown = MouseKey.Left;
            if (e.Button == MouseButton.Right) MouseKeyDown = MouseKey.Right;
            if (e.Button == MouseButton.Middle) MouseKeyDown = MouseKey.Middle;
        }
        /// <summary>
        /// Mirrors the press handler for releases, recording the last of the three buttons released
        /// this update.
        /// </summary>
        private static void Mouse_ButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (e.Button == MouseButton.Left) MouseKeyUp = MouseKey.Left;
            if (e.Button == MouseButton.Right) MouseKeyUp = MouseKey.Right;
            if (e.Button == MouseButton.Middle) MouseKeyUp = MouseKey.Middle;
        }
        /// <summary>
        /// Maps the OpenTK key to this engine's Key and stores it both as the one-update press and
        /// as the held key. Each field holds a single key, so pressing A and then D before
        /// releasing A leaves D as held. Keys outside the table change neither field.
        /// </summary>
        private static void GmWnd_KeyDown(object sender, KeyboardKeyEventArgs e)
        {
            if (e.Key == InputKey.Q) { KeyDown = OpenGameKit.Game.Key.Q; KeyHeld = OpenGameKit.Game.Key.Q; }
            if (e.Key == InputKey.W) { KeyDown = OpenGameKit.Game.Key.W; KeyHeld = OpenGameKit.Game.Key.W; }
            if (e.Key == InputKey.E) { KeyDown = OpenGameKit.Game.Key.E; KeyHeld = OpenGameKit.Game.Key.E; }
            if (e.Key == InputKey.R) { KeyDown = OpenGameKit.Game.Key.R; KeyHeld = OpenGameKit.Game.Key.R; }
            if (e.Key == InputKey.T) { KeyDown = OpenGameKit.Game.Key.T; KeyHeld = OpenGameKit.Game.Key.T; }
            if (e.Key == InputKey.Y) { KeyDown = OpenGameKit.Game.Key.Y; KeyHeld = OpenGameKit.Game.Key.Y; }
            if (e.Key == InputKey.U) { KeyDown = OpenGameKit.Game.Key.U; KeyHeld = OpenGameKit.Game.Key.U; }
            if (e.Key == InputKey.I) { KeyDown = OpenGameKit.Game.Key.I; KeyHeld = OpenGameKit.Game.Key.I; }
            if (e.Key == InputKey.O) { KeyDown = OpenGameKit.Game.Key.O; KeyHeld = OpenGameKit.Game.Key.O; }
            if (e.Key == InputKey.P) { KeyDown = OpenGameKit.Game.Key.P; KeyHeld = OpenGameKit.Game.Key.P; }
            if (e.Key == InputKey.A) { KeyDown = OpenGameKit.Game.Key.A; KeyHeld = OpenGameKit.Game.Key.A; }
            if (e.Key == InputKey.S) { KeyDown = OpenGameKit.Game.Key.S; KeyHeld = OpenGameKit.Game.Key.S; }
            if (e.Key == InputKey.D) { KeyDown = OpenGameKit.Game.Key.D; KeyHeld = OpenGameKit.Game.Key.D; }
            if (e.Key == InputKey.F) { KeyDown = OpenGameKit.Game.Key.F; KeyHeld = OpenGameKit.Game.Key.F; }
            if (e.Key == InputKey.G) { KeyDown = OpenGameKit.Game.Key.G; KeyHeld = OpenGameKit.Game.Key.G; }
            if (e.Key == InputKey.H) { KeyDown = OpenGameKit.Game.Key.H; KeyHeld = OpenGameKit.Game.Key.H; }
            if (e.Key == InputKey.J) { KeyDown = OpenGameKit.Game.Key.J; KeyHeld = OpenGameKit.Game.Key.J; }
            if (e.Key == InputKey.K) { KeyDown = OpenGameKit.Game.Key.K; KeyHeld = OpenGameKit.Game.Key.K; }
            if (e.Key == InputKey.L) { KeyDown = OpenGameKit.Game.Key.L; KeyHeld = OpenGameKit.Game.Key.L; }
            if (e.Key == InputKey.Z) { KeyDown = OpenGameKit.Game.Key.Z; KeyHeld = OpenGameKit.Game.Key.Z; }
            if (e.Key == InputKey.X) { KeyDown = OpenGameKit.Game.Key.X; KeyHeld = OpenGameKit.Game.Key.X; }
            if (e.Key == InputKey.C) { KeyDown = OpenGameKit.Game.Key.C; KeyHeld = OpenGameKit.Game.Key.C; }
            if (e.Key == InputKey.V) { KeyDown = OpenGameKit.Game.Key.V; KeyHeld = OpenGameKit.Game.Key.V; }
            if (e.Key == InputKey.B) { KeyDown = OpenGameKit.Game.Key.B; KeyHeld = OpenGameKit.Game.Key.B; }
            if (e.Key == InputKey.N) { KeyDown = OpenGameKit.Game.Key.N; KeyHeld = OpenGameKit.Game.Key.N; }
            if (e.Key == InputKey.M) { KeyDown = OpenGameKit.Game.Key.M; KeyHeld = OpenGameKit.Game.Key.M; }

            if (e.Key == InputKey.Number0) { KeyDown = OpenGameKit.Game.Key.Num0; KeyHeld = OpenGameKit.Game.Key.Num0; }
            if (e.Key == InputKey.Number1) { KeyDown = OpenGameKit.Game.Key.Num1; KeyHeld = OpenGameKit.Game.Key.Num1; }
            if (e.Key == InputKey.Number2) { KeyDown = OpenGameKit.Game.Key.Num2; KeyHeld = OpenGameKit.Game.Key.Num2; }
            if (e.Key == InputKey.Number3) { KeyDown = OpenGameKit.Game.Key.Num3; KeyHeld = OpenGameKit.Game.Key.Num3; }
            if (e.Key == InputKey.Number4) { KeyDown = OpenGameKit.Game.Key.Num4; KeyHeld = OpenGameKit.Game.Key.Num4; }
            if (e.Key == InputKey.Number5) { KeyDown = OpenGameKit.Game.Key.Num5; KeyHeld = OpenGameKit.Game.Key.Num5; }
            if (e.Key == InputKey.Number6) { KeyDown = OpenGameKit.Game.Key.Num6; KeyHeld = OpenGameKit.Game.Key.Num6; }
            if (e.Key == InputKey.Number7) { KeyDown = OpenGameKit.Game.Key.Num7; KeyHeld = OpenGameKit.Game.Key.Num7; }
            if (e.Key == InputKey.Number8) { KeyDown = OpenGameKit.Game.Key.Num8; KeyHeld = OpenGameKit.Game.Key.Num8; }
            if (e.Key == InputKey.Number9) { KeyDown = OpenGameKit.Game.Key.Num9; KeyHeld = OpenGameKit.Game.Key.Num9; }

            if (e.Key == InputKey.Escape) { KeyDown = OpenGameKit.Game.Key.Escape; KeyHeld = OpenGameKit.Game.Key.Escape; }
            if (e.Key == InputKey.Tilde) { KeyDown = OpenGameKit.Game.Key.Tilde; KeyHeld = OpenGameKit.Game.Key.Tilde; }
            if (e.Key == InputKey.Tab) { KeyDown = OpenGameKit.Game.Key.Tab; KeyHeld = OpenGameKit.Game.Key.Tab; }
            // The left and right variants of Shift, Control and Alt map to one shared value, so
            // scripts cannot tell the sides apart.
            if (e.Key == InputKey.ShiftLeft) { KeyDown = OpenGameKit.Game.Key.Shift; KeyHeld = OpenGameKit.Game.Key.Shift; }
            if (e.Key == InputKey.ShiftRight) { KeyDown = OpenGameKit.Game.Key.Shift; KeyHeld = OpenGameKit.Game.Key.Shift; }
            if (e.Key == InputKey.ControlLeft) { KeyDown = OpenGameKit.Game.Key.Control; KeyHeld = OpenGameKit.Game.Key.Control; }
            if (e.Key == InputKey.ControlRight) { KeyDown = OpenGameKit.Game.Key.Control; KeyHeld = OpenGameKit.Game.Key.Control; }
            if (e.Key == InputKey.AltLeft) { KeyDown = OpenGameKit.Game.Key.Alt; KeyHeld = OpenGameKit.Game.Key.Alt; }
            if (e.Key == InputKey.AltRight) { KeyDown = OpenGameKit.Game.Key.Alt; KeyHeld = OpenGameKit.Game.Key.Alt; }
            if (e.Key == InputKey.Enter) { KeyDown = OpenGameKit.Game.Key.Return; KeyHeld = OpenGameKit.Game.Key.Return; }
            if (e.Key == InputKey.Comma) { KeyDown = OpenGameKit.Game.Key.Comma; KeyHeld = OpenGameKit.Game.Key.Comma; }
            if (e.Key == InputKey.Period) { KeyDown = OpenGameKit.Game.Key.Period; KeyHeld = OpenGameKit.Game.Key.Period; }
            if (e.Key == InputKey.Slash) { KeyDown = OpenGameKit.Game.Key.Slash; KeyHeld = OpenGameKit.Game.Key.Slash; }
            if (e.Key == InputKey.Semicolon) { KeyDown = OpenGameKit.Game.Key.SemiColon; KeyHeld = OpenGameKit.Game.Key.SemiColon; }
            if (e.Key == InputKey.Quote) { KeyDown = OpenGameKit.Game.Key.Quote; KeyHeld = OpenGameKit.Game.Key.Quote; }
            if (e.Key == InputKey.BracketLeft) { KeyDown = OpenGameKit.Game.Key.BracketOpen; KeyHeld = OpenGameKit.Game.Key.BracketOpen; }
            if (e.Key == InputKey.BracketRight) { KeyDown = OpenGameKit.Game.Key.BracketClose; KeyHeld = OpenGameKit.Game.Key.BracketClose; }
            if (e.Key == InputKey.BackSlash) { KeyDown = OpenGameKit.Game.Key.BackSlash; KeyHeld = OpenGameKit.Game.Key.BackSlash; }
            if (e.Key == InputKey.BackSpace) { KeyDown = OpenGameKit.Game.Key.Backspace; KeyHeld = OpenGameKit.Game.Key.Backspace; }
            if (e.Key == InputKey.Plus) { KeyDown = OpenGameKit.Game.Key.Add; KeyHeld = OpenGameKit.Game.Key.Add; }
            if (e.Key == InputKey.Minus) { KeyDown = OpenGameKit.Game.Key.Subtract; KeyHeld = OpenGameKit.Game.Key.Subtract; }
            if (e.Key == InputKey.Space) { KeyDown = OpenGameKit.Game.Key.Space; KeyHeld = OpenGameKit.Game.Key.Space; }
            if (e.Key == InputKey.Up) { KeyDown = OpenGameKit.Game.Key.Up; KeyHeld = OpenGameKit.Game.Key.Up; }
            if (e.Key == InputKey.Down) { KeyDown = OpenGameKit.Game.Key.Down; KeyHeld = OpenGameKit.Game.Key.Down; }
            if (e.Key == InputKey.Left) { KeyDown = OpenGameKit.Game.Key.Left; KeyHeld = OpenGameKit.Game.Key.Left; }
            if (e.Key == InputKey.Right) { KeyDown = OpenGameKit.Game.Key.Right; KeyHeld = OpenGameKit.Game.Key.Right; }
        }
        /// <summary>
        /// Clears the held key on any release, even when the released key is not the one held, then
        /// records the released key for this update. For example, holding D while A is released
        /// leaves GetKey returning None. Keys outside the table clear KeyHeld without setting
        /// KeyUp.
        /// </summary>
        private static void GmWnd_KeyUp(object sender, KeyboardKeyEventArgs e)
        {
            KeyHeld = OpenGameKit.Game.Key.None;
            if (e.Key == InputKey.Q) KeyUp = OpenGameKit.Game.Key.Q;
            if (e.Key == InputKey.W) KeyUp = OpenGameKit.Game.Key.W;
            if (e.Key == InputKey.E) KeyUp = OpenGameKit.Game.Key.E;
            if (e.Key == InputKey.R) KeyUp = OpenGameKit.Game.Key.R;
            if (e.Key == InputKey.T) KeyUp = OpenGameKit.Game.Key.T;
            if (e.Key == InputKey.Y) KeyUp = OpenGameKit.Game.Key.Y;
            if (e.Key == InputKey.U) KeyUp = OpenGameKit.Game.Key.U;
            if (e.Key == InputKey.I) KeyUp = OpenGameKit.Game.Key.I;
            if (e.Key == InputKey.O) KeyUp = OpenGameKit.Game.Key.O;
            if (e.Key == InputKey.P) KeyUp = OpenGameKit.Game.Key.P;
            if (e.Key == InputKey.A) KeyUp = OpenGameKit.Game.Key.A;
            if (e.Key == InputKey.S) KeyUp = OpenGameKit.Game.Key.S;
            if (e.Key == InputKey.D) KeyUp = OpenGameKit.Game.Key.D;
            if (e.Key == InputKey.F) KeyUp = OpenGameKit.Game.Key.F;
            if (e.Key == InputKey.G) KeyUp = OpenGameKit.Game.Key.G;
            if (e.Key == InputKey.H) KeyUp = OpenGameKit.Game.Key.H;
            if (e.Key == InputKey.J) KeyUp = OpenGameKit.Game.Key.J;
            if (e.Key == InputKey.K) KeyUp = OpenGameKit.Game.Key.K;
            if (e.Key == InputKey.L) KeyUp = OpenGameKit.Game.Key.L;
            if (e.Key == InputKey.Z) KeyUp = OpenGameKit.Game.Key.Z;
            if (e.Key == InputKey.X) KeyUp = OpenGameKit.Game.Key.X;
            if (e.Key == InputKey.C) KeyUp = OpenGameKit.Game.Key.C;
            if (e.Key == InputKey.V) KeyUp = OpenGameKit.Game.Key.V;
            if (e.Key == InputKey.B) KeyUp = OpenGameKit.Game.Key.B;
            if (e.Key == InputKey.N) KeyUp = OpenGameKit.Game.Key.N;
            if (e.Key == InputKey.M) KeyUp = OpenGameKit.Game.Key.M;

            if (e.Key == InputKey.Number0) KeyUp = OpenGameKit.Game.Key.Num0;
            if (e.Key == InputKey.Number1) KeyUp = OpenGameKit.Game.Key.Num1;
            if (e.Key == InputKey.Number2) KeyUp = OpenGameKit.Game.Key.Num2;
            if (e.Key == InputKey.Number3) KeyUp = OpenGameKit.Game.Key.Num3;
            if (e.Key == InputKey.Number4) KeyUp = OpenGameKit.Game.Key.Num4;
            if (e.Key == InputKey.Number5) KeyUp = OpenGameKit.Game.Key.Num5;
            if (e.Key == InputKey.Number6) KeyUp = OpenGameKit.Game.Key.Num6;
            if (e.Key == InputKey.Number7) KeyUp = OpenGameKit.Game.Key.Num7;
            if (e.Key == InputKey.Number8) KeyUp = OpenGameKit.Game.Key.Num8;
            if (e.Key == InputKey.Number9) KeyUp = OpenGameKit.Game.Key.Num9;

            if (e.Key == InputKey.Escape) KeyUp = OpenGameKit.Game.Key.Escape;
            if (e.Key == InputKey.Tilde) KeyUp = OpenGameKit.Game.Key.Tilde;
            if (e.Key == InputKey.Tab) KeyUp = OpenGameKit.Game.Key.Tab;
            if (e.Key == InputKey.ShiftLeft) KeyUp = OpenGameKit.Game.Key.Shift;
            if (e.Key == InputKey.ShiftRight) KeyUp = OpenGameKit.Game.Key.Shift;
            if (e.Key == InputKey.ControlLeft) KeyUp = OpenGameKit.Game.Key.Control;
            if (e.Key == InputKey.ControlRight) KeyUp = OpenGameKit.Game.Key.Control;
            if (e.Key == InputKey.AltLeft) KeyUp = OpenGameKit.Game.Key.Alt;
            if (e.Key == InputKey.AltRight) KeyUp = OpenGameKit.Game.Key.Alt;
            if (e.Key == InputKey.Enter) KeyUp = OpenGameKit.Game.Key.Return;
            if (e.Key == InputKey.Comma) KeyUp = OpenGameKit.Game.Key.Comma;
            if (e.Key == InputKey.Period) KeyUp = OpenGameKit.Game.Key.Period;
            if (e.Key == InputKey.Slash) KeyUp = OpenGameKit.Game.Key.Slash;
            if (e.Key == InputKey.Semicolon) KeyUp = OpenGameKit.Game.Key.SemiColon;
            if (e.Key == InputKey.Quote) KeyUp = OpenGameKit.Game.Key.Quote;
            if (e.Key == InputKey.BracketLeft) KeyUp = OpenGameKit.Game.Key.BracketOpen;
            if (e.Key == InputKey.BracketRight) KeyUp = OpenGameKit.Game.Key.BracketClose;
            if (e.Key == InputKey.BackSlash) KeyUp = OpenGameKit.Game.Key.BackSlash;
            if (e.Key == InputKey.BackSpace) KeyUp = OpenGameKit.Game.Key.Backspace;
            if (e.Key == InputKey.Plus) KeyUp = OpenGameKit.Game.Key.Add;
            if (e.Key == InputKey.Minus) KeyUp = OpenGameKit.Game.Key.Subtract;
            if (e.Key == InputKey.Space) KeyUp = OpenGameKit.Game.Key.Space;
            if (e.Key == InputKey.Up) KeyUp = OpenGameKit.Game.Key.Up;
            if (e.Key == InputKey.Down) KeyUp = OpenGameKit.Game.Key.Down;
            if (e.Key == InputKey.Left) KeyUp = OpenGameKit.Game.Key.Left;
            if (e.Key == InputKey.Right) KeyUp = OpenGameKit.Game.Key.Right;
        }

        #endregion

        #region Events

        /// <summary>
        /// Empty handlers that Run subscribes, so each event has a subscriber when the window
        /// handlers invoke it.
        /// </summary>
        private static void Game_OnStart(object sender, GameEventArgs e)
        {
            
        }
        private static void Game_OnRender(object sender, GameEventArgs e)
        {
            
        }
        private static void Game_OnUpdate(object sender, GameEventArgs e)
        {
            
        }
        private static void Game_OnEnd(object sender, GameEventArgs e)
        {
            
        }

        #endregion

        #region Input

        /// <summary>
        /// The held key persists across updates until another key is pressed or any key is
        /// released. KeyUp, KeyDown and both mouse flags last only one update and are cleared at
        /// the end of each update tick.
        /// </summary>
        internal static Key KeyHeld = Key.None;
        internal static Key KeyUp = Key.None;
        internal static Key KeyDown = Key.None;
        internal static MouseKey MouseKeyDown = MouseKey.None;
        internal static MouseKey MouseKeyUp = MouseKey.None;

        /// <summary>
        /// Key values follow declaration order, so Num1 through Num9 come before Num0 and None sits
        /// between Space and Up. Compare keys by name rather than by number.
        /// </summary>
        public enum Key { Q, W, E, R, T, Y, U, I, O, P, A, S, D, F, G, H, J, K, L, Z, X, C, V, B, N, M, Num1, Num2, Num3, Num4, Num5, Num6, Num7, Num8, Num9, Num0, Escape, Tilde, Tab, Shift, Control, Alt, Return, Comma, Period, Slash, SemiColon, Quote, BracketOpen, BracketClose, BackSlash, Backspace, Add, Subtract, Space, None, Up, Down, Left, Right };
        /// <summary>
        /// None means no button changed during this update.
        /// </summary>
        public enum MouseKey { Left, Right, Middle, None };
        /// <summary>
        /// Returns the held key, or None once any key has been released. The two methods below
        /// return only this update's press or release.
        /// </summary>
        public static Key GetKey() { return KeyHeld; }
        public static Key GetKeyDown() { return KeyDown; }
        public static Key GetKeyUp() { return KeyUp; }
        /// <summary>
        /// Mouse position comes straight from the window in client pixels and is not shifted by the
        /// view offset or scaled to the view size. To get scene coordinates, scale by ViewWidth
        /// over Width and add ViewX. For example, a window 800 wide showing a view 400 wide at
        /// ViewX 100 puts mouse x 200 at scene x 200.
        /// </summary>
        public static int GetMouseX() { return GmWnd.Mouse.X; }
        public static int GetMouseY() { return GmWnd.Mouse.Y; }
        /// <summary>
        /// Returns the button pressed or released during the current update, or None.
        /// </summary>
        public static MouseKey GetMouseDown() { return MouseKeyDown; }
        public static MouseKey GetMouseUp() { return MouseKeyUp; }

        #endregion
    }
    /// <summary>
    /// Carries no data; each raise of an event creates a new empty instance.
    /// </summary>
    public class GameEventArgs
    {
        public GameEventArgs()
        {

        }
    }
}
