/*
 * Options screen that uses a MenuUpDown to set SFX and music volume, and outside the pause menu
 * also difficulty, Credits and Help. Each volume is a left-right submenu of eleven entries, and
 * its selected index is the volume times ten. Update copies those indexes back into game1 and
 * MediaPlayer every frame, and draw shows them as tick bars. The type passed to the constructor
 * picks the mode. From Pause, assets load through the Pause screen's ContentManager and only the
 * pausing player's input counts; otherwise menu items 2 to 4 are added. Cancel saves and
 * re-enables the screen of that type.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using MyDataTypes;
using Primitives;

namespace Corrupted
{
    class Options : GameScreen  {

        /// <summary>
        /// The screen type to re-enable on cancel. typeof(Pause) also switches the constructor into
        /// the reduced pause mode.
        /// </summary>
        private Type type;

        private MenuUpDown menu;
        private Texture2D Tick, TickSelected, background;
        /// <summary>
        /// Draws the underline beneath the title. It works outside the SpriteBatch, which is why
        /// draw ends and restarts the batch around it.
        /// </summary>
        private PrimitiveBatch primitiveBatch;
        private DrawButtons drawButtons;
        private bool FromPause=false;
        private Texture2D titleImage;

        public Options(Game1 g1, Type tp)
            : base(g1)
        {
            primitiveBatch = new PrimitiveBatch(game1.GraphicsDevice);
            type = tp;

            // Menu item order matters: 0 is SFX, 1 is music, 2 is difficulty, 3 is Credits and 4
            // is Help. Both update and draw index the items by these numbers.
            menu = new MenuUpDown(game1);
            menu.colorChanger.color1 = Color.Red;
            menu.colorChanger.color2 = Color.WhiteSmoke;
            menu.AddLeftRightSubMenuItem();//0
            // Eleven entries give the indexes 0 to 10. Their text and positions are never drawn;
            // draw shows the value as ticks instead.
            menu.AddSubMenuItem(0, "", new Vector2(700, 200), null);
            menu.AddSubMenuItem(0, "", new Vector2(700, 20), null);
            menu.AddSubMenuItem(0, "", new Vector2(700, 200), null);
            menu.AddSubMenuItem(0, "", new Vector2(700, 200), null);
            menu.AddSubMenuItem(0, "", new Vector2(700, 200), null);
            menu.AddSubMenuItem(0, "", new Vector2(700, 200), null);
            menu.AddSubMenuItem(0, "", new Vector2(700, 200), null);
            menu.AddSubMenuItem(0, "", new Vector2(700, 200), null);
            menu.AddSubMenuItem(0, "", new Vector2(700, 200), null);
            menu.AddSubMenuItem(0, "", new Vector2(700, 200), null);
            menu.AddSubMenuItem(0, "", new Vector2(700, 200), null);
            // The volume becomes an index rounded to the nearest whole number; for example, 0.7
            // gives 7.
            menu.menuItems[0].subMenu.selectedItem = Convert.ToInt32(game1.SFXVolume * 10);
            menu.AddLeftRightSubMenuItem();//1
            menu.AddSubMenuItem(1, "", new Vector2(700, 200), null);
            menu.AddSubMenuItem(1, "", new Vector2(700, 20), null);
            menu.AddSubMenuItem(1, "", new Vector2(700, 200), null);
            menu.AddSubMenuItem(1, "", new Vector2(700, 200), null);
            menu.AddSubMenuItem(1, "", new Vector2(700, 200), null);
            menu.AddSubMenuItem(1, "", new Vector2(700, 200), null);
            menu.AddSubMenuItem(1, "", new Vector2(700, 200), null);
            menu.AddSubMenuItem(1, "", new Vector2(700, 200), null);
            menu.AddSubMenuItem(1, "", new Vector2(700, 200), null);
            menu.AddSubMenuItem(1, "", new Vector2(700, 200), null);
            menu.AddSubMenuItem(1, "", new Vector2(700, 200), null);
            
            menu.menuItems[1].subMenu.selectedItem = Convert.ToInt32(game1.MusicVolume * 10);
            // Pressing cancel is the only way out of this screen shown here, and it also saves the
            // settings.
            menu.cancelAction += new EventHandler<EventArgs>(menu_cancelAction);
            
            Random rand;
            if (type == typeof(Pause))
            {
               
                FromPause = true;
                PlayerIndex player=0;

                // Every state in game1 is searched. If there are several Pause states, the last
                // one supplies the player and assets. If there is none, player stays at index 0.
                foreach (GameState gs in game1.gameStates)
                {
                    if (gs.GetType() == typeof(Pause))
                    {
                        player = ((Pause)gs).playerIndex;
                        Tick = ((Pause)gs).Content.Load<Texture2D>("Screens\\LevelUp\\Tick");
                        TickSelected = ((Pause)gs).Content.Load<Texture2D>("Screens\\LevelUp\\TickSelected");
                        rand = new Random(DateTime.Now.Millisecond);
                        // Next(1, 7) gives 1 to 6, one for each loading background.
                        int chosen=rand.Next(1, 7);
                        background = ((Pause)gs).Content.Load<Texture2D>("screens//loading//Loading" + chosen);

                        font = ((Pause)gs).Content.Load<SpriteFont>("fonts\\Kootenay24");
                        drawButtons = new DrawButtons(((Pause)gs).Content);
                        titleImage = ((Pause)gs).Content.Load<Texture2D>("screens//options");
                        
                    }
                }
                // Only the pausing player can move the menu or change either volume.
                menu.AcceptAllPlayerInput = false;
                menu.playerIndex = player;
                menu.menuItems[0].subMenu.playerIndex = player;
                menu.menuItems[0].subMenu.AcceptAllPlayerInput = false;
                menu.menuItems[1].subMenu.playerIndex = player;
                menu.menuItems[1].subMenu.AcceptAllPlayerInput = false;
            }
            else
            {
                // Difficulty is item 2. Its entries are in the order Normal, Hard, Insanity,
                // because the selected index is cast straight to and from Game1.Difficulty.
                menu.AddLeftRightSubMenuItem();//2
                menu.AddSubMenuItem(2, "Normal", new Vector2(450, 400), null);
                menu.AddSubMenuItem(2, "Hard", new Vector2(450+155, 400), null);
                menu.AddSubMenuItem(2, "Insanity", new Vector2(450+270, 400), null);
                menu.menuItems[2].subMenu.selectedItem =(int)Game1.gameDifficulty;
                // Credits becomes item 3 and Help item 4. The selectedItem checks in draw depend
                // on this order.
                menu.AddMenuItem("Credits", Vector2.Zero, ShowCredits);
                menu.AddMenuItem("Help", Vector2.Zero, ShowHelp);

                Tick = game1.Content.Load<Texture2D>("Screens\\LevelUp\\Tick");
                TickSelected = game1.Content.Load<Texture2D>("Screens\\LevelUp\\TickSelected");
                rand = new Random(DateTime.Now.Millisecond);
                int chosen = rand.Next(1, 7);

                font = game1.Content.Load<SpriteFont>("fonts\\Kootenay24");
                drawButtons = new DrawButtons(game1);
                titleImage = game1.Content.Load<Texture2D>("screens//options");
                
            }
        }

        /// <summary>
        /// Settings are saved first, then this screen is removed and the screen of the stored type
        /// is enabled again.
        /// </summary>
        void menu_cancelAction(object sender, EventArgs e)
        {
            game1.updateOptionsData();
            game1.RemoveState(this);
            game1.enableGameState(type);
        }

        /// <summary>
        /// This screen is hidden and its updates stop while Credits is shown on top. It stays in
        /// the state list.
        /// </summary>
        private void ShowCredits(object sender, EventArgs e)
        {
            enableDrawState = false;
            enableUpdateState = false;
            game1.AddState(new Credits(game1, false));
        }
        private void ShowHelp(object sender, EventArgs e)
        {
            enableDrawState = false;
            enableUpdateState = false;
            game1.AddState(new HelpScreen(game1));
        }

        /// <summary>
        /// Writing the values every frame makes each change take effect at once; for example, music
        /// index 4 sets MediaPlayer.Volume to 0.4.
        /// </summary>
        public override void update(GameTime gametime)
        {

            game1.SFXVolume = menu.menuItems[0].subMenu.selectedItem / 10.0f;
            game1.MusicVolume = menu.menuItems[1].subMenu.selectedItem / 10.0f;
            // Only the full menu has more than three items (five), so difficulty is written only
            // outside pause mode.
            if (menu.menuItems.Count > 3)
            {
                Game1.gameDifficulty = (Game1.Difficulty)menu.menuItems[2].subMenu.selectedItem;
            }
            MediaPlayer.Volume = game1.MusicVolume;
            menu.update(gametime);
            base.update(gametime);
            
        }


        /// <summary>
        /// The panel size follows the mode: the full menu needs a taller box for difficulty,
        /// Credits and Help. The caller must have begun spriteBatch, because the line drawing ends
        /// it and begins it again.
        /// </summary>
        public override void draw(SpriteBatch spriteBatch)
        {
            

            if (menu.menuItems.Count > 3)
            {
                spriteBatch.Draw(Mask, new Rectangle(0, 0, 1280, 720), Color.White);
                spriteBatch.Draw(Mask, new Rectangle(350, 90, 600, 530), Color.White);
            }
            else
            {
                spriteBatch.Draw(Mask, new Rectangle(350, 50, 600, 370), Color.White);
                spriteBatch.Draw(Mask, new Rectangle(0, 0, 1280, 720), Color.White);
            }
            spriteBatch.Draw(titleImage, new Vector2(480, 60), Color.White);
            spriteBatch.End();
            // Three yellow rows and then two black rows form a 3 px underline with a dark edge
            // beneath.
            primitiveBatch.DrawLine(new Vector2(490, 150), new Vector2(800, 150), Color.Yellow, Color.Yellow);
            primitiveBatch.DrawLine(new Vector2(490, 151), new Vector2(800, 151), Color.Yellow, Color.Yellow);
            primitiveBatch.DrawLine(new Vector2(490, 152), new Vector2(800, 152), Color.Yellow, Color.Yellow);
            primitiveBatch.DrawLine(new Vector2(490, 153), new Vector2(800, 153), Color.Black, Color.Black);
            primitiveBatch.DrawLine(new Vector2(490, 154), new Vector2(800, 154), Color.Black, Color.Black);

            spriteBatch.Begin();

            // A black copy offset by 2 px is drawn first as a shadow, and the label is drawn again
            // on top in its state colour.
            spriteBatch.DrawString(font, "SFX Volume", new Vector2(452, 202), Color.Black);
            spriteBatch.DrawString(font, "Music Volume", new Vector2(452, 302), Color.Black);

            // The focused row's label takes menu.SelectedItemColor and the other labels take
            // WhiteSmoke. The branches check items in the order 0, 1, 3, 2, 4.
            if (menu.selectedItem == 0)
            {
                spriteBatch.DrawString(font, "SFX Volume", new Vector2(450, 200), menu.SelectedItemColor);
                spriteBatch.DrawString(font, "Music Volume", new Vector2(450, 300), Color.WhiteSmoke);
            }
            else if (menu.selectedItem == 1)
            {
                spriteBatch.DrawString(font, "SFX Volume", new Vector2(450, 200), Color.WhiteSmoke);
                spriteBatch.DrawString(font, "Music Volume", new Vector2(450, 300), menu.SelectedItemColor);
            }
            else if (menu.selectedItem == 3)
            {
                spriteBatch.DrawString(font, "SFX Volume", new Vector2(450, 200), Color.WhiteSmoke);
                spriteBatch.DrawString(font, "Music Volume", new Vector2(450, 300), Color.WhiteSmoke);
                spriteBatch.DrawString(font, "View Credits", new Vector2(452, 472), Color.Black);
                spriteBatch.DrawString(font, "View Credits", new Vector2(450, 470), menu.SelectedItemColor);
            }
            else if (menu.selectedItem == 2)
            {
                spriteBatch.DrawString(font, "SFX Volume", new Vector2(450, 200), Color.WhiteSmoke);
                spriteBatch.DrawString(font, "Music Volume", new Vector2(450, 300), Color.WhiteSmoke);

                // While the difficulty row has focus, the chosen difficulty takes the menu's
                // highlight colour.
                for (int i = 0; i < menu.menuItems[2].subMenu.menuItems.Count; i++)
                {
                    spriteBatch.DrawString(font, menu.menuItems[2].subMenu.menuItems[i].Text, menu.menuItems[2].subMenu.menuItems[i].location + new Vector2(2, 2), Color.Black);
                    if (i == menu.menuItems[2].subMenu.selectedItem)
                    {
                        spriteBatch.DrawString(font, menu.menuItems[2].subMenu.menuItems[i].Text, menu.menuItems[2].subMenu.menuItems[i].location, menu.SelectedItemColor);
                    }
                    else
                    {
                        spriteBatch.DrawString(font, menu.menuItems[2].subMenu.menuItems[i].Text, menu.menuItems[2].subMenu.menuItems[i].location, Color.WhiteSmoke);
                    }


                }
            }
            else if (menu.selectedItem == 4)
            {
                spriteBatch.DrawString(font, "SFX Volume", new Vector2(450, 200), Color.WhiteSmoke);
                spriteBatch.DrawString(font, "Music Volume", new Vector2(450, 300), Color.WhiteSmoke);
               
                spriteBatch.DrawString(font, "Help", new Vector2(452, 542), Color.Black);
                spriteBatch.DrawString(font, "Help", new Vector2(450, 540), menu.SelectedItemColor);
            }

            if (menu.menuItems.Count > 3)
            {
                if (menu.selectedItem != 2)
                {
                    // While the difficulty row does not have focus, the current difficulty is
                    // still shown, but in yellow.
                    for (int i = 0; i < menu.menuItems[2].subMenu.menuItems.Count; i++)
                    {
                        spriteBatch.DrawString(font, menu.menuItems[2].subMenu.menuItems[i].Text, menu.menuItems[2].subMenu.menuItems[i].location + new Vector2(2, 2), Color.Black);
                        if (i == menu.menuItems[2].subMenu.selectedItem)
                        {
                            spriteBatch.DrawString(font, menu.menuItems[2].subMenu.menuItems[i].Text, menu.menuItems[2].subMenu.menuItems[i].location, Color.Yellow);
                        }
                        else
                        {
                            spriteBatch.DrawString(font, menu.menuItems[2].subMenu.menuItems[i].Text, menu.menuItems[2].subMenu.menuItems[i].location, Color.WhiteSmoke);
                        }


                    }
                }
                
                    // Credits and Help are drawn plainly here only when they are not focused,
                    // because the branches above have already drawn the focused one.
                    if (menu.selectedItem != 3)
                    {
                        spriteBatch.DrawString(font, "View Credits", new Vector2(452, 472), Color.Black);
                        spriteBatch.DrawString(font, "View Credits", new Vector2(450, 470), Color.WhiteSmoke);
                    }
                    if (menu.selectedItem != 4)
                    {
                       
                        spriteBatch.DrawString(font, "Help", new Vector2(452, 542), Color.Black);
                        spriteBatch.DrawString(font, "Help", new Vector2(450, 540), Color.WhiteSmoke);
                    }
               
            }

            // Ten empty ticks are spaced TickSelected.Width + 3 px apart; with a width of 20, tick
            // i sits at x = 700 + 23i.
            for (int i = 0; i < 10; i++)
            {
                spriteBatch.Draw(Tick, new Vector2(700 + (TickSelected.Width+3) * i + 2, 202), Color.Black);
                spriteBatch.Draw(Tick, new Vector2(700 + (TickSelected.Width + 3) * i, 200), Color.WhiteSmoke);
            }
            // The filled ticks cover the empty ones up to the selected index, so index 7 fills
            // seven ticks and 0 fills none.
            for (int i = 0; i < menu.menuItems[0].subMenu.selectedItem; i++)
            {
                spriteBatch.Draw(TickSelected, new Vector2(700 + (TickSelected.Width + 3) * i, 200), Color.WhiteSmoke);
            }

            for (int i = 0; i < 10; i++)
            {
                spriteBatch.Draw(Tick, new Vector2(700 + (TickSelected.Width + 3) * i + 2, 302), Color.Black);
                spriteBatch.Draw(Tick, new Vector2(700 + (TickSelected.Width + 3) * i, 300), Color.WhiteSmoke);
            }
            for (int i = 0; i < menu.menuItems[1].subMenu.selectedItem; i++)
            {
                spriteBatch.Draw(TickSelected, new Vector2(700 + (TickSelected.Width + 3) * i, 300), Color.WhiteSmoke);
            }

            // The prompt sits lower in the full menu to match its taller panel.
            if (menu.menuItems.Count > 3)
            {
                drawButtons.DrawInStringShadow("", " to Save and Return", font, Color.WhiteSmoke, drawButtons.B_Big, spriteBatch, new Vector2(780, 580), 0.9f, .5f);
            }
            else
            {
                drawButtons.DrawInStringShadow("", " to Save and Return", font, Color.WhiteSmoke, drawButtons.B_Big, spriteBatch, new Vector2(780, 380), 0.9f, .5f);
            }

            base.draw(spriteBatch);
             
        }




        
    }
}
