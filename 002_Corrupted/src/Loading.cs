using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace Corrupted
{
   
    /// <summary>
    /// Shows a random background, a tip and a spinning icon while the given action runs on a worker
    /// thread. The screen removes itself once the action returns.
    /// </summary>
    class Loading:GameScreen
    {
                public Texture2D backgroundTexture;

        object sender;
        EventHandler<EventArgs> action;

        public ContentManager Content;
        GraphicsDevice graphicsDevice;

        string tip;
        List<string> tipLines = new List<string>();

        Thread backgroundThread;
        EventWaitHandle backgroundThreadExit;

        Texture2D loadingAnimation;
        float rotation;

        GameTime loadStartTime;

        SpriteBatch spriteBatch;

        // Indicate which CPU core to affinitize the worker thread to
        int processorAffinity = 3;

        /// <summary>
        /// Set on the worker thread and read on the update thread. It is a plain, non-volatile
        /// field.
        /// </summary>
        bool doneLoad = false;
 

        /// <summary>
        /// gameTime is only stored as the base for GetGameTime. The action runs with sender and
        /// null EventArgs.
        /// </summary>
        public Loading(Game1 game1, object _sender, EventHandler<EventArgs> _action, GameTime gameTime)
            : base(game1)
        {
            enableDrawState = false;
            this.graphicsDevice = game1.GraphicsDevice;
            IServiceProvider serviceProvider = game1.Services;

            spriteBatch = new SpriteBatch(graphicsDevice);

            backgroundThread = new Thread(
                new ThreadStart(BackgroundWorkerThread));
            backgroundThreadExit = new ManualResetEvent(false);

            this.rotation = MathHelper.ToRadians(360);

            action = _action;
            sender = _sender;

           
            int maxLoadingScreens=6;



            // A separate ContentManager keeps this screen's textures apart from the game's
            // content.
            Content = new ContentManager((IServiceProvider)game1.Services, game1.Content.RootDirectory);

            this.loadingAnimation = Content.Load<Texture2D>("Screens\\Loading\\LoadingImage");
            Random rand;
            int chosen;
            rand = new Random(DateTime.Now.Millisecond);
            // maxLoadingScreens + 1 because the upper bound is exclusive, giving backgrounds 1 to
            // 6.
            chosen = rand.Next(1, maxLoadingScreens+1);
            this.backgroundTexture = Content.Load<Texture2D>("screens//loading//Loading" + chosen);
            
            font = Content.Load<SpriteFont>("Fonts\\font");

            // Seeded from a different clock field than the background, so the tip and background
            // are not picked by identical generators. Next(1, 19) gives 1 to 18, one tip per
            // branch below.
            rand = new Random(DateTime.Now.Second);
            chosen=rand.Next(1, 19);

            if (chosen == 1)
            {
                tip = "Holding the A button will display your Corruption Circle so you can ensure teammates are in range to be healed.";
            }
            if (chosen == 2)
            {
                tip = "Before releasing your Infernal Shield, hold the Right Thumb-Stick in a direction to quickly perform an attack once your shield is down.";
            }
            if (chosen == 3)
            {
                tip = "Corruption Powers affect your arrows as well, so make sure to activate Inferno or Frost when executing the Barrage Super Attack.";
            }
            if (chosen == 4)
            {
                tip = "Corruption Powers are great at controlling crowds.  Make sure you activate them if you're starting to feel a little cramped.";
            }
            if (chosen == 5)
            {
                tip = "Frost has a chance to freeze enemies in an ice block.  Ice blocks are good makeshift cover, if there isn't any available.";
            }
            if (chosen == 6)
            {
                tip = "Make sure you heal up!  If you die, your Corruption Bar, Super Attack Meter, and Multiplier will all be reset.";
            }
            if (chosen == 7)
            {
                tip = "Working as a team is key to beating some of the harder levels!";
            }
            if (chosen == 8)
            {
                tip = "Keeping your Combo Multiplier high will allow you to execute your Super Attacks more often.";
            }
            if (chosen == 9)
            {
                tip = "Chests are worth a lot of gold.  Each level has one or two hidden chests.";
            }
            if (chosen == 10)
            {
                tip = "At the end of the level, when \"Success\" appears on the screen, the whole level is unlocked. You can go back and pick up any gold you missed.";
            }
            if (chosen == 11)
            {
                tip = "Knights that have shields take no damage while blocking.  You'll need to deal damage equal to half of their HP before they will stop.";
            }
            if (chosen == 12)
            {
                tip = "There is a special place in Hell reserved for gold ninjas.";
            }
            if (chosen == 13)
            {
                tip = "Finding a level too hard?  Play a previous level over again to get more gold and upgrade your character.";
            }
            if (chosen == 14)
            {
                tip = "Keeping your Combo Multiplier high will allow you to execute your Super Attacks more often.";
            }
            if (chosen == 15)
            {
                tip = "Sever Bonds will lessen the movement penalty while shooting.  This skill is a must for Rangers.";
            }
            if (chosen == 16)
            {
                tip = "Keeping your Combo Multiplier high will allow you to execute your Super Attacks more often.";
            }
            if (chosen == 17)
            {
                tip = "Bosses deal massive damage.  Make sure your Infernal Shield is upgraded enough to handle it.";
            }
            if (chosen == 18)
            {
                tip = "Smitty uses his gold to take control of the Fiend for seconds at a time.  It doesn't matter how, it's a video game.";
            }
            

            // The tip must be set before splitting. Every value 1 to 18 assigns one.
            SplitString();
            
            // The thread is always created in this constructor, so the load always starts here,
            // during construction.
            if (backgroundThread != null)
            {
                this.loadStartTime = gameTime;
                backgroundThread.Start();
            }
            enableDrawState = true;
        }

        /// <summary>
        /// Wraps the tip into lines after "Tip: ". A word goes on the current line while the line
        /// length plus the word length stays under 70. For example, a 66-char line plus a 5-letter
        /// word starts a new line.
        /// </summary>
        private void SplitString()
        {
            string[] words = tip.Split(' ');
            tipLines = new List<string>();
            tipLines.Add("Tip: ");
            int q = 0; ;
            foreach (string word in words)
            {
                // Only an empty word from a double space, placed on a new line, could reach this
                // branch. The first line always starts as "Tip: ".
                if (tipLines[q].Length == 0)
                {
                    tipLines[q] = word;
                }
                else if (tipLines[q].Length + word.Length < 70)
                {
                    tipLines[q] = tipLines[q] + " " + word;
                }
                else
                {
                    q++;
                    tipLines.Add(word);
                }
            }
        }

        /// <summary>
        /// Worker thread helper for loading and initializing content.
        /// </summary>
        void BackgroundWorkerThread()
        {
            // SetProcessorAffinity is available only on the Xbox 360 XNA build.
#if XBOX
            Thread.CurrentThread.SetProcessorAffinity(processorAffinity);
#endif

            this.action.Invoke(sender, null);
            doneLoad = true;
        }

        /// <summary>
        /// CalculateGameTime helper used for generating a GameTime
        /// that is the total elapsed amount of time since loadStartTime
        /// </summary>
        private GameTime GetGameTime(ref Int64 lastTime)
        {
            // Get the time now
            Int64 now = Stopwatch.GetTimestamp();

            // Remaining time = now - last time
            Int64 remaining = now - lastTime;

            // Set last time to now
            lastTime = now;

            //Convert the remaining time to TimeSpan units
            TimeSpan remainingTime =
                TimeSpan.FromTicks(
                    remaining * TimeSpan.TicksPerSecond /
                    Stopwatch.Frequency);

            // We return a new GameTime with totalGameTime set to be
            // the difference between now and the original 
            // loadStartTime
            return new GameTime(
                loadStartTime.TotalGameTime + remainingTime,
                remainingTime);
        }

        /// <summary>
        /// The icon turns back by 0.01 rad per frame and wraps from 0 to 2π.
        /// </summary>
        public override void update(GameTime gametime)
        {
            Thread.CurrentThread.IsBackground = true;
            rotation -= 0.01f;
            if (rotation <= MathHelper.ToRadians(0))
            {
                rotation = MathHelper.ToRadians(360);
            }
            if (backgroundThread != null)
            {
                
                // The worker has already finished here, so Join returns at once. The exit event is
                // set but the worker never waits on it.
                if (doneLoad)
                {
                game1.RemoveState(this);
                Thread.CurrentThread.IsBackground = false;
                backgroundThreadExit.Set();
                backgroundThread.Join();
                }
                
            }
            base.update(gametime);

        }
        
        public override void draw(SpriteBatch spriteBatch)
        {
            
            spriteBatch.Draw(backgroundTexture, Vector2.Zero, Color.White);

            spriteBatch.Draw(loadingAnimation, new Vector2(1130, 580), null, Color.White, rotation, new Vector2(45, 45), 1, 0, 0);

            float yPosChange = 0;
            for (int i = 0; i < tipLines.Count; i++)
            {
                // The origin is half the measured size, so each line is centred on x = 640. The
                // black copy 2 px offset is its shadow.
                spriteBatch.DrawString(font, tipLines[i], new Vector2(640+2, 200+2 + yPosChange), Color.Black, 0f, font.MeasureString(tipLines[i]) / 2, 0.9f, 0, .5f);
                spriteBatch.DrawString(font, tipLines[i], new Vector2(640, 200 + yPosChange), Color.White, 0f, font.MeasureString(tipLines[i]) / 2, 0.9f, 0, .5f);

                yPosChange += font.LineSpacing;
            }
            
           
           
        }


    }
}
