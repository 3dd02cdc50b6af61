using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using MyDataTypes;

namespace Corrupted
{
    /// <summary>
    /// Pause menu opened by GamePlay.checkForPause, driven only by the pad of the player who
    /// paused. The level keeps drawing underneath (Game1.Draw draws GamePlay whatever its flags
    /// say); GamePlay sets levelState = Pause and stops its own update after building this screen,
    /// and Resume gives both back.
    /// </summary>
    class Pause : GameScreen
    {
        #region Fields

        public PlayerIndex playerIndex;

        /// <summary>
        /// Options, HelpScreen and Controls opened from here load through this manager, so their
        /// assets are released when the pause ends without touching the level's content.
        /// </summary>
        public ContentManager Content;

        private GamePlay gamePlay;
        private GamePlay.LevelState lastLevelState;         // The state the level was in when paused
        private MenuUpDown menu;

        #endregion

        #region Constructor

        public Pause(Game1 g1, PlayerIndex pIndex, GamePlay gp)
            : base(g1)
        {
            playerIndex = pIndex;
            gamePlay = gp;
            // GamePlay changes levelState to Pause only after this constructor returns.
            lastLevelState = gamePlay.levelState;
            Content = new ContentManager(game1.Services, game1.Content.RootDirectory);
            font = Content.Load<SpriteFont>("fonts\\Kootenay24");
            enableDrawState = true;
            enableUpdateState = true;

            menu = new MenuUpDown(game1, playerIndex);
            menu.colorChanger.color1 = Color.Red;
            menu.colorChanger.color2 = Color.WhiteSmoke;
            menu.cancelAction += new EventHandler<EventArgs>(Resume);

            // Subtracting half the measured width centres each item on x 640.
            string message = "Resume";
            menu.AddMenuItem(message, new Vector2(640 - font.MeasureString(message).X / 2, 200), Resume);
            message = "Options";
            menu.AddMenuItem(message, new Vector2(640 - font.MeasureString(message).X / 2, 250), ShowOptions);
            message = "Help";
            menu.AddMenuItem(message, new Vector2(640 - font.MeasureString(message).X / 2, 300), ShowHelp);
            message = "Leave Level";
            menu.AddMenuItem(message, new Vector2(640 - font.MeasureString(message).X / 2, 350), LeaveLevel);
        }

        #endregion

        #region Menu Actions

        private void Resume(object sender, EventArgs e)
        {
            // RemoveState resets the pads, so the Start or B that closed this menu does not pause
            // the level again when it updates later this frame.
            gamePlay.levelState = lastLevelState;
            gamePlay.enableUpdateState = true;
            Content.Unload();
            game1.RemoveState(this);
        }

        /// <summary>
        /// Options and Help are drawn in place of this menu and call enableGameState(typeof(Pause))
        /// when they close.
        /// </summary>
        private void ShowOptions(object sender, EventArgs e)
        {
            enableDrawState = false;
            enableUpdateState = false;
            game1.AddState(new Options(game1, typeof(Pause)));
        }

        private void ShowHelp(object sender, EventArgs e)
        {
            enableDrawState = false;
            enableUpdateState = false;
            game1.AddState(new HelpScreen(game1, Content, (int)playerIndex));
        }

        /// <summary>
        /// Ends the level the way a lost level does: campaign returns to the level select map,
        /// arena modes to the arena menu. Nothing is saved or scored.
        /// </summary>
        private void LeaveLevel(object sender, EventArgs e)
        {
            // The level song is stopped (before its content is unloaded) so SelectLevel starts the
            // title song again.
            MediaPlayer.Stop();
            gamePlay.FinishedLoading = false;
            Content.Unload();
            game1.Content.Unload();
            game1.RemoveAllStates();
            if (gamePlay.levelData.levelMode == LevelData.LevelMode.Story)
            {
                game1.AddState(new SelectLevel(game1));
            }
            else
            {
                game1.AddState(new ArcadeModeSelect(game1));
            }
        }

        #endregion

        #region Update and Draw

        public override void update(GameTime gametime)
        {
            menu.update(gametime);
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            // The mask darkens the level, and a second one makes the panel behind the menu.
            spriteBatch.Draw(Mask, game1.FullScreenArea, Color.White);
            spriteBatch.Draw(Mask, new Rectangle(440, 100, 400, 320), Color.White);

            string title = "Paused";
            Vector2 titlePos = new Vector2(640 - font.MeasureString(title).X / 2, 120);
            spriteBatch.DrawString(font, title, titlePos + new Vector2(2, 2), Color.Black);
            spriteBatch.DrawString(font, title, titlePos, Color.Yellow);

            menu.drawShadowed(spriteBatch, font, Color.WhiteSmoke, 2.0f, Color.Black);
        }

        #endregion
    }
}
