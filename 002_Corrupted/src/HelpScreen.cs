#region File Description
/*
 * Nov 24, 2011
 * This is where the player can view the help screen.  
 * Help is seperated as a menu and when you choose an item it scrolls up short messages that display 
 * information about different parts of the game.
 * 
 * Components used: DrawButtons, DrawButtons.  MenuUpDown.
 * 
 */
#endregion

#region Using Statements
using System;
using System.IO;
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

#endregion

namespace Corrupted
{
    /// <summary>
    /// Help screen with two entry paths: from Pause (one controlling player) or from the
    /// title/options path (any player). The ten topic handlers each build a title, text and
    /// optional images, then hand them to UpdateText, which lays out the text for draw.
    /// </summary>
    class HelpScreen : GameScreen
    {
        /// <summary>
        /// Tokens a help string can embed as {a}, {rts} and so on. Dialog maps each token to one of
        /// these, and draw maps each one to an icon.
        /// </summary>
        enum buttons { A, B, X, Y, RB, LB, RT, LT, Start, RTS, LTS };
        Menu menu;
        DrawButtons drawButtons;

        /// <summary>
        /// Offsets of where to start drawing the menu items.
        /// </summary>
        int menuItemX = 450;
        int menuItemY = 175;

        string[] helpText;
        int playerIndex;
        bool ShowingText, FromPause;

        //Help Dialog File Parsing
        string Title;
        string Text;
        List<string> dialogsLines;
        /// <summary>
        /// Keyed by the screen position of each icon. Two icons at the exact same position would
        /// make Add throw, but every icon sits on its own line slot or further along the line.
        /// </summary>
        Dictionary<Vector2, buttons> ButtonsDialog = new Dictionary<Vector2, buttons>();

        Texture2D background, title;
        SpriteFont font2;
        ContentManager Content;
        /// <summary>
        /// Dialog text is drawn from this origin. DialogWidth is a character count, not pixels, so
        /// wrapping is by string length.
        /// </summary>
        int DialogStartX = 150;
        int DialogStartY = 130;
        int DialogWidth = 85;

        /// <summary>
        /// Parallel lists: Images[i] is drawn at ImagesLoction[i]. UpdateText fills both from
        /// arrays, so the arrays must be the same length or draw will index past the end.
        /// </summary>
        List<Texture2D> Images = new List<Texture2D>();
        List<Vector2> ImagesLoction = new List<Vector2>();

