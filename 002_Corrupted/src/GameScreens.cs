/*
 * GameScreen is a GameState that loads a shared font and mask texture and can stretch a background
 * over the whole screen. Logo waits one second, fades the logo out, then replaces itself with the
 * Title screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;
using MyDataTypes;

namespace Corrupted
{
    class GameScreen : GameState
    {
        public GameScreen(Game1 g1) : base(g1)
        {
            font = game1.Content.Load<SpriteFont>(@"Fonts\font");
            Mask = game1.Content.Load<Texture2D>(@"Screens\Mask");
        }

        protected Texture2D Mask;
        protected SpriteFont font;

        /// <summary>
        /// Left empty so screens override only what they need.
        /// </summary>
        public override void update(GameTime gametime)
        {
            //do nothing
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            //do nothing
        }

        protected void drawBackGround(SpriteBatch spriteBatch, Texture2D image) {
            // Stretches the image to fill game1.FullScreenArea.
            spriteBatch.Draw(image, game1.FullScreenArea, Color.White);
        }
    }

    class Logo : GameScreen
    {
        private Texture2D background;
        private Color color = new Color(255, 255, 255, 255);
        private float timer;

        public Logo(Game1 g1) : base(g1) {
            background = game1.Content.Load<Texture2D>(@"Screens//Logo//logo");
            enableDrawState = true;
            enableUpdateState = true;
        }

        public override void update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            timer += elapsed;
            // Alpha drops by 2 per update, not per second, so from 255 it takes 126 updates to
            // reach 3.
            if (timer> 1 && color.A >3)
                color.A -= 2;

            // Pressing A skips the fade.
            if (color.A <= 4 || game1.inputAll.wasButtonPressed(Buttons.A))
            {
                // Removes itself and adds Title in the same update.
                game1.RemoveState(this);
                game1.AddState(new Title(game1));
            }
        }

        public override void draw(SpriteBatch spriteBatch)
        {            
            // With the origin at the image centre, the logo is centred on 640, 360.
            spriteBatch.Draw(background, new Vector2(640, 360), null, color, 0, new Vector2(background.Width / 2, background.Height / 2), 1, SpriteEffects.None, 0); 
        }
    }
}
