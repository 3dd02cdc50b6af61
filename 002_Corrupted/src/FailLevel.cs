/*
 * A post-level results screen built on LevelResults. Story mode shows a fail image and offers a
 * retry: it reloads game1.LastLevelName and adds a Loading screen, whose callback PlayGame adds
 * GamePlay with the loaded level. Other modes show the arena results image, with round and wave
 * for Survive and elapsed time for StopWaves. Pressing B clears every state and opens SelectLevel
 * in Story mode or ArcadeModeSelect otherwise. Options are drawn only once the base class sets
 * doneCounting.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Corrupted
{
    class FailLevel : LevelResults
    {

        Texture2D failImage;
        MyDataTypes.LevelData levelData;
        SpriteFont font2;
        int Round;
        int Wave;
        string time;
        MyDataTypes.LevelData.LevelMode Mode;

        /// <summary>
        /// T is seconds, truncated to whole seconds before formatting as m:ss. For example, T =
        /// 125.7 gives 125, which becomes 2 and 5 and prints "2:05".
        /// </summary>
        public FailLevel(Game1 g1, MyDataTypes.LevelData.LevelMode M, int R, int W, float T)
            : base(g1)
        {
            Mode = M;
            if(Mode == MyDataTypes.LevelData.LevelMode.Story) failImage = g1.Content.Load<Texture2D>("Screens\\Results\\PostLevelFail");
            else failImage = g1.Content.Load<Texture2D>("Screens\\Results\\PostLevelArenaResults");
            font2 = game1.Content.Load<SpriteFont>("fonts\\Kootenay24");
            Round = R;
            Wave = W;
            int minutes = (int)T / 60;
            int seconds = (int)T % 60;
            if (seconds > 9)
                time = minutes.ToString() + ":" + seconds.ToString();
            else
                time = minutes.ToString() + ":0" + seconds.ToString();
            // game1.updateOptionsData runs once, when the screen is created.
            game1.updateOptionsData();
        }

        public override void update(GameTime gametime)
        {
            base.update(gametime);
        }

        /// <summary>
        /// Start, not A, triggers the retry. In any mode other than Story, RetryLevel does nothing.
        /// </summary>
        protected override void PressAButton()
        {
            if (game1.inputAll.wasButtonPressed(Buttons.Start))
            {
                RetryLevel();
            }
        }

        protected override void PressBButton()
        {
            if (game1.inputAll.wasButtonPressed(Buttons.B))
            {
                if (Mode == MyDataTypes.LevelData.LevelMode.Story)
                {
                    // Removing all states before adding the menu leaves that menu as the only
                    // state.
                    game1.RemoveAllStates();
                    game1.AddState(new SelectLevel(game1));
                }
                else
                {
                    game1.RemoveAllStates();
                    game1.AddState(new ArcadeModeSelect(game1));
                }
            }
        }

        void RetryLevel()
        {
            if (Mode == MyDataTypes.LevelData.LevelMode.Story)
            {
                try
                {
                    // The level is looked up again by the name stored in game1.LastLevelName.
                    levelData = game1.Content.Load<MyDataTypes.LevelData>(game1.LastLevelName);
                    //disable current game state so we cant hit back and get out of the loading screen
                    enableDrawState = false;
                    enableUpdateState = false;
                }
                catch { }

                // PlayGame is handed to Loading as the callback. PlayGame casts its sender to
                // LevelData to build the GamePlay state.
                game1.AddState(new Loading(game1, levelData, new EventHandler<EventArgs>(PlayGame), gameTime));
            }
        }

        void PlayGame(object sender, EventArgs e)
        {
            // The sender must be the loaded LevelData. Any other type makes this cast throw.
            game1.AddState(new GamePlay(game1, (MyDataTypes.LevelData)sender));
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            base.draw(spriteBatch);

            // In Story mode the source rectangle skips the image's top 25 pixel rows and draws at
            // the screen origin. Other modes draw the whole image at (250,80).
            if (Mode == MyDataTypes.LevelData.LevelMode.Story) spriteBatch.Draw(failImage, Vector2.Zero, new Rectangle(0, 25, failImage.Width, failImage.Height - 25), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
            else spriteBatch.Draw(failImage, new Vector2(250, 80), null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);

            if (Mode == MyDataTypes.LevelData.LevelMode.Survive)
            {
                // The black copy sits 2 pixels right and down and is drawn first, so it shows as a
                // shadow under the white text.
                spriteBatch.DrawString(font2, "Round " + Round.ToString() + " Wave " + Wave.ToString(), new Vector2(497, 182), Color.Black, 0f, Vector2.Zero, 1.3f, SpriteEffects.None, 0f);
                spriteBatch.DrawString(font2, "Round " + Round.ToString() + " Wave " + Wave.ToString(), new Vector2(495, 180), Color.White, 0f, Vector2.Zero, 1.3f, SpriteEffects.None, 0f);
            }
            else if (Mode == MyDataTypes.LevelData.LevelMode.StopWaves)
            {
                spriteBatch.DrawString(font2, "Time: " + time, new Vector2(497, 182), Color.Black, 0f, Vector2.Zero, 1.3f, SpriteEffects.None, 0f);
                spriteBatch.DrawString(font2, "Time: " + time, new Vector2(495, 180), Color.White, 0f, Vector2.Zero, 1.3f, SpriteEffects.None, 0f);
            }

            // doneCounting comes from the base class, so the prompts stay hidden until it is set.
            if (doneCounting)
                DrawOptions(spriteBatch);
        }

        protected override void DrawOptions(SpriteBatch spriteBatch)
        {
            // Story mode offers both a retry prompt and a new-level prompt. Other modes show only
            // the B prompt with font2, at a smaller scale.
            if (Mode == MyDataTypes.LevelData.LevelMode.Story)
            {
                drawButtons.DrawInStringShadow("Press ", " to Retry Level", font, new Color(255, 255, 0), drawButtons.Start_small,
                    spriteBatch, new Vector2(640, 220), 1.5f, 1f);
                drawButtons.DrawInStringShadow("Press ", " to Select a New Level", font, new Color(255, 255, 0), drawButtons.B_Small,
                    spriteBatch, new Vector2(640, 270), 1.5f, 1f);
            }
            else
            {
                drawButtons.DrawInStringShadow("Press ", " to Return to Arena Menu", font2, new Color(255, 255, 255), drawButtons.B_Small,
                    spriteBatch, new Vector2(640, 270), 1f, .75f);
            }
                
        }
    }
}
