/*
 * A Rush high-score screen. It picks a random loading background, draws a masked panel with a
 * title and Players, Time and Kills headers, and lists seven ArenaHighScore rows when scores
 * exist. Underlines are drawn with PrimitiveBatch after the sprite batch is ended, and the batch
 * is begun again afterwards. Pressing B removes this screen and re-enables ArcadeModeSelect.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Primitives;
using MyDataTypes;


namespace Corrupted
{
    class StopWavesHiScore : GameScreen
    {
        PrimitiveBatch primitiveBatch;
        Texture2D backGround;
        DrawButtons drawButtons;

        public StopWavesHiScore(Game1 g1) : base(g1)
        {
            primitiveBatch = new PrimitiveBatch(game1.GraphicsDevice);

            // Seeded from the current millisecond. Next(1, 7) returns 1 to 6, so the path picks
            // one of Loading1 to Loading6.
            Random back = new Random(DateTime.Now.Millisecond);
            int back_index = back.Next(1, 7);

            backGround = game1.Content.Load<Texture2D>("screens//loading//Loading" + back_index.ToString());

            font = game1.Content.Load<SpriteFont>("fonts\\Kootenay24");

            drawButtons = new DrawButtons(game1);
        }

        public override void update(GameTime gametime)
        {
            if (game1.inputAll.wasButtonPressed(Buttons.B))
            {
                // The screen removes itself first and then re-enables the arcade menu state.
                game1.RemoveState(this);
                game1.enableGameState(typeof(ArcadeModeSelect));
            }
            base.update(gametime);
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(backGround, Vector2.Zero, Color.White);
            // Mask comes from the base GameScreen and is stretched over a 1145×530 panel at
            // (70,80).
            spriteBatch.Draw(Mask, new Rectangle(70, 80, 1145, 530), Color.White);

            // Centered on x = 640 by using half the measured width as the origin. The black copy
            // is offset 3 pixels right and down and drawn first, so it acts as a shadow. Both
            // copies are scaled 1.2.
            spriteBatch.DrawString(font, "Rush High Scores", new Vector2(640 + 3, 85 + 3), Color.Black,
            0, new Vector2(font.MeasureString("Rush High Scores").X / 2, 0), 1.2f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, "Rush High Scores", new Vector2(640, 85), Color.Yellow,
                0, new Vector2(font.MeasureString("Rush High Scores").X / 2, 0), 1.2f, SpriteEffects.None, 0);
            
            //player
            spriteBatch.DrawString(font, "Players", new Vector2(400 + 3, 150 + 3), Color.Black,
            0, new Vector2(font.MeasureString("Players").X / 2, 0), 1f, SpriteEffects.None, 0);
            // Header text is centered on its column x of 400, 860 or 1000, which the row values
            // below reuse.
            spriteBatch.DrawString(font, "Players", new Vector2(400, 150), Color.Yellow,
                0, new Vector2(font.MeasureString("Players").X / 2, 0), 1f, SpriteEffects.None, 0);

            //time
            spriteBatch.DrawString(font, "Time", new Vector2(860, 150 + 3), Color.Black,
            0, new Vector2(font.MeasureString("Wave").X / 2, 0), 1f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, "Time", new Vector2(860, 150), Color.Yellow,
                0, new Vector2(font.MeasureString("Wave").X / 2, 0), 1f, SpriteEffects.None, 0);
            
            //kills
            spriteBatch.DrawString(font, "Kills", new Vector2(1000 + 3, 150 + 3), Color.Black,
            0, new Vector2(font.MeasureString("Kills").X / 2, 0), 1f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, "Kills", new Vector2(1000, 150), Color.Yellow, 
                0, new Vector2(font.MeasureString("Kills").X / 2, 0), 1f, SpriteEffects.None, 0);

            // The table is drawn only when rush scores exist; the array must then hold at least
            // seven entries.
            if (Game1.gameData.stopWavesHighScores != null)
            {

                /*Scores*/
                for (int i = 0; i < 7; i++)
                {
                    // Row i is drawn at y = 200 + 50 × i, so rows run from y = 200 for row 0 to y
                    // = 500 for row 6.
                    DrawScores(spriteBatch, Game1.gameData.stopWavesHighScores[i], i);
                }
            }

            drawButtons.DrawInString("", " to Return", font, Color.White, drawButtons.B_Big, spriteBatch, new
                Vector2(930, 580), .9f, .5f);
            // The base draw runs while the batch is still open. The batch is then ended so the
            // primitive lines below can draw, and Begin at the end leaves it open again, as it was
            // when draw was entered.
            base.draw(spriteBatch);
            spriteBatch.End();
            // Two yellow 1-pixel lines at y 131 and 132, over two black ones at 133 and 134, form
            // a shadowed underline below the title.
            primitiveBatch.DrawLine(
                new Vector2(480, 131),
                new Vector2(800, 131),
                Color.Yellow, Color.Yellow);
            primitiveBatch.DrawLine(
                new Vector2(480, 132),
                new Vector2(800, 132),
                Color.Yellow, Color.Yellow);
            primitiveBatch.DrawLine(
                new Vector2(480, 133),
                new Vector2(800, 133),
                Color.Black, Color.Black);
            primitiveBatch.DrawLine(
                new Vector2(480, 134),
                new Vector2(800, 134),
                Color.Black, Color.Black);

            // Each pair here is a yellow line over a black one at y 189 and 190, spanning the
            // Players, Time and Kills headers in turn.
            primitiveBatch.DrawLine(
                new Vector2(350, 189),
                new Vector2(450, 189),
                Color.Yellow, Color.Yellow);
            primitiveBatch.DrawLine(
                new Vector2(350, 190),
                new Vector2(450, 190),
                Color.Black, Color.Black);

            primitiveBatch.DrawLine(
                new Vector2(825, 189),
                new Vector2(895, 189),
                Color.Yellow, Color.Yellow);
            primitiveBatch.DrawLine(
                new Vector2(825, 190),
                new Vector2(895, 190),
                Color.Black, Color.Black);

            primitiveBatch.DrawLine(
                new Vector2(970, 189),
                new Vector2(1030, 189),
                Color.Yellow, Color.Yellow);
            primitiveBatch.DrawLine(
                new Vector2(970, 190),
                new Vector2(1030, 190),
                Color.Black, Color.Black);
            spriteBatch.Begin();
        }

        /// <summary>
        /// Draws one score row. The four names are centered on x = 150 + 180 × i, which gives 150,
        /// 330, 510 and 690. The half width is multiplied by 0.85 because the text is drawn at
        /// scale 0.85. Each name has a 1-pixel black shadow.
        /// </summary>
        private void DrawScores(SpriteBatch spriteBatch, ArenaHighScore highScore, int index)
        {
            for (int i = 0; i < 4; i++)
            {
                spriteBatch.DrawString(font, highScore.Names[i], new Vector2(150 + i * 180 - (font.MeasureString(highScore.Names[i]).X / 2) * .85f + 1,
                    200 + 50 * index + 1), Color.Black, 0, Vector2.Zero, .85f, SpriteEffects.None, 0);
                spriteBatch.DrawString(font, highScore.Names[i], new Vector2(150 + i * 180 - (font.MeasureString(highScore.Names[i]).X / 2) * .85f,
                  200 + 50 * index), Color.White, 0, Vector2.Zero, .85f, SpriteEffects.None, 0);
            }
            // The time is truncated to whole seconds and formatted as m:ss. For example, 65.4
            // becomes 65 and prints "1:05".
            int minutes = (int)highScore.time / 60;
            int seconds = (int)highScore.time % 60;
            string time;
            if (seconds > 9)
                time = minutes.ToString() + ":" + seconds.ToString();
            else
                time = minutes.ToString() + ":0" + seconds.ToString();
            // The time and kills values are centered on the header x positions of 860 and 1000,
            // drawn at scale 1 with a 2-pixel shadow.
            spriteBatch.DrawString(font, time, new Vector2(860 - (font.MeasureString(time).X / 2) + 2, 200 + 50 * index + 2), Color.Black);
            spriteBatch.DrawString(font, time, new Vector2(860 - (font.MeasureString(time).X / 2), 200 + 50 * index), Color.White);

            spriteBatch.DrawString(font, highScore.kills.ToString(), new Vector2(1000 - (font.MeasureString(highScore.kills.ToString()).X / 2) + 2, 
                200 + 50 * index + 2), Color.Black);
            spriteBatch.DrawString(font, highScore.kills.ToString(), new Vector2(1000 - (font.MeasureString(highScore.kills.ToString()).X / 2),
                200 + 50 * index), Color.White);
        }

    }
}
