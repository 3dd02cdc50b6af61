/*
 * Shows a crash screen for a caught exception, on a black 1280x720 window, until controller one's
 * Back button is pressed. The constructor keeps the exception and sets up graphics. LoadContent
 * creates the font and sprite batch, and Draw needs both on every frame. Draw writes a title, an
 * exit hint, the exception message and the stack trace as four left-aligned text blocks. They
 * start at (100,100) and sit 20 pixels apart, so a long message can overlap the trace below it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Corrupted
{
    public class CrashDebugGame : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Used by the framework's drawing routines
        /// </summary>
        private SpriteBatch spriteBatch;

        /// <summary>
        /// The font used in the crash log
        /// </summary>
        private SpriteFont font;

        /// <summary>
        /// The exception that caused the game to crash
        /// </summary>
        private readonly Exception exception;

        public CrashDebugGame(Exception exception)
        {
            this.exception = exception;

            // The manager is kept only in this local, because constructing it registers it with
            // the game, which is enough for the window and back buffer to be created.
            GraphicsDeviceManager graphics = new GraphicsDeviceManager(this);

            Content.RootDirectory = "Content";

            // You'll want to adjust this to your target system's minimal supported resolution
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
        }



        protected override void LoadContent()
        {
            font = Content.Load<SpriteFont>("Fonts\\font2");
            spriteBatch = new SpriteBatch(GraphicsDevice);
        }

        protected override void Update(GameTime gameTime)
        {
            // Only controller one is polled, and the keyboard is not checked, so no other input
            // closes the screen.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin();

            spriteBatch.DrawString(font, "**** CRASH LOG ****", new Vector2(100, 100), Color.White);
            spriteBatch.DrawString(font, "Press Back to Exit", new Vector2(100, 120), Color.White);

            spriteBatch.DrawString(font, string.Format("Exception: {0}", exception.Message), new Vector2(100, 140), Color.White);
            // The trace is itself multi-line, and the leading newline puts its first frame under
            // the heading, so the block grows downward from y=160 with no clipping.
            spriteBatch.DrawString(font, string.Format("Stack Trace:\n{0}", exception.StackTrace), new Vector2(100, 160), Color.White);

            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
