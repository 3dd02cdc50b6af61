using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
    
namespace Corrupted
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {

        //data
        
        public static MyDataTypes.GameData gameData = null;

        /// <summary>
        /// While this is true and the game is in trial mode, an empty state stack queues the Upsell
        /// screen instead of exiting. Upsell sets it false when the player backs out, so the next
        /// empty stack exits.
        /// </summary>
        public bool ShowUpSell = true;

        //graphic varibles
        public GraphicsDeviceManager graphics;
        public SpriteBatch spriteBatch;
        public bool developmentMode = false;
        public bool asyncWait = false;

        //game time
        public GameTime time = null;

        public enum Difficulty
        {
            Easy,
            Normal,
            Hard
        };
        public static Difficulty gameDifficulty = Difficulty.Easy;

        public float SFXVolume = 0.5f;
        public float MusicVolume = 0.25f;

        public Song TitleSong;

        //com content
        public static ComContent comContent = null;
        //game states
        public List<GameState> gameStates;
        public List<GameState> gameStatesToAdd;
        public List<GameState> gameStatesToRemove;

        public Rectangle FullScreenArea;
        public Rectangle TitleSafeArea;

        //input vars
        public HandleInputOne[] inputOne;
        public HandleInputAll inputAll;
        public KeyboardInput keyboardInput;

        //cheats
        public bool godMode = false;
        public bool NoEvents = false;

        //player units
        public PlayerUnit[] playerUnits;
        public int LastLevelNumber = -1;
        public string LastLevelName = null;
        //storage
        public static StorageDevice storageDevice;
        public static StorageContainer storageContainer;
        public static StorageDevice[] PlayerStorageDevice;
        public static StorageContainer[] PlayerStorageContainers;
        private static PlayerSaves playerSaves;

        public Game1()
            : base()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
            //screen settings
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            FullScreenArea = new Rectangle(
                        0,
                        0,
                        graphics.PreferredBackBufferWidth,
                        graphics.PreferredBackBufferHeight
                        );
            // This gives a 3% margin on each side. At 1280x720 that is x 38 (38.4 rounded), y 22
            // (21.6 rounded), width 1280-77 = 1203 and height 720-43 = 677. Each margin is rounded
            // separately, so the right edge sits at 1241.
            float percentageFree = 0.03f;
            TitleSafeArea = new Rectangle(
                        Convert.ToInt32(graphics.PreferredBackBufferWidth * percentageFree),
                        Convert.ToInt32(graphics.PreferredBackBufferHeight * percentageFree),
                        graphics.PreferredBackBufferWidth -
                        Convert.ToInt32(graphics.PreferredBackBufferWidth * percentageFree * 2.0f),
                        graphics.PreferredBackBufferHeight -
                        Convert.ToInt32(graphics.PreferredBackBufferHeight * percentageFree * 2.0f)
                        );

            IsMouseVisible = true;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {

            //subscribe to events
            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);
            // The device-change handler reads storageDevice, so that field must be set before any
            // device change is raised.
            StorageDevice.DeviceChanged += new System.EventHandler<System.EventArgs>(StorageDevice_DeviceChanged);  

            gameStates = new List<GameState>();
            gameStatesToAdd = new List<GameState>();
            gameStatesToRemove = new List<GameState>();
            playerUnits = new PlayerUnit[4];

            inputOne = new HandleInputOne[4];
            // Slot i serves PlayerIndex i in every per-player array. Pads connected at start read
            // their gamer info now, and later connections are picked up in Update.
            for (int i = 0; i < 4; i++)
            {
                playerUnits[i] = new PlayerUnit((PlayerIndex)i, this);
                inputOne[i] = new HandleInputOne((PlayerIndex)i);
                inputOne[i].getCurrentState();
                if (inputOne[i].curState.IsConnected)
                {
                    inputOne[i].getGamerInfo();
                }
            }
            inputAll = new HandleInputAll();

            keyboardInput = new KeyboardInput();

            //add first game state
            gameStates.Add(new Logo(this));
            base.Initialize();

            PlayerStorageDevice = new StorageDevice[4];
            PlayerStorageContainers = new StorageContainer[4];

            playerSaves = new PlayerSaves(this);
        }

        /// <summary>
        /// Copies the current options into gameData and saves them. Does nothing while no game data
        /// has been loaded.
        /// </summary>
        public void updateOptionsData()
        {
            if (gameData != null)
            {
                gameData.difficulty = (int)gameDifficulty;
                gameData.SFXVolume = SFXVolume;
                gameData.MusicVolume = MusicVolume;
                playerSaves.SaveOptionsData();
            }
        }

        void StorageDevice_DeviceChanged(object sender, System.EventArgs e)
        {
            // Runs only when a device was selected and is no longer connected. Clearing the stack
            // inside the foreach works because RemoveAllStates only queues removals. The break
            // stops after one reset, since every state is already queued by then. If MainMenu is
            // the only state it stays, but a device is still requested again.
            if (storageDevice != null && !storageDevice.IsConnected)
            {
                foreach (GameState gs in gameStates)
                {
                    if (gs.GetType() != typeof(MainMenu))
                    {
                        RemoveAllStates();
                        AddState(new MainMenu(this));
                        break;
                    }
                }
                playerSaves.StartGetStorageDevice(true);
            }         
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            GraphicsDevice.SamplerStates[0] = SamplerState.PointClamp;
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        private void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            foreach (GameState gs in gameStates)
            {
                // Resets once when any state is not MainMenu, or when the signed-out player was not
                // playing. Removals are only queued, so gameStates is not changed while this
                // foreach runs.
                if (gs.GetType() != typeof(MainMenu) || !playerUnits[(int)e.Gamer.PlayerIndex].Playing)
                {
                    RemoveAllStates();
                    AddState(new MainMenu(this));
                    // The slot gets a fresh PlayerUnit and its storage device and container are
                    // cleared, so nothing of the signed-out profile stays at that index.
                    playerUnits[(int)e.Gamer.PlayerIndex] = new PlayerUnit(e.Gamer.PlayerIndex, this);
                    if (inputOne[(int)e.Gamer.PlayerIndex].curState.IsConnected)
                    {
                        inputOne[(int)e.Gamer.PlayerIndex].getGamerInfo();
                    }
                    PlayerStorageDevice[(int)e.Gamer.PlayerIndex] = null;
                    PlayerStorageContainers[(int)e.Gamer.PlayerIndex] = null;
                    break;
                }
            }
        }

        /// <summary>
        /// The state is queued and joins gameStates after the update pass in Update. This makes the
        /// call safe while states are being iterated, and the new state first updates on the next
        /// frame.
        /// </summary>
        public void AddState(GameState GS)
        {
            // Loading's worker thread queues the state it built, so the queue is locked.
            lock (gameStatesToAdd)
                gameStatesToAdd.Add(GS);
        }

        /// <summary>
        /// Enables drawing and updating of the first state of exactly the given type. Returns false
        /// when there is none: Find yields null, the dereference throws, and the catch turns that
        /// into the result.
        /// </summary>
        public bool enableGameState(Type type)
        {
            try
            {            
                gameStates.Find(o => type == o.GetType()).enableDrawState = true;
                gameStates.Find(o => type == o.GetType()).enableUpdateState = true;
                return true;
            }
            catch
            {
                return false;
            }
            
        }

        /// <summary>
        /// Removal is deferred in the same way as AddState. Input for all four pads and inputAll is
        /// also reset on every removal request.
        /// </summary>
        public void RemoveState(GameState GS)
        {
            gameStatesToRemove.Add(GS);
            for (int i = 0; i < 4; i++)
            {
                inputOne[i].Reset();
            }
            inputAll.Reset();
        }

        public void RemoveAllStates()
        {
            foreach (GameState gs in gameStates)
            {
                gameStatesToRemove.Add(gs);
            }
            for (int i = 0; i < 4; i++)
            {
                inputOne[i].Reset();
            }
            inputAll.Reset();
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // While asyncWait is set, no input is read and no state updates. Queued removals and
            // additions are still applied below.
            time = gameTime;
            if (!asyncWait)
            {
                //get input
                if (gameStates.Count > 0)
                {
                    // Shared menu input is read only when the first state is not gameplay or its
                    // level is paused. A state with isGamePlay true must be a GamePlay, or the
                    // cast throws.
                    if (!gameStates[0].isGamePlay || ((GamePlay)gameStates[0]).levelState == GamePlay.LevelState.Pause)
                    {
                        inputAll.getCurrentState();
                    }

                }
                for (int i = 0; i < 4; i++)
                {
                    inputOne[i].getCurrentState();
                    // Gamer info is re-read when a pad connects, and on every frame while a
                    // connected pad still has none.
                    if ((inputOne[i].curState.IsConnected && !inputOne[i].oldState.IsConnected)
                        || (inputOne[i].curState.IsConnected && inputOne[i].gamer == null))
                    {
                        inputOne[i].getGamerInfo();
                    }
                }
                //update thes different game states
                for (int i = gameStates.Count - 1; i >= 0; i--)
                {
                    //pause game for strorage search
                    if (!Guide.IsVisible && gameStates[i].enableUpdateState)
                    {
                        // States run newest first, from the end of the list back to index 0. None
                        // of them run while the guide is shown.
                        gameStates[i].update(gameTime);
                    }
                
                }

                //handle input
                for (int i = 0; i < 4; i++)
                {
                    if (inputOne[i].curState.IsConnected)
                    {
                        inputOne[i].update(gameTime);
                    }
                }
                if (gameStates.Count > 0)
                {
                    if (!gameStates[0].isGamePlay || ((GamePlay)gameStates[0]).levelState == GamePlay.LevelState.Pause)
                    {
                        inputAll.update(gameTime);
                    }
                }
            }
            // Removals are applied before additions, so RemoveAllStates followed by AddState in
            // the same frame leaves only the new state. Both loops run backwards so RemoveAt(i)
            // never shifts an entry that has not been visited yet.
            for (int i = gameStatesToRemove.Count - 1; i >= 0; i--)
            {
                gameStates.Remove(gameStatesToRemove[i]);
                gameStatesToRemove.RemoveAt(i);
                GC.Collect();
            }

            // Queued states are appended in reverse queue order. If A then B were queued,
            // gameStates ends with B followed by A.
            lock (gameStatesToAdd)
                for (int i = gameStatesToAdd.Count - 1; i >= 0; i--)
                {
                    gameStates.Add(gameStatesToAdd[i]);
                    gameStatesToAdd.RemoveAt(i);
                }

            

            // An empty stack ends the game, except in trial mode while ShowUpSell is still set. In
            // that case Upsell is queued and base.Update is skipped for this frame.
            if (gameStates.Count == 0)
            {
                if (MediaPlayer.GameHasControl)
                {
                    MediaPlayer.Stop();
                }
                if (Guide.IsTrialMode && ShowUpSell)
                {
                    AddState(new Upsell(this));
                    return;
                }
                else
                {
                    Exit();
                }
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            // Draw the sprites.--------------------------------------------------
            for (int i = 0; i < gameStates.Count; i++)
            {
                // States draw from index 0 upward, so later states draw over earlier ones.
                // Gameplay states draw regardless of enableDrawState and handle their own Begin
                // and End; all others are wrapped in a default Begin/End here.
                if (gameStates[i].isGamePlay)
                {
                    gameStates[i].draw(spriteBatch);
                }
                else if(gameStates[i].enableDrawState)
                {
                    spriteBatch.Begin();
                    gameStates[i].draw(spriteBatch);
                    spriteBatch.End();
                }
            }

            base.Draw(gameTime);
        }

    }
}
