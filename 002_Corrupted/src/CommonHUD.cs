/*
 * Draws the shared in-game overlay: a boss health bar with the boss name, countdown timers,
 * pointers toward off-screen enemies or the current event location, and arena round and wave text.
 * update() runs only the boss part. During a Boss key event it adds up the HP of every entry in
 * gamePlay.bosses and sizes BossBarRect from that total over BossMaxHp. draw() uses the boss flag
 * and rectangle that update leaves behind, so update should run first each frame. Everything else
 * in draw is read fresh from gamePlay's event handler, level data, enemy list and camera on each
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using MyDataTypes;

namespace Corrupted
{
    /// <summary>
    /// The protected gamePlay field and the virtual update and draw let a subclass add to this
    /// overlay.
    /// </summary>
    public class CommonHUD
    {
        /// <summary>
        /// Source of every value the overlay reads; nothing here writes back to it.
        /// </summary>
        protected GamePlay gamePlay;

        Texture2D pointer;
        SpriteFont font;

        public bool showEnemies;

        //Boss health stuff
        bool boss;
        /// <summary>
        /// Fraction of boss health left as of the last update; for example, 300 HP remaining out of
        /// BossMaxHp 600 gives 0.5.
        /// </summary>
        float healthPercent;
        /// <summary>
        /// Its frame width sets the full length of the health bar.
        /// </summary>
        AnimatedTexture BossHealthBar;

        public List<DestructObj> ObjectLocations = new List<DestructObj>();

        
        //load the images and their sizes
        Rectangle BossBarRect;
        /// <summary>
        /// Same corner as BossBarRect, so the faint full-size image drawn here sits exactly behind
        /// the bar.
        /// </summary>
        Vector2 bossBorderLoc;
        /// <summary>
        /// Centre of the pointer image, used as its rotation origin and as the offset when
        /// measuring the direction to a target.
        /// </summary>
        Vector2 PointerOrigin;
        /// <summary>
        /// Denominator for healthPercent; outside code has to set it before a boss event.
        /// </summary>
        public int BossMaxHp;
        Texture2D HealthImage;

        /// <summary>
        /// Set by outside code and drawn centred on x 640.
        /// </summary>
        public string BossName;

        /// <summary>
        /// Reads pointer.Width and pointer.Height, so ComContent must already hold the pointer
        /// texture.
        /// </summary>
        public CommonHUD(GamePlay _gp)
        {
            gamePlay = _gp;
            font = ComContent.ComHUDfont;
            //Image used for the boss health bar and the pointers showing the enemy locations
            pointer = ComContent.pointer;
            HealthImage = ComContent.HealthBar;

            //load the images and their sizes
            BossHealthBar = new AnimatedTexture(Vector2.Zero, 0, 2, 1);
            BossHealthBar.Load(HealthImage, 1, 5);

            bossBorderLoc = new Vector2(455, 50);

            // The height is twice the texture height, to match the scale 2 used for the border
            // draw. update then replaces the width with FrameWidth × percent × 2, so a full bar is
            // twice the frame width.
            BossBarRect = new Rectangle(455, 50, BossHealthBar.getFrameWidth(), BossHealthBar.getTexture().Height * 2);
            // Integer division, so an odd-sized image rounds down; a 33-pixel-wide pointer gives
            // 16.
            PointerOrigin = new Vector2(pointer.Width / 2, pointer.Height / 2);

        }

        public virtual void update()
        {
            if (gamePlay.eventHandler.currentEventType == EventData.KeyEvent.Boss)
            {
                boss = true;

                //boss healt stuff
                BossHealthBar.UpdateFrame(gamePlay.elapsed);

                //calculate boss health
                int bosshp = 0;
                // HP from every boss is added together, so several bosses share one bar.
                for (int i = 0; i < gamePlay.bosses.Count; i++)
                    bosshp += gamePlay.bosses[i].HP;

                // The bar hides once the combined HP reaches zero or below, even while the Boss
                // event is still current.
                if (bosshp <= 0)
                    boss = false;

                // For example, bosses at 200 and 100 HP with BossMaxHp 600 give 0.5.
                healthPercent = (float)bosshp / (float)BossMaxHp;

                // With FrameWidth 100 and healthPercent 0.5 the width is 100, half of the
                // full-health width of 200.
                BossBarRect.Width = (int)(BossHealthBar.FrameWidth * healthPercent * 2);
            }
            else
                boss = false;
        }

        public virtual void draw(SpriteBatch spriteBatch)
        {
            if (boss){
                // Alpha 160 makes the bar partly see-through.
                BossHealthBar.DrawFrame(spriteBatch, BossBarRect, 0, new Color(255, 255, 255, 160));
                // Full image at scale 2 and alpha 50, a dim backdrop that shows how much health is
                // gone.
                spriteBatch.Draw(HealthImage, bossBorderLoc, null, new Color(255,255,255,50), 0, Vector2.Zero, 2, SpriteEffects.None, 0);//x:455, y:50
                //display the boss's name
                spriteBatch.DrawString(font, this.BossName, new Vector2(642, 52), Color.Black, 0, new Vector2(font.MeasureString(this.BossName).X / 2, 0), .75f, SpriteEffects.None, 0);
                // The origin at half the measured width centres the name on x 640. The black copy
                // drawn just before, 2 pixels lower right, acts as a shadow.
                spriteBatch.DrawString(font, this.BossName, new Vector2(640, 50), new Color(200,100,100,255), 0, new Vector2(font.MeasureString(this.BossName).X / 2, 0), .75f, SpriteEffects.None, 0);
            }

            if (gamePlay.eventHandler.currentEventType == EventData.KeyEvent.TimeFail)
            {
                // The cast to int comes before the division; an eventTimer of 125.7 gives 125, so
                // min 2 and sec 5.
                int min = (int)gamePlay.eventHandler.eventTimer / 60;
                int sec = (int)gamePlay.eventHandler.eventTimer % 60;
                string timer;

                // Pads single-digit seconds, so 2 and 5 show as "2:05".
                if (sec > 9)
                    timer = min.ToString() + ":" + sec.ToString();
                else
                    timer = min.ToString() + ":0" + sec.ToString();

                spriteBatch.DrawString(font, timer, new Vector2(600, 70), Color.Red);
            }

            // Enemy pointers show when the event handler asks for them, and in StopWaves mode at
            // all times.
            if (gamePlay.eventHandler.showEnemyPointers || gamePlay.levelData.levelMode == LevelData.LevelMode.StopWaves)
            {
                float angle = 0;
                Vector2 relativeDistance = new Vector2();
                Vector2 pointerPos = new Vector2();
                SpriteEffects spriteEff = SpriteEffects.None;

                for (int i = 0; i < this.gamePlay.Enemies.Count; i++)
                {
                    // Only enemies whose collision box is outside the safe view area get a
                    // pointer, except on level 5, where every enemy gets one.
                    if (this.gamePlay.Enemies[i].collisionRectangle.Intersects(gamePlay.camera.viewSafeArea) == false 
                        || gamePlay.levelData.levelNumber == 5) //if the enemy's rectangle is not intersecting the screen
                    {
                        // Clamping in world coordinates keeps the pointer 40 units inside each
                        // edge of the safe area, on the side nearest the enemy.
                        pointerPos.X = MathHelper.Clamp(this.gamePlay.Enemies[i].collisionCenter.X, gamePlay.camera.viewSafeArea.Left + 40, gamePlay.camera.viewSafeArea.Right - 40);
                        pointerPos.Y = MathHelper.Clamp(this.gamePlay.Enemies[i].collisionCenter.Y, gamePlay.camera.viewSafeArea.Top + 40, gamePlay.camera.viewSafeArea.Bottom - 40);

                        relativeDistance = (this.gamePlay.Enemies[i].collisionCenter - (pointerPos + PointerOrigin));

                        // Atan only returns angles between −90° and 90°, so it cannot tell left
                        // from right; the horizontal flip supplies that.
                        if (relativeDistance.X > 0)
                            spriteEff = SpriteEffects.FlipHorizontally;
                        else
                            spriteEff = SpriteEffects.None;

                        // Negating both parts leaves the ratio unchanged. If X is zero, the float
                        // division gives infinity and Atan returns ±π/2, a vertical pointer.
                        angle = (float)Math.Atan((double)(-relativeDistance.Y / -relativeDistance.X));

                        // World position to screen: subtract the camera offset, then scale by the
                        // zoom.
                        spriteBatch.Draw(pointer, (pointerPos - this.gamePlay.camera.offset) * this.gamePlay.camera.zoom, 
                            new Rectangle(0, 0, pointer.Width, pointer.Height), Color.White, angle, PointerOrigin, 1, spriteEff, 1);
                    }
                }

            }else if(gamePlay.eventHandler.showLocPointer && !gamePlay.camera.viewSafeArea.Contains(gamePlay.eventHandler.eventData.gameEvents[gamePlay.eventHandler.currentEvent].location.Center))
            {
                    // This branch runs only when enemy pointers are off and the current event's
                    // location centre is outside the safe area; it uses the same clamp, flip and
                    // angle steps on that centre.
                    float angle = 0;
                    Vector2 relativeDistance = new Vector2();
                    Vector2 pointerPos = new Vector2();
                    SpriteEffects spriteEff = SpriteEffects.None;

                    pointerPos.X = MathHelper.Clamp(gamePlay.eventHandler.eventData.gameEvents[gamePlay.eventHandler.currentEvent].location.Center.X,
                        gamePlay.camera.viewSafeArea.Left + 40, gamePlay.camera.viewSafeArea.Right - 40);

                    pointerPos.Y = MathHelper.Clamp(gamePlay.eventHandler.eventData.gameEvents[gamePlay.eventHandler.currentEvent].location.Center.Y,
                        gamePlay.camera.viewSafeArea.Top + 40, gamePlay.camera.viewSafeArea.Bottom - 40);

                    relativeDistance = new Vector2(gamePlay.eventHandler.eventData.gameEvents[gamePlay.eventHandler.currentEvent].location.Center.X,
                        gamePlay.eventHandler.eventData.gameEvents[gamePlay.eventHandler.currentEvent].location.Center.Y) - (pointerPos + PointerOrigin);

                    if (relativeDistance.X > 0)
                        spriteEff = SpriteEffects.FlipHorizontally;
                    else
                        spriteEff = SpriteEffects.None;

                    angle = (float)Math.Atan((double)(-relativeDistance.Y / -relativeDistance.X));

                    spriteBatch.Draw(pointer, (pointerPos - gamePlay.camera.offset) * gamePlay.camera.zoom,
                        new Rectangle(0, 0, pointer.Width, pointer.Height), Color.White, angle, PointerOrigin, 1, spriteEff, 1);
            }

            // The arena timer uses the same minute:second format as the TimeFail timer, drawn at
            // the same spot.
            if (gamePlay.levelData.levelMode == LevelData.LevelMode.StopWaves)
            {
                //Displays minute:second
                int min = (int)gamePlay.eventHandler.ArenaTimer / 60;
                int sec = (int)gamePlay.eventHandler.ArenaTimer % 60;
                string timer;

                if (sec > 9)
                    timer = min.ToString() + ":" + sec.ToString();
                else
                    timer = min.ToString() + ":0" + sec.ToString();
                // Drawn 2 pixels lower right in black before the yellow text, as a shadow.
                spriteBatch.DrawString(font, timer, new Vector2(602, 72), Color.Black);//shadow
                spriteBatch.DrawString(font, timer, new Vector2(600, 70), Color.Yellow);//show
            }
            if (gamePlay.levelData.levelMode ==LevelData.LevelMode.Survive)
            {
                //Displays round/wave number
                if (gamePlay.eventHandler.displayAreaNumber)
                {
                    // The wave number is the event handler's currentEvent index. When
                    // displayAreaNumber is set, the text is a large banner at scale 1.35 near
                    // mid-screen.
                    string round = "Round " + gamePlay.eventHandler.ArenaRoundNumber + " Wave " + gamePlay.eventHandler.currentEvent;
                    float x = font.MeasureString(round).X / 2.0f; //to center
                    spriteBatch.DrawString(font, round, new Vector2(642, 352), Color.Black, 0, new Vector2(x, 0), 1.35f, SpriteEffects.None, 0);//shadow
                    spriteBatch.DrawString(font, round, new Vector2(640, 350), Color.Yellow, 0, new Vector2(x, 0), 1.35f, SpriteEffects.None, 0);//show
                }
                else
                {
                    // Otherwise the same text is drawn small at scale 0.6 near the top.
                    string round = "Round " + gamePlay.eventHandler.ArenaRoundNumber + " Wave " + gamePlay.eventHandler.currentEvent;
                    float x = font.MeasureString(round).X / 2.0f; //to center
                    spriteBatch.DrawString(font, round, new Vector2(642, 72), Color.Black, 0, new Vector2(x, 0), .6f, SpriteEffects.None, 0);//shadow
                    spriteBatch.DrawString(font, round, new Vector2(640, 70), Color.Yellow, 0, new Vector2(x, 0), .6f, SpriteEffects.None, 0);//show
                }
            }
        }
    }
}
