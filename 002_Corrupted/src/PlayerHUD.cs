/*
 * Builds and draws one player's status panel: health bar, corruption bar, super-attack meter with
 * its multiplier, potion slots and gold, plus decorative particle streams. The constructor picks a
 * screen corner from the player index (0 top-left, 1 top-right, 2 bottom-left, 3 bottom-right) and
 * lays out every rectangle from that anchor, mirroring the layout for players 1 and 3. Each frame,
 * update reads the PlayerUnit's HP, corruption and super-attack counter, resizes the bars,
 * advances the low-health sound and flash timers and spawns particles. draw then renders only what
 * update last cached, so the bars show the state read at the latest update. Textures and the font
 * are static, shared by every instance and reassigned from ComContent by each constructor.
 */
using MyDataTypes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;
using System.Xml.Serialization;

namespace Corrupted
{
    /// <summary>
    /// One instance per player; after construction only the fill rectangles, timers, meter tint and
    /// particles change.
    /// </summary>
    class PlayerHUD 
    {
     
        protected GamePlay gamePlay;
        // Level 0 tutorial events after which PlayerUnit unlocks each move.
        private enum FirstEvents { AttackBeyondMelee = 11, SuperAttack = 8, Corruption = 18 };
        /// <summary>
        /// Static, so one copy serves every player's HUD; each constructor reassigns them from
        /// ComContent before the layout code reads their sizes.
        /// </summary>
        private static Texture2D HudImage;
        private static Texture2D healthBarBorder;
        private static Texture2D OverLay;

        /// <summary>
        /// Top-left anchor of this player's panel in screen pixels; nearly every other position is
        /// an offset from it.
        /// </summary>
        private int HUDLocationX;
        private int HUDLocationY;
        /// <summary>
        /// Filled part of the health bar, rebuilt every update from the current HP ratio, while
        /// healthBarBorderLocation stays fixed.
        /// </summary>
        private Rectangle healthBarLocation;
        private Rectangle healthBarBorderLocation;

        public Vector2 GoldLocation;
        /// <summary>
        /// Filled part of the corruption bar, sized from Player.Corruption each update; the
        /// constructor leaves its width at zero.
        /// </summary>
        private Rectangle comboBarLoc;
        /// <summary>
        /// Full-length frame of the corruption bar; on the right-hand HUDs its X is also the anchor
        /// that makes the fill grow leftward.
        /// </summary>
        private Rectangle CorruptionBorderLocation;

        private Vector2 playerNameLocation;

        private static SpriteFont HUDFont;
        private int playerIndex;

        /// <summary>
        /// HP as a fraction of max HP, cached by update for the flashing test in draw.
        /// </summary>
        float healthPercent;
        float healthWarningPercent = 0.3f;

        /// <summary>
        /// Countdown until the low-health sound may play again; it starts at zero, so the sound
        /// plays on the first low-health frame.
        /// </summary>
        float healthWarningTimerSound;
        /// <summary>
        /// Set to the low-health clip's length in seconds, so the clip restarts once the previous
        /// play has had time to finish.
        /// </summary>
        static float healthWarningTimerSoundMax;
        /// <summary>
        /// Flash cycle for a low health bar: the timer counts down from 0.6 s and draw hides the
        /// fill while it is at or above 0.4, so the bar is off for 0.2 s and on for 0.4 s in each
        /// cycle.
        /// </summary>
        static float healthWarningTimerBarMax = 0.6f;
        float healthWarningTimerBar;

        /// <summary>
        /// Spawn box for the eye particles, used with Random.Next, whose upper bound is exclusive:
        /// for player 0, Xmin 134 and Xmax 136 give x of 134 or 135, and Ymin 83 and Ymax 87 give y
        /// from 83 to 86.
        /// </summary>
        int Xmin;
        int Xmax;
        int Ymin;
        int Ymax;
        /// <summary>
        /// Destination of the super-attack meter; its height and Y change with the charge, so the
        /// bar fills upward from a fixed bottom edge.
        /// </summary>
        Rectangle SAttackBarRect;
        /// <summary>
        /// Pixel lengths of the full health and corruption bars, fixed at construction from the
        /// player's maximum values.
        /// </summary>
        int HealthBarWidth;
        int CorruptionBarWidth;
        /// <summary>
        /// Potion slot count, read once at construction.
        /// </summary>
        int maxLives;
        PlayerUnit Player;
        /// <summary>
        /// Particle scale range passed to every addParticle call; the fire and ice trails use 1.5
        /// times the maximum.
        /// </summary>
        float ScaleMin = 1.4f;
        float ScaleMax = 2.6f;

