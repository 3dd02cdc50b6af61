/*
 * Shows a per-player results screen after a level: saved gold plus the level's kills, melee,
 * ranged, corruption and received damage, each counted up from zero to the value held on
 * game1.playerUnits. Four player slots are read, and only those marked Playing are counted and
 * drawn, each in its own column. update drives the counters through count, which records finished
 * counters in countCheck. When all are finished, or X is pressed, doneCounting turns on and the A
 * and B handlers start being polled. Subclasses change what A and B do and what prompt DrawOptions
 * shows.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Corrupted
{
    class LevelResults : GameScreen
    {
        /// <summary>
        /// Once true, count snaps any unfinished counter to its target on its next call.
        /// </summary>
        protected bool doneCounting = false;
        /// <summary>
        /// Gold per player slot, read from saved player data in this constructor, before any
        /// subclass constructor body runs.
        /// </summary>
        protected int[] playerGold = new int[4];
        private int[] kills;
        private int[] meleeDamage;
        private int[] rangedDamage;
        private int[] receivedDamage;
        private int[] corruptionDamage;
        private int[] TotalDamage;
        /// <summary>
        /// Seconds between single steps of a counter; it shrinks over time, so counting speeds up.
        /// These timers are shared by every counter rather than kept per stat.
        /// </summary>
        private float checkTime = .5f;
        private float TimerTime = 0;
        private float countingTime = 0;
        /// <summary>
        /// Number of stat counters that have reached their target; countMax is how many there are
        /// in total.
        /// </summary>
        private int countCheck = 0;
        private int countMax = 0;
        protected DrawButtons drawButtons;



        Texture2D background;
        /// <summary>
        /// Last GameTime passed to update, kept for subclasses.
        /// </summary>
        protected GameTime gameTime;
        
        public LevelResults(Game1 g1) : base(g1)
        {
            background = g1.Content.Load<Texture2D>(@"Screens\Results\PostLevel");
            drawButtons = new DrawButtons(g1);
            // Stops whatever music was playing when the level ended.
            Microsoft.Xna.Framework.Media.MediaPlayer.Stop();

            font = game1.Content.Load<SpriteFont>(@"Fonts\font2");
            int countPlayers = 0;

            for (int i=0;i<4;i++)
            {
                if(game1.playerUnits[i].Playing)
                {
                    playerGold[i] = (int)game1.playerUnits[i].playerData.gold;
                    countPlayers++;

                    // A stat that is already zero is never counted, because count only runs while
                    // x is below max, so it is marked finished here; if every stat is zero,
                    // countCheck equals countMax from the start.
                    if (game1.playerUnits[i].levelKills == 0)
                        countCheck++;
                    if (game1.playerUnits[i].levelMeleeDamage == 0)
                        countCheck++;
                    if (game1.playerUnits[i].levelRangedDamage == 0)
                        countCheck++;
                    if (game1.playerUnits[i].LevelDamageReceived == 0)
                        countCheck++;
                    if (game1.playerUnits[i].levelCorruptionDamage == 0)
                        countCheck++;
                }
            }
            // Five tracked stats per player (kills, melee, ranged, received, corruption).
            countMax = countPlayers * 5;

            kills = new int[4];
            meleeDamage = new int[4];
            rangedDamage = new int[4];
            receivedDamage = new int[4];
            corruptionDamage = new int[4];
            TotalDamage = new int[4];
        }

        public override void update(GameTime gametime)
        {
            gameTime = gametime;
            float elapsed = (float)gametime.ElapsedGameTime.TotalSeconds;

            for (int i = 0; i < 4; i++)
            {
                if (game1.playerUnits[i].Playing)
                {
                    // Each call moves one displayed stat at most one step toward the player's
                    // level value.
                    count(game1.playerUnits[i].levelKills, ref kills[i], elapsed);
                    count(game1.playerUnits[i].levelMeleeDamage, ref meleeDamage[i], elapsed);
                    count(game1.playerUnits[i].levelRangedDamage, ref rangedDamage[i], elapsed);
                    count(game1.playerUnits[i].LevelDamageReceived, ref receivedDamage[i], elapsed);
                    count(game1.playerUnits[i].levelCorruptionDamage, ref corruptionDamage[i], elapsed);

                    // Total damage sums melee, ranged and corruption; damage taken is left out.
                    TotalDamage[i] = meleeDamage[i] + rangedDamage[i] + corruptionDamage[i];
                }
            }

            if (doneCounting)
            {
                // A and B are polled only after counting has ended, so pressing A during the count
                // does nothing.
                this.PressAButton();
                this.PressBButton();
            }

            //if they press X ... need the check that countCheck will = countMax for when the amounts are all 0's
            if (!doneCounting && game1.inputAll.wasButtonPressed(Buttons.X) || countCheck == countMax)
            {
                // On the next update the count calls then jump every unfinished stat to its
                // target.
                doneCounting = true;
            }

            base.update(gametime);
        }

        /// <summary>
        /// Pressed A
        /// </summary>
        protected virtual void PressAButton()
        {
            // The default A action clears every state and opens level selection.
            if (game1.inputAll.wasButtonPressed(Buttons.A))
            {
                game1.RemoveAllStates();
                game1.AddState(new SelectLevel(game1));
            }
        }

        /// <summary>
        /// Pressed B
        /// </summary>
        protected virtual void PressBButton()
        {
            
        }

        /// <summary>
        /// Advances x by one when the shared countingTime passes checkTime, and every 0.35 seconds
        /// of shared TimerTime multiplies checkTime by 0.15: 0.5 s, then 0.075 s, then about 0.011
        /// s. Every unfinished counter adds elapsed to the same timers each frame. So once
        /// checkTime is below a frame's length, each unfinished stat rises by about one per update,
        /// and a stat of 600 takes about 600 frames to show in full.
        /// </summary>
        protected void count(int max, ref int x, float elapsed)
        {
            
            if (x < max)
            {
                countingTime += elapsed;
                TimerTime += elapsed;
                if (countingTime > checkTime)
                {
                    x++;
                    countingTime = 0;
                }
                if (TimerTime > .35f)
                {
                    checkTime *= .15f;
                    TimerTime = 0;
                }
                // Reaching the target is counted only once, because later calls skip the body when
                // x is no longer below max.
                if (x == max)
                {
                    countCheck++;    
                }
                if (doneCounting)
                    x = max;
            }
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            // The background is drawn first, at full texture size from the top-left corner.
            spriteBatch.Draw(background, Vector2.Zero, new Rectangle(0, 0, background.Width, background.Height), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

            Vector2 loc;
            Vector2 lineDelta = new Vector2(0f, font.LineSpacing);
            Vector2 delta = new Vector2(320f, 0f);
            Vector2 shadowOffset = new Vector2(1, 1);
            // Each playing slot gets a column 320 pixels right of the previous slot, at the same
            // offset whether earlier slots play or not; every line is drawn black one pixel down
            // and right, then white on top, as a shadow.
            for(int i=0; i<4; i++)
            {
                if(game1.playerUnits[i].Playing)
                {
                    // Lines start two line heights above y 350, so gold sits above the kill count
                    // with one blank line between.
                    loc = new Vector2(60, 350);
                    loc -= lineDelta;
                    loc -= lineDelta;
                    spriteBatch.DrawString(font, "Total Gold : " + playerGold[i], loc + delta * i + shadowOffset, Color.Black);
                    spriteBatch.DrawString(font, "Total Gold : " + playerGold[i], loc + delta * i, Color.White);
                    loc += lineDelta;
                    loc += lineDelta;
                    spriteBatch.DrawString(font, "Kills : " + kills[i], loc + delta * i + shadowOffset, Color.Black);
                    spriteBatch.DrawString(font, "Kills : " + kills[i], loc + delta * i, Color.White);

                    loc += lineDelta;
                    loc += lineDelta / 2;
                    spriteBatch.DrawString(font, "  Damage Inflicted", loc + delta * i + shadowOffset, Color.Black);
                    spriteBatch.DrawString(font, "  Damage Inflicted", loc + delta * i, Color.White);
                    loc += lineDelta * 1.25f;
                    spriteBatch.DrawString(font, "Melee:         " + meleeDamage[i], loc + delta * i + shadowOffset, Color.Black);
                    spriteBatch.DrawString(font, "Melee:         " + meleeDamage[i], loc + delta * i, Color.White);
                    loc += lineDelta;
                    spriteBatch.DrawString(font, "Ranged:       " + rangedDamage[i], loc + delta * i + shadowOffset, Color.Black);
                    spriteBatch.DrawString(font, "Ranged:       " + rangedDamage[i], loc + delta * i, Color.White);
                    loc += lineDelta;
                    spriteBatch.DrawString(font, "Corruption:  " + corruptionDamage[i], loc + delta * i + shadowOffset, Color.Black);
                    spriteBatch.DrawString(font, "Corruption:  " + corruptionDamage[i], loc + delta * i, Color.White);
                    loc += lineDelta * 1.35f;
                    spriteBatch.DrawString(font, "Total:           " + TotalDamage[i], loc + delta * i + shadowOffset, Color.Black);
                    spriteBatch.DrawString(font, "Total:           " + TotalDamage[i], loc + delta * i, Color.White);
                    loc += lineDelta* 1.0f;

                    loc += lineDelta;
                    spriteBatch.DrawString(font, "Damage Taken : " + receivedDamage[i], loc + delta * i + shadowOffset, Color.Black);
                    spriteBatch.DrawString(font, "Damage Taken : " + receivedDamage[i], loc + delta * i, Color.White);
                    loc += lineDelta * 4;
                    // The player name is centred on (150, 635) in its column by an origin of half
                    // its measured size, scaled by 1.3, with a two-pixel shadow.
                    spriteBatch.DrawString(font, game1.playerUnits[i].playerData.name, new Vector2(150, 635) + delta * i + shadowOffset + shadowOffset, new Color(0, 0, 0, 255), 0f, font.MeasureString(game1.playerUnits[i].playerData.name) / 2f, 1.3f, SpriteEffects.None, 1f);
                    spriteBatch.DrawString(font, game1.playerUnits[i].playerData.name, new Vector2(150, 635) + delta * i, new Color(255, 255, 255, 255), 0f, font.MeasureString(game1.playerUnits[i].playerData.name) / 2f, 1.3f, SpriteEffects.None, 1f);



                }
            }

            base.draw(spriteBatch);
        }

        /// <summary>
        /// draw here does not call this; subclasses call it once counting is done, drawing the
        /// prompt at (640, 250) with the small Start button icon.
        /// </summary>
        protected virtual void DrawOptions(SpriteBatch spriteBatch)
        {
            drawButtons.DrawInStringShadow("Press ", " to Continue", font, new Color(255, 255, 255, 255), drawButtons.Start_small, spriteBatch, new Vector2(640, 250), 1.3f, 1f);
        }


    }
}
