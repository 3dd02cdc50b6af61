/*
 * A controls-reference screen that draws a background image with white, black-shadowed labels and
 * closes when B is pressed, re-enabling the HelpScreen state. The constructor that takes a player
 * index sets FromPause, so only that player's controller can close the screen. The other
 * constructor leaves FromPause false, so a B press from any controller closes it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Corrupted
{
    class Controls : GameScreen
    {
        Texture2D background;
        int player;
        DrawButtons drawButtons;
        bool FromPause;

        /// <summary>
        /// Loads assets through the supplied ContentManager instead of game1.Content and records
        /// which player opened the screen.
        /// </summary>
        public Controls(Game1 g1, ContentManager _Content, int P) : base(g1)
        {
            ContentManager Content = _Content;
            font = Content.Load<SpriteFont>("fonts\\Kootenay20Bold");
            background = Content.Load<Texture2D>("Screens\\Controls\\Controls");
            drawButtons = new DrawButtons(Content);
            this.enableDrawState = true;
            this.enableUpdateState = true;
            player = P;
            
            FromPause = true;
        }

        /// <summary>
        /// FromPause keeps its default of false and player stays 0, so update never reads player
        /// here.
        /// </summary>
        public Controls(Game1 g1)
            : base(g1)
        {
            font = game1.Content.Load<SpriteFont>("fonts\\Kootenay20Bold");
            background = game1.Content.Load<Texture2D>("Screens\\Controls\\Controls");
            drawButtons = new DrawButtons(game1.Content);
            this.enableDrawState = true;
            this.enableUpdateState = true;
        }

        public override void update(GameTime gameTime)
        {
            if (FromPause)
            {
                if (game1.inputOne[player].wasButtonPressed(Buttons.B))
                {
                    // HelpScreen is enabled before this screen removes itself, so a state is
                    // already active once this one is gone.
                    game1.enableGameState(typeof(HelpScreen));
                    game1.RemoveState(this);
                }
            }
            else
            {
                if (game1.inputAll.wasButtonPressed(Buttons.B))
                {
                    game1.enableGameState(typeof(HelpScreen));
                    game1.RemoveState(this);
                }

            }
        }


        /// <summary>
        /// Labels with centered set to true treat their x as the text's horizontal centre; the rest
        /// start at x. Every y is the top of the text.
        /// </summary>
        public override void draw(SpriteBatch spriteBatch)
        {
            drawBackGround(spriteBatch, background);
            
            DrawShadowedText(spriteBatch, "Ranged (Hold)", new Vector2(470, 85),true);
            DrawShadowedText(spriteBatch, "Defend (Hold)", new Vector2(890, 85),true);

            DrawShadowedText(spriteBatch, "Barrage", new Vector2(210, 168),false);

            DrawShadowedText(spriteBatch, "Frost", new Vector2(600, 168),false);

            DrawShadowedText(spriteBatch, "Movement", new Vector2(170, 268),false);

            DrawShadowedText(spriteBatch, "Cyclone", new Vector2(962, 168),false);

            DrawShadowedText(spriteBatch, "Rez Player", new Vector2(985, 251),false);

            DrawShadowedText(spriteBatch, "Inferno", new Vector2(985, 324),false);

            DrawShadowedText(spriteBatch, "Healthstone", new Vector2(985, 407),false);

            DrawShadowedText(spriteBatch, "Attack", new Vector2(790, 577),true);
            DrawShadowedText(spriteBatch, "(Melee & Ranged)", new Vector2(790, 604),true);

           


        }

        /// <summary>
        /// The origin is half the measured width when centered, and zero otherwise. Subtracting
        /// (3,3) from the origin moves the black copy 3 pixels right and down. Because it is drawn
        /// first, the white copy sits on top and the black one shows as a shadow.
        /// </summary>
        void DrawShadowedText(SpriteBatch spriteBatch, string text, Vector2 position, bool centered)
        {
            Vector2 centerOffset = Vector2.Zero;
            if (centered)
                centerOffset = new Vector2(font.MeasureString(text).X / 2, 0);
            spriteBatch.DrawString(font, text, position, Color.Black,
                           0, centerOffset - new Vector2(3, 3), 1.0f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, text, position, Color.White,
                0, centerOffset, 1.0f, SpriteEffects.None, 0);
        }

    }
}