        /// <summary>
        ///  Constructor is called from the Pause screen.
        /// </summary>
        /// <param name="g1"></param>
        /// <param name="_Content"></param>
        /// <param name="pIndex"></param>
        public HelpScreen(Game1 g1, ContentManager _Content, int pIndex)
            : base(g1)
        {
            Content = _Content;

            //The background is supposed to be a random picture from the loading screen pics.
            Random rand = new Random(DateTime.Now.Millisecond);
            // The upper bound of Next is exclusive, so this picks one of Loading1 to Loading6.
            int pic = rand.Next(1, 7);

            // Decides which Controls constructor ShowControls uses. It also selects the
            // pause-return path, as opposed to the options-return path wired up in the other
            // constructor.
            FromPause = true;
            background = Content.Load<Texture2D>("screens//loading//Loading" + pic.ToString());
            title = Content.Load<Texture2D>("screens//help");

            font = _Content.Load<SpriteFont>("fonts//Kootenay24");
            font2 = _Content.Load<SpriteFont>("fonts//FloatingDamage");
            drawButtons = new DrawButtons(_Content);

            playerIndex = pIndex;

            helpText = new string[10];

            // We use the MenuUpDown definition since for this screen it is more appropriate.
            // Up/Down scrolls between selections and A accepts, etc...
            // Its also 2 player capable.
            menu = new MenuUpDown(game1);

            // We want the Menu screen to allow only the current player to control it.
            // If we wanted both to control it then we could set AcceptAllPlayerInput
            // to allow both player to control it.  Allowing the other player to take control
            // when the first releases control.

            // We have set the color changer so that we know when a selection is made and
            // shows as red.  Red = selected.
            menu.colorChanger.color1 = Color.Red;
            menu.colorChanger.color2 = Color.WhiteSmoke;

            // We set the playerIndex of the player we want controlling the menu.  The playerindex 
            // we passed in.
            menu.playerIndex = (PlayerIndex)playerIndex;

            // We added this Back action so we can escape the menu and invoke our own action.
            menu.cancelAction += new EventHandler<EventArgs>(ReturnToGame);

            // We add all the menu items here.
            // For each menu item, we need the string to be displayed, the Position on the screen
            // of the string, and then name of the method that should be called which handles the 
            // action for that menu item.
            menu.AddMenuItem("Controls Layout", new Vector2(menuItemX, menuItemY), ShowControls);
            // Items are stacked one font line apart. With menuItemY = 175 and a LineSpacing of,
            // say, 40, the tenth item lands at 175 + 360 = 535.
            menu.AddMenuItem("Movement and Blocking", new Vector2(menuItemX, menuItemY + font.LineSpacing), ShowTextMovement);
            menu.AddMenuItem("Melee and Ranged Combat", new Vector2(menuItemX, menuItemY + font.LineSpacing * 2), ShowTextMeleeCombat);
            menu.AddMenuItem("Health and Health Stones", new Vector2(menuItemX, menuItemY + font.LineSpacing * 3), ShowHealth);
            menu.AddMenuItem("Super Attacks", new Vector2(menuItemX, menuItemY + font.LineSpacing * 4), ShowTextSuperAttacks);
            menu.AddMenuItem("Combo Mulitpier and Super Meter", new Vector2(menuItemX, menuItemY + font.LineSpacing * 5), ShowTextMultipier);
            menu.AddMenuItem("Corruption", new Vector2(menuItemX, menuItemY + font.LineSpacing * 6), ShowTextCorruption);
            menu.AddMenuItem("Inferno and Frost", new Vector2(menuItemX, menuItemY + font.LineSpacing * 7), ShowTextInferno);
            menu.AddMenuItem("Focus", new Vector2(menuItemX, menuItemY + font.LineSpacing * 8), ShowTextFocus);
            menu.AddMenuItem("Tips", new Vector2(menuItemX, menuItemY + font.LineSpacing * 9), ShowTextTips);

        }//end constructor

        /// <summary>
        /// This is pretty much Used if you use the help menu from the Title Screen.
        /// </summary>
        /// <param name="g1"></param>
        public HelpScreen(Game1 g1)
            : base(g1)
        {
            //The background is supposed to be a random picture from the loading screen pics.
            Random rand = new Random(DateTime.Now.Millisecond);
            int pic = rand.Next(1, 7);

            title = game1.Content.Load<Texture2D>("screens//help");

            FromPause = false;
            background = game1.Content.Load<Texture2D>("screens//loading//Loading" + pic.ToString());

            Content = game1.Content;
            font = game1.Content.Load<SpriteFont>("fonts//Kootenay24");
            font2 = game1.Content.Load<SpriteFont>("fonts//FloatingDamage");
            drawButtons = new DrawButtons(game1.Content);

            helpText = new string[10];

            menu = new MenuUpDown(game1);

            menu.colorChanger.color1 = Color.Red;
            menu.colorChanger.color2 = Color.WhiteSmoke;
            // Without a single owning player, any controller can drive this menu. The pause
            // constructor instead pins control to pIndex.
            menu.AcceptAllPlayerInput = true;


            // We added this Back action so we can escape the menu and invoke our own action.
            menu.cancelAction += new EventHandler<EventArgs>(ReturnToOptions);

            // We add all the menu items here
            menu.AddMenuItem("Controls Layout", new Vector2(menuItemX, menuItemY), ShowControls);
            menu.AddMenuItem("Movement and Blocking", new Vector2(menuItemX, menuItemY + font.LineSpacing), ShowTextMovement);
            menu.AddMenuItem("Melee and Ranged Combat", new Vector2(menuItemX, menuItemY + font.LineSpacing * 2), ShowTextMeleeCombat);
            menu.AddMenuItem("Health and Health Stones", new Vector2(menuItemX, menuItemY + font.LineSpacing * 3), ShowHealth);
            menu.AddMenuItem("Super Attacks", new Vector2(menuItemX, menuItemY + font.LineSpacing * 4), ShowTextSuperAttacks);
            menu.AddMenuItem("Combo Mulitpier and Super Meter", new Vector2(menuItemX, menuItemY + font.LineSpacing * 5), ShowTextMultipier);
            menu.AddMenuItem("Corruption", new Vector2(menuItemX, menuItemY + font.LineSpacing * 6), ShowTextCorruption);
            menu.AddMenuItem("Inferno and Frost", new Vector2(menuItemX, menuItemY + font.LineSpacing * 7), ShowTextInferno);
            menu.AddMenuItem("Focus", new Vector2(menuItemX, menuItemY + font.LineSpacing * 8), ShowTextFocus);
            menu.AddMenuItem("Tips", new Vector2(menuItemX, menuItemY + font.LineSpacing * 9), ShowTextTips);
        }//end constructor

