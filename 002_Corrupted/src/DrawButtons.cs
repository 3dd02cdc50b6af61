/*
 * Loads a fixed set of controller-button textures from the content pipeline and draws them, either
 * alone or inline between two strings as a prompt. The textures are public fields, so callers pick
 * one and pass it back into Draw, DrawInString or DrawInStringShadow. Both constructors load the
 * same sixteen assets and differ only in where the ContentManager comes from. Drawing needs a
 * SpriteBatch already opened with Begin. After Unload the fields still point at disposed textures,
 * so nothing here should be drawn again.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Corrupted
{
    public class DrawButtons
    {
        // Reference
        Game1 game1;

        public Texture2D Back;
        public Texture2D A_Big;
        public Texture2D A_Small;
        public Texture2D B_Big;
        public Texture2D B_Small;
        public Texture2D X_Button;
        public Texture2D Y_Button;
        public Texture2D DPad;
        public Texture2D LShoulder;
        public Texture2D RShoulder;
        public Texture2D LTrigger;
        public Texture2D RTrigger;
        public Texture2D Start_Big;
        public Texture2D Start_small;
        public Texture2D R_ThumbStick;
        public Texture2D L_ThumbStick;

        /// <summary>
        /// Takes the content manager from the game and keeps the game reference.
        /// </summary>
        public DrawButtons(Game1 _game1)
        {
            game1 = _game1;

            Back = game1.Content.Load<Texture2D>("Buttons\\xboxControllerBack");
            A_Big = game1.Content.Load<Texture2D>("Buttons\\xboxControllerButtonA");
            A_Small = game1.Content.Load<Texture2D>("Buttons\\xboxControllerButtonASmall");
            B_Big = game1.Content.Load<Texture2D>("Buttons\\xboxControllerButtonB");
            B_Small = game1.Content.Load<Texture2D>("Buttons\\xboxControllerButtonBSmall");
            X_Button = game1.Content.Load<Texture2D>("Buttons\\xboxControllerButtonX");
            Y_Button = game1.Content.Load<Texture2D>("Buttons\\xboxControllerButtonY");
            DPad = game1.Content.Load<Texture2D>("Buttons\\xboxControllerDPad");
            LShoulder = game1.Content.Load<Texture2D>("Buttons\\xboxControllerLeftShoulder");
            RShoulder = game1.Content.Load<Texture2D>("Buttons\\xboxControllerRightShoulder");
            LTrigger = game1.Content.Load<Texture2D>("Buttons\\xboxControllerLeftTrigger");
            RTrigger = game1.Content.Load<Texture2D>("Buttons\\xboxControllerRightTrigger");
            Start_Big = game1.Content.Load<Texture2D>("Buttons\\xboxControllerStart");
            Start_small = game1.Content.Load<Texture2D>("Buttons\\xboxControllerStartSmall");
            R_ThumbStick = game1.Content.Load<Texture2D>("Buttons\\xboxControllerRightThumbstick");
            L_ThumbStick = game1.Content.Load<Texture2D>("Buttons\\xboxControllerLeftThumbstick");

        }

        /// <summary>
        /// Loads the same assets through a caller-supplied ContentManager and keeps no game
        /// reference.
        /// </summary>
        public DrawButtons(ContentManager Content)
        {
            Back = Content.Load<Texture2D>("Buttons\\xboxControllerBack");
            A_Big = Content.Load<Texture2D>("Buttons\\xboxControllerButtonA");
            A_Small = Content.Load<Texture2D>("Buttons\\xboxControllerButtonASmall");
            B_Big = Content.Load<Texture2D>("Buttons\\xboxControllerButtonB");
            B_Small = Content.Load<Texture2D>("Buttons\\xboxControllerButtonBSmall");
            X_Button = Content.Load<Texture2D>("Buttons\\xboxControllerButtonX");
            Y_Button = Content.Load<Texture2D>("Buttons\\xboxControllerButtonY");
            DPad = Content.Load<Texture2D>("Buttons\\xboxControllerDPad");
            LShoulder = Content.Load<Texture2D>("Buttons\\xboxControllerLeftShoulder");
            RShoulder = Content.Load<Texture2D>("Buttons\\xboxControllerRightShoulder");
            LTrigger = Content.Load<Texture2D>("Buttons\\xboxControllerLeftTrigger");
            RTrigger = Content.Load<Texture2D>("Buttons\\xboxControllerRightTrigger");
            Start_Big = Content.Load<Texture2D>("Buttons\\xboxControllerStart");
            Start_small = Content.Load<Texture2D>("Buttons\\xboxControllerStartSmall");
            R_ThumbStick = Content.Load<Texture2D>("Buttons\\xboxControllerRightThumbstick");
            L_ThumbStick = Content.Load<Texture2D>("Buttons\\xboxControllerLeftThumbstick");

        }
        /// <summary>
        /// Disposes all sixteen textures in turn, so one that is already disposed or null is met
        /// partway through the list.
        /// </summary>
        public void Unload()
        {
            Back.Dispose();
            A_Big.Dispose();
            A_Small.Dispose();
            B_Big.Dispose();
            B_Small.Dispose();
            X_Button.Dispose();
            Y_Button.Dispose();
            DPad.Dispose();
            LShoulder.Dispose();
            RShoulder.Dispose();
            LTrigger.Dispose();
            RTrigger.Dispose();
            
            Start_Big.Dispose();
            Start_small.Dispose();
            R_ThumbStick.Dispose();
            L_ThumbStick.Dispose();
        }


        /// <summary>
        /// The location is the button's left edge and vertical middle.
        /// </summary>
        public void Draw(Texture2D button, SpriteBatch spriteBatch, Vector2 location, float scale)
        {
            // The origin (0, Height/2) pins the left-middle point to location, and scale acts
            // about that point, so the icon stays centred on location.Y at any size: a 32 px tall
            // texture at scale 0.5 drawn at y = 100 spans y 92 to 108.
            spriteBatch.Draw(button, location, null, Color.White, 0, new Vector2(0, button.Height/2), scale, SpriteEffects.None, 0.0f);
        }

        /// <summary>
        /// Draws text1, then the button, then text2 on one row, with the whole row centred
        /// horizontally on location.X and vertically on location.Y.
        /// </summary>
        public void DrawInString(String text1, string text2, SpriteFont font, Color color, Texture2D button, SpriteBatch spriteBatch, Vector2 location, float scaleText, float scaleButton)
        {
            // Widths are measured unscaled and then multiplied by scaleText because DrawString
            // scales the text linearly from its origin.
            Vector2 Text1Measure = new Vector2(scaleText * font.MeasureString(text1).X, 0);
            Vector2 ButtonText2Measure = new Vector2((scaleText * font.MeasureString(text1).X) + (button.Width * scaleButton), 0);
            // Total row width: text1, plus the scaled button, plus text2.
            float MaxString = (scaleText * font.MeasureString(text1).X) + (button.Width * scaleButton) + (scaleText * font.MeasureString(text2).X);

            // Shifting left by half the total centres the row: text1 100 px, a 64 px button at
            // scale 0.5 (32 px) and text2 60 px give 192, so x = 400 starts at 304, the button at
            // 404 and text2 at 436.
            location.X = location.X - (MaxString / 2);

            // The origin of half the line spacing, which uses integer division, lines the text's
            // middle up with the button's middle.
            spriteBatch.DrawString(font, text1, location, color, 0, new Vector2(0, font.LineSpacing / 2), scaleText, SpriteEffects.None, 0.0f);
            Draw(button, spriteBatch, location + Text1Measure, scaleButton);
            spriteBatch.DrawString(font, text2, location + ButtonText2Measure, color, 0, new Vector2(0, font.LineSpacing / 2), scaleText, SpriteEffects.None, 0.0f);
        }

                /// <summary>
                /// Same layout as DrawInString, adding a black copy of each string 2 px down and
                /// right.
                /// </summary>
                public void DrawInStringShadow(String text1, string text2, SpriteFont font, Color color, Texture2D button, SpriteBatch spriteBatch, Vector2 location, float scaleText, float scaleButton)
        {
            Vector2 Text1Measure = new Vector2(scaleText * font.MeasureString(text1).X, 0);
            Vector2 ButtonText2Measure = new Vector2((scaleText * font.MeasureString(text1).X) + (button.Width * scaleButton), 0);
            float MaxString = (scaleText * font.MeasureString(text1).X) + (button.Width * scaleButton) + (scaleText * font.MeasureString(text2).X);

            location.X = location.X - (MaxString / 2);

            // The shadow is submitted before the coloured text so that the text covers it when the
            // batch keeps submission order.
            spriteBatch.DrawString(font, text1, location + new Vector2(2, 2), Color.Black, 0, new Vector2(0, font.LineSpacing / 2), scaleText, SpriteEffects.None, 0.0f);
            spriteBatch.DrawString(font, text1, location, color, 0, new Vector2(0, font.LineSpacing / 2), scaleText, SpriteEffects.None, 0.0f);
            // The button gets no shadow.
            Draw(button, spriteBatch, location + Text1Measure, scaleButton);
            spriteBatch.DrawString(font, text2, location + ButtonText2Measure + new Vector2(2,2), Color.Black, 0, new Vector2(0, font.LineSpacing / 2), scaleText, SpriteEffects.None, 0.0f);
            spriteBatch.DrawString(font, text2, location + ButtonText2Measure, color, 0, new Vector2(0, font.LineSpacing / 2), scaleText, SpriteEffects.None, 0.0f);
        }

    }
}