        static Texture2D CorruptionBarImage;
        int comboMultipier;

        /// <summary>
        /// Two emitters that spawn inside the Xmin..Ymax box while the super attack is fully
        /// charged; the second spawns 26 pixels to the right of the first.
        /// </summary>
        particleEffects eyeParticles;
        particleEffects eyeParticles2;

        /// <summary>
        /// Trails at the leading end of the corruption fill, drawn only while the player's power is
        /// Fire or Ice; they are separate emitters that borrow their textures from gamePlay's
        /// effects.
        /// </summary>
        public particleEffects firePartEffect;
        public particleEffects icePartEffect;
        /// <summary>
        /// Horizontal offset from HUDLocationX to the HUD frame image: -117 on the left-hand HUDs
        /// and 184 on the right-hand ones.
        /// </summary>
        int HUDImageLoc;
        static Texture2D goldImage;
        static Texture2D SuperAttackBar;
        static Texture2D HealthBorder;
        static Texture2D HealthBar;
        static Texture2D CorruptionBorder;
        /// <summary>
        /// Animated gem for each held potion; the single instance is drawn at several positions
        /// each frame.
        /// </summary>
        AnimatedTexture healthPowerUp;
        Vector2 healthUpLoc;
        /// <summary>
        /// Tints the super-attack meter; it cycles between yellow and red only while the meter is
        /// full and is reset to yellow otherwise.
        /// </summary>
        ColorChanger colorChanger;
        /// <summary>
        /// Top Y of the full-size meter, used to keep its bottom edge fixed as its height changes.
        /// </summary>
        int SAttackBarYLoc;
        /// <summary>
        /// Requires ComContent textures to be loaded, gamePlay's fire and ice effects and
        /// low-health sound to exist, and player to index game1.playerUnits. An index outside 0 to
        /// 3 leaves the anchor and the per-corner positions at zero.
        /// </summary>
        public PlayerHUD(GamePlay _gp, int player)
        {
            colorChanger = new ColorChanger(Color.Yellow, Color.Red);
            colorChanger.selectionColorSwitchTime = 0.25f;
            playerIndex = player;

            gamePlay = _gp;
            Player = gamePlay.game1.playerUnits[player];

            maxLives = Player.playerData.potionsMax;
        
            healthPowerUp = new AnimatedTexture(Vector2.Zero, 0f, 1f, 0.0f);
            healthPowerUp.Load(ComContent.healthGemTex, 4, 1f);

            // These must be assigned before the switch below, which reads the sizes of HealthBar,
            // CorruptionBarImage and SuperAttackBar.
            healthBarBorder = ComContent.healthBarBorder;
            goldImage = ComContent.goldImage;

            HUDFont = ComContent.HUDFont;
            HudImage = ComContent.HudImage;
            OverLay = ComContent.OverLay;
            CorruptionBarImage = ComContent.CorruptionBarImage;
            SuperAttackBar = ComContent.SuperAttackBar;
            HealthBorder = ComContent.HealthBorder;
            CorruptionBorder = ComContent.CorruptionBorder;
            HealthBar = ComContent.HealthBar;

            // The move direction is set per corner below, so each trail drifts the way its
            // corruption bar grows.
            firePartEffect = new particleEffects(gamePlay, new AnimatedTexture(new Vector2(5.5f, 5.5f), 0f, 1f, 0.7f), gamePlay.firePartEffect.animatedTex.getTexture(), 2, 5f);
            firePartEffect.MoveParticle = true;
            firePartEffect.overRideCameraCheck = true;
            icePartEffect = new particleEffects(gamePlay, new AnimatedTexture(new Vector2(5.5f, 5.5f), 0f, 1f, 0.7f), gamePlay.icePartEffect.animatedTex.getTexture(), 2, 5f);
            icePartEffect.MoveParticle = true;
            icePartEffect.overRideCameraCheck = true;

            // Example: a max HP of 100 gives a 225-pixel health bar; a CorruptionMax of 1000 gives
            // a 100-pixel corruption bar, with integer division dropping any remainder.
            HealthBarWidth = Player.playerData.getMaxHP() * 2 + 25;
            CorruptionBarWidth = Player.CorruptionMax / 10;


            string particleTexture;
            // Each case fixes the corner anchor, the eye-particle box, the frame offset and the
            // positions of name, gold, corruption fill and super-attack meter; cases 0 and 2 share
            // a left-hand layout and cases 1 and 3 a mirrored right-hand one, apart from small
            // pixel offsets.
            switch (playerIndex)
            {
                case 0:
                    particleTexture = "HUD\\green-particle";
                    HUDLocationX = 187;
                    HUDLocationY = 50;

                    healthUpLoc.X = HUDLocationX + 10;
                    healthUpLoc.Y = HUDLocationY - 2;

                    Xmin =  47 +HUDLocationX - 100;
                    Xmax =  49 + HUDLocationX - 100;
                    Ymin = 58 + HUDLocationY -25;
                    Ymax =  62 + HUDLocationY - 25;

                    HUDImageLoc = -117;
                    playerNameLocation = new Vector2(HUDLocationX - 5, HUDLocationY + 104);

                    comboBarLoc = new Rectangle(HUDLocationX + 11, HUDLocationY + 50, HealthBar.Width, CorruptionBarImage.Height);
                    CorruptionBorderLocation = new Rectangle(HUDLocationX + 1, comboBarLoc.Y - 1, CorruptionBarWidth + 1, comboBarLoc.Height + 1);

                    GoldLocation = new Vector2(HUDLocationX + 30, HUDLocationY + 73);
                    SAttackBarYLoc = HUDLocationY - 5;
                    SAttackBarRect = new Rectangle(HUDLocationX + HUDImageLoc + 2, SAttackBarYLoc, SuperAttackBar.Width, SuperAttackBar.Height);

                    icePartEffect.MoveDirection = new Vector2(1, 0);
                    firePartEffect.MoveDirection = new Vector2(1, 0);
                    break;
                case 1:
                    particleTexture = "HUD\\blue-particle";
                    HUDLocationX = 898;
                    HUDLocationY = 50;

                    healthUpLoc.X = HUDLocationX + 10;
                    healthUpLoc.Y = HUDLocationY - 2;

                    Xmin = 47 + HUDLocationX + 172;
                    Xmax = 49 + HUDLocationX + 172;
                    Ymin = 58 + HUDLocationY - 25;
                    Ymax = 62 + HUDLocationY - 25;
                    HUDImageLoc = 184;

                    icePartEffect.MoveDirection = new Vector2(-1, 0);
                    firePartEffect.MoveDirection = new Vector2(-1, 0);

                    playerNameLocation = new Vector2(HUDLocationX + 210, HUDLocationY + 104);

                    comboBarLoc = new Rectangle(HUDLocationX + 1, HUDLocationY + 50, HealthBar.Width, CorruptionBarImage.Height);

                    // The right-hand gold position is pinned to x 1023; draw right-aligns the
                    // amount against it.
                    GoldLocation = new Vector2(1023, HUDLocationY + 73);
                    SAttackBarYLoc = HUDLocationY - 5;
                    SAttackBarRect = new Rectangle(HUDLocationX + HUDImageLoc + 71, SAttackBarYLoc, SuperAttackBar.Width, SuperAttackBar.Height);


                    break;
                case 2:
                    particleTexture = "HUD\\red-particle";
                    HUDLocationX = 187;
                    HUDLocationY = 555;
                    healthUpLoc.X = HUDLocationX + 10;
                    healthUpLoc.Y = HUDLocationY - 2;
                    Xmin = 47 + HUDLocationX - 100;
                    Xmax = 49 + HUDLocationX - 100;
                    Ymin = 58 + HUDLocationY - 25;
                    Ymax = 62 + HUDLocationY - 25;

                    HUDImageLoc = -117;

                    playerNameLocation = new Vector2(HUDLocationX - 17, HUDLocationY + 104);

                    comboBarLoc = new Rectangle(HUDLocationX + 1, HUDLocationY + 50, HealthBar.Width, CorruptionBarImage.Height);

                    icePartEffect.MoveDirection = new Vector2(1, 0);
                    firePartEffect.MoveDirection = new Vector2(1, 0);
                    GoldLocation = new Vector2(HUDLocationX + 30, 628);

                    SAttackBarYLoc = HUDLocationY - 5;
                    SAttackBarRect = new Rectangle(HUDLocationX + HUDImageLoc + 2, SAttackBarYLoc, SuperAttackBar.Width, SuperAttackBar.Height);

                    break;
                case 3:
                    particleTexture = "HUD\\orange-particle";
                    HUDLocationX = 898;
                    HUDLocationY = 555;

                    healthUpLoc.X = HUDLocationX + 10;
                    healthUpLoc.Y =  HUDLocationY - 2;
                    Xmin = 47 + HUDLocationX + 172;
                    Xmax = 49 + HUDLocationX + 172;
                    Ymin = 58 + HUDLocationY - 25;
                    Ymax = 62 + HUDLocationY - 25;

                    HUDImageLoc = 184;

                      icePartEffect.MoveDirection = new Vector2(-1, 0);
                      firePartEffect.MoveDirection = new Vector2(-1, 0);

             
                    playerNameLocation = new Vector2(HUDLocationX + 210, HUDLocationY + 104); 
                    
                    comboBarLoc = new Rectangle(HUDLocationX +1, HUDLocationY + 50, HealthBar.Width, CorruptionBarImage.Height);
                    GoldLocation = new Vector2(1023, 628);
                    SAttackBarYLoc = HUDLocationY - 5;
                    SAttackBarRect = new Rectangle(HUDLocationX + HUDImageLoc + 71, SAttackBarYLoc, SuperAttackBar.Width, SuperAttackBar.Height);
                    break;
                default:
                    particleTexture = "HUD\\green-particle";
                    break;
            }

            // Left-hand bars start at the anchor and grow right; right-hand bars are placed so
            // they end near 192 pixels past the anchor, e.g. a 225-pixel bar for player 1 has its
            // border start at 898 + 192 - 225 = 865.
            if (player == 0 || player == 2)
            {
                healthBarBorderLocation = new Rectangle(HUDLocationX, HUDLocationY + HUDFont.LineSpacing, HealthBarWidth + 1, healthBarBorder.Height);
                healthBarLocation = new Rectangle(HUDLocationX, HUDLocationY + 2 + HUDFont.LineSpacing, HealthBarWidth, HealthBar.Height);
                CorruptionBorderLocation = new Rectangle(HUDLocationX, comboBarLoc.Y, CorruptionBarWidth, comboBarLoc.Height);
            }
            else
            {
                healthBarBorderLocation = new Rectangle(HUDLocationX + 192 - HealthBarWidth, HUDLocationY + HUDFont.LineSpacing, HealthBarWidth + 1, healthBarBorder.Height);
                healthBarLocation = new Rectangle(HUDLocationX + 192 - HealthBarWidth, HUDLocationY + 2 + HUDFont.LineSpacing, HealthBarWidth, HealthBar.Height);
                CorruptionBorderLocation = new Rectangle(comboBarLoc.X + 192 - CorruptionBarWidth, comboBarLoc.Y - 1, CorruptionBarWidth, comboBarLoc.Height + 2);
            }
        

            // Both eye emitters use the colour texture chosen in the switch, so the particles
            // match the player.
            eyeParticles = new particleEffects(gamePlay, new AnimatedTexture(new Vector2(5.0f, 5.0f), 0f, 1f, 1f), particleTexture, 2, 4f);         
            
            eyeParticles.MoveParticle = true;
            eyeParticles.MoveDirection = new Vector2(0, -1);
            eyeParticles.overRideCameraCheck = true;
            eyeParticles.AlphaReduction = true;

            eyeParticles2 = new particleEffects(gamePlay, new AnimatedTexture(new Vector2(5, 5), 0f, 1f, 1f), particleTexture, 2, 4f);
            eyeParticles2.MoveParticle = true;
            eyeParticles2.MoveDirection = new Vector2(0, -1);
            eyeParticles2.overRideCameraCheck = true;
            eyeParticles2.AlphaReduction = true;

            // Read from the loaded sound on each construction; because the field is static, every
            // HUD shares the value.
            healthWarningTimerSoundMax = (float)gamePlay.soundLowHealth.Duration.TotalSeconds;
            // Hides the corruption fill until the first update sizes it; the switch used
            // HealthBar.Width only as an initial width.
            comboBarLoc.Width = 0;
        }
  