        /// <summary>
        /// Back button was pressed, return to Pause Menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReturnToGame(object sender, EventArgs e)
        {
            // The screen removes itself before re-enabling Pause. Pause was only disabled, so it
            // resumes in its existing state.
            game1.RemoveState(this);
            game1.enableGameState(typeof(Pause));
        }

        /// <summary>
        /// Go back to the options menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReturnToOptions(object sender, EventArgs e)
        {
            game1.RemoveState(this);
            game1.enableGameState(typeof(Options));
        }//end

        /// <summary>
        /// Loads the help text for melee and ranged combat.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowTextMeleeCombat(object sender, EventArgs e)
        {
            Texture2D[] images = { Content.Load<Texture2D>("CutScenes\\Portraits\\attackdemo") };
            Vector2[] imagesLocation = { new Vector2(550, 210) };

            string title = "Melee and Ranged Combat";

            // The runs of blank lines are deliberate vertical gaps that leave room for the
            // portrait drawn at imagesLocation. Editing either the text or the position moves the
            // text relative to the picture.
            string displayText = "MELEE COMBAT: HOLD {rts} in the direction of an enemy to swing your swords. Keep holding {rts} to quickly swing again.\r\n\r\n\r\n\r\n" +
                                 "\r\n\r\nHold and rotate {rts}  in the direction of enemies instead of tapping.  Provided you keep hitting enemies you can swing 3 times quickly before pausing for a rest.\r\n\r\n" +
                                "RANGED COMBAT: HOLD the {lt} to enter Ranged Mode and then HOLD {rts} in the direction you want to shoot an arrow. Continue holding {rts} to shoot more arrows.  To shoot in other directions just rotate the stick. You do not have to tap this stick everytime you want to shoot an arrow.  Just keep the {rts} held in the direction of your enemies! You can also use {lts} to move around while shooting";

            // images and imagesLocation are passed in the opposite order from the UpdateText
            // signature, which takes locations third and textures fourth.
            UpdateText(title, displayText, imagesLocation, images);
        }

        private void ShowTextMovement(object sender, EventArgs e)
        {
            string title = "Movement and Blocking";

            string displayText = "\r\n\r\nMOVEMENT: Use {lts} to move your player around the screen.  Your movement speed can be upgraded with the FRENZY skill.\r\n\r\n" +
                                 "\r\nBLOCKING: If you get surrounded it's very easy for enemies to lock you down and prevent you from attacking.  HOLDING {rt} will summon your Infernal Shield and allow you to regain your composure.  You can also use {lts} to move around while blocking. NOTE: Your Infernal Shield will only absorb some damage, but it can be upgraded.";

            UpdateText(title, displayText, null, null);
        }

