/*
 * Extends the results screen for a cleared level. The constructor adds the gold collected during
 * the level to each playing player's saved gold and saves it. update then counts the displayed
 * gold up from the old total to the new one, while the base class counts the other stats. X fills
 * in all gold at once. After counting, the Start prompt appears, and A leads to the credits after
 * level 11 or back to level selection otherwise.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Corrupted
{
    class SucceedLevel : LevelResults
    {
        int[] countGoldPlayer;

        /// <summary>
        /// Gold-counting timers of this class, separate from the base class's private stat timers.
        /// </summary>
        float checkTime = .25f;
        float TimerTime = 0;
        float countingTime = 0;

        int countGold;
        bool goldCount = true;
        bool doneCountingGold = false;
        Texture2D succcessImage;
        SpriteFont boldFont;
        SoundEffect soundGold;

        int levelNumber;
        
        public SucceedLevel(Game1 g1, int _gold, int lNumber)
            : base(g1)
        {
            boldFont = g1.Content.Load<SpriteFont>(@"fonts\fontbold");
            succcessImage = g1.Content.Load<Texture2D>(@"Screens\Results\PostLevelSuccess");
            soundGold = game1.Content.Load<SoundEffect>(@"Sounds\pickup-gold");
            int countPlayers = 0;
            levelNumber = lNumber;

            for (int i = 0; i < 4; i++)
                if (game1.playerUnits[i].Playing)
                    countPlayers++;

            countGoldPlayer = new int[4];
         	PlayerSaves gameSave = new PlayerSaves(game1);

            for (int i = 0; i < 4; i++)
            if(game1.playerUnits[i].Playing)
            {
                // The base constructor has already copied the old saved gold into playerGold, so
                // the display starts there and counts up to this new total.
                game1.playerUnits[i].playerData.gold += game1.playerUnits[i].gold;

                // Saving is skipped in trial mode, but the gold is still added in memory.
                if(!Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
                gameSave.saveGame((PlayerIndex)i, i);
                countGoldPlayer[i] = 0;
            }
        }

        /// <summary>
        /// Pressed A
        /// </summary>
        protected override void PressAButton()
        {
            // Level 11 is followed by the credits with EndGame set, which return to the title
            // screen; other levels go back to level selection.
            if (levelNumber != 11)
            {
                if (game1.inputAll.wasButtonPressed(Buttons.A))
                {
                    game1.RemoveAllStates();
                    game1.AddState(new SelectLevel(game1));
                }
            }
            else
            {
                if (game1.inputAll.wasButtonPressed(Buttons.A))
                {
                    game1.RemoveAllStates();
                    game1.AddState(new Credits(game1,true));
                }
            }
        }

        public override void update(GameTime gametime)
        {


            float elapsed = (float)gametime.ElapsedGameTime.TotalSeconds;
            // Stays true unless some playing slot still has gold left to count.
            bool allDone = true;
            #region counting Gold
            if (goldCount)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (game1.playerUnits[i].Playing)
                    {
                        // Each step adds one coin. Every 0.25 s of shared time, checkTime halves
                        // and a burst of one tenth of the level's gold is added, e.g. 15 for 150
                        // gold, with the result clamped to the saved total.
                        if (playerGold[i] < (int)game1.playerUnits[i].playerData.gold)
                        {
                            countingTime += elapsed;
                            TimerTime += elapsed;
                            if (countingTime > checkTime)
                            {
                                playerGold[i]++;
                                countingTime = 0;
                            }
                            if (TimerTime > .25f)
                            {
                                checkTime *= .5f;
                                playerGold[i] += game1.playerUnits[i].gold / 10;
                                TimerTime = 0;
                            }

                            if (playerGold[i] >= (int)game1.playerUnits[i].playerData.gold)
                            {
                                playerGold[i] = (int)game1.playerUnits[i].playerData.gold;
                            }
                            else
                            {
                                allDone = false;
                            }
                        }
                    }
                }
            }
            #endregion countingGold
            // The base update still runs every frame, counting the other stats alongside the gold.
            base.update(gametime);
            for (int i = 0; i < 4; i++)
            {
                // X fills in all gold at once; the same press has already reached the base update
                // above, which ends the stat counting.
                if (game1.inputAll.wasButtonPressed(Buttons.X))
                {
                    if (game1.playerUnits[i].Playing)
                    {
                        playerGold[i] = (int)game1.playerUnits[i].playerData.gold;
                    }
                    allDone = true;
                }
            }
            if (allDone)
            {
                // Once false, gold counting never resumes.
                goldCount = false;
            }
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            // The success image is drawn after the base background and stats, and the prompt only
            // once counting has ended.
            base.draw(spriteBatch);
            spriteBatch.Draw(succcessImage, Vector2.Zero, Color.White);
            if(doneCounting)
            DrawOptions(spriteBatch);
        }
    }
}
