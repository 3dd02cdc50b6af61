/*
 * Shows the Survival high score table over a random loading image. Each frame draws a title, four
 * column headers and one row per stored score for the first seven entries. Every piece of text is
 * drawn twice, a dark copy shifted down and right with a light copy on top, to give a drop shadow.
 * The underlines are drawn with line primitives after the sprite batch is ended and before it is
 * reopened. Pressing B removes this screen and re-enables the arcade mode menu, which disabled
 * itself when it opened this one.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Corrupted;
using MyDataTypes;
using Primitives;

namespace Corrupted
{
    class ArenaHiScore : GameScreen
    {
        PrimitiveBatch primitiveBatch;
        Texture2D backGround;
        DrawButtons drawButtons;
        public ArenaHiScore(Game1 g1)
            : base(g1)
        {
            primitiveBatch = new PrimitiveBatch(game1.GraphicsDevice);
            Random rand = new Random(DateTime.Now.Millisecond);
            // As in the arcade menu, the value is 1 to 6 inclusive and picks the backdrop image.
            int background = rand.Next(1, 7);
            backGround = game1.Content.Load<Texture2D>("screens//loading//Loading" + background);
            font = game1.Content.Load<SpriteFont>(@"fonts\Kootenay24");
            drawButtons = new DrawButtons(game1);
        }
       
        public override void update(GameTime gametime)
        {
            // Removing this screen and re-enabling ArcadeModeSelect by type brings back the menu,
            // which hid and froze itself before pushing this screen.
            if (game1.inputAll.wasButtonPressed(Buttons.B))
            {
                game1.RemoveState(this);
                game1.enableGameState(typeof(ArcadeModeSelect));
            }
            
            base.update(gametime);
        }
       

        public override void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(backGround, Vector2.Zero, Color.White);
            spriteBatch.Draw(Mask, new Rectangle(100, 80, 1085, 530), Color.White);
            
            #region drawText
            // The origin is half the string width, so each position is the center of the text, and
            // the black copy sits 3 pixels right and down of the yellow one. The header centers at
            // x 400, 800, 920 and 1070 line up with the columns laid out in DrawScores.
            spriteBatch.DrawString(font, "Survival High Scores", new Vector2(643, 88), Color.Black, 0, new Vector2(font.MeasureString("Survival High Scores").X / 2, 0), 1.2f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, "Survival High Scores", new Vector2(640, 85), Color.Yellow, 0, new Vector2(font.MeasureString("Survival High Scores").X / 2, 0), 1.2f, SpriteEffects.None, 0);

            spriteBatch.DrawString(font, "Players", new Vector2(403, 153), Color.Black, 0, new Vector2(font.MeasureString("Players").X / 2, 0), 1, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, "Players", new Vector2(400, 150), Color.Yellow, 0, new Vector2(font.MeasureString("Players").X / 2, 0), 1, SpriteEffects.None, 0);

            spriteBatch.DrawString(font, "Round", new Vector2(803, 153), Color.Black, 0, new Vector2(font.MeasureString("Round").X / 2, 0), 1, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, "Round", new Vector2(800, 150), Color.Yellow, 0, new Vector2(font.MeasureString("Round").X / 2, 0), 1, SpriteEffects.None, 0);

            spriteBatch.DrawString(font, "Wave", new Vector2(923, 153), Color.Black, 0, new Vector2(font.MeasureString("Wave").X / 2, 0), 1, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, "Wave", new Vector2(920, 150), Color.Yellow, 0, new Vector2(font.MeasureString("Wave").X / 2, 0), 1, SpriteEffects.None, 0);

            spriteBatch.DrawString(font, "Kills", new Vector2(1073, 153), Color.Black, 0, new Vector2(font.MeasureString("Kills").X / 2, 0), 1, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, "Kills", new Vector2(1070, 150), Color.Yellow, 0, new Vector2(font.MeasureString("Kills").X / 2, 0), 1, SpriteEffects.None, 0);

            #endregion
            // This block is skipped when no score list is loaded. Otherwise the loop reads indices
            // 0 to 6, so the list needs at least seven entries.
            if (Game1.gameData.arenaHighScores != null)
            {
                for (int i = 0; i < 7; i++)
                {
                    DrawScores(spriteBatch, Game1.gameData.arenaHighScores[i], i);
                }
            }
            drawButtons.DrawInString("", " to Return", font, Color.White, drawButtons.B_Big, spriteBatch, new Vector2(930, 580), 0.9f, 0.5f);
            base.draw(spriteBatch);
            // Same hand-off as in ArcadeModeSelect: the batch is ended so the lines draw over the
            // text, then Begin is called again for the caller.
            spriteBatch.End();
            // Two yellow rows and two black rows under the title, spanning x 465 to 815 around its
            // center at 640.
            primitiveBatch.DrawLine(new Vector2(465, 131), new Vector2(815, 131), Color.Yellow, Color.Yellow);
            primitiveBatch.DrawLine(new Vector2(465, 132), new Vector2(815, 132), Color.Yellow, Color.Yellow);
            primitiveBatch.DrawLine(new Vector2(465, 133), new Vector2(815, 133), Color.Black, Color.Black);
            primitiveBatch.DrawLine(new Vector2(465, 134), new Vector2(815, 134), Color.Black, Color.Black);

            // Each column header gets a yellow line with a black line one pixel below, spanning
            // its center; for Players that is 350 to 450 around 400.
            primitiveBatch.DrawLine(new Vector2(350, 189), new Vector2(450, 189), Color.Yellow, Color.Yellow);
            primitiveBatch.DrawLine(new Vector2(350, 190), new Vector2(450, 190), Color.Black, Color.Black);

            primitiveBatch.DrawLine(new Vector2(753, 189), new Vector2(850, 189), Color.Yellow, Color.Yellow);
            primitiveBatch.DrawLine(new Vector2(753, 190), new Vector2(850, 190), Color.Black, Color.Black);

            primitiveBatch.DrawLine(new Vector2(880, 189), new Vector2(960, 189), Color.Yellow, Color.Yellow);
            primitiveBatch.DrawLine(new Vector2(880, 190), new Vector2(960, 190), Color.Black, Color.Black);

            primitiveBatch.DrawLine(new Vector2(1040, 189), new Vector2(1100, 189), Color.Yellow, Color.Yellow);
            primitiveBatch.DrawLine(new Vector2(1040, 190), new Vector2(1100, 190), Color.Black, Color.Black);
           
            spriteBatch.Begin();
        }
        /// <summary>
        /// Draws one table row at y = 200 + 50 * index, so rows 0 to 6 fall between 200 and 500.
        /// The names go in four columns centered at 150 + 180 * i, that is 150, 330, 510 and 690,
        /// so highScore.Names needs at least four entries.
        /// </summary>
        private void DrawScores(SpriteBatch spriteBatch, ArenaHighScore highScore, int index)
        {
            for (int i = 0; i < 4; i++)
            {
                // Names are drawn at a scale of 0.85, so half the measured width is scaled by the
                // same factor to center them. The shadow copy is offset by 1 pixel.
                spriteBatch.DrawString(font, highScore.Names[i], new Vector2(150 + i * 180 - font.MeasureString(highScore.Names[i]).X / 2 * 0.85f + 1, 200 + 50 * index + 1), Color.Black, 0, Vector2.Zero, 0.85f, SpriteEffects.None, 0);
                spriteBatch.DrawString(font, highScore.Names[i], new Vector2(150 + i * 180 - font.MeasureString(highScore.Names[i]).X / 2 * 0.85f, 200 + 50 * index), Color.White, 0, Vector2.Zero, 0.85f, SpriteEffects.None, 0);
            }
            // Numbers are drawn at full scale with a 2-pixel shadow, centered under the Round,
            // Wave and Kills headers at 800, 920 and 1070.
            spriteBatch.DrawString(font, highScore.round.ToString(), new Vector2(800 - font.MeasureString(highScore.round.ToString()).X / 2+2, 200 + 50 * index+2), Color.Black);
            spriteBatch.DrawString(font, highScore.round.ToString(), new Vector2(800 - font.MeasureString(highScore.round.ToString()).X / 2, 200 + 50 * index), Color.White);

            spriteBatch.DrawString(font, highScore.wave.ToString(), new Vector2(920 - font.MeasureString(highScore.wave.ToString()).X / 2+2, 200 + 50 * index+2), Color.Black);
            spriteBatch.DrawString(font, highScore.wave.ToString(), new Vector2(920 - font.MeasureString(highScore.wave.ToString()).X / 2, 200 + 50 * index), Color.White);

            spriteBatch.DrawString(font, highScore.kills.ToString(), new Vector2(1070 - font.MeasureString(highScore.kills.ToString()).X / 2+2, 200 + 50 * index+2), Color.Black);
            spriteBatch.DrawString(font, highScore.kills.ToString(), new Vector2(1070 - font.MeasureString(highScore.kills.ToString()).X / 2, 200 + 50 * index), Color.White);
           
        }
    }

}