        /// <summary>
        /// Reads the current player state and recomputes every per-frame rectangle and timer that
        /// draw uses, then advances all four particle emitters and the potion gem animation.
        /// </summary>
        public virtual void update(float elapsed)
        {
            // A zero max HP or CorruptionMax would make these ratios infinite or NaN, and
            // Convert.ToInt32 below would then throw OverflowException.
            healthPercent = (float)Player.HP / (float)Player.playerData.getMaxHP();
            float CorruptionPercent = (float)Player.Corruption / (float)Player.CorruptionMax;

            // Convert.ToInt32 rounds to nearest with ties to even: a 100-pixel bar at 25%
            // corruption gives 25 pixels, and 12.5 would round to 12.
            comboBarLoc.Width = Convert.ToInt32(CorruptionBarWidth * CorruptionPercent);

            if (playerIndex == 1 || playerIndex == 3)
            {
                // The right-hand health fill keeps its right edge at HUDLocationX + 193 and
                // shrinks leftward. Example: bar 225, HP 50 of 100 gives fill
                // Convert.ToInt32(112.5) = 112, so player 1's fill starts at 898 + 193 - 112 = 979
                // and ends at 1091.
                healthBarLocation = new Rectangle(HUDLocationX + 1 + HealthBarWidth - Convert.ToInt32(HealthBarWidth * healthPercent) + 192 - HealthBarWidth , HUDLocationY + 1 + HUDFont.LineSpacing, Convert.ToInt32(HealthBarWidth * healthPercent), HealthBar.Height);
                // Same right-edge anchoring for the corruption fill: the border's X plus the full
                // bar width, minus the filled width.
                comboBarLoc = new Rectangle(CorruptionBorderLocation.X + CorruptionBarWidth - comboBarLoc.Width, comboBarLoc.Y, comboBarLoc.Width, comboBarLoc.Height);

                // Fire and ice particles spawn 11 to 14 pixels left of the fill's leading edge, so
                // they follow it as corruption grows; Normal power adds nothing.
                switch (gamePlay.game1.playerUnits[playerIndex].playerPower)
                {
                    case Arrow.AType.Normal:
                        break;
                    case Arrow.AType.Fire:
                        firePartEffect.addParticle(new Vector2(gamePlay.random.Next(comboBarLoc.Left - 14, comboBarLoc.Left - 10),
                            gamePlay.random.Next(CorruptionBorderLocation.Y + 10, CorruptionBorderLocation.Y + 13)), ScaleMin ,
                            ScaleMax * 1.5f, 1f, 0.7f, 40);
                       break;
                    case Arrow.AType.Ice:
                        icePartEffect.addParticle(new Vector2(gamePlay.random.Next(comboBarLoc.Left - 14, comboBarLoc.Left - 10),
                             gamePlay.random.Next(CorruptionBorderLocation.Y, CorruptionBorderLocation.Y + 2)), ScaleMin ,
                            ScaleMax * 1.5f, 1f, 0.7f, 40);
                        break;
                }
            }
            else
            {
                // Left-hand fills keep a fixed left edge one pixel inside the anchor and grow
                // rightward.
                healthBarLocation = new Rectangle(HUDLocationX + 1, HUDLocationY + 1 + HUDFont.LineSpacing, Convert.ToInt32(HealthBarWidth * healthPercent), HealthBar.Height);
                comboBarLoc = new Rectangle(HUDLocationX + 1, comboBarLoc.Y, comboBarLoc.Width, comboBarLoc.Height);

                switch (gamePlay.game1.playerUnits[playerIndex].playerPower)
                {
                    case Arrow.AType.Fire:
                        // Random.Next with equal bounds returns that bound, so these particles
                        // spawn exactly at the fill's right end, at the border's vertical centre.
                        firePartEffect.addParticle(new Vector2(gamePlay.random.Next(comboBarLoc.Right, comboBarLoc.Right),
                           gamePlay.random.Next(CorruptionBorderLocation.Center.Y, CorruptionBorderLocation.Center.Y)), ScaleMin ,
                           ScaleMax * 1.5f, 1f, 0.7f, 40);
                        break;
                    case Arrow.AType.Ice:
                        icePartEffect.addParticle(new Vector2(gamePlay.random.Next(comboBarLoc.Right, comboBarLoc.Right),
                              gamePlay.random.Next(CorruptionBorderLocation.Center.Y, CorruptionBorderLocation.Center.Y)), ScaleMin ,
                            ScaleMax * 1.5f, 1f, 0.7f, 40);
                        break;
                }
            }

            // The emitters are updated every frame even when no power is active, so particles
            // already spawned keep animating.
            firePartEffect.update(elapsed);
            icePartEffect.update(elapsed);
            healthPowerUp.UpdateFrame(elapsed);

            if (Player.superAttackMutliper < 2)
                comboMultipier = Player.superAttackMutliper;
            #region Health Warning
            // While health is under 30%, both timers count down, and the sound replays and the
            // flash cycle restarts whenever their timer reaches zero. Above the threshold the
            // timers keep their current values, so a later low-health spell resumes mid-cycle.
            if (healthPercent < healthWarningPercent)
            {
                healthWarningTimerSound -= elapsed;
                healthWarningTimerBar -= elapsed;
                if (healthWarningTimerSound <= 0)
                {
                    gamePlay.PlaySoundAtLoc(gamePlay.soundLowHealth, Player.collisionCenter);
                    healthWarningTimerSound = healthWarningTimerSoundMax;
                }

                if (healthWarningTimerBar <= 0)
                { 
                    healthWarningTimerBar = healthWarningTimerBarMax; 
                }

            }
            #endregion

            #region Super Attack Update
            // The meter fills from the bottom, and draw's source rectangle takes the texture's
            // bottom rows. Example: a texture 80 pixels tall at half charge gives height 40 and Y
            // = SAttackBarYLoc + 40, keeping the bottom at SAttackBarYLoc + 80; the int cast
            // truncates.
            float SaPercent =  (float)Player.superAttackCounter / (float)PlayerUnit.superAttackCounterMax;
            SAttackBarRect.Height = (int)(SaPercent * SuperAttackBar.Height);
            SAttackBarRect.Y = SAttackBarYLoc+ SuperAttackBar.Height - SAttackBarRect.Height;
            // A full meter pulses yellow and red and emits the eye particles; below full the tint
            // is reset to yellow.
            if (SaPercent >= 1.0f)
            {
                colorChanger.Update(elapsed);
                eyeParticles.addParticle(new Vector2(gamePlay.random.Next(Xmin, Xmax), gamePlay.random.Next(Ymin, Ymax)), ScaleMin, ScaleMax, 1.3f, 1.0f, 105);
                eyeParticles2.addParticle(new Vector2(gamePlay.random.Next(Xmin, Xmax) + 26, gamePlay.random.Next(Ymin, Ymax)), ScaleMin, ScaleMax, 1.3f, 1.0f, 105);
            }
            else
            {
                colorChanger.color = Color.Yellow;
            }
            // The eye emitters update whether or not they are spawning, so existing particles keep
            // animating after the meter drops.
            eyeParticles.update(elapsed);
            eyeParticles2.update(elapsed);
            #endregion
        }