        private void ShowHealth(object sender, EventArgs e)
        {
            Texture2D[] images = { Content.Load<Texture2D>("CutScenes\\Portraits\\Health"),
                                 Content.Load<Texture2D>("CutScenes\\Portraits\\HealthStones")};
            Vector2[] imagesLocation = { new Vector2(270, 230), new Vector2(650, 230) };

            string title = "Health and Health Stones";

            string displayText = "HEALTH: The RED BAR on your HUD is your HEALTH BAR.  When this bar runs out you are dead.  If you die while holding a Health Stone your Corruption Bar, Super Attack Meter and Multiplier will all be emptied and you will come back to life.  \r\n\r\n\r\n" +
                                 "\r\n\r\nHEALTH STONES: Hit {a} to use a HEALTH STONE.  You can find them around levels or they are dropped by enemies. To start you can carry 1 Stone, but that can be upgraded with FOCUS.\r\n\r\n" +
                                 "HEALTH STONES can also revive dead players.  Stand near a dead player and hit {y} to get them back in the action.  If the bar above the dead player's head empties then they will be removed from the level. If the level is completed they will still gain any gold they collected before being removed.";

            UpdateText(title, displayText, imagesLocation, images);
        }

        private void ShowTextMultipier(object sender, EventArgs e)
        {
            Texture2D[] images = { Content.Load<Texture2D>("CutScenes\\Portraits\\Multiplier"),
                                 Content.Load<Texture2D>("CutScenes\\Portraits\\SuperMeter")};
            Vector2[] imagesLocation = { new Vector2(550, 230), new Vector2(550, 450) };

            string title = "Combo Multipier and Super Meter";

            string displayText = "COMBO MULTIPLIER: Chaining hits together, without taking damage, increases your COMBO MULTIPLIER.  Getting hit drops your COMBO MULTIPLIER back to 1x.  NOTE: Getting hit with your Infernal Shield up does not cause your COMBO MILTIPLIER to drop.\r\n\r\n\r\n" +
                                 "\r\n\r\n\r\n\r\nSUPER METER: If your SUPER METER is full you can launch a SUPER ATTACK!  A voice will tell you when your Super Meter is full and it will also flash red on your HUD.";

            UpdateText(title, displayText, imagesLocation, images);
        }

        private void ShowTextSuperAttacks(object sender, EventArgs e)
        {
            string title = "Super Attacks";

            string displayText = "\r\n\r\nCYCLONE SUPER ATTACK: Hit {rb} to use your CYCLONE ATTACK. Use {lts} to move during this attack. The duration is increased by upgrading melee skills.\r\n\r\n" +
                                 "\r\nBARRAGE SUPER ATTACK: Hit the {lb} to initiate the BARRAGE Super Attack. You can control it's direction by rotating {rts} in different directions.  The duration is increased by upgrading ranged skills";

            UpdateText(title, displayText, null, null);
        }

        private void ShowTextCorruption(object sender, EventArgs e)
        {
            Texture2D[] images = { Content.Load<Texture2D>("CutScenes\\Portraits\\CorruptionBar")};
            Vector2[] imagesLocation = { new Vector2(550, 230) };

            string title = "Corruption";

            string displayText = "\r\nCORRUPTION BAR: The purple bar under your Heath Bar is your Corruption Bar.  When you kill enemies their souls fill up your Corruption Bar.\r\n\r\n\r\n" +
                                 "\r\n\r\n\r\n\r\nCORRUPTION POWERS: Your Corruption Powers add different effects to your Melee, Ranged and Super abilities. While active Corruption Powers drain the Corruption Bar.  To fill it back up you'll need to kill more enemies.";


            UpdateText(title, displayText, imagesLocation, images);
        }



        private void ShowTextInferno(object sender, EventArgs e)
        {
            string title = "Inferno and Frost";

            string displayText = "\r\n\r\nINFERNO CORRUPTION: Hit {b} to turn on/off INFERNO.  INFERNO adds fire damage as well as the chance to set enemies on fire.  Enemies on fire take additional damage and have a chance to set other enemies on fire.\r\n\r\n\r\n" +
                                 "\r\nFROST CORRUPTION: Hit {x} to turn on/off FROST.  FROST slows the movement and attack speeds of the enemies you hit.  FROST also has a chance to freeze enemies.  Frozen enemies take additional damage while frozen.";
            UpdateText(title, displayText, null, null);
        }

