/*
 * Title screen state that starts the title music, shows a horizontal menu of Campaign, Arena,
 * Options and Quit, and adds the chosen screen state to the game. Each update opens a storage
 * container if none is open, then loads saved options once. Campaign and Arena go through a
 * Loading state that calls PlayStory or PlayArcade back to push player selection. In trial mode
 * Arena shows a message box offering a purchase instead, and its outcome is handled asynchronously
 * with game1.asyncWait held true until the boxes close.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Corrupted;

namespace Corrupted
{
    /// <summary>
    /// ........MAIN...MENU..GAME...STATE......
    /// </summary>
    #region MainMenu : GameScreen

    class MainMenu : GameScreen
    {
        private Texture2D background;
        private MenuLeftRight menu;
        private Random random;
        private GameTime gametime;
        private PlayerSaves playerSaves;
        /// <summary>
        /// Set after the options load, so LoadOptionsData runs once per MainMenu.
        /// </summary>
        private bool dataLoaded = false;
        private Vector2[] ParticlePoints = new Vector2[243];
        /// <summary>
        /// When true, the Arena item is bound to notAvailable; update rebinds it to loadArcadeMode
        /// once the game is no longer a trial.
        /// </summary>
        private bool TrialMode = false;

        public MainMenu(Game1 g1) : base(g1)
        {
            game1.TitleSong = game1.Content.Load<Song>("Music\\Title");
            // Music starts only if the game controls the media player and nothing is playing, so a
            // song already playing continues.
            if (MediaPlayer.GameHasControl == true && MediaPlayer.State != MediaState.Playing)
            {
                MediaPlayer.Volume = game1.MusicVolume;
                MediaPlayer.IsRepeating = true;
                MediaPlayer.Play(game1.TitleSong);
            }

            font = game1.Content.Load<SpriteFont>("fonts\\Xfiles22");
            background = game1.Content.Load<Texture2D>("Screens//Title//Title-1280x720");
            enableDrawState = true;
            enableUpdateState = true;

            menu = new MenuLeftRight(game1);
            menu.colorChanger.color1 = Color.Red;
            menu.colorChanger.color2 = Color.WhiteSmoke;
            // Positions are screen coordinates, and item order matters because update refers to
            // Arena as menuItems[1].
            menu.AddMenuItem("Campaign", new Vector2(200, 80), this.loadStoryMode);
            menu.AddMenuItem("Arena", new Vector2(480, 80), this.loadArcadeMode);
            menu.AddMenuItem("Options", new Vector2(760, 80), this.Options);
            menu.AddMenuItem("Quit", new Vector2(1010, 80), this.QuitGame);

            // The Development item appears only in development mode.
            if (game1.developmentMode) {
                menu.AddMenuItem("Development", new Vector2(600, 130), this.Development);
            }
            random = new Random();
            playerSaves = new PlayerSaves(game1);
        }

        public override void update(GameTime gameTime)
        {
            if (TrialMode == true && !Guide.IsTrialMode) {
                menu.menuItems[1].action -= this.notAvailable;
                menu.menuItems[1].action += this.loadArcadeMode;
                TrialMode = false;
            }
            // Storage lookup starts only while no asynchronous operation is pending; once a
            // container exists, options load a single time.
            if (game1.asyncWait == false && Game1.storageContainer == null)
            {
                playerSaves.StartGetStorageDevice(false);
            }
            if (game1.asyncWait == false && Game1.storageContainer != null && dataLoaded == false)
            {
                playerSaves.LoadOptionsData();
                dataLoaded = true;
            }
            // Keeps the frame time to pass to the Loading state.
            gametime = gameTime;
            menu.update(gameTime);
        }

        /// <summary>
        /// Callback from Loading for Campaign: hides and pauses this menu and pushes player
        /// selection with false, where PlayArcade passes true.
        /// </summary>
        private void PlayStory(object sender, EventArgs e)
        {
            enableDrawState = false;
            enableUpdateState = false;
            game1.AddState(new SelectPlayer(game1, false));
        }

        private void PlayArcade(object sender, EventArgs e)
        {
            enableDrawState = false;
            enableUpdateState = false;
            game1.AddState(new SelectPlayer(game1, true));
        }

        private void loadStoryMode(object sender, EventArgs e)
        {
            // Campaign starts only once a storage container is open on a device that is still
            // connected. Otherwise the selection does nothing.
            if (Game1.storageContainer != null && Game1.storageContainer.StorageDevice.IsConnected)
            {
                enableDrawState = false;
                enableUpdateState = false;
                game1.AddState(new Loading(game1, sender, PlayStory, gametime));
            }
        }

        private void loadArcadeMode(object sender, EventArgs e)
        {
            // Arena needs the same storage conditions and a full game; in trial mode it shows the
            // purchase prompt, and without usable storage it does nothing.
            if (Game1.storageContainer != null && Game1.storageContainer.StorageDevice.IsConnected && !Guide.IsTrialMode)
            {
                enableDrawState = false;
                enableUpdateState = false;
                game1.AddState(new Loading(game1, sender, this.PlayArcade, gametime));
            }
            else if (Guide.IsTrialMode)
            {
                notAvailable(sender, null);
            }
        }

        private void Options(object sender, EventArgs e)
        {
            // The menu stays drawn under Options but stops updating.
            enableDrawState = true;
            enableUpdateState = false;
            game1.AddState(new Options(game1, typeof(MainMenu)));
        }

        private void notAvailable(object sender, EventArgs e)
        {
            // The box goes to the active player's controller, with button 1, Purchase Now, focused
            // by default.
            PlayerIndex playerindex = (PlayerIndex)game1.inputAll.ActivePlayer;
            Guide.BeginShowMessageBox(playerindex, "Arena Mode Not Available", "Arena Mode is not available during the trial.  Purchase the full game now to unlock it and gain access to the Survival and Rush high-score mini-games.", new string[2] { "Back to Main Menu", "Purchase Now!" }, 1, MessageBoxIcon.Alert, ArcadeNotAvailable, null);
            // asyncWait holds back the storage checks in update until a callback clears it.
            game1.asyncWait = true;
        }

        /// <summary>
        /// Runs when the trial message box closes; a result of 1 means Purchase Now.
        /// </summary>
        private void ArcadeNotAvailable(IAsyncResult result)
        {
            int? messageBoxResult = Guide.EndShowMessageBox(result);

            while (Guide.IsVisible)
            {

            }

            if (messageBoxResult == 1)
            {
                try
                {
                    // Refreshes the active player's gamer info before its privileges are checked.
                    game1.inputOne[game1.inputAll.ActivePlayer]
                            .getGamerInfo();

                    PlayerIndex player =
                        (PlayerIndex)game1.inputAll.ActivePlayer;

                    // The marketplace opens only for a signed-in gamer allowed to buy content;
                    // other cases show an error box whose callback clears asyncWait.
                    if (game1.inputOne[game1.inputAll.ActivePlayer].gamer != null && game1.inputOne[game1.inputAll.ActivePlayer].gamer.Privileges.AllowPurchaseContent)
                    {
                        if (game1.inputOne[game1.inputAll.ActivePlayer].gamer.IsSignedInToLive)
                        {
                            Guide.ShowMarketplace(player);
                            game1.asyncWait = false;
                        }
                        else
                        {
                            Guide.BeginShowMessageBox("Not Connected to Live", "You are not currently connected to Xbox Live.\n\nPlease connect and try again.", new string[] { "Back to Main Menu" }, 0, MessageBoxIcon.Error, EndAsycWait, null);
                        }
                    }
                    else
                    {
                        Guide.BeginShowMessageBox("Not Able to Purchase", "Player " + player + " does not have the ability to purchase content.\n\nPlease sign in with a Xbox Live profile and try again.", new string[] { "Back to Main Menu" }, 0, MessageBoxIcon.Error, EndAsycWait, null);
                    }
                }
                catch (Exception e)
                {
                    // Any exception is reported in a message box, whose callback clears asyncWait.
                    Guide.BeginShowMessageBox("An unexcepted error has occured!", e.Message, new string[] { "Back to Main Menu" }, 0, MessageBoxIcon.Error, EndAsycWait, null);
                }
            }
            else
            {
                // Back to Main Menu, or a dismissed box with a null result, just releases the
                // wait.
                game1.asyncWait = false;
            }
        }

        private void EndAsycWait(IAsyncResult result)
        {
            game1.asyncWait = false;
        }

        private void Development(object sender, EventArgs e)
        {
            enableDrawState = false;
            enableUpdateState = false;
            game1.AddState(new DevelopmentMenu(game1, typeof(MainMenu)));
        }

        private void QuitGame(object sender, EventArgs e)
        {
            // Removes every game state, including this one.
            game1.RemoveAllStates();
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            drawBackGround(spriteBatch, background);

            // Menu items draw only while this state updates, so they are hidden while Options is
            // on top.
            if (enableUpdateState)
            {
                menu.drawShadowed(spriteBatch, font, new Color(255, 255, 255), 2.0f, new Color(024, 091, 0));
            }
        }
    }

    #endregion
}