        /// <summary>
        /// Draws the right-hand (1, 3) or mirrored left-hand (0, 2) layout, then the shared health
        /// fill and particles. PVP mode hides potions and gold; in level 0 the multiplier, meter
        /// and corruption bar appear one by one as tutorial events pass.
        /// </summary>
        public virtual void draw(SpriteBatch spriteBatch)
        {
            if (playerIndex == 1 || playerIndex == 3)
            {
                if (gamePlay.levelMode != LevelData.LevelMode.PVP)
                {
              

                // Potions run right to left from 150 pixels past healthUpLoc, 32 pixels apart:
                // held ones as the animated gem, then the empty slots up to maxLives as the border
                // image.
                for (int i = 0; i < Player.HealthPotions; i++)
                {
                     healthPowerUp.DrawFrame(spriteBatch, healthUpLoc + new Vector2(150 - (i) * 32, 0));
                }
                for (int i = Player.HealthPotions; i < maxLives; i++)
                {
                    spriteBatch.Draw(HealthBorder, healthUpLoc + new Vector2(150 - (i) * 32, 0), Color.White);

                }
                spriteBatch.Draw(goldImage, GoldLocation + new Vector2(25, 3), Color.White);

                // Setting the origin to the measured text width right-aligns the gold amount so
                // that it ends at GoldLocation + (10, -3).
                spriteBatch.DrawString(HUDFont, gamePlay.game1.playerUnits[playerIndex].gold.ToString(), GoldLocation + new Vector2(10, -3), Color.Gold, 0f, new Vector2(HUDFont.MeasureString(Player.gold.ToString()).X, 0), 1f, SpriteEffects.None, 1f );
                }
                spriteBatch.Draw(healthBarBorder, healthBarBorderLocation, null, Color.White, 0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0f);
                // Outside level 0 every meter is drawn; the multiplier is drawn twice, black
                // offset 2 pixels down and right, then white, giving a drop shadow.
                if (gamePlay.levelData.levelNumber != 0)
                {
                    spriteBatch.Draw(SuperAttackBar, SAttackBarRect, new Rectangle(0, SuperAttackBar.Height - SAttackBarRect.Height, SuperAttackBar.Width, SAttackBarRect.Height), colorChanger.color, 0.0f, Vector2.Zero, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(HUDFont, "x" + Player.superAttackMutliper.ToString(), new Vector2(HUDLocationX + 294, HUDLocationY + 62), Color.Black, 0.0f, Vector2.Zero, 1.25f, SpriteEffects.None, 0.0f);
                    spriteBatch.DrawString(HUDFont, "x" + Player.superAttackMutliper.ToString(), new Vector2(HUDLocationX + 292, HUDLocationY + 60), Color.White, 0.0f, Vector2.Zero, 1.25f, SpriteEffects.None, 0.0f);
                    spriteBatch.Draw(CorruptionBorder, CorruptionBorderLocation, null, Color.White, 0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0f);
                    spriteBatch.Draw(CorruptionBarImage, comboBarLoc, Color.White);
                }
                else
                {
                    // Gating uses strict greater-than, so each element appears from the event
                    // after the one listed in FirstEvents.
                    if (gamePlay.eventHandler.currentEvent > (int)FirstEvents.AttackBeyondMelee)
                    {
                        spriteBatch.DrawString(HUDFont, "x" + Player.superAttackMutliper.ToString(), new Vector2(HUDLocationX + 297, HUDLocationY + 62), Color.Black, 0.0f, Vector2.Zero, 1.25f, SpriteEffects.None, 0.0f);
                        spriteBatch.DrawString(HUDFont, "x" + Player.superAttackMutliper.ToString(), new Vector2(HUDLocationX + 295, HUDLocationY + 60), Color.White, 0.0f, Vector2.Zero, 1.25f, SpriteEffects.None, 0.0f);
                    }
                    if (gamePlay.eventHandler.currentEvent > (int)FirstEvents.SuperAttack)
                    {
                        spriteBatch.Draw(SuperAttackBar, SAttackBarRect, new Rectangle(0, SuperAttackBar.Height - SAttackBarRect.Height, SuperAttackBar.Width, SAttackBarRect.Height), colorChanger.color, 0.0f, Vector2.Zero, SpriteEffects.None, 0f);
                    }
                    if (gamePlay.eventHandler.currentEvent > (int)FirstEvents.Corruption)
                    {
                        spriteBatch.Draw(CorruptionBorder, CorruptionBorderLocation, null, Color.White, 0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0f);
                        spriteBatch.Draw(CorruptionBarImage, comboBarLoc, Color.White);
                    }
                }

                // The overlay tint marks the player: blue with alpha 195 for player 1, orange for
                // player 3; the frame is drawn after it.
                if (playerIndex == 1)
                {
                    spriteBatch.Draw(OverLay, new Vector2(HUDLocationX + HUDImageLoc + 17, HUDLocationY - 14), null, new Color(0, 0, 255, 195), 0, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                }
                else
                {
                    spriteBatch.Draw(OverLay, new Vector2(HUDLocationX + HUDImageLoc + 17, HUDLocationY - 14), null, Color.Orange, 0, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                }
                spriteBatch.Draw(HudImage, new Vector2(HUDLocationX + HUDImageLoc, HUDLocationY - 15), null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            }
            else
            {
                // The left-hand layout mirrors the right: potions run left to right, the meter,
                // overlay and frame are flipped horizontally, and the multiplier reads "Nx"
                // instead of "xN".
                if (gamePlay.levelMode != LevelData.LevelMode.PVP)
                {
                for (int i = 0; i < Player.HealthPotions; i++)
                {
                    healthPowerUp.DrawFrame(spriteBatch, healthUpLoc + new Vector2((i) * 32, 0));
                }
                for (int i = Player.HealthPotions; i < maxLives; i++)
                {
                    spriteBatch.Draw(HealthBorder, healthUpLoc + new Vector2((i) * 32 - 2, 0), Color.White);
                }
                spriteBatch.Draw(goldImage, GoldLocation, Color.White);
                spriteBatch.DrawString(HUDFont, Player.gold.ToString(), GoldLocation + new Vector2(30, -5), Color.Gold, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                }
                // A faint copy of the health bar texture (alpha 80) marks the full bar length
                // behind the fill.
                spriteBatch.Draw(HealthBar, healthBarBorderLocation, new Color(255, 255, 255, 80));
                if (gamePlay.levelData.levelNumber != 0)
                {
                    spriteBatch.Draw(SuperAttackBar, SAttackBarRect, new Rectangle(0, SuperAttackBar.Height - SAttackBarRect.Height, SuperAttackBar.Width, SAttackBarRect.Height), colorChanger.color, 0.0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0f);
                    spriteBatch.DrawString(HUDFont, Player.superAttackMutliper.ToString() + "x", new Vector2(HUDLocationX - 122, HUDLocationY + 62), Color.Black, 0.0f, Vector2.Zero, 1.25f, SpriteEffects.None, 0.0f);
                    spriteBatch.DrawString(HUDFont, Player.superAttackMutliper.ToString() + "x", new Vector2(HUDLocationX - 124, HUDLocationY + 60), Color.White, 0.0f, Vector2.Zero, 1.25f, SpriteEffects.None, 0.0f);
                    // Likewise, a faint full-length corruption bar sits behind the fill instead of
                    // a border image.
                    spriteBatch.Draw(CorruptionBarImage, CorruptionBorderLocation, null, new Color(255, 255, 255, 80), 0, Vector2.Zero, SpriteEffects.None, 0);
                    spriteBatch.Draw(CorruptionBarImage, comboBarLoc, Color.White);
                }

                else
                {
                    if (gamePlay.eventHandler.currentEvent > (int)FirstEvents.AttackBeyondMelee)
                    {
                        spriteBatch.DrawString(HUDFont, Player.superAttackMutliper.ToString() + "x", new Vector2(HUDLocationX - 122, HUDLocationY + 62), Color.Black, 0.0f, Vector2.Zero, 1.25f, SpriteEffects.None, 0.0f);
                        spriteBatch.DrawString(HUDFont, Player.superAttackMutliper.ToString() + "x", new Vector2(HUDLocationX - 124, HUDLocationY + 60), Color.White, 0.0f, Vector2.Zero, 1.25f, SpriteEffects.None, 0.0f);
                    }
                    if (gamePlay.eventHandler.currentEvent > (int)FirstEvents.SuperAttack)
                    {
                        spriteBatch.Draw(SuperAttackBar, SAttackBarRect, new Rectangle(0, SuperAttackBar.Height - SAttackBarRect.Height, SuperAttackBar.Width, SAttackBarRect.Height), colorChanger.color, 0.0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0f);
                    }
                    if (gamePlay.eventHandler.currentEvent > (int)FirstEvents.Corruption)
                    {
                        spriteBatch.Draw(CorruptionBarImage, CorruptionBorderLocation, null, new Color(255, 255, 255, 80), 0, Vector2.Zero, SpriteEffects.None, 0);
                        spriteBatch.Draw(CorruptionBarImage, comboBarLoc, Color.White);
                    }
                }

                // Green with alpha 195 for player 0, red for player 2.
                if (playerIndex == 0)
                {
                    spriteBatch.Draw(OverLay, new Vector2(HUDLocationX + HUDImageLoc + 42, HUDLocationY - 14), null, new Color(0, 255, 0, 195), 0, Vector2.Zero, 1f, SpriteEffects.FlipHorizontally, 0);
                }
                else
                {
                    spriteBatch.Draw(OverLay, new Vector2(HUDLocationX + HUDImageLoc + 42, HUDLocationY - 14), null, Color.Red, 0, Vector2.Zero, 1f, SpriteEffects.FlipHorizontally, 0);
                }
                spriteBatch.Draw(HudImage, new Vector2(HUDLocationX + HUDImageLoc, HUDLocationY - 15), null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.FlipHorizontally, 0);
            }
            // At or below the warning threshold the fill flashes: hidden with Color.Transparent
            // while the bar timer is at or above 0.4, shown while it is below.
            if (healthPercent <= healthWarningPercent && healthWarningTimerBar >= 0.4f)
            {
                spriteBatch.Draw(HealthBar, healthBarLocation, Color.Transparent);
            }
            else if (healthPercent <= healthWarningPercent && healthWarningTimerBar < 0.4f)
            {
                spriteBatch.Draw(HealthBar, healthBarLocation, Color.White);
            }
            else if (healthPercent > healthWarningPercent)
            {
                spriteBatch.Draw(HealthBar, healthBarLocation, Color.White);
            }

            // Eye particles are skipped while the level is paused; the fire and ice trails are
            // still drawn.
            if (gamePlay.levelState != GamePlay.LevelState.Pause)
            {
                eyeParticles.draw(spriteBatch, Vector2.Zero, Color.White);          
                eyeParticles2.draw(spriteBatch, Vector2.Zero, Color.White);
            }
         

       

            // Only the trail matching the current power is drawn, though update advances both
            // emitters.
            if (Player.playerPower == Arrow.AType.Ice)
            {
                icePartEffect.draw(spriteBatch, Vector2.Zero, Color.White);
            }

            if (Player.playerPower == Arrow.AType.Fire)
            {
                firePartEffect.draw(spriteBatch, Vector2.Zero, Color.White);
            }
        }
      
     
     
    }
}
