/*
 * Runs the character-select screen, where up to four controller slots each join, sign in, and pick
 * or create a saved character before play starts. A player's slot starts as a Join prompt. Each
 * later step rebuilds that slot's menu through createMenu, which chooses the menu items from the
 * join, connection, sign-in, storage and trial-mode state. update polls each slot every frame and
 * rebuilds its menu when that state changes. New names come from the Guide keyboard callback
 * GetText. Once any ready player presses Start, a Loading screen calls StartGame, which loads the
 * chosen characters and pushes the next screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace Corrupted
{
    /// <summary>
    /// Per-slot state lives in parallel four-element arrays indexed by the PlayerIndex value (0 to
    /// 3). menus, playerData, joined and the selection flags must stay in step for the same slot.
    /// </summary>
    class SelectPlayer: GameScreen
    {
        /// <summary>
        /// One menu per controller slot. The constructor builds only slot 0; update builds the
        /// others later because their entries start out null.
        /// </summary>
        MenuUpDown[] menus;
        /// <summary>
        /// State object passed to Guide.BeginShowKeyboardInput; it is only stored and handed over.
        /// </summary>
        private object stateObj;
        /// <summary>
        /// Text from the Guide keyboard. GetText writes it, and NewCharacter reads it back through
        /// RequestText.
        /// </summary>
        String keyboardInput;
        /// <summary>
        /// Which slot opened the keyboard. GetText uses it to know which player's save and menu to
        /// update, because the callback does not receive a slot itself.
        /// </summary>
        PlayerIndex keyBoardInputPlayerIndex;
        PlayerSaves playerSaves;

        Texture2D greenBack;
        Texture2D blueBack;
        Texture2D redBack;
        Texture2D orangeBack;
        Texture2D CharDetail;
        /// <summary>
        /// Stat tables loaded from content. Only the Length of each array is used here, as the
        /// maximum number of ticks or the full scale of a bar.
        /// </summary>
        MyDataTypes.PlayerStats playerStats;
        /// <summary>
        /// Static, so it is shared by every instance. It is true while a storage-device request
        /// started by createMenu is pending, and it stops other slots from starting a second
        /// request until update sees a container and clears it.
        /// </summary>
        public static bool GetStorage = false;
        SpriteFont fontNumbers;
        Texture2D header;
        Texture2D arrow;
        Texture2D detailsImage;
        Texture2D detailBar;
        Texture2D detailBarOutline;
        /// <summary>
        /// True once a slot has picked a saved character. That slot's menu then stops taking input,
        /// and the slot listens for Start or B instead.
        /// </summary>
        bool[] bool_CharSelected = new bool[4] { false, false, false, false };
        /// <summary>
        /// Set when a ready slot presses Start. update checks it on the next frame to launch
        /// loading, then clears all four.
        /// </summary>
        bool[] bool_StartGame = new bool[4] { false, false, false, false };

        /// <summary>
        /// Saved characters per slot, in the same order as that slot's menu items, so a menu index
        /// is also a list index. Entries for slots 1 to 3 stay null until createMenu fills them.
        /// </summary>
        List<MyDataTypes.PlayerData>[] playerData = new List<MyDataTypes.PlayerData>[4];

        bool[] joined = { false, false, false, false};

        /// <summary>
        /// Set by SignIn so that update rebuilds the slot's menu after the sign-in panel closes.
        /// </summary>
        bool[] playerChangeStated = new bool[4] { false, false, false, false };
        /// <summary>
        /// True only while X is held on a slot, which swaps the summary panel for the per-stat tick
        /// view.
        /// </summary>
        bool[] showDetails = new bool[4] { false, false, false, false };
        /// <summary>
        /// Picks the screen that StartGame pushes: arcade mode select when true, level select
        /// otherwise.
        /// </summary>
        bool isAracde;

        protected DrawButtons drawButtons;
        Texture2D[] barsTexture = new Texture2D[4];
        /// <summary>
        /// Per-slot index into playerData chosen by loadSelectedPlayer, read later by
        /// SelectedPlayer.
        /// </summary>
        int[] SelectedData = new int[4];

        public SelectPlayer(Corrupted.Game1 g1, bool _isArcade)
            : base(g1)
        {
            menus = new MenuUpDown[4];
            playerSaves = new PlayerSaves(game1);
            isAracde = _isArcade;


            // createMenu returns true on an early exit such as the Join prompt. Since no slot has
            // joined yet, the loop stops after slot 0, leaving menus 1 to 3 for update to create.
            for (int i = 0; i < 4; i++)
            {
                playerData[i] = new List<MyDataTypes.PlayerData>();
                if (createMenu(i))
                {
                    break;
                }
            }

            drawButtons = new DrawButtons(game1);

            fontNumbers = game1.Content.Load<SpriteFont>("fonts\\font2");
            greenBack = game1.Content.Load<Texture2D>(@"Screens\SelectPlayer\GreenChar");
            blueBack = game1.Content.Load<Texture2D>(@"Screens\SelectPlayer\BlueChar");
            redBack = game1.Content.Load<Texture2D>(@"Screens\SelectPlayer\RedChar");
            orangeBack = game1.Content.Load<Texture2D>(@"Screens\SelectPlayer\OrangeChar");
            CharDetail = game1.Content.Load<Texture2D>(@"Screens\SelectPlayer\CharSelectOverlay");

            barsTexture[0] = game1.Content.Load<Texture2D>(@"Screens\SelectPlayer\GreenBar");
            barsTexture[1] = game1.Content.Load<Texture2D>(@"Screens\SelectPlayer\BlueBar");
            barsTexture[2] = game1.Content.Load<Texture2D>(@"Screens\SelectPlayer\RedBar");
            barsTexture[3] = game1.Content.Load<Texture2D>(@"Screens\SelectPlayer\OrangeBar");

            playerStats = game1.Content.Load<MyDataTypes.PlayerStats>(@"Player\Stats\playerstats");
            header = game1.Content.Load<Texture2D>(@"Screens\SelectPlayer\charbuttons");
            arrow = game1.Content.Load<Texture2D>(@"Screens\SelectPlayer\arrow");
            detailsImage = game1.Content.Load<Texture2D>(@"Screens\SelectPlayer\CharDetailWords");
            detailBar = game1.Content.Load<Texture2D>(@"Screens\SelectPlayer\CharDetailBarFill");
            detailBarOutline = game1.Content.Load<Texture2D>(@"Screens\SelectPlayer\CharDetailBarOutline");
        }

        /// <summary>
        /// Rebuilds slot x's menu from scratch and returns true when it stopped early: the slot has
        /// not joined, or a storage device is being requested. It returns false when it reached the
        /// normal item setup. If another request is pending (GetStorage), the new menu is left
        /// empty, and update retries once storage is ready. Item y positions step by 150 per slot,
        /// so slot 2's first item sits at y = 150 + 2 * 150 = 450.
        /// </summary>
        public bool createMenu(int x)
        {
            bool storageRead = false;
            string savedFile = null;
            int itemHeight = 150;
            menus[x] = new MenuUpDown(game1, (PlayerIndex)x);
            menus[x].ClearMenu();
            menus[x].colorChanger.color1 = new Color(239, 235, 0, 255);
            menus[x].colorChanger.color2 = new Color(255, 255, 0, 255);
            // Every rebuild creates a new MenuUpDown, so the cancel handler is attached again each
            // time.
            menus[x].cancelAction += new EventHandler<EventArgs>(menu_cancelAction);

            // A slot that has not joined gets a single Join item and nothing else. JoinGame sets
            // joined and calls back in here.
            if (!joined[x])
            {
                menus[x].AddMenuItem("Join", new Vector2(500f, itemHeight + x * itemHeight), JoinGame);
                return true;
            }

            // A connected, signed-in player needs a storage container before saves can be read.
            if (!GetStorage)
            {
                if (game1.inputOne[x].curState.IsConnected && game1.inputOne[x].gamer != null)
                {
                    // Without a container, a device request starts (only if the Guide is closed)
                    // and the method returns with an empty menu. Setting GetStorage blocks other
                    // slots from requesting at the same time.
                    if (Game1.PlayerStorageContainers[x] == null)
                    {
                        if (!Guide.IsVisible)
                        {
                            playerSaves.StartGetStorageDevice(false, (PlayerIndex)x);
                            GetStorage = true;
                        }
                        return true;
                    }
                    else
                    {
                        // Saves are read only outside trial mode. storageRead records whether a
                        // save file was found, which picks the list branch below.
                        if (!Guide.IsTrialMode)
                        {
                            savedFile = playerSaves.getSavedGameFileName((PlayerIndex) x);

                            if (savedFile != null)
                            {
                                playerData[x] = playerSaves.getSaveGameData(savedFile, (PlayerIndex) x);
                                storageRead = true;
                            }
                        }
                    }
                }

                if (game1.inputOne[x].curState.IsConnected && game1.inputOne[x].gamer == null)
                {
                    menus[x].AddMenuItem("SignIn", new Vector2(200f, itemHeight + x * itemHeight), SignIn);
                }

                // In trial mode no save is read; a character already held in playerUnits for this
                // slot is offered alone, followed by a New item.
                if (Guide.IsTrialMode && game1.playerUnits[x].playerData.name != null)
                {
                    playerData[x] = new List<MyDataTypes.PlayerData>();
                    playerData[x].Add(game1.playerUnits[x].playerData);

                    menus[x].AddMenuItem(game1.playerUnits[x].playerData.name, new Vector2(200f, itemHeight + x * itemHeight), loadSelectedPlayer);
                    menus[x].AddMenuItem("New", new Vector2(200f, itemHeight + x * itemHeight), NewCharacter);
                }
                else if (game1.inputOne[x].curState.IsConnected && game1.inputOne[x].gamer != null && storageRead != false)
                {
                    menus[x].ClearMenu();
                    int i = 0;
                    foreach (MyDataTypes.PlayerData p in playerData[x])
                    {
                        menus[x].AddMenuItem(p.name, new Vector2(200f, itemHeight + x * itemHeight + (50*i)), loadSelectedPlayer);
                        i++;
                    }
                    
                    menus[x].AddMenuItem("New Character", new Vector2(200f, itemHeight + x * itemHeight + (50*i)), NewCharacter);
                }
                else if (game1.inputOne[x].curState.IsConnected && game1.inputOne[x].gamer != null)
                {
                    menus[x].AddMenuItem("New", new Vector2(200f, itemHeight + x * itemHeight), NewCharacter);
                }
                else if (!game1.inputOne[x].curState.IsConnected)
                {
                    menus[x].AddMenuItem("Connect", new Vector2(500f, itemHeight + x * itemHeight), NewCharacter);
                }

                menus[x].selectedItem = 0;
            }

            return false;
        }

        /// <summary>
        /// Menu callback for Join. The sender's playerIndex tells which slot to mark as joined and
        /// rebuild.
        /// </summary>
        private void JoinGame(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            int Index = (int)mi.playerIndex;
            joined[Index] = true;
            createMenu(Index);
        }


        /// <summary>
        /// Backing out leaves character select: this screen is removed, and an existing MainMenu is
        /// re-enabled or a new one is added.
        /// </summary>
        private void menu_cancelAction(object sender, EventArgs e)
        {
            game1.RemoveState(this);
            if (!game1.enableGameState(typeof(MainMenu)))
            {
                game1.AddState(new MainMenu(game1));
            }
        }

        /// <summary>
        /// Starts new-character entry. asyncWait is raised until GetText or DoneNotAvailable lowers
        /// it, and the slot is remembered for the callback.
        /// </summary>
        private void NewCharacter(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            game1.asyncWait = true;
            keyBoardInputPlayerIndex = mi.playerIndex;
            if (!Guide.IsVisible)
            {
                // The name itself arrives later in GetText; what RequestText returns is the
                // field's value when the keyboard opened.
                keyboardInput = RequestText(mi.playerIndex);
            }


        }

        /// <summary>
        /// Loads slot index's chosen character into its PlayerUnit. Outside trial mode the save
        /// file is read again and entry SelectedData[index] is loaded; in trial mode the unit
        /// reloads the data it already holds.
        /// </summary>
        private void SelectedPlayer(int index)
        {
            if (!Guide.IsTrialMode)
            {
                string savedFile = null;
                List<MyDataTypes.PlayerData> _playerData = new List<MyDataTypes.PlayerData>();
                if (game1.inputOne[index].curState.IsConnected && game1.inputOne[index].gamer != null)
                {
                    savedFile = playerSaves.getSavedGameFileName((PlayerIndex)index);
                }

                if (savedFile != null)
                {
                    _playerData = playerSaves.getSaveGameData(savedFile, (PlayerIndex)index);
                }
                game1.playerUnits[index].Load(_playerData[SelectedData[index]]);
            }
            else
            {
                game1.playerUnits[index].Load(game1.playerUnits[index].playerData);
            }
        }
        /// <summary>
        /// Menu callback for a character name. The item's position is stored as the choice, which
        /// matches the playerData list order set up in createMenu.
        /// </summary>
        private void loadSelectedPlayer(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            int index = (int)mi.playerIndex;
            // Marking the slot ready also freezes its menu, because update stops passing input to
            // it while bool_CharSelected is set.
            if (playerData[index] != null)
            {
                bool_CharSelected[index] = true;
                SelectedData[index] = mi.index;
            }
        }

        // Request text entry for the player
        string RequestText(PlayerIndex playerIndex)
        {
            String title = "Character's Name";
            String description = "Enter a name for your new character (12 characters or under)";
            String defaultText = "";

            // The keyboard opens only when the Guide is closed; otherwise null is returned and
            // GetText is never called.
            stateObj = "GetText for Input PlayerOne";
            if (!Guide.IsVisible)
            {
                Guide.BeginShowKeyboardInput(
                  playerIndex,
                  title,
                  description,
                  defaultText,
                  new AsyncCallback(GetText),
                  stateObj);
                return keyboardInput;
            }
            else
            {
                return null;
            }
        }

        // Wait for the user to enter text
        void GetText(IAsyncResult result)
        {
            // EndShowKeyboardInput yields the entered text, or null when the player cancelled,
            // which sends the slot back to Join below.
            keyboardInput = Guide.EndShowKeyboardInput(result);

            // Wait for the next screen to display.
            do { }
            while (Guide.IsVisible);


            // A name is accepted only if every character has a glyph in the screen's font, so it
            // can later be drawn, and it is at most 12 characters long.
            if (keyboardInput != null  && keyboardInput != "")
            {
                string savedFile = null;
                char[] nameChars = keyboardInput.ToCharArray();
                List<char> repeatCharacterList = new List<char>();
                bool invalidCharacter = false;
                for (int i = 0; i < nameChars.Length; i++)
                {
                    if (!font.Characters.Contains(nameChars[i]))
                    {
                        //save character
                        invalidCharacter = true;
                        // Each invalid character is listed once. Typing "a##@" records '#' and '@'
                        // in the order they first appear.
                        if (!repeatCharacterList.Contains(nameChars[i]))
                        {
                            repeatCharacterList.Add(nameChars[i]);
                        }
                    }
                }
                if (invalidCharacter || keyboardInput.Length > 12)
                {
                    String invalidLetters = "";
                    // The length message takes priority; invalid characters are reported only for
                    // names of 12 characters or fewer.
                    if (keyboardInput.Length > 12)
                    {
                        invalidLetters = "Please pick a name that is shorter than 12 characters";
                    }
                    else
                    {
                        invalidLetters = "The following characters are invalid for use in a name: ";
                        // Every character gets a leading space except the last, which gets ", ".
                        // For the list '#', '@', '!' the text reads "...name:  # @, !", with two
                        // spaces after the colon because the prefix already ends in one.
                        for (int i = 0; i < repeatCharacterList.Count; i++)
                        {
                            if (i + 1 >= repeatCharacterList.Count)
                            {
                                invalidLetters = invalidLetters + ", " + repeatCharacterList[i];
                            }
                            else
                            {
                                invalidLetters = invalidLetters + " " + repeatCharacterList[i];
                            }
                        }
                        invalidLetters = invalidLetters + "\n\n Try again with a name that does not contain any of these characters";
                    }

                    // The message box callback only lowers asyncWait. The slot keeps its menu, so
                    // the player can choose New again.
                    Guide.BeginShowMessageBox("Invalid Name",
                                      invalidLetters,
                                      new string[] { "Ok" },
                                      0,
                                      MessageBoxIcon.Error,
                                      new AsyncCallback(DoneNotAvailable),
                                      null);
                }
                else
                {
                    // The new character's slot number is the count of characters already in the
                    // save file, so with two saved characters the new one is created with 2.
                    // Without a signed-in player or save file the count is 0.
                    List<MyDataTypes.PlayerData> _playerData = new List<MyDataTypes.PlayerData>();
                    int charSoFar = 0;
                    if (game1.inputOne[(int)keyBoardInputPlayerIndex].curState.IsConnected && game1.inputOne[(int)keyBoardInputPlayerIndex].gamer != null)
                    {
                        savedFile = playerSaves.getSavedGameFileName(keyBoardInputPlayerIndex);
                    }
                    if (savedFile != null)
                    {
                        _playerData = playerSaves.getSaveGameData(savedFile, keyBoardInputPlayerIndex);
                    }
                    charSoFar = _playerData.Count;
                    game1.playerUnits[(int)keyBoardInputPlayerIndex].CreateNew(keyboardInput, charSoFar);

                    if (!Guide.IsTrialMode)
                    {
                        playerSaves.saveGame(keyBoardInputPlayerIndex, (int)keyBoardInputPlayerIndex);
                    }
                    // Clearing the menu leaves it empty. update then calls createMenu once storage
                    // is ready, and the rebuilt list includes the newly saved character.
                    menus[(int)keyBoardInputPlayerIndex].ClearMenu();
                }
            }
            else
            {
                // Cancelling or entering nothing un-joins the slot and returns it to the Join
                // prompt.
                joined[(int)keyBoardInputPlayerIndex] = false;
                createMenu((int)keyBoardInputPlayerIndex);
            }

            // Runs on every path, including the invalid-name path before its message box closes.
            game1.asyncWait = false;
        }

        void DoneNotAvailable(IAsyncResult result)
        {
            game1.asyncWait = false;
        }
        /// <summary>
        /// Opens the system sign-in panel for a connected but signed-out pad. playerChangeStated
        /// lets update rebuild the menu afterwards, because a successful sign-in raises no event
        /// here.
        /// </summary>
        private void SignIn(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;

            if (game1.inputOne[(int)mi.playerIndex].curState.IsConnected && game1.inputOne[(int)mi.playerIndex].gamer == null)
            {
                if (!Guide.IsVisible)
                {
                    playerChangeStated[(int)mi.playerIndex] = true;
                    // Four panes, one per controller; false leaves the online-profile restriction
                    // off.
                    Guide.ShowSignIn(4, false);
                }
            }

        }

        /// <summary>
        /// Called by the Loading screen. Ready slots load their chosen character; every other slot
        /// gets a fresh PlayerUnit, so no unselected character carries into the game.
        /// </summary>
        private void StartGame(object sender, EventArgs e)
        {
            for (int i = 0; i < 4; i++)
            {
                if (bool_CharSelected[i])
                {
                    SelectedPlayer(i);
                    // Cleared so that returning to this screen does not leave the slot marked
                    // ready.
                    bool_CharSelected[i] = false;
                }
                else
                {
                    game1.playerUnits[i] = new PlayerUnit((PlayerIndex)i, game1);
                }
            }

            if (isAracde)
            {
                game1.AddState(new ArcadeModeSelect(game1));
            }
            else
            {
                game1.AddState(new SelectLevel(game1));
            }
        }

        /// <summary>
        /// Each frame either starts the game or advances every slot's menu state machine. One ready
        /// slot pressing Start is enough to begin, regardless of other joined slots.
        /// </summary>
        public override void update(GameTime gametime)
        {
            if ((bool_CharSelected[0] == true && bool_StartGame[0]) || (bool_CharSelected[1] == true && bool_StartGame[1]) || (bool_CharSelected[2] == true && bool_StartGame[2]) || (bool_CharSelected[3] == true && bool_StartGame[3]))
            {
                // This screen stops drawing and updating while Loading runs StartGame, and the
                // start flags are cleared so loading is queued only once.
                enableDrawState = false;
                enableUpdateState = false;
                game1.AddState(new Loading(game1, this, StartGame, gametime));
                bool_StartGame[0] = false;
                bool_StartGame[1] = false;
                bool_StartGame[2] = false;
                bool_StartGame[3] = false;
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    // A missing or empty menu is rebuilt once storage for the slot is available
                    // and connected, which also ends the pending request by clearing GetStorage.
                    if (menus[i] == null || menus[i].menuItems.Count == 0)
                    {
                        if (Game1.PlayerStorageDevice[i] != null && Game1.PlayerStorageContainers[i] != null && Game1.PlayerStorageContainers[i].StorageDevice.IsConnected)
                        {
                            createMenu(i);
                            GetStorage = false;

                        }
                        else if (false == GetStorage && Game1.PlayerStorageContainers[i] == null && Game1.PlayerStorageContainers[i] == null
                            && !Guide.IsVisible)
                        {
                            createMenu(i);
                        }
                    }
                    else
                    {
                        // A change in the signed-in gamer refreshes the stored gamer info and
                        // rebuilds the menu for the new profile.
                        if (!game1.inputOne[i].CompareGamerInfo())
                        {

                            game1.inputOne[i].getGamerInfo();
                            createMenu(i);
                        }
                        // A ready slot ignores menu navigation: Start asks to begin, and B undoes
                        // the selection.
                        if (bool_CharSelected[i] == true)
                        {
                            if (game1.inputOne[i].wasButtonPressed(Buttons.Start))
                            {
                                bool_StartGame[i] = true;
                            }
                            if (game1.inputOne[i].wasButtonPressed(Buttons.B))
                            {
                                bool_CharSelected[i] = false;

                            }
                        }
                        else
                        {

                            // X must be held; details hide again on the first frame it is
                            // released.
                            if ((game1.inputOne[i].curState.Buttons.X == ButtonState.Pressed) && playerData[i] != null)
                            {
                                showDetails[i] = true;
                            }
                            else
                            {
                                showDetails[i] = false;
                            }
                            if (playerChangeStated[i] == true)
                            {
                                menus[i].ClearMenu();
                                createMenu(i);
                                playerChangeStated[i] = false;
                            }
                            else if (game1.inputOne[i].curState.IsConnected)
                            {

                                // An item text of "Connect" or "" means the menu was built while
                                // the pad was away, so it is rebuilt now that the pad is
                                // connected.
                                if (menus[i].getMenuItemCount() > 0 && (menus[i].getMenuItemText(0) == "Connect" || menus[i].getMenuItemText(0) == ""))
                                {
                                    createMenu(i);
                                }
                                else
                                {
                                    // A SignIn menu is replaced once the pad reports a signed-in
                                    // gamer.
                                    if (menus[i].getMenuItemCount() > 0 && game1.inputOne[i].gamer != null && menus[i].getMenuItemText(0) == "SignIn")
                                    {
                                        createMenu(i);
                                    }
                                    else
                                    {
                                        if (menus[i].getMenuItemCount() > 0)
                                        {
                                            menus[i].update(gametime);
                                        }
                                    }
                                }

                            }
                            else
                            {
                                // A disconnected slot's menu is still updated, so its single item
                                // can be acted on.
                                menus[i].update(gametime);
                            }
                        }
                    }
                }
            }
            base.update(gametime);
        }

        /// <summary>
        /// Draws the control hints and four stacked coloured panels, one per slot, each
        /// greenBack.Height tall starting at y = 80. Each slot then gets content chosen by the text
        /// of its selected menu item.
        /// </summary>
        public override void draw(SpriteBatch spriteBatch)
        {
            drawButtons.DrawInString("Press ", " to Show Character Detail", font, new Color(255, 255, 255, 255), drawButtons.X_Button, spriteBatch, new Vector2(420, 50), 1f, 0.5f);
            drawButtons.DrawInString("Press ", " to Go Back", font, new Color(255, 255, 255, 255), drawButtons.B_Big, spriteBatch, new Vector2(940, 50), 1f, 0.5f);
            spriteBatch.Draw(greenBack, new Vector2(0, 80), Color.White);
            spriteBatch.Draw(blueBack, new Vector2(0, 80 + greenBack.Height), Color.White);
            spriteBatch.Draw(redBack, new Vector2(0, 80 + greenBack.Height * 2), Color.White);
            spriteBatch.Draw(orangeBack, new Vector2(0, 80 + greenBack.Height * 3), Color.White);
            // Declared outside the slot loop, so its value carries from one slot to the next; the
            // summary branch sets it before use.
            Byte alphaValue = 255;
            int itemHeightWithPadding = 160;

            for (int i = 0; i < 4; i++)
            {
                // Skips slots whose menu is not built or whose selected index is past the end of
                // the item list.
                if (menus[i] != null && menus[i].menuItems.Count > menus[i].selectedItem)
                {
                    if (menus[i].menuItems[menus[i].selectedItem].Text == "Join")
                    {
                        drawButtons.DrawInStringShadow("Press ", " to Join Game", font, new Color(255, 255, 255, 255), drawButtons.A_Big, spriteBatch, new Vector2(640, itemHeightWithPadding + greenBack.Height * i), 1f, 0.5f);
                    }
                    else if (menus[i].menuItems[menus[i].selectedItem].Text == "Connect")
                    {
                        // Text is drawn twice, first in black 2 pixels right and down and then in
                        // colour, to give it a drop shadow; the same pattern is used for names and
                        // numbers below.
                        spriteBatch.DrawString(font, "Connect a Controller to Join", new Vector2(642, itemHeightWithPadding + greenBack.Height * i + 2), Color.Black, 0, font.MeasureString("Connect a controller to join.") / 2, 1.5f, SpriteEffects.None, 1);
                        spriteBatch.DrawString(font, "Connect a Controller to Join", new Vector2(640, itemHeightWithPadding + greenBack.Height * i), menus[i].SelectedItemColor, 0, font.MeasureString("Connect a controller to join.") / 2, 1.5f, SpriteEffects.None, 1);
                    }
                    else if (menus[i].menuItems[menus[i].selectedItem].Text == "SignIn")
                    {
                        drawButtons.DrawInStringShadow("Press ", " to Sign In To Profile", font, new Color(255, 255, 255, 255), drawButtons.A_Big, spriteBatch, new Vector2(640, itemHeightWithPadding + greenBack.Height * i), 1f, 0.5f);
                    }
                    else if (menus[i].menuItems[menus[i].selectedItem].Text == "New")
                    {
                        drawButtons.DrawInStringShadow("Press ", " to Create a New Character", font, new Color(255, 255, 255, 255), drawButtons.A_Big, spriteBatch, new Vector2(640, itemHeightWithPadding + greenBack.Height * i), 1f, 0.5f);
                    }
                    else if (menus[i].menuItems.Count > 0 && menus[i].menuItems[0].Text != "")
                    {
                        // The detail view is shown only when the selected item is a saved
                        // character, not the trailing New Character entry.
                        if (showDetails[i] && menus[i].selectedItem < playerData[i].Count)
                        {

                            spriteBatch.Draw(detailsImage, new Vector2(0, 80 + greenBack.Height * i), Color.White);

                            if (menus[i].menuItems[menus[i].selectedItem].Text != null)
                            {
                                spriteBatch.DrawString(font, menus[i].menuItems[menus[i].selectedItem].Text, new Vector2(370, itemHeightWithPadding + i * itemHeightWithPadding + 2) - new Vector2(0, 0), new Color(0, 0, 0, (int)alphaValue), 0, font.MeasureString(menus[i].menuItems[menus[i].selectedItem].Text) / 2, 1.3f, SpriteEffects.None, 1);
                                spriteBatch.DrawString(font, menus[i].menuItems[menus[i].selectedItem].Text, new Vector2(368, itemHeightWithPadding + i * itemHeightWithPadding) - new Vector2(0, 0), new Color(220, 220, 220, (int)alphaValue), 0, font.MeasureString(menus[i].menuItems[menus[i].selectedItem].Text) / 2, 1.3f, SpriteEffects.None, 1);
                            }
                            // Each row shows as many ticks as the matching cost table has entries,
                            // with the character's level in that stat filled in. Might, Ranged and
                            // Enchantment stats sit in three columns at x 677, 930 and 1120.
                            DrawTicks(spriteBatch, new Vector2(677, 100 + greenBack.Height * i), playerStats.Might_Damage_Costs.Length, playerData[i][menus[i].selectedItem].Might_Damage);
                            DrawTicks(spriteBatch, new Vector2(677, 133 + greenBack.Height * i), playerStats.Might_Defense_Costs.Length, playerData[i][menus[i].selectedItem].Might_Defense);
                            DrawTicks(spriteBatch, new Vector2(677, 166 + greenBack.Height * i), playerStats.Might_Combo_Costs.Length, playerData[i][menus[i].selectedItem].Might_Combo);
                            DrawTicks(spriteBatch, new Vector2(677, 199 + greenBack.Height * i), playerStats.Might_AttackRange_Costs.Length, playerData[i][menus[i].selectedItem].Might_AttackRange);


                            DrawTicks(spriteBatch, new Vector2(930, 100 + greenBack.Height * i), playerStats.Ranged_Damage_Costs.Length, playerData[i][menus[i].selectedItem].Ranged_Damage);
                            DrawTicks(spriteBatch, new Vector2(930, 133 + greenBack.Height * i), playerStats.Ranged_MoveSpeed_Costs.Length, playerData[i][menus[i].selectedItem].Ranged_MoveSpeed);
                            DrawTicks(spriteBatch, new Vector2(930, 166 + greenBack.Height * i), playerStats.Ranged_AttackMovement_Costs.Length, playerData[i][menus[i].selectedItem].Ranged_AttackMovement);
                            DrawTicks(spriteBatch, new Vector2(930, 199 + greenBack.Height * i), playerStats.Ranged_Arrows_Costs.Length, playerData[i][menus[i].selectedItem].Ranged_Arrows);


                            DrawTicks(spriteBatch, new Vector2(1120, 98 + greenBack.Height * i), playerStats.Enchancement_Fire_Costs.Length, playerData[i][menus[i].selectedItem].Enchancement_Fire);
                            DrawTicks(spriteBatch, new Vector2(1120, 133 + greenBack.Height * i), playerStats.Enchancement_Ice_Costs.Length, playerData[i][menus[i].selectedItem].Enchancement_Ice);
                            DrawTicks(spriteBatch, new Vector2(1120, 166 + greenBack.Height * i), playerStats.Enchantment_Leadership_Costs.Length, playerData[i][menus[i].selectedItem].Enchantment_Leadership);
                        }
                        else
                        {
                            // A ready slot is dimmed to alpha 75 and loses its select hint and
                            // arrows, showing that its choice is locked.
                            if (bool_CharSelected[i])
                            {
                                alphaValue = 75;
                            }
                            else
                            {
                                alphaValue = 255;
                                drawButtons.DrawInStringShadow("", " to Select Character", font, new Color(255, 255, 255, 255), drawButtons.A_Big, spriteBatch, new Vector2(368, itemHeightWithPadding + i * itemHeightWithPadding + 55), 0.65f, 0.3f);
                            }
                            // An up arrow appears only when an item exists above the selected one.
                            if (menus[i].selectedItem != 0 && !bool_CharSelected[i])
                            {
                                spriteBatch.Draw(arrow, new Vector2(370, itemHeightWithPadding + i * itemHeightWithPadding - 40 + 2), null, new Color(0, 0, 0, (int)alphaValue), 0f, new Vector2(arrow.Width, arrow.Height) / 2, 1, SpriteEffects.None, 0);
                                spriteBatch.Draw(arrow, new Vector2(368, itemHeightWithPadding + i * itemHeightWithPadding - 40), null, new Color(255, 255, 255, (int)alphaValue), 0f, new Vector2(arrow.Width, arrow.Height) / 2, 1, SpriteEffects.None, 0);
                            }
                            if (menus[i].menuItems[menus[i].selectedItem].Text != null)
                            {
                                spriteBatch.DrawString(font, menus[i].menuItems[menus[i].selectedItem].Text, new Vector2(370, itemHeightWithPadding +  i * itemHeightWithPadding + 2) - new Vector2(0,0), new Color(0, 0, 0, (int)alphaValue), 0, font.MeasureString(menus[i].menuItems[menus[i].selectedItem].Text) / 2, 1.3f, SpriteEffects.None, 1);
                                spriteBatch.DrawString(font, menus[i].menuItems[menus[i].selectedItem].Text, new Vector2(368, itemHeightWithPadding +  i * itemHeightWithPadding) - new Vector2(0,0), new Color(220, 220, 220, (int)alphaValue), 0, font.MeasureString(menus[i].menuItems[menus[i].selectedItem].Text) / 2, 1.3f, SpriteEffects.None, 1);
                            }
                            // The down arrow is the up-arrow texture flipped vertically and
                            // appears only when an item exists below.
                            if (menus[i].selectedItem < menus[i].menuItems.Count - 1 & !bool_CharSelected[i])
                            {
                                spriteBatch.Draw(arrow, new Vector2(370, itemHeightWithPadding + i * itemHeightWithPadding + 32), null, new Color(0, 0, 0, (int)alphaValue), 0f, new Vector2(arrow.Width, arrow.Height) / 2, 1, SpriteEffects.FlipVertically, 0);
                                spriteBatch.Draw(arrow, new Vector2(368, itemHeightWithPadding + i * itemHeightWithPadding + 30), new Rectangle(0, 0, arrow.Width, arrow.Height), new Color(255, 255, 255, (int)alphaValue), 0f, new Vector2(arrow.Width, arrow.Height) / 2, 1, SpriteEffects.FlipVertically, 0);
                            }

                            // The summary panel is drawn only for saved characters, so the New
                            // Character entry shows just its name.
                            if (menus[i].selectedItem < playerData[i].Count)
                            {
                                Color textColor = new Color(245, 245, 245, (int)alphaValue);

                                    spriteBatch.Draw(CharDetail, new Vector2(0, 80 + i * greenBack.Height), new Color(255, 255, 255, (int)alphaValue));

                                    // Draw the bars.
                                    spriteBatch.Draw(barsTexture[i], new Rectangle(665, 100 + 1 + i * greenBack.Height,
                                        (int)(((float)playerData[i][menus[i].selectedItem].Might_TotalPoints / (playerStats.Might_Effect_HP.Length))* barsTexture[i].Width), barsTexture[i].Height), new Color(255, 255, 255, (int)alphaValue));
                                    // Bar width is points divided by the length of a stat table,
                                    // times the texture width. For example, 5 points out of 10
                                    // entries on a 200-pixel texture gives a 100-pixel bar.
                                    spriteBatch.Draw(barsTexture[i], new Rectangle(665, 149 + 1 + i * greenBack.Height, (int)(((float)playerData[i][menus[i].selectedItem].Ranged_TotalPoints / (playerStats.Ranged_Effect_SuperAttack.Length)) * barsTexture[i].Width), barsTexture[i].Height), new Color(255, 255, 255, (int)alphaValue));
                                    spriteBatch.Draw(barsTexture[i], new Rectangle(665, 196 + 1 + i * greenBack.Height, (int)(((float)playerData[i][menus[i].selectedItem].Enchancement_TotalPoints / (playerStats.Enchancement_TotalPoints_Effect_PowerupDuration.Length)) * barsTexture[i].Width), barsTexture[i].Height), new Color(255, 255, 255, (int)alphaValue));

                                    int posX = 565;
                                    int posY = 117;
                                    int heightHeal = 60;
                                    spriteBatch.DrawString(fontNumbers, playerData[i][menus[i].selectedItem].gold.ToString(), new Vector2(posX + 1, posY + i * greenBack.Height + 1), new Color(0, 0, 0, (int)alphaValue), 0, Vector2.Zero, 1.18f, SpriteEffects.None, 1);
                                    spriteBatch.DrawString(fontNumbers, playerData[i][menus[i].selectedItem].gold.ToString(), new Vector2(posX, posY + i * greenBack.Height), textColor, 0, Vector2.Zero, 1.18f, SpriteEffects.None, 1);

                                    posY = posY + heightHeal - 5;
                                    spriteBatch.DrawString(fontNumbers, playerData[i][menus[i].selectedItem].potionHealth.ToString() + "/" + playerData[i][menus[i].selectedItem].potionsMax.ToString(), new Vector2(posX + 1, posY + i * greenBack.Height + 1), new Color(0, 0, 0, (int)alphaValue), 0, Vector2.Zero, 1.18f, SpriteEffects.None, 1);
                                    spriteBatch.DrawString(fontNumbers, playerData[i][menus[i].selectedItem].potionHealth.ToString() + "/" + playerData[i][menus[i].selectedItem].potionsMax.ToString(), new Vector2(posX, posY + i * greenBack.Height), textColor, 0, Vector2.Zero, 1.18f, SpriteEffects.None, 1);
                                    // A ready slot shows Player Ready and a prompt to press Start,
                                    // matching the Start check in update.
                                    if (bool_CharSelected[i])
                                    {
                                        spriteBatch.DrawString(font, "Player Ready", new Vector2(642, itemHeightWithPadding + greenBack.Height * i - 8), Color.Black, 0, font.MeasureString("Player Ready") / 2, 1.45f, SpriteEffects.None, 1);
                                        spriteBatch.DrawString(font, "Player Ready", new Vector2(640, itemHeightWithPadding + greenBack.Height * i -10), menus[i].SelectedItemColor, 0, font.MeasureString("Player Ready") / 2, 1.45f, SpriteEffects.None, 1);
                                        drawButtons.DrawInStringShadow("Press ", " When All Players Are Ready", font, new Color(255, 255, 255, 255), drawButtons.Start_Big, spriteBatch, new Vector2(640, itemHeightWithPadding + greenBack.Height * i + 40), 0.85f, 0.6f);
                                    }
                                
                            }
                        }
                    }
                }
            }
            base.draw(spriteBatch);
        }

        /// <summary>
        /// Draws statMax outlines 12 pixels apart and fills the first playerStat of them, each fill
        /// inset by 1 pixel. With statMax 5 and playerStat 2, outlines go at x offsets 0, 12, 24,
        /// 36 and 48, and fills at 1 and 13.
        /// </summary>
        private void DrawTicks(SpriteBatch spriteBatch, Vector2 location, int statMax, int playerStat)
        {
            for (int i = 0; i < statMax; i++)
            {
                if (i < playerStat)
                {
                    spriteBatch.Draw(detailBar, location + new Vector2(1 + (i * 12), 1), Color.White);
                }
                spriteBatch.Draw(detailBarOutline, location + new Vector2((i * 12), 0), Color.White);
            }
        }
    }
}