        private void ShowTextFocus(object sender, EventArgs e)
        {
            string title = "Focus";

            string displayText = " \r\n\r\nFOCUS: Buying FOCUS will allow you to carry more Health Stone and with at least 1 point in FOCUS activating either Inferno or Frost will display your CORRUPTION CIRCLE beneath you.  Other players standing in your corruption circle will share in your active Corruption Power.\r\n" +
                                 "\r\nFOCUS also lets you heal other players when you use a Health Stone.  Hold {a} to display your corruption circle and then release it to heal anyone within that circle.";

            UpdateText(title, displayText, null, null);
        }

        private void ShowTextTips(object sender, EventArgs e)
        {
            string title = "Tips";

            string displayText = "\r\n- Before releasing your Infernal Shield, hold the {rts} in a direction to quickly perform an attack. This allows you to break out of crowds.\r\n" +
                                 "- Some objects (bushes, crates, pots) can be destroyed and sometimes contain gold or Health Stones.\r\n" +
                                 "- Can't move on? Look for red arrows pointing toward the last enemies that need to be killed in the area.\r\n" +
                                 "- Finding a level too hard?  Play a previous level over again to get more gold and upgrade your character.\r\n" +
                                 "- Chests are worth a lot of gold.  Each level has one or two hidden chests.  \r\n" +
                                 "- At the end of the level, when Success appears on the screen, the whole level is unlocked.  You can go back and pick up any gold you missed.";

            UpdateText(title, displayText, null, null);
        }

        /// <summary>
        /// Creates a controls screen from the pause screen or a generic screen if you entered help from the Title Screen.
        /// </summary>
        private void ShowControls(object sender, EventArgs e)
        {
            // Update is stopped, not removed, so the menu returns when Controls re-enables it.
            // Draw also hides the menu while this flag is false.
            enableUpdateState = false;
            if (FromPause == true)
            {
                game1.AddState(new Controls(game1, Content, playerIndex));
            }
            else
            {
                game1.AddState(new Controls(game1));
            }
        }

        /// <summary>
        /// Replaces the text and images from any previous topic. Passing null images skips imageLoc
        /// entirely, so a topic without pictures can pass null for both.
        /// </summary>
        private void UpdateText(string _title, string _displayText, Vector2[] imageLoc, Texture2D[] images)
        {
            Images.Clear();
            ImagesLoction.Clear();
            if (images != null)
            {
                // Only images is checked for null. A non-null images array with a null imageLoc
                // would throw here.
                ImagesLoction.AddRange(imageLoc);
                Images.AddRange(images);

            }
            ShowingText = true;
            this.Title = _title;
            Text = _displayText;
            // Dialog must run after Text is set, because it rewrites Text in place and builds
            // dialogsLines from it.
            Dialog();
        }

        /// <summary>
        /// Called when the game should update itself.
        /// </summary>
        /// <param name="gametime">
        /// A struct containing time elapsed since the last call to update().
        /// </param>
        public override void update(GameTime gametime)
        {
            if (ShowingText)
            {
                // While text is shown, the menu gets no updates. B from any controller closes the
                // text, even when the menu is locked to one player.
                if (game1.inputAll.wasButtonPressed(Buttons.B))
                {
                    ShowingText = false;
                }
            }
            else
            {
                menu.update(gametime);
            }
            base.update(gametime);
        }//end update



