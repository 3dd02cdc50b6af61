/*
 * Scrolls credit sections, loaded from content as CreditsData, upward from below while a credits
 * song plays, then leaves to the title screen or re-enables the Options screen. A countdown adds
 * one section at a time. Two parallel lists hold each shown section's index and its current y, and
 * draw reads both by the same position, so sections must be appended in list order. The screen
 * closes once the last section has scrolled past the top, or when X, A or Start is pressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using MyDataTypes;

namespace Corrupted
{
    class Credits : GameScreen
    {

        /// <summary>
        /// Set by update once the last section has scrolled off; it is checked at the start of the
        /// next update, so the exit happens one frame later.
        /// </summary>
        bool done = false;

        CreditsData creditData;
        /// <summary>
        /// Current y of each added section, at the same index as creditsToDisplay; each update
        /// subtracts half a pixel, a fixed step per frame that does not scale with elapsed time.
        /// </summary>
        List<float> creditYLocation = new List<float>();
        /// <summary>
        /// Starts at zero, so the first section is added on the first update.
        /// </summary>
        float addCreditTimer;
        float addCreditTimerMax = 2.3f;
        int currentCredit = 0;
        List<int> creditsToDisplay = new List<int>();

        int spacer;
        /// <summary>
        /// New sections start at y 725; EndY is the line a section must pass, lowered by the height
        /// of its name block, before it counts as scrolled off.
        /// </summary>
        private int StartY = 725;
        private int EndY = -80;

        SpriteFont font2;
        Primitives.PrimitiveBatch primBatch;
        private Song song;
        private float oldMusicVolume;

        bool EndGame;

        /// <summary>
        /// EGame marks credits shown after finishing the game and picks the exit path in update;
        /// music only starts when MediaPlayer.GameHasControl is true.
        /// </summary>
        public Credits(Game1 g1, bool EGame) : base(g1)
        {
            primBatch = new Primitives.PrimitiveBatch(game1.GraphicsDevice);
            font = game1.Content.Load<SpriteFont>(@"fonts\font2");
            font2 = game1.Content.Load<SpriteFont>(@"fonts\Kootenay20Bold");
            creditData = game1.Content.Load<CreditsData>(@"Screens\Credits\Credits");
            // Line height of the names font, used both to space names and to size a section's name
            // block in the scrolled-off tests.
            spacer = font2.LineSpacing;
            EndGame = EGame;
            song = game1.Content.Load<Song>(@"music\credits");
            
            if (MediaPlayer.GameHasControl)
            {
                MediaPlayer.Volume = game1.MusicVolume;
                MediaPlayer.Stop();
                MediaPlayer.Play(song);
            }
        }

        public override void update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // X, A or Start skips the rest; with EndGame the title screen replaces this one,
            // otherwise the Options screen is re-enabled and this one removed.
            if (done || game1.inputAll.wasButtonPressed(Buttons.X) || game1.inputAll.wasButtonPressed(Buttons.A) || game1.inputAll.wasButtonPressed(Buttons.Start))
            {
                if (MediaPlayer.GameHasControl)
                    MediaPlayer.Stop();

                if (EndGame)
                {
                    game1.RemoveState(this);
                    game1.AddState(new Title(game1));
                }
                else
                {
                    game1.enableGameState(typeof(Options));
					game1.RemoveState(this);
                }
            }

            for (int i = 0; i < creditYLocation.Count; i++)
            {
                creditYLocation[i] -= .5f;
            }

            addCreditTimer -= elapsed;
            if (addCreditTimer < 0)
            {
                float currentAdd = addCreditTimerMax;

                if (currentCredit < creditData.CreditList.Count)
                {
                    // The next section waits longer the more names the current one has: 3 names
                    // give 3 × 1.3 + 2.3 = 6.2 seconds.
                    currentAdd = creditData.CreditList[currentCredit].People.Count * 1.3f + addCreditTimerMax;
                }
                addCreditTimer = currentAdd;
                // After every section has been added, the timer still refires every 2.3 seconds,
                // so the end test below is only made at those moments.
                if (currentCredit < creditData.CreditList.Count)
                {
                    creditsToDisplay.Add(currentCredit);
                    creditYLocation.Add(StartY);
                    currentCredit++;
                }
                // The screen ends once the last section's names have scrolled off too.
                else if (creditYLocation.Last() < EndY - 100 - creditData.CreditList.Last().People.Count * spacer)
                {
                    // For example, with EndY −80, four names and a spacer of 30, the last section
                    // must be above y −300.
                    done = true;
                }
            }

            base.update(gameTime);
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < creditsToDisplay.Count; i++)
            {
                // Sections are never removed from the lists; once a section is above EndY by more
                // than its name block, it is just no longer drawn.
                if (creditYLocation[i] > EndY - creditData.CreditList[i].People.Count* spacer)
                {
                    float length = font.MeasureString(creditData.CreditList[i].Title).X;
                    float x = creditYLocation[i];
                    // The title is centred on x 640 and underlined one line below its top; names
                    // start 35 pixels lower, one spacer apart.
                    spriteBatch.DrawString(font, creditData.CreditList[i].Title, new Vector2(640 - font.MeasureString(creditData.CreditList[i].Title).X / 2, x), Color.White);
                    primBatch.DrawLine(new Vector2(640 - font.MeasureString(creditData.CreditList[i].Title).X / 2, x + font.LineSpacing), new Vector2(640 + font.MeasureString(creditData.CreditList[i].Title).X / 2, x + font.LineSpacing), Color.White, Color.White);
                    for (int j = 0; j < creditData.CreditList[i].People.Count; j++)
                    {
                        spriteBatch.DrawString(font2, creditData.CreditList[i].People[j], new Vector2(640 - font2.MeasureString(creditData.CreditList[i].People[j]).X / 2, x + 35 + j * spacer), Color.White);
                        // Only the first section's names get an underline.
                        if (i == 0)
                            primBatch.DrawLine(new Vector2(640 - font2.MeasureString(creditData.CreditList[i].People[j]).X / 2, x + 35 + j * spacer + font2.LineSpacing), new Vector2(640 + font2.MeasureString(creditData.CreditList[i].People[j]).X / 2, x + 35 + j * spacer + font2.LineSpacing), Color.White, Color.White);
                    }
                }
            }
            base.draw(spriteBatch);
        }
    }
}
