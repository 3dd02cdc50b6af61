/*
 * Builds the arena mode menu that follows player selection, with four centered entries that start
 * Survival or Rush or open their high score screens. Choosing a mode loads that arena's level
 * data, clears every screen and hands off to a loading screen whose callback starts gameplay. The
 * high score entries instead hide and freeze this screen and push a score screen on top, and that
 * score screen re-enables this one on return. Cancelling goes back to player selection. update
 * stores the latest GameTime so handlers raised from inside menu.update can pass it to the loading
 * screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MyDataTypes;
using Primitives;
using System.Xml.Serialization;

namespace Corrupted
{
    /// <summary>
    /// menu screen prior to starting game
    /// </summary>
    class ArcadeModeSelect : GameScreen
    {
        MenuUpDown menu;
        bool PVPError;
        LevelData levelData;
        Texture2D background;
        /// <summary>
        /// Set at the start of each update; the menu handlers run inside menu.update, so they
        /// always see this frame's time.
        /// </summary>
        GameTime gametime;
        
        SpriteFont font2;
        DrawButtons drawButtons;
        PrimitiveBatch primitiveBatch;
        Texture2D titleImage;
        public ArcadeModeSelect(Game1 g1)  : base(g1)
        {
            primitiveBatch = new PrimitiveBatch(game1.GraphicsDevice);
            Random rand = new Random(DateTime.Now.Millisecond);
            // Next(1, 7) yields 1 through 6, so one of six numbered loading images is picked at
            // random as the backdrop.
            int background2 = rand.Next(1, 7);
            background = game1.Content.Load<Texture2D>("screens//loading//Loading" + background2);
            font = game1.Content.Load<SpriteFont>("fonts//Kootenay24");
            font2 = game1.Content.Load<SpriteFont>("fonts//FloatingDamage");
            titleImage = game1.Content.Load<Texture2D>("screens//Arena");
            drawButtons = new DrawButtons(game1.Content);
            int numPlayers = 0;
            for (int i = 0; i < 4; i++)
            {
                if (g1.playerUnits[i].Playing)
                {
                    numPlayers++;
                }
                
            }
            menu = new MenuUpDown(game1);
            menu.AcceptAllPlayerInput = true;
            
            menu.colorChanger.color1 = Color.Red;
            menu.colorChanger.color2 = Color.WhiteSmoke;
            
            string message = "Play Survival!";
            // Items are centered on x = 640, the middle of the 1280-wide layout, by subtracting
            // half the text width: a label 300 pixels wide starts at 490.
            float pos = (font.MeasureString(message).X / 2);
            menu.AddMenuItem(message, new Vector2(640 - pos, 200), new EventHandler<EventArgs>(LoadSurvival));
            

            message = "View Survival High Scores";
            pos = (font.MeasureString(message).X / 2);
            menu.AddMenuItem(message, new Vector2(640 - pos, 250), new EventHandler<EventArgs>(ShowHighScores));

            message = "Play Rush!";
            pos = (font.MeasureString(message).X / 2);
            menu.AddMenuItem(message, new Vector2(640 - pos, 310), new EventHandler<EventArgs>(LoadWaves));

            message = "View Rush High Scores";
            pos = (font.MeasureString(message).X / 2);
            menu.AddMenuItem(message, new Vector2(640 - pos, 360), new EventHandler<EventArgs>(ShowWavesHighScores));

            menu.cancelAction += new EventHandler<EventArgs>(menu_cancelAction);
        }

        private void menu_cancelAction(object sender, EventArgs e)
        {
            // This screen is removed first. If enableGameState reports an existing SelectPlayer,
            // its menu is rebuilt for all four player slots; otherwise a new SelectPlayer is
            // added.
            game1.RemoveState(this);
            if (game1.enableGameState(typeof(SelectPlayer)))
            {
                for (int i = 0; i < 4; i++)
                {
                    ((SelectPlayer)(game1.gameStates.Find(o => typeof(SelectPlayer) == o.GetType()))).createMenu(i);
                }
            }
            else
            {
                game1.AddState(new SelectPlayer(game1, true));
            }
        }

        /// <summary>
        /// load arena1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoadSurvival(object sender, EventArgs e)
        {
            this.levelData = game1.Content.Load<MyDataTypes.LevelData>(@"Levels//Arena1//levelData");
            game1.RemoveAllStates();
            // Clearing all states also removes this screen, so from here on only the Loading
            // screen holds levelData, and it calls PlayGame when it finishes.
            game1.AddState(new Loading(game1, levelData, new EventHandler<EventArgs>(PlayGame), gametime));
        }
        private void LoadWaves(object sender, EventArgs e)
        {
            this.levelData = game1.Content.Load<MyDataTypes.LevelData>(@"Levels//Arena2//levelData");
            game1.RemoveAllStates();
            game1.AddState(new Loading(game1, levelData, new EventHandler<EventArgs>(PlayGame), gametime));
        }
        private void PlayGame(object sender, EventArgs e)
        {
            // The loading screen must raise this callback with the loaded LevelData as sender; any
            // other sender makes the cast throw.
            game1.AddState(new GamePlay(game1, (LevelData)sender));
        }
        private void ShowHighScores(object sender, EventArgs e)
        {
            // The screen is disabled rather than removed, so it stays in the state list with its
            // menu intact. ArenaHiScore re-enables it by type when B is pressed.
            enableDrawState = false;
            enableUpdateState = false;
            game1.AddState(new ArenaHiScore(game1));
        }
        private void ShowWavesHighScores(object sender, EventArgs e)
        {
            enableDrawState = false;
            enableUpdateState = false;
            game1.AddState(new StopWavesHiScore(game1));
        }
        private void ShowPVPError(object sender, EventArgs e)
        {
            PVPError = true; ;
        }
        private void LoadPVPMode(object sender, EventArgs e)
        {
            enableUpdateState = false;
            enableDrawState = false;
            game1.AddState(new PVPModeSelect(game1));
        }

      
        public override void  update(GameTime gameTime)
        {
            gametime = gameTime;
            // While the PVP message is up the menu gets no input; A or B only dismisses the
            // message, and that press never reaches the menu.
            if (PVPError)
            {
                if (game1.inputAll.wasButtonPressed(Buttons.A) || game1.inputAll.wasButtonPressed(Buttons.B))
                {
                    PVPError = false;
                }
            }
            else
            {
                menu.update(gametime);
            }
            base.update(gametime);
        }
        public override void draw(SpriteBatch spriteBatch)
        {
            if (PVPError)
            {
                spriteBatch.Draw(Mask, new Rectangle(200, 200, 500, 200), Color.White);
                spriteBatch.DrawString(font, "More than one player is required for PVP Mode", new Vector2(210, 210), Color.Yellow);
            }
            spriteBatch.Draw(background, Vector2.Zero, Color.White);
            spriteBatch.Draw(Mask, new Rectangle(0, 0, 1280, 720), Color.White);
            spriteBatch.Draw(Mask, new Rectangle(400, 75, 480, 370), Color.White);
            spriteBatch.Draw(titleImage, new Vector2(515, 75), Color.White);
            menu.drawShadowed(spriteBatch, font, Color.White, 2f);
            
            // The sprite batch arrives already begun. Ending it flushes the sprites so the
            // primitive lines land on top, and the Begin at the end reopens the batch for the
            // caller.
            spriteBatch.End();
            // Underline below the title image: three yellow rows at y 146 to 148, then two black
            // rows at 149 and 150 that run two pixels further, as a shadow.
            primitiveBatch.DrawLine(new Vector2(525, 146), new Vector2(755, 146), Color.Yellow, Color.Yellow);
            primitiveBatch.DrawLine(new Vector2(525, 147), new Vector2(755, 147), Color.Yellow, Color.Yellow);
            primitiveBatch.DrawLine(new Vector2(525, 148), new Vector2(755, 148), Color.Yellow, Color.Yellow);

            primitiveBatch.DrawLine(new Vector2(525, 149), new Vector2(757, 149), Color.Black, Color.Black);
            primitiveBatch.DrawLine(new Vector2(525, 150), new Vector2(757, 150), Color.Black, Color.Black);
            
            spriteBatch.Begin();

            
        }
    }
}