        /// <summary>
        /// Takes the requested string and packs it together for display on screen.
        /// </summary>
        private void Dialog()
        {
            // Surrounds each newline with '~' so that Split turns "\n" into a standalone token.
            // For example, "a.\r\nB" splits to "a.\r", "\n", "B". The '\r' stays glued to the
            // preceding word, and consecutive newlines also produce empty tokens.
            Text = Text.Replace("\n", "~\n~");
            // Empty strings from doubled separators fall through to the word branches. Appending
            // one adds a lone space to the line, and an empty line stays empty.
            string[] words = Text.Split(new char[] { ' ', '~' });

            dialogsLines = new List<string>();
            dialogsLines.Add("");
            // i is always the index of the last line in dialogsLines. Every branch that starts a
            // new line increments i and adds a line together.
            int i = 0;
            ButtonsDialog.Clear();
            foreach (string s in words)
            {
                // For justifying the text, we must create space equivilant to the size of the button.
                // So if we found a button name, set the proper length of the space we need.
                if (s.StartsWith("{"))
                {
                    string buttonLower = s.ToLower();
                    buttons makeButton = buttons.A;
                    // Blank-character widths reserved in the wrapped line for each icon. Wide
                    // shoulder-button images get 11, face buttons 4.
                    int buttonLength = 4;

                    switch (buttonLower)
                    {
                        case "{a}": makeButton = buttons.A; buttonLength = 4;
                            break;
                        case "{b}": makeButton = buttons.B; buttonLength = 4;
                            break;
                        case "{x}": makeButton = buttons.X; buttonLength = 4;
                            break;
                        case "{y}": makeButton = buttons.Y; buttonLength = 4;
                            break;
                        case "{rb}": makeButton = buttons.RB; buttonLength = 11;
                            break;
                        case "{lb}": makeButton = buttons.LB; buttonLength = 11;
                            break;
                        case "{rt}": makeButton = buttons.RT; buttonLength = 5;
                            break;
                        case "{lt}": makeButton = buttons.LT; buttonLength = 5;
                            break;
                        case "{start}": makeButton = buttons.Start; buttonLength = 5;
                            break;
                        case "{rts}": makeButton = buttons.RTS; buttonLength = 5;
                            break;
                        case "{lts}": makeButton = buttons.LTS; buttonLength = 5;
                            break;
                    }
                    string buttonSpaces = "";
                    for (int b = 0; b < buttonLength; b++)
                    {
                        buttonSpaces += " ";
                    }

                    if (dialogsLines[i].Length == 0)
                    {
                        dialogsLines[i] = buttonSpaces;
                    }
                    else if (dialogsLines[i].Length + buttonSpaces.Length < DialogWidth)
                    {
                        dialogsLines[i] = dialogsLines[i] + " " + buttonSpaces;
                    }
                    else
                    {
                        i++;
                        dialogsLines.Add(buttonSpaces);
                    }


                    // Dictionary of all the buttons and locations they should be placed.
                    float x = DialogStartX + font2.MeasureString(dialogsLines[i]).X - font2.MeasureString(buttonSpaces).X;
                    // Uses the same 1.2 line step that draw applies whenever any icon exists. The
                    // -20 and half-height terms nudge the icon vertically onto the text baseline.
                    float y = DialogStartY + font2.LineSpacing * i * 1.2f + font2.MeasureString(buttonSpaces).Y / 2 - 20;
                    ButtonsDialog.Add(new Vector2(x, y), makeButton);
                }
                else if (s == "\n")
                {
                    i++;
                    dialogsLines.Add("");
                }
                else if (dialogsLines[i].Length == 0)
                {
                    dialogsLines[i] = s;
                }
                else if (dialogsLines[i].Length + s.Length < DialogWidth)
                {
                    dialogsLines[i] = dialogsLines[i] + " " + s;
                }
                else
                {
                    i++;
                    dialogsLines.Add(s);
                }
            }
        }

        /// <summary>
        /// Called when the game should draw itself.
        /// </summary>
        /// <param name="spriteBatch">
        /// The sprite batch used to draw the screen.
        /// </param>
        public override void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(background, Vector2.Zero, Color.White);
            spriteBatch.Draw(Mask, new Rectangle(0, 0, 1280, 720), Color.White);

