/*
 * Level-select screen over a world map. The constructor takes the highest level any playing hero
 * has unlocked on the current difficulty, trims that cap to the level data that loads and to the
 * twelve navigation slots, and loads each level's map piece and dot position. Each update invokes
 * the Movement handlers of the selected level, which step the selection by one when their
 * direction was just pressed, then handles A for level details, Y for the upgrade screen and B to
 * return to player selection. Draw shows the unlocked map pieces, one dot per level and a label
 * over the selected dot.
 */
using System;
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
    class SelectLevel : GameScreen
    {
        /// <summary>
        /// Only its cancel event is wired here; the screen reads its own input in update.
        /// </summary>
        Menu levelMenu;
        LevelData levelData;

        Texture2D SelectedDot;
        Texture2D UnselectedDot;


        Texture2D Map;
        /// <summary>
        /// Parallel arrays where entry i belongs to level i + 1: map piece texture, its position
        /// and its dot position. Level 0 has no entry and uses the fixed dot at (150, 66).
        /// </summary>
        Texture2D[] Levels;
        Vector2[] LevelLocs;
        Vector2[] LevelDotLocs;


        String[] levelNames;
        /// <summary>
        /// Highest selectable level index; the selection stays within 0 to maxLevel.
        /// </summary>
        int maxLevel = 0;
        int selectedLevel = 0;

        ColorChanger colorChanger;

        /// <summary>
        /// One multicast handler per level index; the handlers in a slot decide which directions
        /// move the selection away from that level.
        /// </summary>
        public EventHandler<EventArgs>[] Movement;


        DrawButtons drawButons;

        public SelectLevel(Game1 g1)
            : base(g1)
        {
            // The title song is loaded and started only when the game owns the media player and
            // nothing is playing, so music already running carries on.
            if((MediaPlayer.GameHasControl == true )&& (MediaPlayer.State == MediaState.Stopped))// Play if has control && stop
            {
                    game1.TitleSong = g1.Content.Load<Song>("Music\\Title");
                    MediaPlayer.Play(game1.TitleSong);
            }


            levelMenu = new MenuUpDown(game1);
            // Supplies the pulsing red-to-yellow colour of the selected dot, switching every half
            // second.
            colorChanger = new ColorChanger(Color.Red, Color.Yellow);
            colorChanger.selectionColorSwitchTime = .5f;

            font = game1.Content.Load<SpriteFont>("fonts\\Kootenay20Bold");

            drawButons = new DrawButtons(game1);





            #region levelDataLoad
            // find the highest level reached by any player on the current difficulty


            for (int players = 0; players < 4; players++)
            {
                // Easy reads maxLevel, Normal reads maxLevelHard and Hard reads maxLevelInsanity.
                // The unlocked cap is the highest of the playing heroes' values for the current
                // difficulty.
                if (!game1.playerUnits[players].Playing)
                    continue;
                switch (Game1.gameDifficulty)
                {
                    case Game1.Difficulty.Easy:
                        {
                            if (game1.playerUnits[players].playerData.maxLevel > maxLevel)
                                maxLevel = game1.playerUnits[players].playerData.maxLevel;


                        }
                        break;
                    case Game1.Difficulty.Normal:
                        {
                            if (game1.playerUnits[players].playerData.maxLevelHard > maxLevel)
                                maxLevel = game1.playerUnits[players].playerData.maxLevelHard;
                        }
                        break;
                    case Game1.Difficulty.Hard:
                        {
                            if (game1.playerUnits[players].playerData.maxLevelInsanity > maxLevel)
                                maxLevel = game1.playerUnits[players].playerData.maxLevelInsanity;


                        }
                        break;
                }
            }
            #endregion

            // Names are loaded for levels 0 to maxLevel; if level 4 fails to load while maxLevel
            // is 5, the loop stops and maxLevel becomes 3, leaving the later name slots null.
            levelNames = new String[maxLevel + 1];
            for (int level = 0; level <= maxLevel; level++)
            {
                try // to load the level data for this levelNum and register its name
                {
                    // Only the name is kept here; the full level data is loaded again when a level
                    // is chosen.
                    levelNames[level] = game1.Content.Load<LevelData>("Levels//level" + level + "//levelData").name;
                }
                catch
                {
                    // this level doesnt exist

                    // revise the DB level cap to the largest existing level
                    maxLevel = level - 1;
                    break;
                }

            }
            #region Register events
            // Backing out of the level menu runs the same path as pressing B in update.
            levelMenu.cancelAction += new EventHandler<EventArgs>(levelMenu_cancelAction);


            Map = (game1.Content.Load<Texture2D>("Screens\\Level Select\\map"));

            SelectedDot = (game1.Content.Load<Texture2D>("Screens\\Level Select\\selected"));
            UnselectedDot = (game1.Content.Load<Texture2D>("Screens\\Level Select\\unselected"));

            Levels = new Texture2D[11];
            LevelLocs = new Vector2[11];
            LevelDotLocs = new Vector2[11];

            // Twelve movement slots against eleven map pieces, because level 0 has a slot but no
            // piece.
            Movement = new EventHandler<EventArgs>[12];

            // From level 0 only Down moves, stepping to index 1.
            Movement[0] = Movement[0] + DownAdd;
            Levels[0] = (game1.Content.Load<Texture2D>("Screens\\Level Select\\level1"));
            LevelLocs[0] = new Vector2(163, 84);
            // Each dot position is an offset from its map piece, so moving a piece moves its dot
            // with it.
            LevelDotLocs[0] = new Vector2((float)(LevelLocs[0].X + 20), (float)(LevelLocs[0].Y + 75));


            // Index 1 has three handlers: Down and Right both advance to index 2, and Up returns
            // to index 0.
            Movement[1] = Movement[1] + DownAdd;

            Movement[1] = Movement[1] + UpSubtract;

            Movement[1] = Movement[1] + RightAdd;
            Levels[1] = (game1.Content.Load<Texture2D>("Screens\\Level Select\\level2"));
            LevelLocs[1] = new Vector2(189, (179));
            LevelDotLocs[1] = new Vector2((float)(LevelLocs[1].X + 101), (float)(LevelLocs[1].Y + 37));


            Movement[2] = Movement[2] + LeftSubtract;

            Movement[2] = Movement[2] + RightAdd;
            Levels[2] = (game1.Content.Load<Texture2D>("Screens\\Level Select\\level3"));
            LevelLocs[2] = new Vector2(338, (166));
            LevelDotLocs[2] = new Vector2((float)(LevelLocs[2].X + 91), (float)(LevelLocs[2].Y + 11));


            Movement[3] = Movement[3] + LeftSubtract;
            Movement[3] = Movement[3] + RightAdd;
            Levels[3] = (game1.Content.Load<Texture2D>("Screens\\Level Select\\level4"));
            LevelLocs[3] = new Vector2(470, (96));
            LevelDotLocs[3] = new Vector2((float)(LevelLocs[3].X + 103), (float)(LevelLocs[3].Y + 5));



            // From index 4, Left goes back to 3 and Down goes on to 5; each slot pairs the
            // direction the path arrives from with the one it leaves by.
            Movement[4] = Movement[4] + LeftSubtract;
            Movement[4] = Movement[4] + DownAdd;
            Levels[4] = (game1.Content.Load<Texture2D>("Screens\\Level Select\\level5"));
            LevelLocs[4] = new Vector2(592, (105));
            LevelDotLocs[4] = new Vector2((float)(LevelLocs[4].X + 2), (float)(LevelLocs[4].Y + 101));


            Movement[5] = Movement[5] + UpSubtract;
            Movement[5] = Movement[5] + DownAdd;
            Levels[5] = (game1.Content.Load<Texture2D>("Screens\\Level Select\\level6"));
            LevelLocs[5] = new Vector2(586, (225));
            LevelDotLocs[5] = new Vector2((float)(LevelLocs[5].X + 2), (float)(LevelLocs[5].Y + 80));


            Movement[6] = Movement[6] + UpSubtract;
            Movement[6] = Movement[6] + RightAdd;
            Levels[6] = (game1.Content.Load<Texture2D>("Screens\\Level Select\\level7"));
            LevelLocs[6] = new Vector2(639, (200));
            LevelDotLocs[6] = new Vector2((float)(LevelLocs[6].X + 182), (float)(LevelLocs[6].Y + 4));


            Movement[7] = Movement[7] + LeftSubtract;
            Movement[7] = Movement[7] + DownAdd;
            Levels[7] = (game1.Content.Load<Texture2D>("Screens\\Level Select\\level8"));
            LevelLocs[7] = new Vector2(820, (222));
            LevelDotLocs[7] = new Vector2((float)(LevelLocs[7].X + 3), (float)(LevelLocs[7].Y + 84));


            Movement[8] = Movement[8] + UpSubtract;
            Movement[8] = Movement[8] + DownAdd;
            Levels[8] = (game1.Content.Load<Texture2D>("Screens\\Level Select\\level9"));
            LevelLocs[8] = new Vector2(515, (327));
            LevelDotLocs[8] = new Vector2((float)(LevelLocs[8].X + 105), (float)(LevelLocs[8].Y + 282));


            Movement[9] = Movement[9] + UpSubtract;
            Movement[9] = Movement[9] + LeftSubtract;
            Movement[9] = Movement[9] + RightAdd;
            Levels[9] = (game1.Content.Load<Texture2D>("Screens\\Level Select\\level10"));
            LevelLocs[9] = new Vector2(673, (505));
            LevelDotLocs[9] = new Vector2((float)(LevelLocs[9].X + 184), (float)(LevelLocs[9].Y + 4));



            Movement[10] = Movement[10] + LeftSubtract;
            Movement[10] = Movement[10] + RightAdd;
            Levels[10] = (game1.Content.Load<Texture2D>("Screens\\Level Select\\level11"));
            LevelLocs[10] = new Vector2(917, (463));
            LevelDotLocs[10] = new Vector2((float)(LevelLocs[10].X + 68), (float)(LevelLocs[10].Y + 18));


            // The last slot can only step back, so it never advances past index 11.
            Movement[11] = Movement[11] + LeftSubtract;


            // With twelve slots the cap is at most 11, so Movement[selectedLevel] stays in range.
            maxLevel = (int)MathHelper.Min(Movement.Length - 1, maxLevel);


            if (game1.LastLevelName != null)
                selectedLevel = (int)game1.LastLevelNumber;

            // The cursor starts on the highest level available.
            selectedLevel = (int)MathHelper.Clamp(maxLevel, 0, Movement.Length - 1); // last level avaliable

            #endregion



        }
        /// <summary>
        /// Removes this screen and returns to player selection, either by re-enabling the existing
        /// screen and rebuilding its four menus so hero stats are kept, or by adding a new one.
        /// </summary>
        void levelMenu_cancelAction(object sender, EventArgs e)
        {
            game1.RemoveState(this);

            // ensure no null can happen, but want to make sure select player does not try to create player parameters
            if (game1.enableGameState(typeof(SelectPlayer)))
            {
                // do not clear characters stats on a cancel back to select player, just recreate the menus so the player can begin to activate devices and such

                for (int i = 0; i < 4; i++)
                    ((SelectPlayer)game1.gameStates.Find(o => (typeof(SelectPlayer) == o.GetType()))).createMenu(i);

            }
            else
                game1.AddState(new SelectPlayer(game1, false));
        }
        /// <summary>
        /// Any load or construction failure is swallowed, so LastLevelName and LastLevelNumber
        /// change only after LevelDetails has been added.
        /// </summary>
        void levelSelected()
        {
            try
            {
                levelData = (game1.Content.Load<LevelData>("Levels//level" + selectedLevel + "//levelData"));
                game1.AddState(new LevelDetails(game1, levelData));

                game1.LastLevelName = ("Levels//level" + selectedLevel + "//levelData");
                game1.LastLevelNumber = selectedLevel;
                
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each handler below polls the combined input of all players and ignores its arguments;
        /// Add handlers stop at maxLevel and Subtract handlers at 0.
        /// </summary>
        void UpAdd(object sender, EventArgs e)
        {
            if (game1.inputAll.wasButtonPressed(Buttons.LeftThumbstickUp) || game1.inputAll.wasButtonPressed(Buttons.DPadUp))
            {
                if (selectedLevel + 1 <= maxLevel)
                    selectedLevel++;
            }


        }
        void DownAdd(object sender, EventArgs e)
        {
            if (game1.inputAll.wasButtonPressed(Buttons.LeftThumbstickDown) || game1.inputAll.wasButtonPressed(Buttons.DPadDown))
            {
                if (selectedLevel + 1 <= maxLevel)
                    selectedLevel++;
            }
        }

        void UpSubtract(object sender, EventArgs e)
        {
            if (game1.inputAll.wasButtonPressed(Buttons.LeftThumbstickUp) || game1.inputAll.wasButtonPressed(Buttons.DPadUp))
            {
                if (selectedLevel - 1 >= 0)
                    selectedLevel--;
            }
        }
        void DownSubtract(object sender, EventArgs e)
        {
            if (game1.inputAll.wasButtonPressed(Buttons.LeftThumbstickDown) || game1.inputAll.wasButtonPressed(Buttons.DPadDown))
            {
                if (selectedLevel - 1 >= 0)
                    selectedLevel--;
            }
        }


        void RightAdd(object sender, EventArgs e)
        {
            if (game1.inputAll.wasButtonPressed(Buttons.LeftThumbstickRight) || game1.inputAll.wasButtonPressed(Buttons.DPadRight))
            {
                if (selectedLevel + 1 <= maxLevel)
                    selectedLevel++;
            }
        }
        void LeftAdd(object sender, EventArgs e)
        {
            if (game1.inputAll.wasButtonPressed(Buttons.LeftThumbstickLeft) || game1.inputAll.wasButtonPressed(Buttons.DPadLeft))
            {
                if (selectedLevel + 1 <= maxLevel)
                    selectedLevel++;
            }
        }



        void RightSubtract(object sender, EventArgs e)
        {
            if (game1.inputAll.wasButtonPressed(Buttons.LeftThumbstickRight) || game1.inputAll.wasButtonPressed(Buttons.DPadRight))
            {
                if (selectedLevel - 1 >= 0)
                    selectedLevel--;
            }
        }
        void LeftSubtract(object sender, EventArgs e)
        {
            if (game1.inputAll.wasButtonPressed(Buttons.LeftThumbstickLeft) || game1.inputAll.wasButtonPressed(Buttons.DPadLeft))
            {
                if (selectedLevel - 1 >= 0)
                    selectedLevel--;
            }
        }


        public override void update(GameTime gametime)
        {
            colorChanger.Update(gametime);

            // Only the handlers registered for the current level run, so directions not listed for
            // that slot do nothing there.
            Movement[selectedLevel].Invoke(null, null);

            if (game1.inputAll.wasButtonPressed(Buttons.A))
            {
                // Clearing enableUpdateState stops further input while the details screen is open
                // and also hides the label and prompts in draw.
                enableUpdateState = false;
                levelSelected();
            }


            // Upgrading is offered only once a level beyond the first is unlocked; this screen
            // then stops both drawing and updating under the upgrade screen.
            if (maxLevel > 0 && (game1.inputAll.wasButtonPressed(Buttons.Y)))
            {
                enableDrawState = false;
                enableUpdateState = false;
                game1.AddState(new Levelup(game1));
            }
            if (game1.inputAll.wasButtonPressed(Buttons.B))
            {
                levelMenu_cancelAction(null, null);
            }

            base.update(gametime);
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Map, Vector2.Zero, Color.White);

            // Level 0's dot sits at a fixed spot because it has no map piece entry.
            if (selectedLevel == 0)
                spriteBatch.Draw(SelectedDot, new Vector2(150, 66), colorChanger.color);
            else
                spriteBatch.Draw(UnselectedDot, new Vector2(150, 66), Color.White);

            // Piece i belongs to level i + 1, so with maxLevel 3 pieces 0 to 2 are drawn, one for
            // each unlocked level after the first.
            for (int i = 0; i < maxLevel; i++)
            {
                if (i < Levels.Length)
                {
                    spriteBatch.Draw(Levels[i], LevelLocs[i], Color.White);


                    // Subtracting one maps the selected level onto this piece's dot.
                    if (selectedLevel - 1 == i)
                        spriteBatch.Draw(SelectedDot, LevelDotLocs[i], colorChanger.color);
                    else
                        spriteBatch.Draw(UnselectedDot, LevelDotLocs[i], Color.White);
                }
            }



            if (enableUpdateState)
            {
                // The label counts from 1, so index 2 reads "Level 3: " followed by its loaded
                // name.
                string level = "Level " + (selectedLevel + 1).ToString() + ": " + levelNames[selectedLevel];

                if (selectedLevel - 1 >= 0)
                {

                    // Backing box centred 31 px right of the dot: text 200 px wide scales to 150,
                    // giving width 158 and left edge dotX - 75 - 10 + 37 = dotX - 48.
                    spriteBatch.Draw(Mask, new Rectangle((int)(LevelDotLocs[selectedLevel - 1].X - font.MeasureString(level).X / 2 * .75f - 10 + 37), (int)(LevelDotLocs[selectedLevel - 1].Y - 43), (int)(font.MeasureString(level).X * .75f + 8), 36), Color.White);
                    spriteBatch.Draw(Mask, new Rectangle((int)(LevelDotLocs[selectedLevel - 1].X - font.MeasureString(level).X / 2 * .75f - 10 + 37), (int)(LevelDotLocs[selectedLevel - 1].Y - 43), (int)(font.MeasureString(level).X * .75f + 8), 36), Color.White);

                    // Outer box reaching 6 px further on each side and 7 px further above and
                    // below the inner one, forming a border.
                    spriteBatch.Draw(Mask, new Rectangle((int)(LevelDotLocs[selectedLevel - 1].X - font.MeasureString(level).X / 2 * .75f - 10 + 31), (int)(LevelDotLocs[selectedLevel - 1].Y - 50), (int)(font.MeasureString(level).X * .75f + 20), 50), Color.White);

                    // Text drawn at 0.75 scale from dotX - scaledWidth / 2 + 31, so its centre
                    // lines up with both boxes.
                    spriteBatch.DrawString(font, level, LevelDotLocs[selectedLevel - 1] - new Vector2(font.MeasureString(level).X / 2* .75f - 31f, 40), Color.White,0f, Vector2.Zero, .75f, SpriteEffects.None,0f);
                }
                    
                else
                {
                    // Same label layout as above, anchored on level 0's fixed dot position.
                    spriteBatch.Draw(Mask, new Rectangle((int)(new Vector2(150, 66).X - font.MeasureString(level).X / 2 * .75f - 10 + 37), (int)(new Vector2(150, 66).Y - 43), (int)(font.MeasureString(level).X * .75f + 8), 36), Color.White);
                    spriteBatch.Draw(Mask, new Rectangle((int)(new Vector2(150, 66).X - font.MeasureString(level).X / 2 * .75f - 10 + 37), (int)(new Vector2(150, 66).Y - 43), (int)(font.MeasureString(level).X * .75f + 8), 36), Color.White);
                    spriteBatch.Draw(Mask, new Rectangle((int)(new Vector2(150, 66).X - font.MeasureString(level).X / 2 * .75f - 10 + 31), (int)(new Vector2(150, 66).Y - 50), (int)(font.MeasureString(level).X * .75f + 20), 50), Color.White);

                    spriteBatch.DrawString(font, level, new Vector2(150, 66) - new Vector2(font.MeasureString(level).X / 2 * .75f - 31, 40), Color.White,0f, Vector2.Zero, .75f, SpriteEffects.None,0f);

                }
                drawButons.DrawInStringShadow("", " to Select Level", font, Color.White, drawButons.A_Big, spriteBatch, new Vector2(198, 547), .85f,.5f);
                    // This prompt follows the same maxLevel test as the Y handling in update.
                    if (maxLevel>0)
                drawButons.DrawInStringShadow("", " to visit Smitty and Upgrade!", font, Color.White, drawButons.Y_Button, spriteBatch, new Vector2(271, 595), .85f, .5f);
                    drawButons.DrawInStringShadow("", " to Return to Character Selection", font, Color.White, drawButons.B_Big, spriteBatch, new Vector2(294, 641), .85f,.5f);

            }
                

            base.draw(spriteBatch);

        }

        

    }




}
