/*
 * Holds several menu screens that are all driven by Game1's queued state list: each one queues its
 * own removal and its successor with RemoveState and AddState rather than changing the list
 * directly. PVPModeSelect lets each playing controller move a marker between three team columns,
 * and Start swaps every state for a Loading screen on a fixed PVP level. ToLevelSelect does its
 * work in its constructor. It blocks on the storage device selector, reads a serialized list of
 * player data, loads the first entry into player one and queues SelectLevel. Upsell offers a
 * marketplace purchase and uses Game1.asyncWait to pause updates while a Guide message box is
 * open. MenuItem pairs menu text with an action event.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace Corrupted
{
    class PVPModeSelect : GameScreen
    {
        Texture2D Background;
        Texture2D PlayerColorImage;
        Texture2D smallController;
        /// <summary>
        /// Centre x of each of the three team columns; PlayerTeamNum values index this array, so
        /// they must stay in 0..2.
        /// </summary>
        float[] TeamLocX;
        Vector2[] playerLoc;
        /// <summary>
        /// Column index per controller. Playing controllers start at 1, the middle column, while
        /// the others stay 0 and are never moved or drawn.
        /// </summary>
        int[] PlayerTeamNum;
        MyDataTypes.LevelData levelData;
        

        public PVPModeSelect(Game1 g1)
            : base(g1)
        {
            TeamLocX = new float[3];
            TeamLocX[0] = 340;
            TeamLocX[1] = 640;
            TeamLocX[2] = 940;
            PlayerTeamNum = new int[4];
            int numPlayers = 0;
            playerLoc = new Vector2[4];
            for (int i = 0; i < 4; i++)
            {
                // Every slot gets a fixed row at y = 150 + 125*i (controller 3 sits at y=525);
                // only X changes afterwards.
                playerLoc[i] = new Vector2(TeamLocX[1], 150 + 125 * i);
                if (g1.playerUnits[i].Playing)
                {
                    numPlayers++;
                    PlayerTeamNum[i] = 1;
                }
            }

            Background = game1.Content.Load<Texture2D>("Screens\\Arcade\\PVP\\pvpbackground");
            smallController = game1.Content.Load<Texture2D>("Screens\\Arcade\\PVP\\smallController");
            PlayerColorImage = game1.Content.Load<Texture2D>("Screens\\Arcade\\PVP\\playerColour");
            // Loaded once here, so Start always launches this one level whatever teams were
            // chosen.
            levelData = game1.Content.Load<MyDataTypes.LevelData>("Levels\\PVPLevel1\\levelData");
        }

        /// <summary>
        /// Re-enables ArcadeModeSelect's drawing and updating; if no such state is in the list,
        /// enableGameState just returns false.
        /// </summary>
        private void ExitScreen()
        {
            game1.RemoveState(this);
            game1.enableGameState(typeof(ArcadeModeSelect));
        }


        /// <summary>
        /// Passed to Loading as its completion handler; the sender is cast to LevelData, so any
        /// other sender type throws InvalidCastException.
        /// </summary>
        private void PlayGame( object sender, EventArgs e)
        {
            
            
            game1.AddState(new GamePlay(game1, (MyDataTypes.LevelData)sender));
        }

      

        


        public override void update(GameTime gametime)
        {
            if (game1.inputAll.wasButtonPressed(Buttons.B))
            {
                ExitScreen();
            }
            

            if (game1.inputAll.wasButtonPressed(Buttons.Start))
            {
                // Every current state, this one included, is queued for removal, and Loading then
                // becomes the only state once Game1 applies the queues.
                game1.RemoveAllStates();
                game1.AddState(new Loading(game1, levelData, PlayGame, gametime));
            }

            for (int i = 0; i < 4; i++)
            {
                if (game1.playerUnits[i].Playing)
                {
                    // Left only moves down while above 0 and right only up while below 2, so a
                    // player in column 2 pressing right stays at 2 and the index never leaves
                    // TeamLocX.
                    if (game1.inputOne[i].menuSelections() == HandleInput.menuSelectDirections.left && PlayerTeamNum[i]>0)
                    {
                        PlayerTeamNum[i]--;
                    }
                    else if (game1.inputOne[i].menuSelections() == HandleInput.menuSelectDirections.right && PlayerTeamNum[i] < 2)
                    {
                        PlayerTeamNum[i]++;
                    }
                    playerLoc[i].X = TeamLocX[PlayerTeamNum[i]];
                }
            }
            base.update(gametime);
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Background, Vector2.Zero, Color.White);
            spriteBatch.DrawString(font, "PVP Mode", new Vector2(600, 80), Color.White);
            for (int i = 0; i < 4; i++)
            {
                if (game1.playerUnits[i].Playing)
                {
                    string name = game1.playerUnits[i].playerData.name;
                    // The colour swatch, tinted with the player's colour, and the controller icon
                    // are both drawn with their centre on the location. The name goes 36 pixels
                    // below, and its origin is half its measured width so it is centred too.
                    spriteBatch.Draw(PlayerColorImage, playerLoc[i], null, game1.playerUnits[i].color, 0, new Vector2(PlayerColorImage.Width / 2, PlayerColorImage.Height / 2), 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(smallController, playerLoc[i], null, Color.White, 0, 
                        new Vector2(smallController.Width / 2, smallController.Height / 2), 1, 
                        SpriteEffects.None, 0);
                    spriteBatch.DrawString(font, name, playerLoc[i] + new Vector2(0, 36), Color.White, 0, new Vector2(font.MeasureString(name).X / 2.0f,0), 1, SpriteEffects.None, 0);
                }
            }
            
        }
    }
    /// <summary>
    /// Menu entry whose action event is stored in a private delegate; callAction raises it with the
    /// MenuItem as sender and does nothing when no handler is attached.
    /// </summary>
    class MenuItem
    {
        public int index;
        public string Text;
        public Vector2 location;
        public PlayerIndex playerIndex;
        public Menu subMenu;

        private EventHandler<EventArgs> _action;

        public event EventHandler<EventArgs> action
        {
            add { _action += value; }
            remove { _action -= value; }
        }

        public void callAction()
        {
            if (_action != null)
            {
                _action(this, EventArgs.Empty);
            }
        }

    }
    /// <summary>
    /// All the work happens in the constructor, which blocks the game loop while the Guide selector
    /// is open; update then queues this screen's removal on its first call.
    /// </summary>
    class ToLevelSelect : GameScreen
    {
        public ToLevelSelect(Game1 g1)
            : base(g1)
        {
            string saveGameSelect = null;
            saveGameSelect = getSavedGameFile(PlayerIndex.One);
            if (saveGameSelect != null)
            {
                // The first entry is loaded into player one's unit. A file without one leaves this
                // screen as it is with no save.
                List<MyDataTypes.PlayerData> PlayersSaves = getSaveData(saveGameSelect, PlayerIndex.One);
                if (PlayersSaves.Count == 0)
                    return;
                //put selected save into playerunit
                game1.playerUnits[0].Load(PlayersSaves[0]);

                // Hiding and freezing this screen means it does nothing visible during the frame
                // before its own update removes it.
                enableDrawState = false;
                enableUpdateState = false;

                //go to level select
                game1.AddState(new SelectLevel(game1));
                game1.MusicVolume = 0.0f;
            }
        }

        /// <summary>
        /// Loops until the selector's async result completes. It opens the selector once, the first
        /// time the Guide is not already visible, and spins while the Guide is shown. Returns the
        /// full path of the named XML file in the "Corrupted" container, or null when the user
        /// cancels, the device is disconnected or the file does not exist.
        /// </summary>
        public string getSavedGameFile(PlayerIndex playerIndex)
        {
            string selection = null; ;
            IAsyncResult result = null;

           // Refreshes the gamer info for this controller before the selector is shown for it.
           game1.inputOne[(int)playerIndex].getGamerInfo();
           string containerName = "PelneNix";
           bool start = false;
            while (result == null || !result.IsCompleted)
            {
                if (!Guide.IsVisible && !start)
                {
                    result = Guide.BeginShowStorageDeviceSelector(playerIndex, null, null);
                    start = true;
                }
                // Wait for the user to make a selection.
                while (Guide.IsVisible) { };
            }

            if (result.IsCompleted)
            {
                StorageDevice device = Guide.EndShowStorageDeviceSelector(result);

                // Check if the device was null (the user cancelled)
                // or whether the user selected a device.
                if (device != null && device.IsConnected)
                {
                    // Open the selected device.
                    StorageContainer container = device.OpenContainer("Corrupted");

                    // Get the path of the save game.
                    string filename = Path.Combine(container.Path, containerName + ".xml");

                    // Check to see whether the save exists.
                    if (File.Exists(filename))
                    {
                        selection = filename;
                    }

                    // Dispose the container, to commit changes.
                    container.Dispose();
                }
            }
            return selection;
        }

        /// <summary>
        /// Shows the device selector a second time and busy-waits until it completes and the Guide
        /// closes. The path read is the one found earlier, and an empty list comes back when no
        /// connected device is chosen or the file is gone.
        /// </summary>
        public List<MyDataTypes.PlayerData> getSaveData(string savedGame, PlayerIndex Player)
        {
            StorageDevice device = null;
            IAsyncResult result = null;
            List<MyDataTypes.PlayerData> PlayersSaves = new List<MyDataTypes.PlayerData>();
            if (!Guide.IsVisible)
            {
                result = Guide.BeginShowStorageDeviceSelector(Player, null, null);
            }

            // Keep waiting until the user chooses a device.
            while (result == null || !result.IsCompleted || Guide.IsVisible) { };

            // Store the device that was selected.
            device = Guide.EndShowStorageDeviceSelector(result);
            if (device != null && device.IsConnected)
            {
                StorageContainer container =
                    device.OpenContainer("Corrupted");

                if (File.Exists(savedGame))
                {
                    
                    // Open the file.
                    Stream stream = File.Open(savedGame, FileMode.Open, FileAccess.Read);

                    // Read the data from the file.
                    if (stream != null)
                    {
                        // The file's XML root must match what XmlSerializer produces for a List of
                        // PlayerData, or Deserialize throws.
                        XmlSerializer serializer = new XmlSerializer(typeof(List<MyDataTypes.PlayerData>));
                        PlayersSaves = (List<MyDataTypes.PlayerData>)serializer.Deserialize(stream);
                    }

                    stream.Close();
                }
                // Dispose the container, to commit any changes.
                container.Dispose();
            }
            return PlayersSaves;
        }

        /// <summary>
        /// Removal is only queued, so the SelectLevel queued in the constructor and this removal
        /// both take effect in Game1's same end-of-update pass.
        /// </summary>
        public override void update(GameTime gametime)
        {
            game1.RemoveState(this);
            base.update(gametime);
        }
    }
    /// <summary>
    /// Trial upsell screen. B removes it and clears ShowUpSell, so when the state list next empties
    /// Game1 exits instead of queuing another Upsell; A starts the purchase flow.
    /// </summary>
    class Upsell : GameScreen
    {
        Texture2D background;

        public Upsell(Game1 g1)
            : base(g1)
        {
            background = game1.Content.Load<Texture2D>("Screens//Upsell//Upsell");
            enableDrawState = true;
            enableUpdateState = true;
            // The button drawer is a shared static, created on first use by whichever screen needs
            // it.
            if (ComContent.drawButtons == null)
            {
                ComContent.drawButtons = new DrawButtons(game1);
            }
        }


      
        /// <summary>
        /// Uses the controller index that inputAll reports as active. The marketplace opens only
        /// for a signed-in Live gamer allowed to purchase content; every other case, and any
        /// exception, shows a message box instead. Its callback clears asyncWait when the box
        /// closes.
        /// </summary>
        void showMarketPlace()
        {
            try
            {
                game1.inputOne[game1.inputAll.ActivePlayer].getGamerInfo();
                PlayerIndex player = (PlayerIndex)game1.inputAll.ActivePlayer;
                SignedInGamer signedInGamer = game1.inputOne[game1.inputAll.ActivePlayer].gamer;
                if (signedInGamer != null && signedInGamer.Privileges.AllowPurchaseContent)
                {
                    if (signedInGamer.IsSignedInToLive)
                    {
                        Guide.ShowMarketplace(player);
                        game1.asyncWait = false;
                    }
                    else
                    {
                        Guide.BeginShowMessageBox("Not Connected to Live", "You are not currently connected to Xbox Live.\n\nPlease connect and try again.",
                        new string[] { "Back to Main Menu" }, 0, MessageBoxIcon.Error, new AsyncCallback(EndAsycWait), null);
                    }

                }
                else
                {
                    Guide.BeginShowMessageBox( "Not Able to Purchase", "Player " + player.ToString() + " does not have the ability to purchase content.\n\nPlease sign in with a Xbox Live profile and try again.",
                        new string[] {"Back to Main Menu" }, 0, MessageBoxIcon.Error, new AsyncCallback(EndAsycWait), null);
                }
            }
            catch (Exception e)
            {
                Guide.BeginShowMessageBox("Error", e.Message,
                        new string[] { "Back to Main Menu" }, 0, MessageBoxIcon.Error, new AsyncCallback(EndAsycWait), null);

            }
            // MainMenu is queued on every path and takes this screen's place.
            game1.AddState(new MainMenu(game1));
            game1.RemoveState(this);
        }
        
        /// <summary>
        /// Runs as the message box's AsyncCallback when the user dismisses it, letting Game1.Update
        /// resume input and state updates.
        /// </summary>
        private void EndAsycWait(IAsyncResult result)
        {
            game1.asyncWait = false;
        }


        public override void update(GameTime gameTime)
        {
            double timer = gameTime.ElapsedGameTime.TotalSeconds;
            if (game1.inputAll.wasButtonPressed(Buttons.B))
            {
                game1.RemoveState(this);
                game1.ShowUpSell = false;
            }
            if (game1.inputAll.wasButtonPressed(Buttons.A))
            {
                showMarketPlace();
                // Set after showMarketPlace returns; while it is true Game1.Update skips input
                // gathering and state updates but still applies queued adds and removals.
                game1.asyncWait = true;
            }
        }

        public override void draw(SpriteBatch spriteBatch)
        {

            spriteBatch.Draw(background, new Vector2(0, 0), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            // Prompts are drawn at fixed screen positions (1000,600) and (1000,650), each beside
            // its small button texture with a shadowed string.
            ComContent.drawButtons.DrawInStringShadow("", " to Purchase for 240 MSP",
            font, Color.White, ComContent.drawButtons.A_Small, spriteBatch, new Vector2(1000, 600), 1.2f, 1.2f);
            ComContent.drawButtons.DrawInStringShadow("", " to Exit",
font, Color.White, ComContent.drawButtons.B_Small, spriteBatch, new Vector2(1000, 650), 1.2f, 1f);
        
        }
    }
    
}