            if (ShowingText)
            {
                spriteBatch.DrawString(font, this.Title, new Vector2(642 - font.MeasureString(this.Title).X / 2, 62), Color.Black);

                spriteBatch.DrawString(font, this.Title, new Vector2(640 - font.MeasureString(this.Title).X / 2, 60), Color.Red);

                float lineSpace = font2.LineSpacing;
                // Lines are spaced 1.2x apart only when the text contains at least one icon, to
                // make room for the icons. Dialog always places icons using the 1.2 spacing, which
                // matches because icons exist exactly in that case.
                if (ButtonsDialog.Count > 0)
                {
                    lineSpace = font2.LineSpacing * 1.2f;
                }
                for (int i = 0; i < dialogsLines.Count; i++)
                {
                    // The shadow is the same line offset by 2 pixels and drawn first. The origin
                    // uses font, not font2, so every line shifts up by half of Kootenay's line
                    // spacing.
                    spriteBatch.DrawString(font2, dialogsLines[i], new Vector2(DialogStartX + 2, DialogStartY + i * lineSpace + 2), Color.Black, 0, new Vector2(0, font.LineSpacing / 2), 1.0f, SpriteEffects.None, 0);
                    spriteBatch.DrawString(font2, dialogsLines[i], new Vector2(DialogStartX, DialogStartY + i * lineSpace), Color.White, 0, new Vector2(0, font.LineSpacing / 2), 1.0f, SpriteEffects.None, 0);
                }
                // Here we just draw the requested buttons to the screen.
                // ButtonsDialog has a the Dialog location as a key to the specified button.
                foreach (KeyValuePair<Vector2, buttons> kvp in ButtonsDialog)
                {
                    switch (kvp.Value)
                    {
                        case buttons.A:
                            drawButtons.Draw(drawButtons.A_Big, spriteBatch, kvp.Key, 0.35f);
                            break;

                        case buttons.B:
                            drawButtons.Draw(drawButtons.B_Big, spriteBatch, kvp.Key, 0.35f);
                            break;

                        case buttons.X:
                            drawButtons.Draw(drawButtons.X_Button, spriteBatch, kvp.Key, 0.35f);
                            break;

                        case buttons.Y:
                            drawButtons.Draw(drawButtons.Y_Button, spriteBatch, kvp.Key, 0.35f);
                            break;

                        case buttons.RB:
                            drawButtons.Draw(drawButtons.RShoulder, spriteBatch, kvp.Key, 0.35f);
                            break;

                        case buttons.LB:
                            // Scales are tuned per texture so the icons roughly match the text
                            // height. They are independent of the reserved widths in Dialog.
                            drawButtons.Draw(drawButtons.LShoulder, spriteBatch, kvp.Key, 0.33f);
                            break;

                        case buttons.RT:
                            drawButtons.Draw(drawButtons.RTrigger, spriteBatch, kvp.Key, 0.4f);
                            break;

                        case buttons.LT:
                            drawButtons.Draw(drawButtons.LTrigger, spriteBatch, kvp.Key, 0.4f);
                            break;

                        case buttons.Start:
                            drawButtons.Draw(drawButtons.Start_Big, spriteBatch, kvp.Key, 0.4f);
                            break;

                        case buttons.RTS:
                            drawButtons.Draw(drawButtons.R_ThumbStick, spriteBatch, kvp.Key, 0.25f);
                            break;

                        case buttons.LTS:
                            drawButtons.Draw(drawButtons.L_ThumbStick, spriteBatch, kvp.Key, 0.25f);
                            break;

                    }
                }
                // End drawing the buttons.

                // Draws any portrait images associated with the help text.
                for (int i = 0; i < Images.Count; i++)
                {
                    spriteBatch.Draw(Images[i], ImagesLoction[i], Color.White);
                }
            }
            // Draw the menu options.
            else if (enableUpdateState)
            {
                spriteBatch.Draw(title, new Vector2(530, 60), Color.White);
                menu.drawShadowed(spriteBatch, font, Color.White, 2);
            }
            drawButtons.DrawInStringShadow("Press ", " to return", font, Color.Yellow, drawButtons.B_Small, spriteBatch, new Vector2(1070, 620), 0.9f, 0.9f);
            base.draw(spriteBatch);
        }
    }//end class
}
