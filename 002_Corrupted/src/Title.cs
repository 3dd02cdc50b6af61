#region File Description
/*
 * Nov 23, 2011
 * 
 * Fades in the title screen picture before going to the Main Menu.
 * 
 * Timer was used to put a maximum time on this screen before moving on.
 * Fading effect is achieved by slowly lightening the color used for drawing the screen.
 * 
 */
#endregion

#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

#endregion


namespace Corrupted
{
    /// <summary>
    /// Fades the title image in over about 128 updates and moves to the main menu after 2.5 seconds
    /// or when any player presses A.
    /// </summary>
    class Title : GameScreen
    {
        Texture2D background;

        float timer;

        /// <summary>
        /// Starts fully transparent. Only alpha changes, so the image fades in from whatever is
        /// behind it.
        /// </summary>
        Color color = new Color(255, 255, 255, 0);

        public Title(Game1 g1)
            : base(g1)
        {
            background = game1.Content.Load<Texture2D>("Screens//Title//Title-1280x720");

            enableDrawState = true;
            enableUpdateState = true;
        }

        /// <summary>
        /// Called when the game should update itself.
        /// </summary>
        /// <param name="gameTime">
        /// A struct containing time elapsed since the last call to update().
        /// </param>
        public override void update(GameTime gameTime)
        {
            float time = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Steps by 2 and clamps at 255, since 253 + 2 would already be 255 and 254 + 2 would
            // wrap past the byte limit. The rate is per update, not per second.
            if (color.A < 253) color.A += 2;
            else color.A = 255;
            timer += time;
            // The timer uses elapsed seconds, so the 2.5 s cutoff holds regardless of frame rate,
            // even though the fade itself is frame-based.
            if (timer > 2.5 || game1.inputAll.wasButtonPressed(Buttons.A))
            {
                game1.RemoveState(this);
                
                game1.AddState(new MainMenu(game1));
            }
        }

        /// <summary>
        /// Called when the game should draw itself.
        /// </summary>
        /// <param name="spriteBatch">
        /// The sprite batch used to draw the screen.
        /// </param>
        public override void draw(SpriteBatch spriteBatch)
        {
            // Drawn centred on the 1280x720 screen by using the texture centre as the origin.
            spriteBatch.Draw(background, new Vector2(640, 360), null, color, 0, new Vector2(background.Width / 2, background.Height / 2), 1, SpriteEffects.None, 0);
        }
    }
}
