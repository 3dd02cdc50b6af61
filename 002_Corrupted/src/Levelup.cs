/*
 * Runs the upgrade screen, where up to four players each spend gold in their own pane. In each
 * frame, update loops over the four controller slots. SwitchingTab picks the tab and row, and
 * SelectTab clamps the row and passes control to that tab's purchase handler. A successful buy
 * then triggers the category bonus routine and PlayerBoughtSomething, which starts a coin-particle
 * burst. The per-player arrays are written by update and read back by draw, which lays out the
 * panes and renders the ticks, costs and description panel. When every slot is finished, the
 * players are saved and level selection replaces this screen.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using MyDataTypes;
using Primitives;


namespace Corrupted
{
    /// <summary>
    /// Nearly all state is kept four times, once per controller slot, in arrays indexed 0 to 3. The
    /// same index picks the pane, the controller in game1.inputOne and the unit in
    /// game1.playerUnits, so those three must stay aligned.
    /// </summary>
    class Levelup : GameScreen
    {
        /// <summary>
        /// One four-frame strip per player. SwitchingTab sets Frame to the tab's numeric value, so
        /// DrawTitle shows the highlighted tab purely by which frame is current.
        /// </summary>
        private AnimatedTexture[] TabSelector = new AnimatedTexture[4];
        /// <summary>
        /// Produces SelectedItemColor once per update; every pane tints its highlighted row with
        /// that same color, so all panes change in step.
        /// </summary>
        private ColorChanger colorChanger;
        private Color SelectedItemColor;
        private Primitives.PrimitiveBatch primitiveBatch;
        private Texture2D Tick;
        private Texture2D TickSelected;
        /// <summary>
        /// Copies of each playing slot's data, taken once in the constructor; Back restores from
        /// them. Slots that were not playing when the screen was built stay null.
        /// </summary>
        private PlayerData[] playerData = new PlayerData[4];
        private Texture2D[] backgrounds = new Texture2D[4];
        private PlayerStats playerStats;
        /// <summary>
        /// Current tab per player; the default value 0 means every player starts on Might.
        /// </summary>
        private Tabs[] selectedTab = new Tabs[4];
        /// <summary>
        /// Highlighted row. Up and down can push it one step outside the tab's range, and SelectTab
        /// clamps it back before anything indexes with it.
        /// </summary>
        private int[] selectedItem = new int[4];
        private int[,] selctions = new int[4, 4];
        /// <summary>
        /// Which level's description is shown while Y is held. Navigation resets it to 0, and the
        /// tab handlers snap it to the player's current level and page it left and right.
        /// </summary>
        private int[] descriptionSelection = new int[4];
        /// <summary>
        /// One-shot request for the next handler pass to move descriptionSelection to the player's
        /// current level; the handler reads it and update clears it again while Y stays down.
        /// </summary>
        private bool[] setDescription = new bool[4];
        /// <summary>
        /// True once a player pressed Start or the slot is not playing. The screen only moves on
        /// when all four entries are true at the same time.
        /// </summary>
        private bool[] playerCompleted = new bool[4];
        /// <summary>
        /// While true, that player's emitter runs in a denser mode; playGoldSound sets it together
        /// with a 1.75 second countdown in increaseEyeTime.
        /// </summary>
        private bool[] increaseEye = new bool[4];
        private float[] increaseEyeTime = new float[4];
        /// <summary>
        /// Purchase burst state: TimeTotal is the remaining burst length and Timer is the countdown
        /// to the next coin particle, so one purchase spawns a short train of coins.
        /// </summary>
        private bool[] boughtSomething = new bool[4];
        private float[] boughtSomethingTimeTotal = new float[4];
        private float[] boughtSomethingTimer = new float[4];
        /// <summary>
        /// Row labels are drawn 260 pixels left of the tick column, and rows are 32 pixels apart.
        /// TickStartLocation is rebuilt at the start of every draw and shifted per pane there.
        /// </summary>
        private Vector2 tickSpacing = new Vector2(-260, 0);
        private Vector2 LineSpacing = new Vector2(0, 32);
        private Vector2 TickStartLocation = new Vector2(460, 140);
        private Texture2D skullImage;
        /// <summary>
        /// Recomputed each update: true only while Y is held by a player who is still shopping.
        /// While true, A does not buy in the stat tabs and left/right page through level
        /// descriptions instead.
        /// </summary>
        private bool[] displayInfo = new bool[4];
        DrawButtons drawButtons;
        Texture2D goldImage;
        Color[] playerColor = new Color[4];
        /// <summary>
        /// Emitter origins, one per pane, at the left and right edges of the top and bottom halves
        /// of the layout.
        /// </summary>
        Vector2[] particlePoint = new Vector2[4];

        /// <summary>
        /// A single coin emitter shared by all players; each coin is tagged with its player index
        /// when added.
        /// </summary>
        public particleEffects goldPartEffect;

        particleEffects[] particleEffect = new particleEffects[4];
        AnimatedTexture[] Particle = new AnimatedTexture[4];

        Random random;
        protected SoundEffect SFXmove;
        /// <summary>
        /// Chosen by the tab handlers from descriptionSelection and read by drawArrow. None, the
        /// default, draws no arrows, and the buy tab forces it.
        /// </summary>
        private enum ShowArrows { None = 0, Left = 1, Both = 2, Right = 3 };
        /// <summary>
        /// The numeric order matters: SwitchingTab steps through it with ++ and -- and wraps at
        /// Might and BuyItems, and the value doubles as the TabSelector frame index.
        /// </summary>
        private enum Tabs { Might = 0, Ranged = 1, Enchancement = 2, BuyItems = 3 };
        /// <summary>
        /// Values in these row enums equal the row's position on screen and its index into the draw
        /// methods' color arrays, so reordering members moves both the hit logic and the highlight.
        /// </summary>
        private enum MightTabSelections { Damage, Defense, Combo, attackRange };
        private enum RangedTabSelections { Damage, MoveSpeed, AttackMovement, Arrows };
        private enum enhancementTabSelections { Fire, Ice, Leadership };
        private ShowArrows[] showArrows = new ShowArrows[4];
        private Texture2D upperOverLay;
        private Texture2D lowerOverLay;
        private Texture2D WaitingImage;
        private Texture2D arrow;
        private SpriteFont fontNumbers;

        public SoundEffect soundGold;

        /// <summary>
        /// Loads every texture, sound, font and the PlayerStats table, builds one particle emitter
        /// per pane plus the shared coin emitter, and snapshots each playing slot's data.
        /// game1.playerUnits must already be set up, because the snapshot reads it here.
        /// </summary>
        public Levelup(Game1 g1)
            : base(g1)
        {
            game1 = g1;
            // Each player gets its own AnimatedTexture instance, so one player's tab frame never
            // changes another pane's title strip.
            for (int i = 0; i < 4; i++)
            {
                TabSelector[i] = new AnimatedTexture(Vector2.Zero, 0, 1, 0);
                TabSelector[i].Load(g1.Content, @"Screens\LevelUp\SectionSelect420x5", 4, 1);
                TabSelector[i].Frame = 0;
            }
            upperOverLay = game1.Content.Load<Texture2D>(@"Screens\LevelUp\UpperInfoOverlay");
            lowerOverLay = game1.Content.Load<Texture2D>(@"Screens\LevelUp\LowerInfoOverlay");
            WaitingImage = game1.Content.Load<Texture2D>(@"Screens\LevelUp\Waitingforotherplayers");
            SFXmove = game1.Content.Load<SoundEffect>(@"sounds\move");
            soundGold = game1.Content.Load<SoundEffect>(@"Sounds\pickup-gold");
            colorChanger = new ColorChanger(Color.Red, Color.WhiteSmoke);
            drawButtons = new DrawButtons(game1);
            random = new Random();
            Tick = game1.Content.Load<Texture2D>(@"Screens\LevelUp\Tick");
            TickSelected = game1.Content.Load<Texture2D>(@"Screens\LevelUp\TickSelected");
            // A single stats table supplies every cost, maximum, effect value, name and
            // description used by the handlers and draw methods below.
            playerStats = game1.Content.Load<PlayerStats>(@"Player\stats\playerstats");
            skullImage = game1.Content.Load<Texture2D>(@"Screens\LevelUp\skull");
            goldImage = game1.Content.Load<Texture2D>(@"HUD\goldpile");
            arrow = game1.Content.Load<Texture2D>(@"Screens\selectPlayer\arrow");
            fontNumbers = game1.Content.Load<SpriteFont>(@"fonts\Kootenay20Bold");

            // Pane colors in slot order; DrawName uses them for the player name.
            playerColor[0] = Color.YellowGreen;
            playerColor[1] = Color.Blue;
            playerColor[2] = Color.Red;
            playerColor[3] = Color.Orange;

            // The four emitters below are configured identically and differ only in origin and
            // particle texture. The base MoveDirection of (0, -0.75) is the value update restores
            // after each dense-mode frame.
            particlePoint[0] = new Vector2(50, 140);
            Particle[0] = new AnimatedTexture(new Vector2(5,5), 0, 1f, 1);
            particleEffect[0] = new particleEffects(game1.Content, random, Particle[0], @"HUD\green-particle", 2, 2f);
            particleEffect[0].MoveParticle = true;
            particleEffect[0].MoveDirection = new Vector2(0, -.75f);
            particleEffect[0].overRideCameraCheck = true;

            particlePoint[1] = new Vector2(1227, 140);
            Particle[1] = new AnimatedTexture(new Vector2(5, 5), 0, 1f, 1);
            particleEffect[1] = new particleEffects(game1.Content, random, Particle[1], @"HUD\blue-particle", 2, 2f);
            particleEffect[1].MoveParticle = true;
            particleEffect[1].MoveDirection = new Vector2(0, -.75f);
            particleEffect[1].overRideCameraCheck = true;

            particlePoint[2] = new Vector2(50, 530);
            Particle[2] = new AnimatedTexture(new Vector2(5, 5), 0, 1f, 1);
            particleEffect[2] = new particleEffects(game1.Content, random, Particle[2], @"HUD\red-particle", 2, 2f);
            particleEffect[2].MoveParticle = true;
            particleEffect[2].MoveDirection = new Vector2(0, -.75f);
            particleEffect[2].overRideCameraCheck = true;

            particlePoint[3] = new Vector2(1227, 530);
            Particle[3] = new AnimatedTexture(new Vector2(5, 5), 0, 1f, 1);
            particleEffect[3] = new particleEffects(game1.Content, random, Particle[3], @"HUD\orange-particle", 2, 2f);
            particleEffect[3].MoveParticle = true;
            particleEffect[3].MoveDirection = new Vector2(0, -.75f);
            particleEffect[3].overRideCameraCheck = true;

            // Right-column backgrounds (slots 1 and 3) are drawn mirrored by DrawPlayerPane, so
            // the same art can face inward on both sides.
            backgrounds[0] = game1.Content.Load<Texture2D>(@"Screens\LevelUp\GREENUpgrade");
            backgrounds[1] = game1.Content.Load<Texture2D>(@"Screens\LevelUp\BLUEUpgrade");
            backgrounds[2] = game1.Content.Load<Texture2D>(@"Screens\LevelUp\REDUpgrade");
            backgrounds[3] = game1.Content.Load<Texture2D>(@"Screens\LevelUp\ORANGEUpgrade");

            // The coin emitter gets a fixed origin near the screen center and playGoldSound as its
            // handler, which ties coin pickups back to the per-player emitters.
            goldPartEffect = new particleEffects(game1.Content, random, new AnimatedTexture(new Vector2(7.5f, 5.5f), 0, 1, 0), @"Effects\coinEffect", 1, 1f, new Vector2(644, 397), playGoldSound);
            primitiveBatch = new Primitives.PrimitiveBatch(game1.GraphicsDevice);

            // Only playing slots are snapshotted. The Back handler in update can only run for
            // playing slots, because non-playing slots are marked finished earlier in the same
            // loop pass.
            for (int i = 0; i < 4; i++)
            {
                if (game1.playerUnits[i].Playing)
                {
                    playerData[i] = new PlayerData(game1.playerUnits[i].playerData);
                }
            }
        }

        /// <summary>
        /// Handler given to the coin emitter. It casts the sender to particleEffects and uses its
        /// player field to pick the pane, so it must only be raised by a particleEffects. It plays
        /// the pickup sound at game1.SFXVolume and switches that player's emitter to dense mode for
        /// 1.75 seconds.
        /// </summary>
        private void playGoldSound(object sender, EventArgs e)
        {
            soundGold.Play(game1.SFXVolume, 0f, 0f);
            increaseEye[((particleEffects)sender).player] = true;
            increaseEyeTime[((particleEffects)sender).player] = 1.75f;
        }

        /// <summary>
        /// Per-frame driver. It updates the effects, then for each slot handles navigation and
        /// purchases, the finish and reopen buttons, the Y info toggle and Back. After the loop it
        /// checks whether all four slots are finished.
        /// </summary>
        public override void update(GameTime gameTime)
        {
            float time = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Taken once before the player loop so every pane's highlight uses the same color this
            // frame.
            SelectedItemColor = colorChanger.Update(gameTime);

            // The shared coin emitter advances once per frame no matter how many players are
            // buying.
            goldPartEffect.update(time);

            // Slowly emit particles while a player isn't picking up gold, and a denser burst while they are
            for (int i = 0; i < 4; i++)
            {
                // Normal mode emits one particle per frame at a random spot within about ±15 by ±5
                // pixels of the pane's emitter point.
                if (!increaseEye[i])
                {
                    particleEffect[i].addParticle(particlePoint[i] + new Vector2(random.Next(-15, 15), random.Next(-5, 5)), .5f, 1.75f, 3, 1, 250);
                    particleEffect[i].update(time);
                }
                else
                {
                    // Dense mode changes MoveDirection from (0, -0.75) to (0, -1.5) around this
                    // one update call and puts it back straight after, so the faster setting never
                    // carries into normal frames.
                    particleEffect[i].MoveDirection = new Vector2(0, -1.5f);
                    particleEffect[i].addParticle(particlePoint[i] + new Vector2(random.Next(-25, 25), random.Next(-12, 12)), 1f, 2.25f, 1.5f, 1, 255);
                    // Two particles per frame over a wider ±25 by ±12 spread, against one in
                    // normal mode.
                    particleEffect[i].addParticle(particlePoint[i] + new Vector2(random.Next(-25, 25), random.Next(-12, 12)), 1f, 2.25f, 1.5f, 1, 255);
                    
                    particleEffect[i].update(time);
                    particleEffect[i].MoveDirection = new Vector2(0, -.75f);
                    // The countdown is in seconds of game time. 1.75 seconds at 60 frames per
                    // second is about 105 dense frames, and the mode ends on the first frame the
                    // remainder reaches zero or below.
                    increaseEyeTime[i] -= time;
                    if (increaseEyeTime[i] <= 0)
                    {
                        increaseEye[i] = false;
                    }
                }


                // Burst handling. PlayerBoughtSomething sets TimeTotal to 1 second. The coin timer
                // starts at 0, so the first coin appears on the next frame and then one every 0.25
                // seconds, about four coins per purchase.
                if (boughtSomething[i])
                {
                    boughtSomethingTimeTotal[i] -= time;
                    if (boughtSomethingTimeTotal[i] <= 0)
                    {
                        boughtSomething[i] = false;
                    }
                    else
                    {
                        boughtSomethingTimer[i] -= time;
                        if (boughtSomethingTimer[i] <= 0)
                        {
                            // Resetting to 0.25 rather than adding it means any overshoot from a
                            // long frame is dropped, not carried into the next interval.
                            boughtSomethingTimer[i] = .25f;
                            // The coin spawn point starts at (210, 295) for pane 0 and takes the
                            // same 640 by 360 offsets draw uses for the panes. Slot 1 spawns at
                            // (850, 295), slot 2 at (210, 655) and slot 3 at (850, 655).
                            Vector2 spot = new Vector2(210, 295);
                            if (i == 1)
                            {
                                spot.X += 640;
                                TickStartLocation.X -= 100;
                            }

                            if (i == 3)
                            {
                                spot.X += 640;
                                TickStartLocation.X -= 100;

                                TickStartLocation.Y -= 25;
                                spot.Y += 360;
                            }
                            if (i == 2)
                            {
                                TickStartLocation.Y -= 25;
                                spot.Y += 360;
                            }
                            // The slot index travels with the coin, so when it fires playGoldSound
                            // the right pane's emitter flares up.
                            goldPartEffect.addParticleUpgradeScreen(spot, i);
                        }
                    }
                }
                // Finished players skip SwitchingTab, so they can neither navigate nor buy until
                // they reopen with B.
                if (!playerCompleted[i])
                {
                    SwitchingTab(i);
                }
                // Non-playing slots are forced to finished every frame, so a four-slot screen with
                // fewer players can still complete.
                if (game1.inputOne[i].wasButtonPressed(Buttons.Start) || !game1.playerUnits[i].Playing)
                {
                    playerCompleted[i] = true;
                }
                // This check runs after the Start check. A player who presses B while finished
                // drops back to shopping on that frame, and navigation resumes on the next frame.
                if (game1.inputOne[i].wasButtonPressed(Buttons.B) && playerCompleted[i])
                {
                    playerCompleted[i] = false;
                }

                // displayInfo is cleared and rebuilt here, after SwitchingTab has already run for
                // this slot. The handlers therefore always see the value from the previous frame.
                displayInfo[i] = false;
                GamePadButtons check = game1.inputOne[i].curState.Buttons;

                // While Y is held, any pending snap request is cleared. A new request is raised
                // only on the frame Y goes down, by comparing against oldState. The handlers see
                // that request on the following frame along with displayInfo, snap once, and the
                // request is then cleared.
                if (check.Y == ButtonState.Pressed && !playerCompleted[i])
                {
                    if (setDescription[i])
                    {
                        setDescription[i] = false;
                    }
                    if (game1.inputOne[i].oldState.Buttons.Y == ButtonState.Released)
                    {
                        setDescription[i] = true;
                    }
                    displayInfo[i] = true;
                }

                // Undo replaces the live player data with a new PlayerData built from the
                // constructor snapshot. This discards every purchase made on this screen, gold
                // included.
                if (game1.inputOne[i].wasButtonPressed(Buttons.Back) && !playerCompleted[i])
                {
                    game1.playerUnits[i].playerData = new PlayerData(playerData[i]);
                }
            }

            // All four entries are needed, which the forced flag for empty slots makes reachable
            // with fewer than four players.
            if (playerCompleted[0] && playerCompleted[1] && playerCompleted[2] && playerCompleted[3]  )
            {
                // Saving comes first so the saved data holds the purchases before the level
                // selection state is enabled and this screen is removed.
                SavePlayers();
                game1.enableGameState(typeof(SelectLevel));
                game1.RemoveState(this);
            }
            base.update(gameTime);
        }

        /// <summary>
        /// Each purchase restarts the burst at a full second but leaves the coin timer where it is,
        /// so quick repeat purchases extend one continuous train instead of stacking extra coins.
        /// </summary>
        private void PlayerBoughtSomething(int player)
        {
            boughtSomethingTimeTotal[player] = 1f;
            boughtSomething[player] = true;
        }

        /// <summary>
        /// Reads the shoulder and trigger buttons to change tab, otherwise up and down to change
        /// row. It then always calls SelectTab, so the active tab's handler runs every frame for a
        /// player who is still shopping.
        /// </summary>
        private void SwitchingTab(int i)
        {
            bool tabswitched = false;
            // go forward a Tab
            if (game1.inputOne[i].wasButtonPressed(Buttons.RightShoulder) || game1.inputOne[i].wasButtonPressed(Buttons.RightTrigger))
            {
                // Forward wraps after the last tab: from BuyItems (3) the increment gives 4, which
                // is past BuyItems, so the tab returns to Might (0).
                selectedTab[i]++;
                if (selectedTab[i] > Tabs.BuyItems)
                {
                    selectedTab[i] = Tabs.Might;
                }
                tabswitched = true;
                SFXmove.Play(game1.SFXVolume, 0f, 0f);
            }
                // go back a Tab
            else if (game1.inputOne[i].wasButtonPressed(Buttons.LeftShoulder) || game1.inputOne[i].wasButtonPressed(Buttons.LeftTrigger))
            {
                // Backward wraps the same way: from Might (0) the decrement gives -1, which is
                // below Might, so the tab becomes BuyItems (3).
                selectedTab[i]--;
                if (selectedTab[i] < Tabs.Might)
                {
                    selectedTab[i] = Tabs.BuyItems;
                }
                tabswitched = true;
                SFXmove.Play(game1.SFXVolume, 0f, 0f);
            }


            // A tab change resets the row and description page and moves the title strip to the
            // new tab's frame. It also raises a snap request so a held Y shows the new row's
            // current level. SelectTab still runs this frame, so the new tab's handler already
            // sees this frame's buttons.
            if (tabswitched)
            {
                selectedItem[i] = 0;
                TabSelector[i].Frame = (int)selectedTab[i];
                descriptionSelection[i] = 0;
                setDescription[i] = true;
                SelectTab(i);
            }

            // Not Switching Tab
            else
            {

                // go up an selecetion
                if (game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickUp) || game1.inputOne[i].wasButtonPressed(Buttons.DPadUp))
                {
                    // The row can go out of range here, for example to -1 from row 0. SelectTab
                    // clamps it back to 0 and does not wrap, so the highlight stops at the ends.
                    selectedItem[i]--;
                    descriptionSelection[i] = 0;
                    setDescription[i] = true;
                }
                    // go down a selection
                else if (game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickDown) || game1.inputOne[i].wasButtonPressed(Buttons.DPadDown))
                {
                    selectedItem[i]++;
                    descriptionSelection[i] = 0;
                    setDescription[i] = true;
                }

                // Called even when nothing was pressed, because the handlers also process A for
                // buying and left/right for paging.
                SelectTab(i);
            }
        }

        /// <summary>
        /// Clamps the row to the tab's range (0–3 for Might and Ranged, 0–2 for enhancements, 0–0
        /// for the shop) and runs that tab's handler. A true result means a stat level was bought,
        /// so the category-wide bonus routine runs too.
        /// </summary>
        private void SelectTab(int i)
        {
            switch ((Tabs)selectedTab[i])
            {
                case Tabs.Might:    // MIGHT
                    {
                        selectedItem[i] = (int)MathHelper.Clamp(selectedItem[i], 0, 3);
                        if (MightTab(i))
                        {
                            updateMight(i);
                        }
                        break;
                    }
                case Tabs.Ranged:   // RANGED
                    {
                        selectedItem[i] = (int)MathHelper.Clamp(selectedItem[i], 0, 3);
                        if (RangedTab(i))
                        {
                            updateRanged(i);
                        }
                        break;
                    }
                case Tabs.Enchancement:     // ENCHANCEMENTS
                    {
                        selectedItem[i] = (int)MathHelper.Clamp(selectedItem[i], 0, 2);
                        if (enhancementTab(i))
                        {
                            updateEnchancement(i);
                        }
                        break;
                    }
                case Tabs.BuyItems: // BUY
                    {
                        // Clamping to 0..0 keeps the shop on its first row, whatever up or down
                        // did.
                        selectedItem[i] = (int)MathHelper.Clamp(selectedItem[i], 0, 0);
                        buyItemsTab(i);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Handles the highlighted Might row. With displayInfo set it only moves the description
        /// page and arrows. Otherwise an A press buys the next level if the player is below the
        /// maximum and can pay the cost at their current level. It returns true only when a level
        /// was bought.
        /// </summary>
        private bool MightTab(int i)
        {
            bool update = false;

            switch ((MightTabSelections)selectedItem[i])
            {
                #region Might Damage
                case MightTabSelections.Damage:
                    {
                        if (displayInfo[i])
                        {
                            if (setDescription[i])
                            {
                                // Snap example: with 5 cost entries, a player at level 2 sees page
                                // 2, the next level to buy. A player at level 5 (maxed) would be
                                // out of range and gets page 4, the last level they own.
                                if (game1.playerUnits[i].playerData.Might_Damage < playerStats.Might_Damage_Costs.Length)
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Might_Damage;
                                }
                                else
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Might_Damage - 1;
                                }
                            }
                            // Paging right stops at the last cost entry and paging left stops at
                            // 0. If both directions register in one frame, right wins because it
                            // is checked first.
                            if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickRight) || game1.inputOne[i].wasButtonPressed(Buttons.DPadRight))
                                && descriptionSelection[i] + 1 < playerStats.Might_Damage_Costs.Length)
                            {
                                descriptionSelection[i]++;
                            }
                            else if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickLeft) || game1.inputOne[i].wasButtonPressed(Buttons.DPadLeft))
                                && (descriptionSelection[i] - 1) >= 0)
                            {
                                descriptionSelection[i] -= 1;
                            }
                            // The page picks the arrows: page 0 shows only the right arrow, the
                            // last page only the left, and anything between shows both. With a
                            // single-entry table, page 0 matches the first test and shows the
                            // right arrow.
                            if (descriptionSelection[i] == 0)
                            {
                                showArrows[i] = ShowArrows.Right;
                            }
                            else if (descriptionSelection[i] == playerStats.Might_Damage_Costs.Length - 1)
                            {
                                showArrows[i] = ShowArrows.Left;
                            }
                            else
                            {
                                showArrows[i] = ShowArrows.Both;
                            }
                        }
                        else if (game1.inputOne[i].wasButtonPressed(Buttons.A))
                        {
                            // The level check is evaluated first, so at the maximum the
                            // short-circuit prevents indexing Costs with a level equal to Max. The
                            // cost table therefore needs at least Max entries, and so does every
                            // effect table indexed the same way.
                            if (game1.playerUnits[i].playerData.Might_Damage < playerStats.Might_Damage_Max
                                && game1.playerUnits[i].playerData.gold >= playerStats.Might_Damage_Costs[game1.playerUnits[i].playerData.Might_Damage])
                            {
                                game1.playerUnits[i].playerData.gold -= playerStats.Might_Damage_Costs[game1.playerUnits[i].playerData.Might_Damage];
                                // The effect is taken at the pre-increment level, so buying the
                                // first level (0 to 1) applies entry 0 of the effect table.
                                game1.playerUnits[i].playerData.Might_Damage_Effect = playerStats.Might_Damage_Effect[game1.playerUnits[i].playerData.Might_Damage];
                                game1.playerUnits[i].playerData.Might_Damage++;
                                // One shared counter covers all four Might stats. updateMight uses
                                // it to pick the category bonus, so every Might purchase counts
                                // toward it.
                                game1.playerUnits[i].playerData.Might_TotalPoints += 1;
                                update = true;
                            }
                        }
                        break;
                    }
                #endregion
                #region Might Defense
                // Same pattern as Damage, but a purchase copies three effect values from the
                // defense tables, all at the pre-increment level.
                case MightTabSelections.Defense:
                    {
                        if (displayInfo[i])
                        {
                            if (setDescription[i])
                            {
                                if (game1.playerUnits[i].playerData.Might_Defense < playerStats.Might_Defense_Costs.Length)
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Might_Defense;
                                }
                                else
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Might_Defense - 1;
                                }
                            }
                            if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickRight) || game1.inputOne[i].wasButtonPressed(Buttons.DPadRight))
                                && descriptionSelection[i] + 1 < playerStats.Might_Defense_Costs.Length)
                            {
                                descriptionSelection[i]++;
                            }
                            else if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickLeft) || game1.inputOne[i].wasButtonPressed(Buttons.DPadLeft))
                                && (descriptionSelection[i] - 1) >= 0)
                            {
                                descriptionSelection[i] -= 1;
                            }

                            if (descriptionSelection[i] == 0)
                            {
                                showArrows[i] = ShowArrows.Right;
                            }
                            else if (descriptionSelection[i] == playerStats.Might_Defense_Costs.Length - 1)
                            {
                                showArrows[i] = ShowArrows.Left;
                            }
                            else
                            {
                                showArrows[i] = ShowArrows.Both;
                            }                       
                        }
                        else if (game1.inputOne[i].wasButtonPressed(Buttons.A))
                        {
                            if (game1.playerUnits[i].playerData.Might_Defense < playerStats.Might_Defense_Max
                                && game1.playerUnits[i].playerData.gold >= playerStats.Might_Defense_Costs[game1.playerUnits[i].playerData.Might_Defense])
                            {
                                game1.playerUnits[i].playerData.gold -= playerStats.Might_Defense_Costs[game1.playerUnits[i].playerData.Might_Defense];
                               
                                game1.playerUnits[i].playerData.Might_Defense_Effect_ReduceDamage = playerStats.Might_Defense_Effect_ReduceDamage[game1.playerUnits[i].playerData.Might_Defense];
                                game1.playerUnits[i].playerData.Might_Defense_Effect_ReduceKnockBack = playerStats.Might_Defense_Effect_ReduceKnockBack[game1.playerUnits[i].playerData.Might_Defense];
                                game1.playerUnits[i].playerData.Might_Defense_Effect_SpeedPenaltyReduction = playerStats.Might_Defense_Effect_SpeedPenaltyReduction[game1.playerUnits[i].playerData.Might_Defense];

                                game1.playerUnits[i].playerData.Might_Defense++;
                                game1.playerUnits[i].playerData.Might_TotalPoints += 1;
                                update = true;
                            }
                        }
                        break;
                    }
                #endregion
                #region Might Combo
                // Combo follows the same paging and purchase rules, but a purchase only raises the
                // level and the shared counter. No effect value is copied here.
                case MightTabSelections.Combo:
                    {
                        if (displayInfo[i])
                        {
                            if (setDescription[i])
                            {
                                if (game1.playerUnits[i].playerData.Might_Combo < playerStats.Might_Combo_Costs.Length)
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Might_Combo;
                                }
                                else
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Might_Combo - 1;
                                }
                            }
                            if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickRight) || game1.inputOne[i].wasButtonPressed(Buttons.DPadRight))
                                && descriptionSelection[i] + 1 < playerStats.Might_Combo_Costs.Length)
                            {
                                descriptionSelection[i]++;
                            }
                            else if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickLeft) || game1.inputOne[i].wasButtonPressed(Buttons.DPadLeft))
                                && (descriptionSelection[i] - 1) >= 0)
                            {
                                descriptionSelection[i] -= 1;
                            }

                            if (descriptionSelection[i] == 0)
                            {
                                showArrows[i] = ShowArrows.Right;
                            }
                            else if (descriptionSelection[i] == playerStats.Might_Combo_Costs.Length - 1)
                            {
                                showArrows[i] = ShowArrows.Left;
                            }
                            else
                            {
                                showArrows[i] = ShowArrows.Both;
                            }    
                        }
                        else if (game1.inputOne[i].wasButtonPressed(Buttons.A))
                        {
                            if (game1.playerUnits[i].playerData.Might_Combo < playerStats.Might_Combo_Max
                                && game1.playerUnits[i].playerData.gold >= playerStats.Might_Combo_Costs[game1.playerUnits[i].playerData.Might_Combo])
                            {
                                game1.playerUnits[i].playerData.gold -= playerStats.Might_Combo_Costs[game1.playerUnits[i].playerData.Might_Combo];
                                game1.playerUnits[i].playerData.Might_Combo++;
                                game1.playerUnits[i].playerData.Might_TotalPoints += 1;
                                update = true;
                            }
                        }
                        break;
                    }
                #endregion
                #region Might attackrange
                // Attack range: same pattern, copying one effect value at the pre-increment level
                // before the level rises.
                case MightTabSelections.attackRange:
                    {
                        if (displayInfo[i])
                        {
                            if (setDescription[i])
                            {
                                if (game1.playerUnits[i].playerData.Might_AttackRange < playerStats.Might_AttackRange_Costs.Length)
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Might_AttackRange;
                                }
                                else
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Might_AttackRange - 1;
                                }
                            }
                            if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickRight) || game1.inputOne[i].wasButtonPressed(Buttons.DPadRight))
                                && descriptionSelection[i] + 1 < playerStats.Might_AttackRange_Costs.Length)
                            {
                                descriptionSelection[i]++;
                            }
                            else if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickLeft) || game1.inputOne[i].wasButtonPressed(Buttons.DPadLeft))
                                && (descriptionSelection[i] - 1) >= 0)
                            {
                                descriptionSelection[i] -= 1;
                            }
                            if (descriptionSelection[i] == 0)
                            {
                                showArrows[i] = ShowArrows.Right;
                            }
                            else if (descriptionSelection[i] == playerStats.Might_AttackRange_Costs.Length - 1)
                            {
                                showArrows[i] = ShowArrows.Left;
                            }
                            else
                            {
                                showArrows[i] = ShowArrows.Both;
                            }
                        }
                        else if (game1.inputOne[i].wasButtonPressed(Buttons.A))
                        {
                            if (game1.playerUnits[i].playerData.Might_AttackRange < playerStats.Might_AttackRange_Max
                                && game1.playerUnits[i].playerData.gold >= playerStats.Might_AttackRange_Costs[game1.playerUnits[i].playerData.Might_AttackRange])
                            {
                                game1.playerUnits[i].playerData.gold -= playerStats.Might_AttackRange_Costs[game1.playerUnits[i].playerData.Might_AttackRange];
                                game1.playerUnits[i].playerData.Might_AttackRange_Effect = playerStats.Might_AttackRange_Effect[game1.playerUnits[i].playerData.Might_AttackRange];

                                game1.playerUnits[i].playerData.Might_AttackRange++;
                                game1.playerUnits[i].playerData.Might_TotalPoints += 1;
                                update = true;
                            }
                        }
                        break;
                    }
                    #endregion
            }

            return update;
        }

        /// <summary>
        /// Applies the Might category bonus for the current total. Example: after the third Might
        /// purchase the total is 3, so entry 2 of the super-attack and HP tables is used. Those
        /// tables need one entry per point that can be earned across all four Might stats.
        /// </summary>
        private void updateMight(int i)
        {
            if (game1.playerUnits[i].playerData.Might_TotalPoints > 0)
            {
                game1.playerUnits[i].playerData.Might_SuperAttack = playerStats.Might_Effect_SuperAttack[game1.playerUnits[i].playerData.Might_TotalPoints - 1];

                game1.playerUnits[i].playerData.Might_HP = playerStats.Might_Effect_HP[game1.playerUnits[i].playerData.Might_TotalPoints - 1];

                // Every stat purchase in any category adds one to HPmax, on top of the
                // table-driven bonuses.
                game1.playerUnits[i].playerData.HPmax += 1;
                PlayerBoughtSomething(i);
            }
        }

        /// <summary>
        /// Ranged counterpart of MightTab with the same info-mode and purchase-mode split. A
        /// successful purchase returns true at once instead of through a flag. For Damage,
        /// MoveSpeed and AttackMovement the page limit comes from the effect table length, and for
        /// Arrows from the cost table.
        /// </summary>
        private bool RangedTab(int i)
        {
            switch ((RangedTabSelections)selectedItem[i])
            {
                #region Ranged Damage
                case RangedTabSelections.Damage:
                    {
                        if (displayInfo[i])
                        {
                            if (setDescription[i])
                            {
                                if (game1.playerUnits[i].playerData.Ranged_Damage < playerStats.Ranged_Damage_Effect.Length)
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Ranged_Damage;
                                }
                                else
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Ranged_Damage - 1;
                                }
                            }
                            if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickRight) || game1.inputOne[i].wasButtonPressed(Buttons.DPadRight))
                                && descriptionSelection[i] + 1 < playerStats.Ranged_Damage_Effect.Length)
                            {
                                descriptionSelection[i]++;
                            }
                            else if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickLeft) || game1.inputOne[i].wasButtonPressed(Buttons.DPadLeft))
                                && (descriptionSelection[i] - 1) >= 0)
                            {
                                descriptionSelection[i] -= 1;
                            }
                            if (descriptionSelection[i] == 0)
                            {
                                showArrows[i] = ShowArrows.Right;
                            }
                            else if (descriptionSelection[i] == playerStats.Ranged_Damage_Costs.Length - 1)
                            {
                                showArrows[i] = ShowArrows.Left;
                            }
                            else
                            {
                                showArrows[i] = ShowArrows.Both;
                            }
                        }
                        else if (game1.inputOne[i].wasButtonPressed(Buttons.A))
                        {
                            // Level is checked before gold, which keeps Ranged_Damage_Costs[level]
                            // from being read at the maximum level. The effect copied afterwards
                            // comes from the pre-increment level.
                            if (game1.playerUnits[i].playerData.Ranged_Damage < playerStats.Ranged_Damage_Max
                                && game1.playerUnits[i].playerData.gold >= playerStats.Ranged_Damage_Costs[game1.playerUnits[i].playerData.Ranged_Damage])
                            {
                                game1.playerUnits[i].playerData.gold -= playerStats.Ranged_Damage_Costs[game1.playerUnits[i].playerData.Ranged_Damage];
                                game1.playerUnits[i].playerData.Ranged_Damage_Effect = playerStats.Ranged_Damage_Effect[game1.playerUnits[i].playerData.Ranged_Damage];
                                game1.playerUnits[i].playerData.Ranged_Damage++;
                                game1.playerUnits[i].playerData.Ranged_TotalPoints += 1;
                                return true;
                            }
                        }
                        break;
                    }
                #endregion
                #region Ranged MoveSpeed 
                case RangedTabSelections.MoveSpeed:
                    {
                        if (displayInfo[i])
                        {
                            if (setDescription[i])
                            {
                                if (game1.playerUnits[i].playerData.Ranged_MoveSpeed < playerStats.Ranged_MoveSpeed_Effect.Length)
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Ranged_MoveSpeed;
                                }
                                else
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Ranged_MoveSpeed - 1;
                                }
                            }
                            if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickRight) || game1.inputOne[i].wasButtonPressed(Buttons.DPadRight))
                                && descriptionSelection[i] + 1 < playerStats.Ranged_MoveSpeed_Effect.Length)
                            {
                                descriptionSelection[i]++;
                            }
                            else if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickLeft) || game1.inputOne[i].wasButtonPressed(Buttons.DPadLeft))
                                && (descriptionSelection[i] - 1) >= 0)
                            {
                                descriptionSelection[i] -= 1;
                            }
                            if (descriptionSelection[i] == 0)
                            {
                                showArrows[i] = ShowArrows.Right;
                            }
                            else if (descriptionSelection[i] == playerStats.Ranged_MoveSpeed_Costs.Length - 1)
                            {
                                showArrows[i] = ShowArrows.Left;
                            }
                            else
                            {
                                showArrows[i] = ShowArrows.Both;
                            }
                        }
                        else if (game1.inputOne[i].wasButtonPressed(Buttons.A))
                        {
                            // Same purchase order for move speed: cost and effect are both indexed
                            // by the level before it rises.
                            if (game1.playerUnits[i].playerData.Ranged_MoveSpeed < playerStats.Ranged_MoveSpeed_Max
                                && game1.playerUnits[i].playerData.gold >= playerStats.Ranged_MoveSpeed_Costs[game1.playerUnits[i].playerData.Ranged_MoveSpeed])
                            {
                                game1.playerUnits[i].playerData.gold -= playerStats.Ranged_MoveSpeed_Costs[game1.playerUnits[i].playerData.Ranged_MoveSpeed];
                                game1.playerUnits[i].playerData.Ranged_MoveSpeed_Effect = playerStats.Ranged_MoveSpeed_Effect[game1.playerUnits[i].playerData.Ranged_MoveSpeed];
                                game1.playerUnits[i].playerData.Ranged_MoveSpeed++;
                                game1.playerUnits[i].playerData.Ranged_TotalPoints += 1;
                                return true;
                            }
                        }
                        break;
                    }
                #endregion
                #region Ranged Attack Movement
                case RangedTabSelections.AttackMovement:
                    {
                        if (displayInfo[i])
                        {
                            if (setDescription[i])
                            {
                                if (game1.playerUnits[i].playerData.Ranged_AttackMovement < playerStats.Ranged_AttackMovement_Effect.Length)
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Ranged_AttackMovement;
                                }
                                else
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Ranged_AttackMovement - 1;
                                }
                            }
                            if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickRight) || game1.inputOne[i].wasButtonPressed(Buttons.DPadRight))
                                && descriptionSelection[i] + 1 < playerStats.Ranged_AttackMovement_Effect.Length)
                            {
                                descriptionSelection[i]++;
                            }
                            else if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickLeft) || game1.inputOne[i].wasButtonPressed(Buttons.DPadLeft))
                                && (descriptionSelection[i] - 1) >= 0)
                            {
                                descriptionSelection[i] -= 1;
                            }
                            if (descriptionSelection[i] == 0)
                            {
                                showArrows[i] = ShowArrows.Right;
                            }
                            else if (descriptionSelection[i] == playerStats.Ranged_AttackMovement_Costs.Length - 1)
                            {
                                showArrows[i] = ShowArrows.Left;
                            }
                            else
                            {
                                showArrows[i] = ShowArrows.Both;
                            }
                        }
                        else if (game1.inputOne[i].wasButtonPressed(Buttons.A))
                        {
                            // Attack movement purchases also copy their effect at the
                            // pre-increment level and add to the shared Ranged counter.
                            if (game1.playerUnits[i].playerData.Ranged_AttackMovement < playerStats.Ranged_AttackMovement_Max
                                && game1.playerUnits[i].playerData.gold >= playerStats.Ranged_AttackMovement_Costs[game1.playerUnits[i].playerData.Ranged_AttackMovement])
                            {
                                game1.playerUnits[i].playerData.gold -= playerStats.Ranged_AttackMovement_Costs[game1.playerUnits[i].playerData.Ranged_AttackMovement];
                                game1.playerUnits[i].playerData.Ranged_AttackMovement_Effect = playerStats.Ranged_AttackMovement_Effect[game1.playerUnits[i].playerData.Ranged_AttackMovement];
                                game1.playerUnits[i].playerData.Ranged_AttackMovement++;
                                game1.playerUnits[i].playerData.Ranged_TotalPoints += 1;
                                return true;
                            }
                        }
                        break;
                    }
                #endregion
                #region Ranged Arrows
                // Arrows only raise the level and the shared counter on purchase. No effect value
                // is copied here.
                case RangedTabSelections.Arrows:
                    {
                        if (displayInfo[i])
                        {
                            if (setDescription[i])
                            {
                                if (game1.playerUnits[i].playerData.Ranged_Arrows < playerStats.Ranged_Arrows_Costs.Length)
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Ranged_Arrows;
                                }
                                else
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Ranged_Arrows - 1;
                                }
                            }
                            if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickRight) || game1.inputOne[i].wasButtonPressed(Buttons.DPadRight))
                                && descriptionSelection[i] + 1 < playerStats.Ranged_Arrows_Costs.Length)
                            {
                                descriptionSelection[i]++;
                            }
                            else if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickLeft) || game1.inputOne[i].wasButtonPressed(Buttons.DPadLeft))
                                && (descriptionSelection[i] - 1) >= 0)
                            {
                                descriptionSelection[i] -= 1;
                            }
                            if (descriptionSelection[i] == 0)
                            {
                                showArrows[i] = ShowArrows.Right;
                            }
                            else if (descriptionSelection[i] == playerStats.Ranged_Arrows_Costs.Length - 1)
                            {
                                showArrows[i] = ShowArrows.Left;
                            }
                            else
                            {
                                showArrows[i] = ShowArrows.Both;
                            }
                        }
                        else if (game1.inputOne[i].wasButtonPressed(Buttons.A))
                        {
                            if (game1.playerUnits[i].playerData.Ranged_Arrows < playerStats.Ranged_Arrows_Max && game1.playerUnits[i].playerData.gold >= playerStats.Ranged_Arrows_Costs[game1.playerUnits[i].playerData.Ranged_Arrows])
                            {
                                game1.playerUnits[i].playerData.gold -= playerStats.Ranged_Arrows_Costs[game1.playerUnits[i].playerData.Ranged_Arrows];
                                game1.playerUnits[i].playerData.Ranged_Arrows++;
                                game1.playerUnits[i].playerData.Ranged_TotalPoints += 1;
                                return true;
                            }
                        }
                        break;
                    }
                    #endregion
                #region Default
                default:
                    {
                        break;
                    }
                #endregion
            }

            return false;
        }

        /// <summary>
        /// Ranged category bonus. Dodge and super attack are looked up at Ranged_TotalPoints − 1,
        /// so after the first Ranged purchase entry 0 applies. The tables need an entry for every
        /// Ranged point that can be earned.
        /// </summary>
        private void updateRanged(int i)
        {
            if (game1.playerUnits[i].playerData.Ranged_TotalPoints > 0)
            {
                game1.playerUnits[i].playerData.Ranged_Dodge = playerStats.Ranged_Effect_Dodge[game1.playerUnits[i].playerData.Ranged_TotalPoints - 1];
                game1.playerUnits[i].playerData.Ranged_SuperAttack = playerStats.Ranged_Effect_SuperAttack[game1.playerUnits[i].playerData.Ranged_TotalPoints - 1];
                game1.playerUnits[i].playerData.HPmax += 1;
                PlayerBoughtSomething(i);
            }
        }

        /// <summary>
        /// Enhancement counterpart with three rows: Fire, Ice and Leadership. It follows the same
        /// info-mode and purchase-mode split and returns true straight from a successful purchase.
        /// </summary>
        private bool enhancementTab(int i)
        {
            switch ((enhancementTabSelections)selectedItem[i])
            {
                #region enchancement Fire
                case enhancementTabSelections.Fire:
                    {
                        if (displayInfo[i])
                        {
                            if (setDescription[i])
                            {
                                if (game1.playerUnits[i].playerData.Enchancement_Fire < playerStats.Enchancement_Fire_Costs.Length)
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Enchancement_Fire;
                                }
                                else
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Enchancement_Fire - 1;
                                }
                            }
                            if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickRight) || game1.inputOne[i].wasButtonPressed(Buttons.DPadRight))
                                && descriptionSelection[i] + 1 < playerStats.Enchancement_Fire_Costs.Length)
                            {
                                descriptionSelection[i]++;
                            }
                            else if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickLeft) || game1.inputOne[i].wasButtonPressed(Buttons.DPadLeft))
                                && (descriptionSelection[i] - 1) >= 0)
                            {
                                descriptionSelection[i] -= 1;
                            }
                            if (descriptionSelection[i] == 0)
                            {
                                showArrows[i] = ShowArrows.Right;
                            }
                            else if (descriptionSelection[i] == playerStats.Enchancement_Fire_Costs.Length - 1)
                            {
                                showArrows[i] = ShowArrows.Left;
                            }
                            else
                            {
                                showArrows[i] = ShowArrows.Both;
                            }
                        }

                        else if (game1.inputOne[i].wasButtonPressed(Buttons.A))
                        {
                            // A Fire purchase copies five values at the pre-increment level, among
                            // them the carry limit that the shop uses to cap Fire power-ups.
                            if (game1.playerUnits[i].playerData.Enchancement_Fire < playerStats.Enchancement_Fire_Max
                                && game1.playerUnits[i].playerData.gold >= playerStats.Enchancement_Fire_Costs[game1.playerUnits[i].playerData.Enchancement_Fire])
                            {
                                game1.playerUnits[i].playerData.gold -= playerStats.Enchancement_Fire_Costs[game1.playerUnits[i].playerData.Enchancement_Fire];
                                game1.playerUnits[i].playerData.Enchancement_Fire_CanCarry = playerStats.Enchancement_Fire_Effects_CanCarry[game1.playerUnits[i].playerData.Enchancement_Fire];
                                game1.playerUnits[i].playerData.Enchancement_Fire_DropRate = playerStats.Enchancement_Fire_Effects_DropRate[game1.playerUnits[i].playerData.Enchancement_Fire];

                                game1.playerUnits[i].playerData.Enchancement_Fire_Effects_Chance = playerStats.Enchancement_Fire_Effects_Chance[game1.playerUnits[i].playerData.Enchancement_Fire];
                                game1.playerUnits[i].playerData.Enchancement_Fire_Effects_Duration = playerStats.Enchancement_Fire_Effects_Duration[game1.playerUnits[i].playerData.Enchancement_Fire];
                                game1.playerUnits[i].playerData.Enchancement_Fire_Effects_Damage = playerStats.Enchancement_Fire_Effects_Damage[game1.playerUnits[i].playerData.Enchancement_Fire];

                                game1.playerUnits[i].playerData.Enchancement_Fire++;
                                game1.playerUnits[i].playerData.Enchancement_TotalPoints += 1;
                                return true;
                            }
                            else if (descriptionSelection[i] == 0)
                            {
                                showArrows[i] = ShowArrows.Right;
                            }
                            else if (descriptionSelection[i] == playerStats.Ranged_AttackMovement_Costs.Length - 1)
                            {
                                showArrows[i] = ShowArrows.Left;
                            }
                            else
                            {
                                showArrows[i] = ShowArrows.Both;
                            }
                        }
                        break;
                    }
                #endregion
                #region Enchancement Ice
                case enhancementTabSelections.Ice:
                    {
                        if (displayInfo[i])
                        {
                            if (setDescription[i])
                            {
                                if (game1.playerUnits[i].playerData.Enchancement_Ice < playerStats.Enchancement_Ice_Costs.Length)
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Enchancement_Ice;
                                }
                                else
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Enchancement_Ice - 1;
                                }
                            }
                            if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickRight) || game1.inputOne[i].wasButtonPressed(Buttons.DPadRight))
                                && descriptionSelection[i] + 1 < playerStats.Enchancement_Ice_Costs.Length)
                            {
                                descriptionSelection[i]++;
                            }
                            else if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickLeft) || game1.inputOne[i].wasButtonPressed(Buttons.DPadLeft))
                                && (descriptionSelection[i] - 1) >= 0)
                            {
                                descriptionSelection[i] -= 1;
                            }
                            if (descriptionSelection[i] == 0)
                            {
                                showArrows[i] = ShowArrows.Right;
                            }
                            else if (descriptionSelection[i] == playerStats.Enchancement_Ice_Costs.Length - 1)
                            {
                                showArrows[i] = ShowArrows.Left;
                            }
                            else
                            {
                                showArrows[i] = ShowArrows.Both;
                            }
                        }
                        else if (game1.inputOne[i].wasButtonPressed(Buttons.A))
                        {
                            // An Ice purchase copies five values the same way, including the Ice
                            // carry limit that caps the shop's Ice power-ups.
                            if (game1.playerUnits[i].playerData.Enchancement_Ice < playerStats.Enchancement_Ice_Max
                                && game1.playerUnits[i].playerData.gold >= playerStats.Enchancement_Ice_Costs[game1.playerUnits[i].playerData.Enchancement_Ice])
                            {

                                game1.playerUnits[i].playerData.gold -= playerStats.Enchancement_Ice_Costs[game1.playerUnits[i].playerData.Enchancement_Ice];
                                game1.playerUnits[i].playerData.Enchancement_Ice_CanCarry = playerStats.Enchancement_Ice_Effects_CanCarry[game1.playerUnits[i].playerData.Enchancement_Ice];
                                game1.playerUnits[i].playerData.Enchancement_Ice_DropRate = playerStats.Enchancement_Ice_Effects_DropRate[game1.playerUnits[i].playerData.Enchancement_Ice];

                                game1.playerUnits[i].playerData.Enchancement_Ice_Effects_Freezing_Chance = playerStats.Enchancement_Ice_Effects_Freezing_Chance[game1.playerUnits[i].playerData.Enchancement_Ice];
                                game1.playerUnits[i].playerData.Enchancement_Ice_Effects_Freezing_Duration = playerStats.Enchancement_Ice_Effects_Freezing_Duration[game1.playerUnits[i].playerData.Enchancement_Ice];
                                game1.playerUnits[i].playerData.Enchancement_Ice_Effects_Slowing_Duration = playerStats.Enchancement_Ice_Effects_Slowing_Duration[game1.playerUnits[i].playerData.Enchancement_Ice];

                                game1.playerUnits[i].playerData.Enchancement_Ice++;
                                game1.playerUnits[i].playerData.Enchancement_TotalPoints += 1;
                                return true;
                            }
                        }
                        break;
                    }
                #endregion
                #region Enchancement Leadership
                case enhancementTabSelections.Leadership:
                    {
                        if (displayInfo[i])
                        {
                            if (setDescription[i])
                            {
                                // Leadership paging and snapping use the radius table length as
                                // the number of levels.
                                if (game1.playerUnits[i].playerData.Enchantment_Leadership < playerStats.Enchantment_Leadership_Effects_Radius.Length)
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Enchantment_Leadership;
                                }
                                else
                                {
                                    descriptionSelection[i] = game1.playerUnits[i].playerData.Enchantment_Leadership - 1;
                                }
                            }
                            if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickRight) || game1.inputOne[i].wasButtonPressed(Buttons.DPadRight))
                                && descriptionSelection[i] + 1 < playerStats.Enchantment_Leadership_Effects_Radius.Length)
                            {
                                descriptionSelection[i]++;
                            }
                            else if ((game1.inputOne[i].wasButtonPressed(Buttons.LeftThumbstickLeft) || game1.inputOne[i].wasButtonPressed(Buttons.DPadLeft))
                                && (descriptionSelection[i] - 1) >= 0)
                            {
                                descriptionSelection[i] -= 1;
                            }
                            if (descriptionSelection[i] == 0)
                            {
                                showArrows[i] = ShowArrows.Right;
                            }
                            else if (descriptionSelection[i] == playerStats.Enchantment_Leadership_Costs.Length - 1)
                            {
                                showArrows[i] = ShowArrows.Left;
                            }
                            else
                            {
                                showArrows[i] = ShowArrows.Both;
                            }
                        }
                        else if (game1.inputOne[i].wasButtonPressed(Buttons.A))
                        {
                            if (game1.playerUnits[i].playerData.Enchantment_Leadership < playerStats.Enchantment_Leadership_Max
                                && game1.playerUnits[i].playerData.gold >= playerStats.Enchantment_Leadership_Costs[game1.playerUnits[i].playerData.Enchantment_Leadership])
                            {
                                game1.playerUnits[i].playerData.gold -= playerStats.Enchantment_Leadership_Costs[game1.playerUnits[i].playerData.Enchantment_Leadership];
                                game1.playerUnits[i].playerData.Enchantment_Leadership_Duration = playerStats.Enchantment_Leadership_Effects_Duration[game1.playerUnits[i].playerData.Enchantment_Leadership];
                                game1.playerUnits[i].playerData.Enchantment_Leadership_Radius = playerStats.Enchantment_Leadership_Effects_Radius[game1.playerUnits[i].playerData.Enchantment_Leadership];

                                // Checked before the increment, so the purchases made from levels
                                // 0, 2 and 4 (the 1st, 3rd and 5th) each raise the potion cap by
                                // one. With a maximum of 5 that is three extra potion slots in
                                // total.
                                if (game1.playerUnits[i].playerData.Enchantment_Leadership == 0 || game1.playerUnits[i].playerData.Enchantment_Leadership == 2 || game1.playerUnits[i].playerData.Enchantment_Leadership == 4)
                                {
                                    game1.playerUnits[i].playerData.potionsMax++;
                                }

                                game1.playerUnits[i].playerData.Enchantment_Leadership++;
                                game1.playerUnits[i].playerData.Enchancement_TotalPoints += 1;
                                return true;
                            }
                        }
                        break;
                    }
                    #endregion
            }

            return false;
        }

        /// <summary>
        /// Enhancement category bonus: the buff duration comes from Enchancement_TotalPoints − 1,
        /// shared across all three enhancement rows, followed by the same +1 HPmax and coin burst
        /// as the other categories.
        /// </summary>
        private void updateEnchancement(int i)
        {
            if (game1.playerUnits[i].playerData.Enchancement_TotalPoints > 0)
            {
                game1.playerUnits[i].playerData.Enchancement_TotalPoints_BuffDuration = playerStats.Enchancement_TotalPoints_Effect_PowerupDuration[game1.playerUnits[i].playerData.Enchancement_TotalPoints - 1];
                game1.playerUnits[i].playerData.HPmax += 1;
                PlayerBoughtSomething(i);
            }
        }

        /// <summary>
        /// Shop purchases. Unlike the stat tabs there is no displayInfo check, so A buys here
        /// whether or not Y is held. Prices are fixed gold amounts instead of stats-table entries.
        /// </summary>
        private void buyItemsTab(int i)
        {
            if (game1.inputOne[i].wasButtonPressed(Buttons.A))
            {
                switch (selectedItem[i])
                {
                    #region Health Potions
                    // A health potion costs 100 gold and can only be bought while the count is
                    // below potionsMax, which Leadership purchases raise.
                    case 0:
                        {
                            if (game1.playerUnits[i].playerData.potionHealth < game1.playerUnits[i].playerData.potionsMax
                                && game1.playerUnits[i].playerData.gold >= 100)
                            {
                                game1.playerUnits[i].playerData.gold -= 100;
                                game1.playerUnits[i].playerData.potionHealth++;
                                PlayerBoughtSomething(i);
                            }
                            break;
                        }
                    #endregion
                    #region Fire Power Ups
                    // Fire power-ups cost 500 each, capped by the Fire carry limit copied in by
                    // Fire enhancement purchases.
                    case 1:
                        {
                            if (game1.playerUnits[i].playerData.FirePowerUps < game1.playerUnits[i].playerData.Enchancement_Fire_CanCarry
                                && game1.playerUnits[i].playerData.gold >= 500)
                            {
                                game1.playerUnits[i].playerData.gold -= 500;
                                game1.playerUnits[i].playerData.FirePowerUps++;
                                PlayerBoughtSomething(i);
                            }
                            break;
                        }
                    #endregion
                    #region Ice Power Ups
                    // Ice power-ups cost 500 each, capped by the carry limit set by Ice
                    // enhancement purchases.
                    case 2:
                        {
                            if (game1.playerUnits[i].playerData.IcePowerUps < game1.playerUnits[i].playerData.Enchancement_Ice_CanCarry
                                && game1.playerUnits[i].playerData.gold >= 500)
                            {
                                game1.playerUnits[i].playerData.gold -= 500;
                                game1.playerUnits[i].playerData.IcePowerUps++;
                                PlayerBoughtSomething(i);
                            }
                            break;
                        }
                    #endregion
                    #region Default
                    default:
                        {
                            break;
                        }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Saves each playing hero into their own slot, using the slot index as the controller
        /// index. Trial mode never saves.
        /// </summary>
        private void SavePlayers()
        {
            // One PlayerSaves helper is reused for every slot. The controller index passed is the
            // slot number cast to PlayerIndex.
            PlayerSaves player = new PlayerSaves(game1);

            for (int i = 0; i < 4; i++)
			{
			    // Guide.IsTrialMode comes from the XNA GamerServices Guide. It is re-read for each
			    // slot, though only playing slots reach the save call.
			    if (game1.playerUnits[i].Playing && !Guide.IsTrialMode){
                    player.saveGame((PlayerIndex)i, i);
                }
			}
        }

        /// <summary>
        /// Draws the four panes in order 0, 1, 3, 2, moving the pane origin across the 640 by 360
        /// quarters. The skull, the particle effects and the button prompts are drawn on top.
        /// </summary>
        public override void draw(SpriteBatch spriteBatch)
        {
            Vector2 Startlocation = Vector2.Zero;

            // Both layout values are reset each frame, so the shifts below always start from the
            // same base. Tick column trace: pane 0 at (460,140), pane 1 at (360,140), pane 3 at
            // (360,115), pane 2 at (460,115), each relative to its pane origin.
            tickSpacing = new Vector2(-260, 0);
            TickStartLocation = new Vector2(460, 140);

            DrawPlayerPane(spriteBatch, 0, Startlocation);
            Startlocation.X += 640;
            TickStartLocation.X -= 100;
            DrawPlayerPane(spriteBatch, 1, Startlocation);

            TickStartLocation.Y -= 25;
            Startlocation.Y += 360;
            DrawPlayerPane(spriteBatch, 3, Startlocation);
            Startlocation.X -= 640;
            TickStartLocation.X += 100;
            DrawPlayerPane(spriteBatch, 2, Startlocation);

            // The skull's origin is half its size, so it sits centered on (640, 360), the corner
            // where all four panes meet.
            spriteBatch.Draw(skullImage, new Vector2(640, 360), new Rectangle(0, 0, skullImage.Width, skullImage.Height), Color.White, 0, new Vector2(skullImage.Width, skullImage.Height) / 2, 1, SpriteEffects.None, 1);

            // Particles are drawn after every pane, so emitter and coin effects show over the pane
            // art.
            particleEffect[0].draw(spriteBatch, Vector2.Zero, Color.White);
            particleEffect[1].draw(spriteBatch, Vector2.Zero, Color.White);
            particleEffect[2].draw(spriteBatch, Vector2.Zero, Color.White);
            particleEffect[3].draw(spriteBatch, Vector2.Zero, Color.White);
            goldPartEffect.draw(spriteBatch, Vector2.Zero, Color.White);

            // Each prompt passes an empty leading string, so the button icon comes first and the
            // caption follows it.
            drawButtons.DrawInString("", " to Purchase", font, Color.White, drawButtons.A_Big, spriteBatch, new Vector2(150, 363), .85f, .6f);
            drawButtons.DrawInString("", " for Details", font, Color.White, drawButtons.Y_Button, spriteBatch, new Vector2(375, 363), .85f, .6f);
            drawButtons.DrawInString("", " to Finish", font, Color.White, drawButtons.Start_Big, spriteBatch, new Vector2(850, 363), .85f, .6f);
            drawButtons.DrawInString("", " to Undo Changes", font, Color.White, drawButtons.Back, spriteBatch, new Vector2(1100, 363), .85f, .6f);
      
            base.draw(spriteBatch);
        }

        /// <summary>
        /// Always draws the pane background, mirrored for the right column (slots 1 and 3). If the
        /// slot is playing it adds the player name, then either the current tab's contents or, once
        /// the player has finished, the waiting image.
        /// </summary>
        private void DrawPlayerPane(SpriteBatch spriteBatch, int playerNumber, Vector2 location)
        {
            #region Top And Bottom Panels
            if (playerNumber == 0 || playerNumber == 2)
            {
                spriteBatch.Draw(backgrounds[playerNumber], location, Color.White);
            }
            // Top Right And Bottom Right - Mirror Image
            else
            {
                spriteBatch.Draw(backgrounds[playerNumber], location,
                    new Rectangle(0, 0, backgrounds[playerNumber].Width, backgrounds[playerNumber].Height), Color.White, 0, Vector2.Zero, 1, SpriteEffects.FlipHorizontally, 1);
            }
            #endregion

            #region Player Active 
            if (game1.playerUnits[playerNumber].Playing)
            {
                #region Draw Player Name
                // Top panes place the name 5 pixels below the pane top and bottom panes 290 pixels
                // below it.
                if (playerNumber == 0 || playerNumber == 2)
                {
                    if (playerNumber == 0)
                    {
                        DrawName(spriteBatch, game1.playerUnits[playerNumber].playerData.name, location + new Vector2(0, 5), playerColor[playerNumber]);
                    }
                    else
                    {
                        DrawName(spriteBatch, game1.playerUnits[playerNumber].playerData.name, location + new Vector2(0, 290), playerColor[playerNumber]);
                    }
                }
                else if (playerNumber == 1)
                {
                    DrawName(spriteBatch, game1.playerUnits[playerNumber].playerData.name, location + new Vector2(0, 5), playerColor[playerNumber]);
                }
                else
                {
                    // Subtracting (0, -290) is the same as adding (0, 290), so slot 3's name lines
                    // up with slot 2's.
                    DrawName(spriteBatch, game1.playerUnits[playerNumber].playerData.name, location - new Vector2(0, -290), playerColor[playerNumber]);
                }
                #endregion
                #region Player Not Finished
                if (playerCompleted[playerNumber] == false)
                {
                    #region Title And Gold
                    // Title and gold move up 25 pixels in the bottom panes and left 100 pixels in
                    // the right panes, the same offsets draw applies to TickStartLocation.
                    if (playerNumber == 0 || playerNumber == 2)
                    {
                        if (playerNumber == 0)
                        {
                            DrawTitle(spriteBatch, playerNumber, location);
                            DrawGold(spriteBatch, playerNumber, location);
                        }
                        else
                        {
                            DrawTitle(spriteBatch, playerNumber, location - new Vector2(0, 25));
                            DrawGold(spriteBatch, playerNumber, location - new Vector2(0, 25));
                        }
                    }
                    else if (playerNumber == 1)
                    {
                        DrawTitle(spriteBatch, playerNumber, location - new Vector2(100, 0));
                        DrawGold(spriteBatch, playerNumber, location - new Vector2(100, 0));
                    }
                    else
                    {
                        DrawTitle(spriteBatch, playerNumber, location - new Vector2(100, 25));
                        DrawGold(spriteBatch, playerNumber, location - new Vector2(100, 25));
                    }
                    #endregion




                    // Every tab draw method receives the live player data and the clamped row from
                    // update, so the screen always shows post-purchase values.
                    switch ((int)selectedTab[playerNumber])
                    {
                        #region Might
                        case (int)Tabs.Might:
                            {
                                DrawMightTab(spriteBatch, game1.playerUnits[playerNumber].playerData, location, selectedItem[playerNumber], playerNumber);
                                break;
                            }
                        #endregion
                        #region Ranged
                        case (int)Tabs.Ranged:
                            {
                                DrawRangedTab(spriteBatch, game1.playerUnits[playerNumber].playerData, location, selectedItem[playerNumber], playerNumber);
                                break;
                            }
                        #endregion
                        #region Enchancements
                        case (int)Tabs.Enchancement:
                            {
                                DrawEnchancementdTab(spriteBatch, game1.playerUnits[playerNumber].playerData, location, selectedItem[playerNumber], playerNumber);
                                break;
                            }
                        #endregion
                        #region BuyItems
                        case (int)Tabs.BuyItems:
                            {
                                DrawBuyItemsTab(spriteBatch, game1.playerUnits[playerNumber].playerData, location, selectedItem[playerNumber], playerNumber);
                                break;
                            }
                        #endregion
                        #region Defualt
                        default:
                            {
                                break;
                            }
                        #endregion
                    }
                }
                #endregion
                #region Player Finished
                else
                {
                    #region Player Finished
                    // The waiting image is placed 125 pixels further left in the right-column
                    // panes and 25 pixels higher in the bottom panes.
                    if (playerNumber == 0)
                    {
                        spriteBatch.Draw(WaitingImage, location + new Vector2(250, 75), Color.White);
                    }
                    else if (playerNumber == 1)
                    {
                        spriteBatch.Draw(WaitingImage, location + new Vector2(125, 75), Color.White);
                    }
                    else if (playerNumber == 2)
                    {
                        spriteBatch.Draw(WaitingImage, location + new Vector2(250, 50), Color.White);
                    }
                    else if (playerNumber == 3)
                    {
                        spriteBatch.Draw(WaitingImage, location + new Vector2(125, 50), Color.White);
                    }
                    #endregion
                }
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Draws the four Might rows with their label and ticks, the cost of the highlighted row's
        /// next level and, while Y is held, the description panel for the current page.
        /// </summary>
        private void DrawMightTab(SpriteBatch spriteBatch, PlayerData playerData, Vector2 Startlocation, int selected, int player)
        {
            Vector2 position = TickStartLocation + Startlocation;
            Color[] color = new Color[4];

            // Only the highlighted row gets the changing color; the others use a fixed light gray
            // (220, 220, 220).
            for (int i = 0; i < color.Length; i++)
            {
                if (i == selected)
                {
                    color[i] = SelectedItemColor;
                }
                else
                {
                    color[i] = new Color(220, 220, 220);
                }
            }

            // The description and heading are always built from the current page but only appear
            // when DrawInfoPanel sees displayInfo set. The page persists between Y presses until
            // the player navigates.
            string info = "";
            string statName = "";
            if (selected == (int)MightTabSelections.Damage)
            {
                info = playerStats.Might_Damage_Description[descriptionSelection[player]];
                // The heading shows a 1-based level, so page 2 reads as the stat name followed by
                // " 3".
                statName = playerStats.Might_Damage_Name + " " + (descriptionSelection[player] + 1);
            }
            else if (selected == (int)MightTabSelections.Defense)
            {
                info = playerStats.Might_Defense_Description[descriptionSelection[player]];
                statName = playerStats.Might_Defense_Name + " " + (descriptionSelection[player] + 1);
            }
            else if (selected == (int)MightTabSelections.Combo)
            {
                info = playerStats.Might_Combo_Description[descriptionSelection[player]];
                statName = playerStats.Might_Combo_Name + " " + (descriptionSelection[player] + 1);
            }
            else if (selected == (int)MightTabSelections.attackRange)
            {
                info = playerStats.Might_AttackRange_Description[descriptionSelection[player]];
                statName = playerStats.Might_AttackRange_Name + " " + (descriptionSelection[player] + 1);
            }

            // Each row draws its label at tickSpacing to the left of the tick column, and position
            // moves down one LineSpacing (32 pixels) per row.
            spriteBatch.DrawString(font, playerStats.Might_Damage_Name, position + tickSpacing, color[0]);
            DrawTicks(spriteBatch, position, playerStats.Might_Damage_Max, playerData.Might_Damage);

            position += LineSpacing;
            spriteBatch.DrawString(font, playerStats.Might_Defense_Name, position + tickSpacing, color[1]);
            DrawTicks(spriteBatch, position, playerStats.Might_Defense_Max, playerData.Might_Defense);

            position += LineSpacing;
            spriteBatch.DrawString(font, playerStats.Might_Combo_Name, position + tickSpacing, color[2]);
            DrawTicks(spriteBatch, position, playerStats.Might_Combo_Max, playerData.Might_Combo);

            position += LineSpacing;
            spriteBatch.DrawString(font, playerStats.Might_AttackRange_Name, position + tickSpacing, color[3]);
            DrawTicks(spriteBatch, position, playerStats.Might_AttackRange_Max, playerData.Might_AttackRange);

            // A row at its maximum leaves its cost entry null, so no cost line is drawn when a
            // maxed row is highlighted.
            string[] cost = new string[4];
            if (playerData.Might_Damage < playerStats.Might_Damage_Max)
            {
                cost[0] = playerStats.Might_Damage_Costs[playerData.Might_Damage].ToString();
            }
            if (playerData.Might_Defense < playerStats.Might_Defense_Max)
            {
                cost[1] = playerStats.Might_Defense_Costs[playerData.Might_Defense].ToString();
            }
            if (playerData.Might_Combo < playerStats.Might_Combo_Max)
            {
                cost[2] = playerStats.Might_Combo_Costs[playerData.Might_Combo].ToString();
            }
            if (playerData.Might_AttackRange < playerStats.Might_AttackRange_Max)
            {
                cost[3] = playerStats.Might_AttackRange_Costs[playerData.Might_AttackRange].ToString();
            }

            if (cost[selected] != null)
            {
                DrawCost(spriteBatch, cost[selected], Startlocation, player);
                // The cost string is parsed back to a number to compare with gold; DrawCost does
                // the same to choose its color.
                if (playerData.gold >= Convert.ToInt32(cost[selected]))
                {
                    DrawPurchase(spriteBatch, Startlocation);
                }
            }
            DrawInfoPanel(spriteBatch, statName, info, Startlocation, player);
        }

        /// <summary>
        /// Ranged rows mirror the Might layout: four labels with ticks, the next-level cost for the
        /// highlighted row and the paged description.
        /// </summary>
        private void DrawRangedTab(SpriteBatch spriteBatch, PlayerData playerData, Vector2 Startlocation, int selected, int player)
        {
            Vector2 position = TickStartLocation + Startlocation;
            Color[] color = new Color[4];

            for (int i = 0; i < color.Length; i++)
            {
                if (i == selected)
                {
                    color[i] = SelectedItemColor;
                }
                else
                {
                    color[i] = new Color(220, 220, 220);
                }
            }

            string info = "";
            string statName = "";
            string[] cost = new string[4];
            if (selected == (int)RangedTabSelections.Damage)
            {
                info = playerStats.Ranged_Damage_Description[descriptionSelection[player]];
                statName = playerStats.Ranged_Damage_Name + " " + (descriptionSelection[player] + 1);
            }
            else if (selected == (int)RangedTabSelections.MoveSpeed)
            {
                info = playerStats.Ranged_MoveSpeed_Description[descriptionSelection[player]];
                statName = playerStats.Ranged_MoveSpeed_Name + " " + (descriptionSelection[player] + 1);
            }
            else if (selected == (int)RangedTabSelections.AttackMovement)
            {
                info = playerStats.Ranged_AttackMovement_Description[descriptionSelection[player]];
                statName = playerStats.Ranged_AttackMovement_Name + " " + (descriptionSelection[player] + 1);
            }
            else if (selected == (int)RangedTabSelections.Arrows)
            {
                info = playerStats.Ranged_Arrows_Description[descriptionSelection[player]];
                statName = playerStats.Ranged_Arrows_Name + " " + (descriptionSelection[player] + 1);
            }

            spriteBatch.DrawString(font, playerStats.Ranged_Damage_Name, position + tickSpacing, color[0]);
            DrawTicks(spriteBatch, position, playerStats.Ranged_Damage_Max, playerData.Ranged_Damage);

            position += LineSpacing;
            spriteBatch.DrawString(font, playerStats.Ranged_MoveSpeed_Name, position + tickSpacing, color[1]);
            DrawTicks(spriteBatch, position, playerStats.Ranged_MoveSpeed_Max, playerData.Ranged_MoveSpeed);

            position += LineSpacing;
            spriteBatch.DrawString(font, playerStats.Ranged_AttackMovement_Name, position + tickSpacing, color[2]);
            DrawTicks(spriteBatch, position, playerStats.Ranged_AttackMovement_Max, playerData.Ranged_AttackMovement);

            position += LineSpacing;
            spriteBatch.DrawString(font, playerStats.Ranged_Arrows_Name, position + tickSpacing, color[3]);
            DrawTicks(spriteBatch, position, playerStats.Ranged_Arrows_Max, playerData.Ranged_Arrows);

            if (playerData.Ranged_Damage < playerStats.Ranged_Damage_Max)
            {
                cost[0] = playerStats.Ranged_Damage_Costs[playerData.Ranged_Damage].ToString();
            }
            if (playerData.Ranged_MoveSpeed < playerStats.Ranged_MoveSpeed_Max)
            {
                cost[1] = playerStats.Ranged_MoveSpeed_Costs[playerData.Ranged_MoveSpeed].ToString();
            }
            if (playerData.Ranged_AttackMovement < playerStats.Ranged_AttackMovement_Max)
            {
                cost[2] = playerStats.Ranged_AttackMovement_Costs[playerData.Ranged_AttackMovement].ToString();
            }
            if (playerData.Ranged_Arrows < playerStats.Ranged_Arrows_Max)
            {
                cost[3] = playerStats.Ranged_Arrows_Costs[playerData.Ranged_Arrows].ToString();
            }

            if (cost[selected] != null)
            {
                DrawCost(spriteBatch, cost[selected], Startlocation, player);
                if (playerData.gold >= Convert.ToInt32(cost[selected]))
                {
                    DrawPurchase(spriteBatch, Startlocation);
                }
            }
            DrawInfoPanel(spriteBatch, statName, info, Startlocation, player);
        }

        /// <summary>
        /// Enhancement rows use three-entry arrays; SelectTab's 0–2 clamp keeps selected inside
        /// them.
        /// </summary>
        private void DrawEnchancementdTab(SpriteBatch spriteBatch, PlayerData playerData, Vector2 Startlocation, int selected, int player)
        {
            Vector2 position = TickStartLocation + Startlocation;
            Color[] color = new Color[4];

            for (int i = 0; i < color.Length; i++)
            {
                if (i == selected)
                {
                    color[i] = SelectedItemColor;
                }
                else
                {
                    color[i] = new Color(220, 220, 220);
                }
            }

            string info = "";
            string statName = "";
            string[] cost = new string[3];
            if (selected == (int)enhancementTabSelections.Fire)
            {
                info = playerStats.Enchancement_Fire_Description[descriptionSelection[player]];
                statName = playerStats.Enchancement_Fire_Name + " " + (descriptionSelection[player] + 1);
            }
            else if (selected == (int)enhancementTabSelections.Ice)
            {
                info = playerStats.Enchancement_Ice_Description[descriptionSelection[player]];
                statName = playerStats.Enchancement_Ice_Name + " " + (descriptionSelection[player] + 1);
            }
            else if (selected == (int)enhancementTabSelections.Leadership)
            {
                info = playerStats.Enchancement_Leadership_Description[descriptionSelection[player]];
                // The heading uses the Leadership name field spelled with "Enchantment", while the
                // description comes from the field spelled "Enchancement".
                statName = playerStats.Enchantment_Leadership_Name + " " + (descriptionSelection[player] + 1);
            }




            spriteBatch.DrawString(font, playerStats.Enchancement_Fire_Name, position + tickSpacing, color[0]);
            DrawTicks(spriteBatch, position, playerStats.Enchancement_Fire_Max, playerData.Enchancement_Fire);

            position += LineSpacing;
            spriteBatch.DrawString(font, playerStats.Enchancement_Ice_Name, position + tickSpacing, color[1]);
            DrawTicks(spriteBatch, position, playerStats.Enchancement_Ice_Max, playerData.Enchancement_Ice);

            position += LineSpacing;
            spriteBatch.DrawString(font, playerStats.Enchantment_Leadership_Name, position + tickSpacing, color[2]);
            DrawTicks(spriteBatch, position, playerStats.Enchantment_Leadership_Max, playerData.Enchantment_Leadership);

            if (playerData.Enchancement_Fire < playerStats.Enchancement_Fire_Max)
            {
                cost[0] = playerStats.Enchancement_Fire_Costs[playerData.Enchancement_Fire].ToString();
            }
            if (playerData.Enchancement_Ice < playerStats.Enchancement_Ice_Max)
            {
                cost[1] = playerStats.Enchancement_Ice_Costs[playerData.Enchancement_Ice].ToString();
            }
            if (playerData.Enchantment_Leadership < playerStats.Enchantment_Leadership_Max)
            {
                cost[2] = playerStats.Enchantment_Leadership_Costs[playerData.Enchantment_Leadership].ToString();
            }

            if (cost[selected] != null)
            {
                DrawCost(spriteBatch, cost[selected], Startlocation, player);
                if (playerData.gold >= Convert.ToInt32(cost[selected]))
                {
                    DrawPurchase(spriteBatch, Startlocation);
                }
            }
            DrawInfoPanel(spriteBatch, statName, info, Startlocation, player);
        }

        /// <summary>
        /// Shop pane: one row showing the potion count against its cap, a fixed cost, the item
        /// description, and the purchase marker when gold covers the price.
        /// </summary>
        private void DrawBuyItemsTab(SpriteBatch spriteBatch, PlayerData playerData, Vector2 Startlocation, int selected, int player)
        {
            // The shop has no level pages, so the arrows are hidden before DrawInfoPanel might
            // draw them.
            showArrows[player] = ShowArrows.None;

            Vector2 position = TickStartLocation + Startlocation;
            Color[] color = new Color[3];

            for (int i = 0; i < color.Length; i++)
            {
                if (i == selected)
                {
                    color[i] = SelectedItemColor;
                }
                else
                {
                    color[i] = new Color(220, 220, 220);
                }
            }
            string[] statName = new string[3];
            statName[0] = "Health Stone";
            // The label carries the live count and cap, so a purchase or a Leadership level shows
            // up here on the next draw.
            spriteBatch.DrawString(font, "Health Stone   " + playerData.potionHealth.ToString() + " / " + playerData.potionsMax.ToString(), position + tickSpacing, color[0]);


            position += LineSpacing;

            // Prices here are drawn for display only; buyItemsTab charges its own literal amounts,
            // so a price change has to be made in both places.
            int[] cost = new int[3];
            cost[0] = 100;
            cost[1] = 500;
            cost[2] = 500;

            string[] info = new string[3];
            info[0] = "Used to restore your health and anyone within your corruption circle.  Also used to revive dead players.";

            // The cost line is drawn even when the potion cap is reached, because the price here
            // does not depend on it.
            DrawCost(spriteBatch, cost[selected].ToString(), Startlocation, player);

            DrawInfoPanel(spriteBatch, statName[selected], info[selected], Startlocation, player);

            if (playerData.gold >= Convert.ToInt32(cost[selected]))
            {
                DrawPurchase(spriteBatch, Startlocation);
            }
        }

        /// <summary>
        /// The parameter named selected is the player slot: it picks that player's TabSelector,
        /// whose current frame already reflects their tab.
        /// </summary>
        private void DrawTitle(SpriteBatch spriteBatch, int selected, Vector2 Startlocation)
        {
            TabSelector[selected].DrawFrame(spriteBatch, Startlocation + new Vector2(175, 55), Color.White);
        }

        /// <summary>
        /// The origin is half the measured string size, so the name is centered on (320, 35) from
        /// the pane origin and scaled by 1.3.
        /// </summary>
        private void DrawName(SpriteBatch spriteBatch, string title, Vector2 Startlocation, Color color)
        {
            spriteBatch.DrawString(font, title, new Vector2(320, 35) + Startlocation, color, 0, font.MeasureString(title) / 2, 1.3f, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Wraps the description into lines and, only while this player's displayInfo is set, draws
        /// a dark panel with the heading, paging arrows and wrapped text. Panel and text offsets
        /// depend on which of the four panes the player is in.
        /// </summary>
        private void DrawInfoPanel(SpriteBatch spriteBatch, string statName, string info, Vector2 StartLocation, int player)
        {
            // Marking each newline with "~" on both sides turns it into a separate "\n" token once
            // the text is split on spaces and "~". For example, "a\nb" becomes "a", "\n", "b", and
            // the loop treats "\n" as a forced line break.
            info = info.Replace("\n", "~\n~");
            string[] words = info.Split(new char[] { ' ', '~' });

            List<string> lines = new List<string>();
            lines.Add("");

            int line = 0;
            foreach (string word in words)
            {
                if (word == "\n")
                {
                    line++;
                    lines.Add("");
                    continue;
                }
                else if (lines[line].Length == 0)
                {
                    lines[line] = word;
                }
                else if (lines[line].Length + word.Length < 48)
                {
                    lines[line] += " " + word;
                }
                else
                {
                    // A word that does not fit starts the next line on its own, so a single word
                    // longer than the limit still gets a full line to itself.
                    line++;
                    lines.Add(word);
                }
            }

            if (displayInfo[player] == true)
            {
                if (player == 0)
                {
                    // Top panes move the whole panel up 20 pixels; the bottom panes use different
                    // fixed offsets instead.
                    StartLocation.Y -= 20;
                    // The mask is drawn three times over the same rectangle; with alpha blending
                    // any translucency in the mask darkens further with each pass.
                    spriteBatch.Draw(Mask, new Rectangle((int)StartLocation.X + 100, (int)StartLocation.Y + 50, 540, 320), Color.White);
                    spriteBatch.Draw(Mask, new Rectangle((int)StartLocation.X + 100, (int)StartLocation.Y + 50, 540, 320), Color.White);
                    spriteBatch.Draw(Mask, new Rectangle((int)StartLocation.X + 100, (int)StartLocation.Y + 50, 540, 320), Color.White);

                    // The heading is centered by a half-size origin, and its color sets it apart
                    // from the white body text.
                    spriteBatch.DrawString(font, statName, StartLocation + new Vector2(400, 75), Color.LightCoral, 0, font.MeasureString(statName) / 2, 1f, SpriteEffects.None, 0);

                    drawArrow(spriteBatch, StartLocation, player);

                    // Each line moves down by the font's full LineSpacing before it is drawn, even
                    // though the text is drawn at 0.75 scale, so the first line already sits one
                    // step below the base offset.
                    for (int w = 0; w < lines.Count; w++)
                    {
                        StartLocation += new Vector2(0, font.LineSpacing);
                        spriteBatch.DrawString(font, lines[w], StartLocation + new Vector2(125, 75), Color.White, 0, new Vector2(0, 0), 0.75f, SpriteEffects.None, 0);
                    }
                }
                else if (player == 1)
                {
                    StartLocation.Y -= 20;
                    spriteBatch.Draw(Mask, new Rectangle((int)StartLocation.X, (int)StartLocation.Y + 50, 550, 320), Color.White);
                    spriteBatch.Draw(Mask, new Rectangle((int)StartLocation.X, (int)StartLocation.Y + 50, 550, 320), Color.White);
                    spriteBatch.Draw(Mask, new Rectangle((int)StartLocation.X, (int)StartLocation.Y + 50, 550, 320), Color.White);

                    spriteBatch.DrawString(font, statName, StartLocation + new Vector2(250, 75), Color.LightCoral, 0, font.MeasureString(statName) / 2, 1f, SpriteEffects.None, 0);

                    // Right-column panels are narrower and start at the pane edge, so the arrows
                    // are moved 155 pixels left to stay around the heading.
                    drawArrow(spriteBatch, StartLocation - new Vector2(155, 0), player);

                    for (int w = 0; w < lines.Count; w++)
                    {
                        StartLocation += new Vector2(0, font.LineSpacing);
                        spriteBatch.DrawString(font, lines[w], StartLocation + new Vector2(44, 75), Color.White, 0, new Vector2(0, 0), .75f, SpriteEffects.None, 0);
                    }
                }
                else if (player == 2)
                {
                    // Bottom panes place the panel 10 pixels below the origin and the text 40
                    // pixels down, against 50 and 75 for the top panes.
                    spriteBatch.Draw(Mask, new Rectangle((int)StartLocation.X + 100, (int)StartLocation.Y + 10, 540, 320), Color.White);
                    spriteBatch.Draw(Mask, new Rectangle((int)StartLocation.X + 100, (int)StartLocation.Y + 10, 540, 320), Color.White);
                    spriteBatch.Draw(Mask, new Rectangle((int)StartLocation.X + 100, (int)StartLocation.Y + 10, 540, 320), Color.White);

                    spriteBatch.DrawString(font, statName, StartLocation + new Vector2(400, 40), Color.LightCoral, 0, font.MeasureString(statName) / 2, 1f, SpriteEffects.None, 0);

                    drawArrow(spriteBatch, StartLocation + new Vector2(0, -34), player);

                    for (int w = 0; w < lines.Count; w++)
                    {
                        StartLocation += new Vector2(0, font.LineSpacing);
                        spriteBatch.DrawString(font, lines[w], StartLocation + new Vector2(125, 40), Color.White, 0, new Vector2(0, 0), .75f, SpriteEffects.None, 0);
                    }
                }
                else if (player == 3)
                {
                    spriteBatch.Draw(Mask, new Rectangle((int)StartLocation.X, (int)StartLocation.Y + 10, 550, 320), Color.White);
                    spriteBatch.Draw(Mask, new Rectangle((int)StartLocation.X, (int)StartLocation.Y + 10, 550, 320), Color.White);
                    spriteBatch.Draw(Mask, new Rectangle((int)StartLocation.X, (int)StartLocation.Y + 10, 550, 320), Color.White);

                    spriteBatch.DrawString(font, statName, StartLocation + new Vector2(250, 40), Color.LightCoral, 0, font.MeasureString(statName) / 2, 1f, SpriteEffects.None, 0);

                    drawArrow(spriteBatch, StartLocation - new Vector2(155, 34), player);

                    for (int w = 0; w < lines.Count; w++)
                    {
                        StartLocation += new Vector2(0, font.LineSpacing);
                        spriteBatch.DrawString(font, lines[w], StartLocation + new Vector2(44, 40), Color.White, 0, new Vector2(0, 0), .75f, SpriteEffects.None, 0);
                    }
                }

            }

        }


        /// <summary>
        /// Draws the gold pile at (185, 280) from the given origin with the live gold amount 8
        /// pixels to its right, in the number font.
        /// </summary>
        private void DrawGold(SpriteBatch spriteBatch, int playerNumber, Vector2 location)
        {
            Vector2 Startlocation = new Vector2(185, 280) + location;

            spriteBatch.Draw(goldImage, Startlocation, Color.White);
            spriteBatch.DrawString(fontNumbers, game1.playerUnits[playerNumber].playerData.gold.ToString(), Startlocation + new Vector2(goldImage.Width + 8, 3), Color.Gold, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Draws "Cost: " followed by the amount, gold when the player can afford it and dark gray
        /// otherwise. The number uses a second font, is drawn after the measured label width and is
        /// raised 7 pixels to line up with the label. Right panes use x 250 instead of 350, and
        /// bottom panes y 265 instead of 290.
        /// </summary>
        private void DrawCost(SpriteBatch spriteBatch, string text, Vector2 location, int player)
        {
            Color color = Color.DarkGray;

            if (game1.playerUnits[player].playerData.gold >= Convert.ToInt32(text))
            {
                color = Color.Gold;
            }
            if (player == 0)
            {
                spriteBatch.DrawString(font, "Cost: ", new Vector2(350, 290) + location, color, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
                spriteBatch.DrawString(fontNumbers, text, new Vector2(350, 290) + location + new Vector2(font.MeasureString("Cost: ").X, -7), color, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
            }
            else if (player == 1)
            {
                spriteBatch.DrawString(font, "Cost: ", new Vector2(250, 290) + location, color, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
                spriteBatch.DrawString(fontNumbers, text, new Vector2(250, 290) + location + new Vector2(font.MeasureString("Cost: ").X, -7), color, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
            }
            else if (player == 2)
            {
                spriteBatch.DrawString(font, "Cost: ", new Vector2(350, 265) + location, color, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
                spriteBatch.DrawString(fontNumbers, text, new Vector2(350, 265) + location + new Vector2(font.MeasureString("Cost: ").X, -7), color, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
            }
            else if (player == 3)
            {
                spriteBatch.DrawString(font, "Cost: ", new Vector2(250, 265) + location, color, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
                spriteBatch.DrawString(fontNumbers, text, new Vector2(250, 265) + location + new Vector2(font.MeasureString("Cost: ").X, -7), color, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
            }

        }

        /// <summary>
        /// Draws statMax ticks 12 pixels apart and fills the first playerStat of them. Example:
        /// statMax 5 and playerStat 2 put filled ticks at offsets 0 and 12 and empty ones at 24, 36
        /// and 48.
        /// </summary>
        private void DrawTicks(SpriteBatch spriteBatch, Vector2 location, int statMax, int playerStat)
        {
            for (int i = 0; i < statMax; i++)
            {
                if (i < playerStat)
                {
                    spriteBatch.Draw(TickSelected, location + new Vector2(i * 12, 1), Color.Gray);
                }
                else
                {
                    spriteBatch.Draw(Tick, location + new Vector2(i * 12, 1), Color.Gray);
                }
            }
        }

        private void DrawPurchase(SpriteBatch spriteBatch, Vector2 location)
        {
        }

        /// <summary>
        /// Draws the paging arrows around the heading: the arrow texture is rotated 90 degrees,
        /// scaled to a quarter and centered on its own midpoint. The left arrow sits at x+255 and
        /// is flipped, the right one sits at x+545, and None draws nothing.
        /// </summary>
        private void drawArrow(SpriteBatch spriteBatch, Vector2 Loction, int i)
        {
            switch (showArrows[i])
            {
                case ShowArrows.Left: //left
                    {
                        spriteBatch.Draw(arrow, Loction + new Vector2(255, 73), new Rectangle(0, 0, arrow.Width, arrow.Height), Color.White, MathHelper.ToRadians(90), new Vector2(arrow.Width, arrow.Height) / 2, .25f, SpriteEffects.FlipHorizontally, 0);
                        break;
                    }
                case ShowArrows.Both: //both!
                    {
                        spriteBatch.Draw(arrow, Loction + new Vector2(255, 73), new Rectangle(0, 0, arrow.Width, arrow.Height), Color.White, MathHelper.ToRadians(90), new Vector2(arrow.Width, arrow.Height) / 2, .25f, SpriteEffects.FlipHorizontally, 0);
                        spriteBatch.Draw(arrow, Loction + new Vector2(545, 73), new Rectangle(0, 0, arrow.Width, arrow.Height), Color.White, MathHelper.ToRadians(90), new Vector2(arrow.Width, arrow.Height) / 2, .25f, SpriteEffects.None, 0);
                        break;
                    }
                case ShowArrows.Right: //Right
                    {
                        spriteBatch.Draw(arrow, Loction + new Vector2(545, 73), new Rectangle(0, 0, arrow.Width, arrow.Height), Color.White, MathHelper.ToRadians(90), new Vector2(arrow.Width, arrow.Height) / 2, .25f, SpriteEffects.None, 0);
                        break;
                    }
                default:
                    break;
            }
        }
    }
}
