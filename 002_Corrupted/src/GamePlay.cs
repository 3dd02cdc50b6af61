/*
 * Runs one level of play as a game state. The constructor builds everything from the level data in
 * a fixed order: tile records first, because they fix the level size that in turn sizes the
 * 75-pixel collision grid and the 750-pixel object grids, then players, effects and the event
 * handler. Each frame, update branches on levelState, runs the per-frame sub-updates, and on
 * failure or success unloads content and replaces the state stack with a result screen. draw makes
 * one camera-scaled, depth-sorted world pass and then one screen-space pass for the HUD, cutscenes
 * and the success message.
 */
#region using statements

using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using MyDataTypes;

#endregion

namespace Corrupted
{
    /// <summary>
    /// Holds the level's state mostly in public fields and hands this instance to the camera,
    /// collision detection, HUDs, particle effects, arrows, pathfinder and event handler it
    /// creates.
    /// </summary>
    public class GamePlay : GameState
    {
        #region GameplayVariables

        //This boolean tells if the game has Loaded its content(Tiles, Objects, etc.)
        public bool FinishedLoading;
        /// <summary>
        /// update switches on this value. Pause has no branch there, so if update runs in that
        /// state only camera.Update is reached.
        /// </summary>
        public enum LevelState
        {
            Playing,
            SuperAttacking,     //At this state there are no enemies to attack the host, so it stops updating them but continues to update everything else.(BossFight)
            Failed,             //Level has been failed by player(Killed all of them)
            Success,            //Player has completed objective
            Pause,               //game has been paused
            /// <summary>
            /// Only the event handler, objects and tiles update here; players, enemies, bosses,
            /// particles and the HUD stand still.
            /// </summary>
            Cutscene
        }

        /// <summary>
        /// Layer depths for the world sprite batch, which sorts BackToFront: a higher value is
        /// drawn further back. Tiles at 0.98 sit under everything, and LayerDynObjFore at 0.4
        /// covers players at 0.7 and enemies at 0.65.
        /// </summary>
        static float LayerBackTile = 0.98f;
        static float LayerForeTile = 0.95f;
        public static float LayerDynObjBack = 0.93f;
        static float LayerRangedRet = 0.90f;
        public static float LayerDroppedCash = 0.89f;
        static float LayerShadows = 0.86f;
        public static float LayerPlayer = 0.7f;
        public static float LayerEnemy = 0.65f;
        static float LayerPEffect = 0.50f;
        static float LayerShield = 0.5f;
        public static float LayerDynObjFore = 0.4f;

        public bool StartChangeSong = false;
        public LevelData.LevelMode levelMode;
        public SpriteFont font;
        public LevelData levelData;
        /// <summary>
        /// One shared Tile per tile index, built in loadTileData. Key 0 is a placeholder with null
        /// textures, and every LevelTiles cell reuses the AnimatedTexture objects stored here
        /// rather than owning its own.
        /// </summary>
        public Dictionary<Int32, Tile> tiles = new Dictionary<Int32, Tile>();
        public List<Boss> bosses = new List<Boss>();
        public int levelWidth;
        public int levelHeight;
        public List<PlayerUnit> ActivePlayers;
        /// <summary>
        /// Indexed by controller slot 0 to 3, not by position in ActivePlayers; slots without an
        /// active unit hold null, so every loop over it checks isActive first.
        /// </summary>
        private PlayerHUD[] playerHUD;
        public CommonHUD commonHUD;
        public Arrows arrows;
        /// <summary>
        /// Seconds since the last frame, set at the top of update and read by the sub-updates and
        /// by drawPlayers for the idle corruption overlays.
        /// </summary>
        public float elapsed;
        /// <summary>
        /// Seconds left before a successful level closes. It only counts down while a cutscene
        /// event runs; otherwise a Start press sets it to zero.
        /// </summary>
        public float succesTimer = 2.0f;
        public List<Cash> droppedCash = new List<Cash>();
        public List<Powerup> droppedPowerUps = new List<Powerup>();
        public List<EventObject> EventObjects = new List<EventObject>();
        /// <summary>
        /// Scratch screen position shared by the draw methods, filled by Vector2.Subtract from a
        /// world point and camera.offset before each draw.
        /// </summary>
        Vector2 drawPos;

        Texture2D iceSlam;          //Ice Corruption Slash
        /// <summary>
        /// Ends up pointing at whichever shared corruption overlay drawPlayers used last, or null
        /// when the current animation has none.
        /// </summary>
        public AnimatedTexture CorEffectCurrent;
        /// <summary>
        /// Stores the loaded tile collision data by name, so each collision map is loaded only once.
        /// </summary>
        Dictionary<string, TileColData> collisionName = new Dictionary<string, TileColData>();

        public Camera camera;
        public particleEffects firePartEffect;
        public particleEffects icePartEffect;
        /// <summary>
        /// One per active player, each sending coin particles toward that player's HUD gold
        /// counter.
        /// </summary>
        public particleEffects[] goldPartEffect;
        public particleEffects WoodPartEfect;
        public particleEffects PlantPartEffect;
        public particleEffects StonePartEffect;
        /// <summary>
        /// One per active player, each built with that player's AddSoul as its callback.
        /// </summary>
        public particleEffects[] SoulEffect;

        public particleEffects HPEffect;

        /// <summary>
        /// Per-cell grid indexed [x, y] in tile units; each cell pairs the shared animations from
        /// tiles with its own rotations.
        /// </summary>
        public Tile[,] LevelTiles;

        /// <summary>
        /// this is the number of pixels wide and high that are checked for within a CollisionNode.
        /// </summary>
        public int checkSize = 75;

        public CollisionDetection collisionDetection;
        public List<Enemy> EnemiesTypes; //Collection of enemyDataObjects loaded from the level data
        public List<Enemy> Actors = new List<Enemy>(); //Actors are shown friendlies, they have no collision and only show up in cutscenes!
        public List<Enemy> Enemies; //contains every enemy object that exists in a given map...
        public List<CSObject> csObjects = new List<CSObject>(); //csObjects are objects that only show up in cutscenes and such. usually dont even have a gameObject we can look up
        public EventHandler eventHandler;
        public LevelState levelState = LevelState.Playing;  //for use on end of level, or cutscene times
        public List<DamageDisplay> damageDisplay = new List<DamageDisplay>();   //Every time a player or enemy takes damage a damage object will be generated, and added here..
        /// <summary>
        /// Object grids of 750-pixel cells indexed [x, y]. Only cells inside the camera's DrawObj
        /// range are updated and drawn.
        /// </summary>
        public List<DestructObj>[,] DestructObjs;
        public List<Scenery>[,] SceneryObjs;

        public static Texture2D coinTex;
        public static Texture2D goldBarTex;
        public static Texture2D chestTex;
        public static Texture2D fireGemTex;
        public static Texture2D iceGemTex;
        public static Texture2D healthGemTex;
        public static Texture2D iceBlock;
        public static Texture2D slamEffect;

        public static Texture2D shadow;
        public A_Star pathfinder;
        /// <summary>
        /// Parallel to levelData.levelObjs by index, holding the textures and collision bytes each
        /// dynamic object type loads once.
        /// </summary>
        public List<ObjectTexture> ObjectTexs;
        /// <summary>
        /// Shared spin angle for coins, advanced in UpdateObjects and wrapped after one full turn.
        /// </summary>
        public static float coinRotation;

        /// <summary>
        /// Coarse collision grid of checkSize-pixel cells indexed [x, y], filled by
        /// updateColDetectGrid and handed to the pathfinder.
        /// </summary>
        public collisionNodes[,] levelColMap;
        /// <summary>
        /// Same dimensions as levelColMap; updateColDetectGrid reads its size but writes only
        /// levelColMap.
        /// </summary>
        public collisionNodes[,] levelColMapWithOutNPC;
        public int tileWidth;
        public int tileHeight;
        /// <summary>
        /// Becomes 1/150 in loadTileData, for multiplying instead of dividing by the tile size.
        /// </summary>
        public float inverseTileSize;
        public Random random;


        public int goldCollected;
        /// <summary>
        /// Gold per active player still waiting to be credited. playGoldSound moves it into the
        /// player's gold, and the success branch waits until every entry is back to zero.
        /// </summary>
        public int[] goldToAdd;
        public int coinValue;
        public int barValue;
        public int ChestValue;
        /// <summary>
        /// Parallel to GoldPickededUp: entry i of both lists describes one pickup, its world
        /// location and how many more coin particles it still emits.
        /// </summary>
        public List<Vector2>[] GoldPickedUpLoc;
        public List<int>[] GoldPickededUp;

        //This is for the sounds
        public SoundEffect soundGold;
        public SoundEffect soundEat;
        public SoundEffect soundAttack1;
        public SoundEffect soundAttack2;
        public SoundEffect soundBow;
        public SoundEffect soundLowHealth;
        public SoundEffect hitWood;
        public SoundEffect hitWood2;
        public SoundEffect hitPlant;
        public SoundEffect hitPlant2;
        public SoundEffect hitStone;
        public SoundEffect hitStone2;
        public SoundEffect hitMetal;
        public SoundEffect hitMetal2;

        public SoundEffect KnightHit1;
        public SoundEffect KnightHit2;
        public SoundEffect VillagerHit1;
        public SoundEffect VillagerHit2;

        Vector2 shadowOrigin;
        Vector2 ShieldOrigin;
        private Song song;

        /// <summary>
        /// The whole level in pixels starting at (0, 0); its size fixes the object grid dimensions.
        /// </summary>
        public Rectangle levelRect;
        public int NumOfPlayers;

        public bool SoundSAPlaying;
        /// <summary>
        /// Highest valid first and second index of the object grids, each one less than the grid's
        /// length.
        /// </summary>
        public static int ObjectGridWidth;
        public static int ObjectGridHeight;
        /// <summary>
        /// Loaded lazily in the success branch, and loaded again if the content manager has
        /// disposed it.
        /// </summary>
        private Texture2D SuccessMessage;
        /// <summary>
        /// HostShield and HostEffect are loaded only for level 11 in loadObjects; drawBosses uses
        /// them for bosses flagged HoodedFiend.
        /// </summary>
        private AnimatedTexture HostShield;
        public AnimatedTexture HostEffect;
        #endregion
        
        /// <summary>
        /// Builds the level in dependency order. loadTileData sets levelWidth and levelHeight,
        /// which size both collision grids and the object grids. loadPlayers must run before the
        /// per-player soul and gold effects and before ShieldOrigin, which reads ActivePlayers[0],
        /// so at least one playing unit is required. The event handler gets one zero-length update
        /// before the song starts, and FinishedLoading is set last so draw stays idle until every
        /// field exists.
        /// </summary>
        public GamePlay(Game1 _game1, LevelData _levelData)
            : base(_game1)
        {
            #region SongPlayback
            isGamePlay = true;
            GC.Collect(); //temporary, as this is supposed to happen upon loading
            // Clears the shared content manager before this level loads its own assets through it.
            game1.Content.Unload();

            // Seeded from the current month plus the current second; the same generator picks the
            // default song and the random pitches in the sound helpers.
            random = new Random(DateTime.Now.Month + DateTime.Now.Second);

            levelMode = _levelData.levelMode;
            // A song is chosen and later played only when the game owns the media player;
            // otherwise song stays unset and MediaPlayer.Play is skipped too.
            if (MediaPlayer.GameHasControl)
            {
                MediaPlayer.Volume = game1.MusicVolume;

                // Each listed level number picks a fixed track, level 11 takes the shared boss
                // song, and any other number falls through to the default branch.
                switch (_levelData.levelNumber)
                {
                    case 0:
                        song = game1.Content.Load<Song>("Music\\LevelMusic6");
                        break;
                    case 1:
                        song = game1.Content.Load<Song>("Music\\LevelMusic2");
                        break;
                    case 2:
                        song = game1.Content.Load<Song>("Music\\LevelMusic2");
                        break;
                    case 3:
                        song = game1.Content.Load<Song>("Music\\LevelMusic5");
                        break;
                    case 4:
                        song = game1.Content.Load<Song>("Music\\LevelMusic4");
                        break;
                    case 5:
                        song = game1.Content.Load<Song>("Music\\LevelMusic3");
                        break;
                    case 6:
                        song = game1.Content.Load<Song>("Music\\LevelMusic6");
                        break;
                    case 7:
                        song = game1.Content.Load<Song>("Music\\LevelMusic1");
                        break;
                    case 8:
                        song = game1.Content.Load<Song>("Music\\LevelMusic2");
                        break;
                    case 9:
                        song = game1.Content.Load<Song>("Music\\LevelMusic3");
                        break;
                    case 10:
                        song = game1.Content.Load<Song>("Music\\LevelMusic5");
                        break;
                    case 11:
                        song = ComContent.BossSong;
                        break;
                    default:
                        // Next(1, 7) returns 1 to 6, so an unlisted level plays one of LevelMusic1
                        // through LevelMusic6.
                        int random1 = random.Next(1, 7);
                        song = game1.Content.Load<Song>("Music\\LevelMusic" + random1);
                        break;
                }
            }

            // Shared assets come from ComContent; several land in static fields, so every GamePlay
            // instance reads the same textures.
            shadow = ComContent.shadow;
            iceSlam = ComContent.iceSlam;
            slamEffect = ComContent.slamEffect;
            coinTex = ComContent.coinTex;
            goldBarTex = ComContent.goldBarTex;
            chestTex = ComContent.chestTex;
            healthGemTex = ComContent.healthGemTex;
            iceBlock = ComContent.iceBlock;
            soundGold = ComContent.soundGold;
            soundAttack1 = ComContent.soundAttack1;
            soundAttack2 = ComContent.soundAttack2;
            soundBow = ComContent.soundBow;
            soundLowHealth = ComContent.soundLowHealth;
            KnightHit1 = ComContent.KnightHit1;
            KnightHit2 = ComContent.KnightHit2;
            font = ComContent.font;
            #endregion

            camera = new Camera(game1);
            camera.ViewLocation(new Vector2(500, 10));
            levelData = _levelData;

            enableDrawState = true;
            enableUpdateState = true;

            // Created before the tiles load because updateColDetectGrid asks it about each
            // collision cell.
            collisionDetection = new CollisionDetection(this);

            #region LoadLevelData
            // Must come first: levelWidth and levelHeight are zero until this sets them, and the
            // grids below are sized from them.
            loadTileData();

            // Each dimension is the level size divided by checkSize, rounded down. A 3000 by 1500
            // pixel level gives a 40 by 20 grid of 75-pixel cells, and leftover pixels past the
            // last whole cell get no node.
            levelColMap = new collisionNodes[levelWidth / checkSize, levelHeight / checkSize];
            levelColMapWithOutNPC = new collisionNodes[levelWidth / checkSize, levelHeight / checkSize]; ;
            updateColDetectGrid();

            

            loadEnemyTypes();
            loadObjects();

            #region ParticleEffects
            // Fire and ice effects use a 5.5-pixel origin and draw at LayerPEffect. The wood,
            // plant and stone effects set MoveParticle so their particles travel.
            firePartEffect = new particleEffects(this, new AnimatedTexture(new Vector2(5.5f, 5.5f), 0, 1f, LayerPEffect),
                ComContent.FireEffect, 2, 5);
            icePartEffect = new particleEffects(this, new AnimatedTexture(new Vector2(5.5f, 5.5f), 0, 1f, LayerPEffect),
                ComContent.IceEffect, 2, 5);
            WoodPartEfect = new particleEffects(this, new AnimatedTexture(new Vector2(5, 5), 0, 1f, LayerPEffect),
                ComContent.WoodEffect, 1, 1);
            WoodPartEfect.MoveParticle = true;

            PlantPartEffect = new particleEffects(this, new AnimatedTexture(new Vector2(5, 5), 0, 1f, LayerPEffect),
                ComContent.PlantEffect, 1, 1);
            PlantPartEffect.MoveParticle = true;

            StonePartEffect = new particleEffects(this, new AnimatedTexture(new Vector2(5, 5), 0, 1f, LayerPEffect),
               "Effects\\stone", 1, 1);
            StonePartEffect.MoveParticle = true;

            // Players load after tiles and objects but before anything sized by
            // ActivePlayers.Count.
            loadPlayers();

            SoulEffect = new particleEffects[ActivePlayers.Count];
            for (int i = 0; i < ActivePlayers.Count; i++)
            {
                // Soul effects are built with depth 0, the front of the BackToFront batch, and
                // keep full alpha because AlphaReduction is off.
                SoulEffect[i] = new particleEffects(this, new AnimatedTexture(new Vector2(15, 15), 0, 1f, 0), ComContent.soulTex, 1, 1, 12.5f, ActivePlayers[i].AddSoul);
                SoulEffect[i].MoveParticle = true;
                SoulEffect[i].AlphaReduction = false;
            }
            // Health particles drift upward along (0, -1) and fade because AlphaReduction is on,
            // unlike the soul particles above.
            HPEffect = new particleEffects(this, new AnimatedTexture(new Vector2(15, 15), 0, 1f, 0), ComContent.healthSign, 1, 1);
            HPEffect.MoveParticle = true;
            HPEffect.MoveDirection = new Vector2(0, -1f);
            HPEffect.AlphaReduction = true;
            #endregion

            // From here on NumOfPlayers equals ActivePlayers.Count and sizes every per-player
            // array. PlayerIndex maps each active position to its controller slot for the HUD
            // lookup below.
            NumOfPlayers = ActivePlayers.Count;
            int[] PlayerIndex = new int[NumOfPlayers];
            for (int i = 0; i < ActivePlayers.Count; i++)
            {
                PlayerIndex[i] = (int)ActivePlayers[i].playerIndex;
            }

            levelRect = new Rectangle(0, 0, levelWidth, levelHeight);

            // One cell per 750 pixels plus one, so a partial last strip still gets a cell. A
            // 3000-pixel-wide level gives 3000 / 750 + 1 = 5 cells along x, indices 0 to 4, and
            // ObjectGridWidth becomes 4. Gridrows counts along x and Gridcolumns along y.
            int Gridrows = Convert.ToInt32(levelRect.Width / objGridSize + 1);
            int Gridcolumns = Convert.ToInt32(levelRect.Height / objGridSize + 1);

            ObjectGridWidth = Gridrows - 1;
            ObjectGridHeight = Gridcolumns - 1;


            SceneryObjs = new List<Scenery>[Gridrows, Gridcolumns];  //Tile width and Height are determined earlier on in loading
            DestructObjs = new List<DestructObj>[Gridrows, Gridcolumns];

            // Every cell gets an empty list up front, so objects can be added to any cell and any
            // cell iterated without null checks.
            for (int i = 0; i < Gridrows; i++)
            {
                for (int j = 0; j < Gridcolumns; j++)
                {
                    SceneryObjs[i, j] = new List<Scenery>();
                    DestructObjs[i, j] = new List<DestructObj>();
                }
            }

            loadEvenHandler();
            // Restarts at zero for each level and is passed to SucceedLevel on success.
            goldCollected = 0;
            arrows = new Arrows(this);
            GoldPickededUp = new List<int>[NumOfPlayers];
            goldPartEffect = new particleEffects[NumOfPlayers];
            goldToAdd = new int[NumOfPlayers];
            GoldPickedUpLoc = new List<Vector2>[NumOfPlayers];
            // Every gold particle effect shares this coin texture.
            Texture2D tempCoinTex = game1.Content.Load<Texture2D>("Effects\\coinEffect");
            // These four entries are starting targets. Each active player's entry is replaced by
            // its HUD's gold location, so coin particles fly to that player's own counter.
            Vector2[] TargetLoc = new Vector2[4];
            TargetLoc[0] = new Vector2(160, 100);
            TargetLoc[1] = new Vector2(1160, 60);
            TargetLoc[2] = new Vector2(60, 700);
            TargetLoc[3] = new Vector2(1160, 700);
            for (int i = 0; i < NumOfPlayers; i++)
            {
                TargetLoc[i] = playerHUD[PlayerIndex[i]].GoldLocation;
                // playGoldSound is the callback, and it credits every player's pending goldToAdd
                // rather than just this player's.
                goldPartEffect[i] = new particleEffects(this, new AnimatedTexture(new Vector2(7.5f, 5.5f), 0, 1f, 0), tempCoinTex, 1, 1, TargetLoc[i], playGoldSound);
                GoldPickededUp[i] = new List<int>();
                GoldPickedUpLoc[i] = new List<Vector2>();
            }
            // The pathfinder searches levelColMap, so it has to be built after updateColDetectGrid
            // has filled that grid.
            pathfinder = new A_Star(levelColMap, this, null);
            #endregion

            // The camera start and the gold worth of coins, bars and chests come from the level
            // data.
            camera.offset = levelData.CameraStart;
            coinValue = levelData.coinValue;
            barValue = levelData.barValue;
            ChestValue = levelData.chestValue;
            CorEffectCurrent = null;

            // Shadow and shield sprites are drawn centred. The shield origin comes from the first
            // active player's texture and is used for every player.
            shadowOrigin = new Vector2(shadow.Width * 0.5f, shadow.Height * 0.5f);
            ShieldOrigin = new Vector2(ActivePlayers[0].shieldTexture.Width * 0.5f, ActivePlayers[0].shieldTexture.Height * 0.5f);

            GC.Collect();
            // A zero-length update lets the event handler run its opening step before the first
            // frame is drawn.
            eventHandler.update(0);
            if (MediaPlayer.GameHasControl)
            {
                MediaPlayer.Play(song);
                MediaPlayer.IsRepeating = true;
            }
            // draw checks this flag, so nothing is drawn until every field above exists.
            FinishedLoading = true;
        }

        #region LoadSubRoutines

        /// <summary>
        /// Loads per-level object assets once. On level 11 it also prepares the host shield and the
        /// eight-frame absorb effect, whose origin x is a sixteenth of the sheet width, half of one
        /// frame: a 1024-pixel sheet has 128-pixel frames and an origin x of 64. Each level object
        /// record is cast to DynamicObjectData, so a record of any other type throws. The back
        /// texture and collision bytes are always loaded, the fore texture only when one is named.
        /// </summary>
        private void loadObjects()
        {
            if (levelData.levelNumber == 11)
            {
                Texture2D tempHostShield;
                tempHostShield = game1.Content.Load<Texture2D>("Enemy\\HostShield");

                HostShield = new AnimatedTexture(new Vector2((tempHostShield.Width / 2), tempHostShield.Height / 2), 0, 1, 0.2f);
                HostShield.Load(tempHostShield, 1, 1f);

                Texture2D tempHostEffect;
                tempHostEffect = game1.Content.Load<Texture2D>("Levels\\CSObjects\\PurpleAbsorb\\PurpleAbsorb-back");

                HostEffect = new AnimatedTexture(new Vector2(tempHostEffect.Width / 16, tempHostEffect.Height / 2), 0, 1f, 0.3f);
                HostEffect.Load(tempHostEffect, 8, 10f);
            }
            // A null levelObjs list leaves ObjectTexs empty rather than null.
            ObjectTexs = new List<ObjectTexture>();
            if (levelData.levelObjs != null)
            {
                for (int i = 0; i < levelData.levelObjs.Count; i++)
                {
                    ObjectTexs.Add(new ObjectTexture());
                    ObjectTexs[i].name = levelData.levelObjs[i].name;
                    DynamicObjectData temp = (DynamicObjectData)levelData.levelObjs[i];
                    ObjectTexs[i].BackTex = game1.Content.Load<Texture2D>(temp.texture);//this is to save time when loading
                    if (temp.foreTexture != null)
                    { ObjectTexs[i].ForeTex = game1.Content.Load<Texture2D>(temp.foreTexture); }
                    ObjectTexs[i].colData = game1.Content.Load<byte[]>(temp.collisionMap);
                }
            }

        }

        /// <summary>
        /// Walks the four controller slots and activates only those marked Playing, placing each at
        /// the level's start location for its slot. activePlayerNumber is the unit's position in
        /// ActivePlayers, not its slot: with slots 1 and 3 playing, they become positions 0 and 1.
        /// In Corrupt mode each unit starts with full corruption.
        /// </summary>
        private void loadPlayers()
        {
            ActivePlayers = new List<PlayerUnit>();

            int i = 0;
            for (int j = 0; j < 4; j++)
            {
                if (game1.playerUnits[j].Playing == true)
                {
                    game1.playerUnits[j].location = levelData.playerStartLocation[j];
                    game1.playerUnits[j].SetGamePlay(this);
                    game1.playerUnits[j].velocity = Vector2.Zero;
                    // The static shadow texture is assigned again for each playing slot; all units
                    // share this one field.
                    Unit.shadow = shadow;
                    game1.playerUnits[j].isActive = true;

                    ActivePlayers.Add(game1.playerUnits[j]);
                    game1.playerUnits[j].activePlayerNumber = i;
                    ActivePlayers.Last().currentAnimation.Rotation = levelData.playerStartRotation;
                    i++;
                    if (levelMode == LevelData.LevelMode.Corrupt)
                    {
                        ActivePlayers.Last().Corruption = ActivePlayers.Last().CorruptionMax;
                    }
                    // Runs after the location and rotation are set, so the collision data matches
                    // the start position.
                    game1.playerUnits[j].UpdateCollisionLocation();
                }
            }

            // HUDs are keyed by slot and created only where isActive is set; the other entries
            // stay null.
            playerHUD = new PlayerHUD[4];
            for (int i2 = 0; i2 < 4; i2++)
            {
                if (game1.playerUnits[i2].isActive)
                {
                    playerHUD[i2] = new PlayerHUD(this, i2);
                }
            }
            commonHUD = new CommonHUD(this);
        }

        /// <summary>
        /// Builds one Enemy template per enemy type in the level data. Enemies starts empty here.
        /// </summary>
        private void loadEnemyTypes()
        {
            //load EnemyTypes from the level data...
            EnemiesTypes = new List<Enemy>();

            foreach (EnemyData enemydata in levelData.enemyTypes)
            {
                EnemiesTypes.Add(new Enemy(game1, enemydata));
            }
            Enemies = new List<Enemy>();
        }

        /// <summary>
        /// Turns the level's tile records into two structures. The first pass builds one shared
        /// Tile per distinct index found in a record's index or topIndex, loading each collision
        /// map name once into collisionName with its 0, 90, 180 and 270 degree variants. The second
        /// pass fills LevelTiles with one Tile per cell, reusing those shared animations with the
        /// cell's own rotations. The level size is derived from the finished grid, so levelWidth
        /// and levelHeight mean nothing until this returns.
        /// </summary>
        private void loadTileData()
        {
            // A separate content manager loads the tile table and the collision bytes; tile
            // textures go through game1.Content.
            ContentManager tempCM = new ContentManager(game1.Services, game1.Content.RootDirectory);
            // Tiles are 150 pixels square. levelHeight is later computed with tileWidth as well,
            // which relies on the two being equal.
            tileWidth = 150;
            tileHeight = 150;
            inverseTileSize = 1f / tileHeight;
            // Key 0 stands for no tile. Its null textures and null collision data give LevelTiles
            // cells without a top layer a null foreground.
            tiles.Add(0, new Tile(null, null,null , 0, 0));

            Dictionary<int, TileInfo> tileData = new Dictionary<int, TileInfo>();
            tileData = tempCM.Load<Dictionary<int, TileInfo>>("Levels\\Tiles\\TileInfo");
            string location = "Levels\\Tiles\\";
            foreach (TileData tilesdata in levelData.tileData)
            {
                location = "Levels\\Tiles\\";
                if (tilesdata.XLoc == 12 && tilesdata.YLoc == 54)
                {
                    tilesdata.XLoc = 12;
                }
                // The tiles dictionary is keyed by index alone, so the first record that uses an
                // index decides which layers get loaded; later records only reuse that entry.
                if (tilesdata.index != 0 && tiles.ContainsKey(tilesdata.index)==false)
                {
                    TileColData tempTcd;
                    // The first use of a collision name loads four byte maps: the name itself and
                    // the name with 90, 180 and 270 appended, so a name wall gives wall, wall90,
                    // wall180 and wall270.
                    if (tileData[tilesdata.index].collision != string.Empty
                        && tileData[tilesdata.index].collision != "blanklayer" 
                        && collisionName.ContainsKey(tileData[tilesdata.index].collision)==false)
                    {
                        tempTcd=new TileColData();
                        tempTcd.colData = tempCM.Load<byte[]>(location + tileData[tilesdata.index].collision);
                        tempTcd.colData90 = tempCM.Load<byte[]>(location + tileData[tilesdata.index].collision + "90");
                        tempTcd.colData180 = tempCM.Load<byte[]>(location + tileData[tilesdata.index].collision + "180");
                        tempTcd.colData270 = tempCM.Load<byte[]>(location + tileData[tilesdata.index].collision + "270");
                        collisionName.Add(tileData[tilesdata.index].collision, tempTcd);
                        // The origin (150 - 2) * 0.5 = 74 and the scale 1.0135136 fit 148-pixel
                        // art to a 150-pixel cell, since 148 × 1.0135136 ≈ 150.
                        tiles.Add(tilesdata.index, new Tile(new AnimatedTexture(new Vector2((tileWidth - 2) * .5f, (tileWidth - 2) * .5f), tilesdata.topRotation, 1.0135136f, LayerForeTile),
                            new AnimatedTexture(new Vector2((tileWidth - 2) * .5f, (tileWidth - 2) * .5f), tilesdata.rotation, 1.0135136f, LayerBackTile), 
                            tempTcd, 0, 0));
                    }

                    else if (tileData[tilesdata.index].collision != string.Empty || tileData[tilesdata.index].collision == "blanklayer")
                    {
                        TileColData tempTCD;
                        // A name that is already cached reuses its maps; for a name not in
                        // collisionName, TryGetValue leaves tempTCD null.
                        collisionName.TryGetValue(tileData[tilesdata.index].collision, out tempTCD);
                        tiles.Add(tilesdata.index, new Tile(new AnimatedTexture(new Vector2((tileWidth - 2) * .5f, (tileWidth - 2) * .5f),
                                tilesdata.topRotation, 1.0135136f, LayerForeTile),
                            new AnimatedTexture(new Vector2((tileWidth - 2) * .5f, (tileWidth - 2) * .5f), tilesdata.rotation, 1.0135136f, LayerBackTile), tempTCD, 0, 0));
                        }
                    else
                    {
                        {
                            // A tile entry with an empty collision name gets no collision data.
                            tiles.Add(tilesdata.index, new Tile(new AnimatedTexture(new Vector2((tileWidth - 2) * .5f, (tileWidth - 2) * .5f),
                                   tilesdata.topRotation, 1.0135136f, LayerForeTile),
                               new AnimatedTexture(new Vector2((tileWidth - 2) * .5f, (tileWidth - 2) * .5f), tilesdata.rotation, 1.0135136f, LayerBackTile), null, 0, 0));
                        }
                    }

                    // Only the background layer of a base-index tile is loaded. Its foreground
                    // animation stays without a texture, and drawTiles checks for that before
                    // drawing.
                    tiles[tilesdata.index].background.Load(game1.Content, location + tileData[tilesdata.index].background,
                        tileData[tilesdata.index].backFrames, (tileData[tilesdata.index].backFPS));
                }

                // Top-layer indices go through the same lookup and caching, and both of their
                // layers are loaded.
                if (tilesdata.topIndex != 0 && tiles.ContainsKey(tilesdata.topIndex)==false)
                {
                    if (tileData[tilesdata.topIndex].collision != string.Empty && collisionName.ContainsKey(tileData[tilesdata.topIndex].collision) == false)
                    {
                        TileColData temptcd = new TileColData();
                        temptcd.colData = tempCM.Load<byte[]>(location + tileData[tilesdata.topIndex].collision);
                        temptcd.colData90 = tempCM.Load<byte[]>(location + tileData[tilesdata.topIndex].collision + "90");
                        temptcd.colData180 = tempCM.Load<byte[]>(location + tileData[tilesdata.topIndex].collision + "180");
                        temptcd.colData270 = tempCM.Load<byte[]>(location + tileData[tilesdata.topIndex].collision + "270");
                        collisionName.Add(tileData[tilesdata.topIndex].collision, temptcd);
                        tiles.Add(tilesdata.topIndex, new Tile(new AnimatedTexture(new Vector2((tileWidth - 2) * .5f, (tileWidth - 2) * .5f),
                               tilesdata.topRotation, 1.0135136f, LayerForeTile),
                            new AnimatedTexture(new Vector2((tileWidth - 2) * .5f, (tileWidth - 2) * .5f), tilesdata.rotation, 1.0135136f, LayerBackTile),
                            temptcd, 0, 0));
                    }

                    else if (tileData[tilesdata.topIndex].collision != string.Empty)
                    {
                        TileColData tempTCD;
                        collisionName.TryGetValue(tileData[tilesdata.topIndex].collision, out tempTCD);
                        tiles.Add(tilesdata.topIndex, new Tile(new AnimatedTexture(new Vector2((tileWidth - 2) * .5f, (tileWidth - 2) * .5f),
                                tilesdata.topRotation, 1.0135136f, LayerForeTile),
                            new AnimatedTexture(new Vector2((tileWidth - 2) * .5f, (tileWidth - 2) * .5f), tilesdata.rotation, 1.0135136f, LayerBackTile), tempTCD, 0, 0));
                    }
                    else
                    {
                        tiles.Add(tilesdata.topIndex, new Tile(new AnimatedTexture(new Vector2((tileWidth - 2) * .5f, (tileWidth - 2) * .5f),
                                tilesdata.topRotation, 1.0135136f, LayerForeTile),
                            new AnimatedTexture(new Vector2((tileWidth - 2) * .5f, (tileWidth - 2) * .5f), tilesdata.rotation, 1.0135136f, LayerBackTile), null, 0, 0));
                    }

                    // Both layers of a top-index tile load the entry's background asset with its
                    // frame count and frame rate.
                    tiles[tilesdata.topIndex].background.Load(
                        game1.Content, location + tileData[tilesdata.topIndex].background,
                        tileData[tilesdata.topIndex].backFrames, (tileData[tilesdata.topIndex].backFPS));
                    tiles[tilesdata.topIndex].foreground.Load(
                        game1.Content, location + tileData[tilesdata.topIndex].background,
                        tileData[tilesdata.topIndex].backFrames, (tileData[tilesdata.topIndex].backFPS));
                }
            }
            // The grid is sized from the last tile record, so the records must end with the
            // highest x and y: a last record at (19, 9) gives a 20 by 10 grid.
            LevelTiles = new Tile[(levelData.tileData.Last().XLoc + 1), (levelData.tileData.Last().YLoc + 1)];

            foreach (TileData levelTile in levelData.tileData)
            {
                if (levelTile.XLoc == 12 && levelTile.YLoc == 54)
                {
                    levelTile.XLoc = 12;
                }
                // Cells whose base tile has collision get that tile's collision data, and the
                // rotations go by ref into the cell's Tile. When topIndex is 0 the lookup lands on
                // the placeholder, so the cell gets a null foreground.
                if (tiles[levelTile.index].hasCollision)
                {
                    if (levelTile.topIndex != 0)
                    {
                        LevelTiles[levelTile.XLoc, levelTile.YLoc] = new Tile(levelTile.XLoc, levelTile.YLoc, tiles[levelTile.topIndex].foreground, tiles[levelTile.index].background, tiles[levelTile.index].colData,
                           ref levelTile.rotation, ref levelTile.topRotation);
                    }
                    else
                    {
                        LevelTiles[levelTile.XLoc, levelTile.YLoc] = new Tile(levelTile.XLoc, levelTile.YLoc, tiles[levelTile.topIndex].foreground, tiles[levelTile.index].background, tiles[levelTile.index].colData,
                            ref levelTile.rotation, ref levelTile.topRotation);
                    }

                }
                else
                {
                    if (levelTile.topIndex != 0)
                        LevelTiles[levelTile.XLoc, levelTile.YLoc] = new Tile(levelTile.XLoc, levelTile.YLoc, tiles[levelTile.topIndex].foreground, tiles[levelTile.index].background, ref levelTile.rotation, ref levelTile.topRotation);
                    else
                    {
                        LevelTiles[levelTile.XLoc, levelTile.YLoc] = new Tile(levelTile.XLoc, levelTile.YLoc, tiles[levelTile.topIndex].foreground, tiles[levelTile.index].background, ref levelTile.rotation, ref levelTile.topRotation);
                    }
                }
            }
            // For example, 20 columns by 10 rows of 150-pixel tiles gives a 3000 by 1500 pixel
            // level.
            levelWidth = LevelTiles.GetLength(0) * tileWidth;
            levelHeight = LevelTiles.GetLength(1) * tileWidth;
        }

        /// <summary>
        /// Marks each checkSize cell of levelColMap as blocked or open by asking collisionDetection
        /// about the cell's world rectangle, and gives every node fresh empty lists of units and
        /// objects. Cell (2, 1) covers pixels 150 to 224 in x and 75 to 149 in y. Both rectangles
        /// passed are the same world rectangle.
        /// </summary>
        private void updateColDetectGrid()
        {
            int rows = levelColMapWithOutNPC.GetLength(0);
            int columns = levelColMapWithOutNPC.GetLength(1);

            for (int y = 0; y < columns; y++)
            {
                for (int x = 0; x < rows; x++)
                {
                    int xLoc = x * checkSize;
                    int yLoc = y * checkSize;

                    int xSource = xLoc / tileWidth;
                    int ySource = yLoc / tileHeight;

                    int xTarget = xLoc % tileWidth;
                    int yTarget = yLoc % tileHeight;

                    Rectangle sourceTile = new Rectangle(xLoc, yLoc, checkSize, checkSize);
                    Rectangle targetRect = new Rectangle(xLoc, yLoc, checkSize, checkSize);

                    levelColMap[x, y].isCollision = collisionDetection.areaColDetctor(sourceTile, targetRect, this);

                    levelColMap[x, y].charOnNode = new List<Unit>();
                    levelColMap[x, y].ObjOnNode = new List<GameObject>();
                }
            }
        }

        /// <summary>
        /// Builds the event handler from the level's event list; update and draw read its
        /// currentEventType every frame.
        /// </summary>
        private void loadEvenHandler()
        {
            eventHandler = new EventHandler(this, levelData.levelEvents);
        }

        /// <summary>
        /// Serves as the gold particle callback. It credits every player who has pending gold, not
        /// only the one whose particle triggered it, plays one gold sound for each player it
        /// credits, and clears the pending amount so the success branch can see that all gold has
        /// arrived.
        /// </summary>
        private void playGoldSound(object sender, EventArgs e)
        {
            for (int i = 0; i < ActivePlayers.Count; i++)
            {
                if (goldToAdd[i] > 0)
                {
                    ActivePlayers[i].gold += goldToAdd[i];
                    soundGold.Play(game1.SFXVolume, 0, 0);
                    goldToAdd[i] = 0;
                }
            }
        }

        #endregion
        #region UpdateSubRoutines

        /// <summary>
        /// Pans by the sound's horizontal screen position: pan = -(1 - 2x / (width × zoom)), with x
        /// measured from camera.offset. With a 1280-wide view at zoom 1, x = 0 gives -1 (full
        /// left), 640 gives 0 and 1280 gives 1. Points off screen clamp to -1 or 1.
        /// </summary>
        public void PlaySoundAtLoc(SoundEffect sound, Vector2 location)
        {
            float pan = -(1f - 2f * (location.X - camera.offset.X) / camera.view.Width / camera.zoom);
            pan = MathHelper.Clamp(pan, -1f, 1f);
            sound.Play(game1.SFXVolume, 0, pan);
        }

        /// <summary>
        /// Uses the same pan, plus a pitch of Next(-5, 6) / 100, which ranges from -0.05 to 0.05.
        /// </summary>
        public void PlaySoundAtLocRandomPitch(SoundEffect sound, Vector2 location)
        {
            float pan = -(1f - 2f * (location.X - camera.offset.X) / camera.view.Width / camera.zoom);
            pan = MathHelper.Clamp(pan, -1f, 1f);
            sound.Play(game1.SFXVolume, random.Next(-5, 6) / 100f, pan);
        }

        /// <summary>
        /// Both sounds share one pan but each gets its own random pitch.
        /// </summary>
        public void Play2SoundsAtLocRandomPitch(SoundEffect sound, SoundEffect sound2, Vector2 location)
        {
            float pan = -(1f - 2f * (location.X - camera.offset.X) / camera.view.Width / camera.zoom);
            pan = MathHelper.Clamp(pan, -1f, 1f);
            sound.Play(game1.SFXVolume, random.Next(-5, 6) / 100f, pan);
            sound2.Play(game1.SFXVolume, random.Next(-5, 6) / 100f, pan);
        }

        /// <summary>
        /// Switches to the boss song, and only when the game owns the media player.
        /// </summary>
        public void ChangeSong()
        {
            if (MediaPlayer.GameHasControl)
            {
                MediaPlayer.Stop();
                song = ComContent.BossSong;
                MediaPlayer.Play(song);
            }
        }

        /// <summary>
        /// Reads elapsed first so every sub-update in the frame uses the same step. A Start press
        /// on this frame opens the pause state and returns before anything else runs, the camera
        /// included. Otherwise the levelState branch runs, and then the camera updates whatever the
        /// state.
        /// </summary>
        public override void update(GameTime gametime)
        {
            elapsed = (float)(gametime.ElapsedGameTime.TotalSeconds);
            if (checkForPause())
            {
                return;
            }
            switch (levelState)
            {
                case LevelState.Playing:
                    {
                        // Gameplay holds still while the camera is in another mode or still
                        // moving, so the world only advances once the view has settled on the
                        // players.
                        if (camera.cameraMode == Camera.CameraMode.ViewPlayers && !camera.isMoving)
                        {
                            UpdateObjects();
                            UpdatePlayers(elapsed);
                            UpdateEnemies(elapsed);
                            UpdateBosses();
                            UpdateFloatingDamage(elapsed);
                            eventHandler.update(elapsed);
                            UpdateParticles();
                            UpdateHUD();
                            updateTiles();
                        }
                        break;
                    }
                case LevelState.Cutscene:
                    {
                        eventHandler.update(elapsed);
                         UpdateObjects();
                        updateTiles();
                        break;
                    }
                // Runs the same full update as Playing but without the camera check.
                case LevelState.SuperAttacking:
                    {
                        UpdateObjects();
                        UpdatePlayers(elapsed);
                        UpdateEnemies(elapsed);
                        UpdateBosses();
                        UpdateFloatingDamage(elapsed);
                        eventHandler.update(elapsed);
                        UpdateParticles();
                        UpdateHUD();
                        updateTiles();
                        break;
                    }

                // FinishedLoading is cleared before unloading so draw skips the world while its
                // textures are gone. The state stack is then replaced with a FailLevel screen
                // whose arguments depend on the mode.
                case LevelState.Failed:
                    {
                        #region OnFailureRoutines
                        //only called when game is over
                        FinishedLoading = false;
                        game1.Content.Unload();

                        game1.RemoveAllStates();
                        if (levelData.levelMode == LevelData.LevelMode.Story)
                        {
                            game1.AddState(new FailLevel(game1, LevelData.LevelMode.Story, 0, 0, 0));
                        }
                        else if (levelData.levelMode == LevelData.LevelMode.Survive)
                        {
                            // Survive records the round and wave reached; StopWaves records the
                            // time survived.
                            UpdateArenaScores();
                            game1.AddState(new FailLevel(game1, LevelData.LevelMode.Survive, eventHandler.ArenaRoundNumber, eventHandler.currentEvent, 0));
                        }
                        else if (levelData.levelMode == LevelData.LevelMode.StopWaves)
                        {
                            UpdateWavesScores();
                            game1.AddState(new FailLevel(game1, LevelData.LevelMode.StopWaves, 0, 0, eventHandler.ArenaTimer));
                        }

                        stopVibration();
                        break;

                        #endregion
                    }
                // The level stays live until succesTimer runs out and no gold is still in flight.
                // Bosses and the event handler are not updated while it waits.
                case LevelState.Success:
                    {
                        #region OnSuccessRoutines

                        //only called when game completion conditions are met
                        if (eventHandler.currentEventType == EventData.KeyEvent.Cutscene)
                        {
                            succesTimer = succesTimer - elapsed;
                        }
                        else
                        {
                            for (int i = 0; i < ActivePlayers.Count; i++)
                            {
                                if (game1.inputOne[(int)ActivePlayers[i].playerIndex].wasButtonPressed(Buttons.Start))
                                {
                                    succesTimer = 0;
                                }
                            }
                        }
                        if (SuccessMessage == null || SuccessMessage.IsDisposed == true)
                        {
                            SuccessMessage = game1.Content.Load<Texture2D>("levels" + "\\" + "success");
                        }
                        // Summing the pending gold keeps the level open until every coin particle
                        // has credited its player.
                        int goldToAddTotal=0;
                        for (int i = 0; i < NumOfPlayers; i++)
                        {
                            goldToAddTotal += goldToAdd[i];
                        }
                        // Progress is saved per difficulty: Easy raises maxLevel, Normal
                        // maxLevelHard and Hard maxLevelInsanity, each to levelNumber + 1 and
                        // never lower. Clearing level 3 on Normal sets maxLevelHard to at least 4.
                        // The potions carried are written back first.
                        if (succesTimer <= 0 && goldToAddTotal==0)
                        {
                            for (int i = 0; i < 4; i++)
                            {
                                if (game1.playerUnits[i].Playing == true)
                                {
                                    game1.playerUnits[i].playerData.potionHealth = game1.playerUnits[i].HealthPotions;
                                    switch (Game1.gameDifficulty)
                                    {
                                        case Game1.Difficulty.Easy:
                                            {
                                                if (game1.playerUnits[i].playerData.maxLevel < (levelData.levelNumber + 1))
                                                    game1.playerUnits[i].playerData.maxLevel = levelData.levelNumber + 1;
                                                break;
                                            }
                                        case Game1.Difficulty.Normal:
                                            {
                                                if (game1.playerUnits[i].playerData.maxLevelHard < (levelData.levelNumber + 1))
                                                    game1.playerUnits[i].playerData.maxLevelHard = levelData.levelNumber + 1;
                                                break;
                                            }
                                        case Game1.Difficulty.Hard:
                                            {
                                                if (game1.playerUnits[i].playerData.maxLevelInsanity < (levelData.levelNumber + 1))
                                                    game1.playerUnits[i].playerData.maxLevelInsanity = levelData.levelNumber + 1;
                                                break;
                                            }
                                    }
                                }
                            }
                            FinishedLoading = false;
                            game1.Content.Unload();
                            game1.RemoveAllStates();
                            game1.AddState(new SucceedLevel(game1, goldCollected,levelData.levelNumber));
                            stopVibration();
                        }
                        else
                        {
                            // While waiting, the world keeps moving so the coins can finish flying
                            // to the HUD.
                            UpdateObjects();
                            UpdatePlayers(elapsed);
                            UpdateEnemies(elapsed);
                            UpdateFloatingDamage(elapsed);
                            UpdateParticles();
                            UpdateHUD();
                            updateTiles();
                        }
                        break;
                        #endregion
                    }
            }
            camera.Update(this);
        }

        /// <summary>
        /// Inserts this run into the arena table, which must hold exactly ten entries for the copy
        /// and the shift to fit. Entries rank by round, then wave, then kills, each higher first,
        /// then by lower time. listIndex is the first entry the new score beats. If it is below 8,
        /// the entries from there move down one place, the tenth falls off, and the new score takes
        /// the freed slot.
        /// </summary>
        private void UpdateArenaScores()
        {
            // Slots that are not playing get a dashed placeholder name; kills are summed over the
            // playing slots only.
            string[] names = new string[4];
            int kills = 0;
            for (int i = 0; i < 4; i++)
            {
                if (game1.playerUnits[i].Playing)
                {
                    kills += game1.playerUnits[i].levelKills;
                    names[i] = game1.playerUnits[i].playerData.name;
                }
                else
                {
                    names[i] = "-----";
                }
            }
            ArenaHighScore newScore = new ArenaHighScore();
            newScore.Names = names;
            newScore.round = eventHandler.ArenaRoundNumber;
            newScore.wave = eventHandler.currentEvent;
            newScore.time = eventHandler.ArenaTimer;
            newScore.kills = kills;

            ArenaHighScore[] curHighScores = new ArenaHighScore[10];
            Game1.gameData.arenaHighScores.CopyTo(curHighScores, 0);
            int listIndex = 0;
            // The walk stops at the first entry the new score beats. A round 3, wave 2 run facing
            // round 5, round 4, round 3 wave 4 and round 3 wave 1 stops at index 3.
            foreach (ArenaHighScore curScore in curHighScores)
            {
                if (newScore.round > curScore.round || (newScore.round == curScore.round && newScore.wave > curScore.wave)
                    || (newScore.round == curScore.round && newScore.wave == curScore.wave && newScore.kills > curScore.kills ||
                    (newScore.round == curScore.round && newScore.wave == curScore.wave && newScore.kills == curScore.kills && newScore.time < curScore.time)))
                    break;
                listIndex += 1;
            }

            // A score that would land at index 8 or 9, or that beats no entry, is not recorded.
            if (listIndex < 8)
            {
                for (int i = listIndex; i < 9; i++)
                {
                    Game1.gameData.arenaHighScores[i + 1] = curHighScores[i];
                }
                Game1.gameData.arenaHighScores[listIndex] = newScore;
            }
        }

        /// <summary>
        /// Uses the same insertion as UpdateArenaScores on the stop-waves table, but ranks by time,
        /// higher first, and then by kills: 95 seconds outranks 90 whatever the kills.
        /// </summary>
        private void UpdateWavesScores()
        {
            string[] names = new string[4];
            int kills = 0;
            for (int i = 0; i < 4; i++)
            {
                if (game1.playerUnits[i].Playing)
                {
                    kills += game1.playerUnits[i].levelKills;
                    names[i] = game1.playerUnits[i].playerData.name;
                }
                else
                {
                    names[i] = "-----";
                }
            }
            ArenaHighScore newScore = new ArenaHighScore();
            newScore.Names = names;
            newScore.round = eventHandler.ArenaRoundNumber;
            newScore.wave = eventHandler.currentEvent;
            newScore.time = eventHandler.ArenaTimer;
            newScore.kills = kills;

            ArenaHighScore[] curHighScores = new ArenaHighScore[10];
            Game1.gameData.stopWavesHighScores.CopyTo(curHighScores, 0);
            int listIndex = 0;
            foreach (ArenaHighScore curScore in curHighScores)
            {
                if ( newScore.time > curScore.time ||
                    (newScore.time == curScore.time && newScore.kills > curScore.kills))
                    break;
                listIndex += 1;
            }

            if (listIndex < 8)
            {
                for (int i = listIndex; i < 9; i++)
                {
                    Game1.gameData.stopWavesHighScores[i + 1] = curHighScores[i];
                }
                Game1.gameData.stopWavesHighScores[listIndex] = newScore;
            }
        }


        /// <summary>
        /// Zeroes all four pads whichever slots are playing, so no rumble carries into the pause or
        /// result screens.
        /// </summary>
        private void stopVibration()
        {
            #region stopMeasure

            //joypad stopping
            GamePad.SetVibration(PlayerIndex.One, 0.0f, 0.0f);

            GamePad.SetVibration(PlayerIndex.Two, 0.0f, 0.0f);

            GamePad.SetVibration(PlayerIndex.Three, 0.0f, 0.0f);

            GamePad.SetVibration(PlayerIndex.Four, 0.0f, 0.0f);

            #endregion stopMeasures
        }

        /// <summary>
        /// Disabled during Success, where Start ends the level instead. The first active player
        /// whose Start was pressed opens a Pause state tied to their controller, and
        /// enableUpdateState is cleared so this state stops updating while paused.
        /// </summary>
        private Boolean checkForPause()
        {
            if (levelState != LevelState.Success)
            {
                for (int i = 0; i < ActivePlayers.Count; i++)
                {
                    if (game1.inputOne[(int)ActivePlayers[i].playerIndex].wasButtonPressed(Buttons.Start))
                    {
                        game1.AddState(new Pause(game1, ActivePlayers[i].playerIndex, this));
                        levelState = LevelState.Pause;
                        enableUpdateState = false;
                        stopVibration();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Advances each shared tile animation once per frame. LevelTiles cells hold references to
        /// these same objects, so every cell using an index animates in step. The loop starts at 1
        /// to skip the null-texture placeholder added first under key 0.
        /// </summary>
        private void updateTiles()
        {
            Tile[] dictToArray = tiles.Values.ToArray();
            int tileCount = tiles.Count;
            for (int i = 1; i < tileCount; i++)
            {
                if (dictToArray[i].background.getTexture() != null)
                {
                    dictToArray[i].background.UpdateFrame(elapsed);
                }
                if (dictToArray[i].foreground.getTexture() != null)
                {
                    dictToArray[i].foreground.UpdateFrame(elapsed);
                }
            }
        }

        /// <summary>
        /// Runs players from last to first, then advances the shared button prompt that drawPlayers
        /// shows over downed players.
        /// </summary>
        private void UpdatePlayers(float elapsed)
        {
            for (int i = ActivePlayers.Count - 1; i >= 0; i--)
            {
                ActivePlayers[i].acceptInput(elapsed);
            }
            PlayerUnit.YButton.UpdateFrame(elapsed);
        }

        /// <summary>
        /// Walks backwards so an enemy that leaves the list during its own AI call does not make
        /// the loop skip the next one.
        /// </summary>
        private void UpdateEnemies(float elapsed)
        {
            for (int i = Enemies.Count - 1; i >= 0; i--)
            {
                Enemies[i].AI(elapsed);
            }
        }

        private void UpdateBosses()
        {
            for (int i = bosses.Count - 1; i >= 0; i--)
            {
                bosses[i].AI(elapsed);
            }
        }

        /// <summary>
        /// Entries are removed in drawDamage once fully transparent, not here.
        /// </summary>
        private void UpdateFloatingDamage(float elapsed)
        {
            for (int i = 0; i < damageDisplay.Count; i++)
            {
                damageDisplay[i].update();
            }
        }

        /// <summary>
        /// Each pending gold pickup emits one coin particle per update until its count reaches
        /// zero: a pickup stored with 3 emits on three frames in a row, and then both parallel
        /// entries are removed together. Walking backwards keeps RemoveAt from shifting entries not
        /// yet visited.
        /// </summary>
        private void UpdateParticles()
        {
            firePartEffect.update(elapsed);
            icePartEffect.update(elapsed);
            WoodPartEfect.update(elapsed);
            PlantPartEffect.update(elapsed);
            StonePartEffect.update(elapsed);
            WoodPartEfect.update(elapsed);
            HPEffect.update(elapsed);
            for (int j = 0; j < NumOfPlayers; j++)
            {
                SoulEffect[j].update(elapsed);
                goldPartEffect[j].update(elapsed);
                if (GoldPickededUp[j].Count > 0)
                {
                    for (int i = GoldPickededUp[j].Count - 1; i >= 0; i--)
                    {
                        GoldPickededUp[j][i]--;
                        goldPartEffect[j].addParticle(GoldPickedUpLoc[j][i]);
                        if (GoldPickededUp[j][i] <= 0)
                        {
                            GoldPickededUp[j].RemoveAt(i);
                            GoldPickedUpLoc[j].RemoveAt(i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Advances coin spin, arrows and dropped items, then only the object-grid cells the camera
        /// covers. Cash and event objects use a count taken before their loops, so items added
        /// during a loop wait until the next frame.
        /// </summary>
        private void UpdateObjects()
        {

            // At 0.08 radians per update the angle wraps after about 79 updates, since 2π / 0.08 ≈
            // 78.5.
            coinRotation += 0.08f;
            if (coinRotation > MathHelper.ToRadians(360))
                coinRotation = 0;
            arrows.Update(elapsed);

            for (int i = 0, iCnt = droppedCash.Count; i < iCnt; i++)
            {
                droppedCash[i].Update(elapsed);
            }

            for (int i = 0, iCnt = EventObjects.Count; i < iCnt; i++)
            {
                EventObjects[i].Update(elapsed);
            }

            for (int i = droppedPowerUps.Count - 1; i >= 0; i--)
            {
                droppedPowerUps[i].Update(elapsed);
            }


            // The DrawObj bounds are grid indices from the camera, the same range the draw methods
            // use, so objects in cells outside it do not update.
            for (int i = camera.DrawObjLeft; i <= camera.DrawObjRight; i++)
            {
                for (int j = camera.DrawObjTop; j <= camera.DrawObjBottom; j++)
                {

                    for (int k = DestructObjs[i, j].Count - 1; k >= 0; k--)
                    {
                        DestructObjs[i, j][k].Update(elapsed);
                    }
                    // Scenery is only updated on level 11.
                    if (levelData.levelNumber == 11)
                    {
                        for (int k = 0; k < SceneryObjs[i, j].Count; k++)
                        {
                            SceneryObjs[i, j][k].Update(elapsed);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// HUDs are looked up by slot and updated only for active units; the shared HUD always
        /// updates.
        /// </summary>
        private void UpdateHUD()
        {
            for (int i = 0; i < 4; i++)
            {
                if (game1.playerUnits[i].isActive)
                {
                    playerHUD[i].update(elapsed);
                }
            }
            commonHUD.update();
        }
        #endregion

        #region DrawSubRoutines

        /// <summary>
        /// Draws nothing until loading finishes, and nothing after a result screen clears
        /// FinishedLoading. The world batch sorts BackToFront by layer depth, so the call order
        /// here does not decide overlap, and the zoom matrix scales everything drawn at world
        /// position minus camera.offset. The HUD follows in its own unscaled batch.
        /// </summary>
        public override void draw(SpriteBatch spriteBatch)
        {
            if (FinishedLoading)
            {
                spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, null, null, null, null, Matrix.CreateScale(camera.zoom));
                drawTiles(spriteBatch);
                drawCash(spriteBatch);
                arrows.Draw(spriteBatch);
                drawEventObjectsBack(spriteBatch);
                drawDestructObjectsBack(spriteBatch);
                drawScenObjectsBack(spriteBatch);
                drawPowerUps(spriteBatch);
                drawPlayers(spriteBatch);
                drawEnemies(spriteBatch);
                drawBosses(spriteBatch);
                drawDamage(spriteBatch);
                drawParticles(spriteBatch);
                drawEventObjectsFore(spriteBatch);
                drawDestructObjectsFore(spriteBatch);
                drawScenObjectsFore(spriteBatch);
                 
                // Cutscene objects are drawn only while a cutscene event runs, and only if their
                // back texture is not disposed.
                if (eventHandler.currentEventType == EventData.KeyEvent.Cutscene)
                {
                    for (int i = 0; i < csObjects.Count; i++)
                    {
                        if (csObjects[i].backAnimation.myTexture.IsDisposed == false)
                        {
                            csObjects[i].DrawBack(spriteBatch);
                        }
                    }
                }
                spriteBatch.End();
                drawInterface(spriteBatch);
            }
        }

        /// <summary>
        /// Draws only the tiles the view covers. Subtracting 1 from Right and Bottom keeps an edge
        /// that falls exactly on a tile boundary from adding a column: a view from 0 to 1280 draws
        /// columns 0 to 8, since 1279 / 150 = 8. The view must stay inside the level or the
        /// LevelTiles indexing goes out of range.
        /// </summary>
        private void drawTiles(SpriteBatch spriteBatch)
        {
            int xMax = (camera.view.Right - 1) / tileWidth;
            int yMax = (camera.view.Bottom - 1) / tileWidth;
            int yMin = camera.view.Top / tileWidth;

            for (int i = camera.view.Left / tileWidth; i <= xMax; i++)
            {
                for (int j = yMin; j <= yMax; j++)
                {
                    if (i == 12 && j == 54)
                    {
                        i = 12;
                    }
                    // Rotation is written into the shared animation just before each draw because
                    // many cells use the same object.
                    LevelTiles[i, j].background.Rotation = LevelTiles[i, j].backRotation;
                    LevelTiles[i, j].background.DrawFrame(spriteBatch, LevelTiles[i, j].Location - camera.offset);
                    // Cells without a top layer have the placeholder's null foreground, and
                    // base-only tiles have a foreground with no texture; both are skipped.
                    if (LevelTiles[i, j].foreground != null && LevelTiles[i, j].foreground.myTexture != null)
                    {
                        LevelTiles[i, j].foreground.Rotation = LevelTiles[i, j].foreRotation;
                        LevelTiles[i, j].foreground.DrawFrame(spriteBatch, LevelTiles[i, j].Location - camera.offset);
                    }
                }
            }
        }

        /// <summary>
        /// Event objects are culled against the view but are not split into grid cells.
        /// </summary>
        private void drawEventObjectsBack(SpriteBatch spriteBatch)
        {
            for (int j = 0; j < EventObjects.Count; j++)
            {
                if (EventObjects[j].locationRect.Intersects(camera.view))
                {
                    EventObjects[j].DrawBack(spriteBatch);
                }
            }

        }

        /// <summary>
        /// Walks only the grid cells in the camera's DrawObj range, then culls each object by its
        /// rectangle.
        /// </summary>
        private void drawDestructObjectsBack(SpriteBatch spriteBatch)
        {

            for (int i = camera.DrawObjLeft; i <= camera.DrawObjRight; i++)
            {
                for (int j = camera.DrawObjTop; j <= camera.DrawObjBottom; j++)
                {

                    int count = DestructObjs[i, j].Count;
                    for (int k = 0; k < count; k++)
                    {

                        if (DestructObjs[i, j][k].locationRect.Intersects(camera.view))
                        {
                            DestructObjs[i, j][k].DrawBack(spriteBatch);
                        }
                    }
                }
            }
        }

        public static int objGridSize = 750;        //This is the size of the object grid cells, the higher this number the more stuff will be called per grid
        public static float objGridSizeIns = 1f / objGridSize; //This is the inverse, for faster division

        /// <summary>
        /// Scenery uses the same cell range and rectangle check as the destructible objects.
        /// </summary>
        private void drawScenObjectsBack(SpriteBatch spriteBatch)
        {
            for (int i = camera.DrawObjLeft; i <= camera.DrawObjRight; i++)
            {
                for (int j = camera.DrawObjTop; j <= camera.DrawObjBottom; j++)
                {
                    int count = SceneryObjs[i, j].Count;
                    for (int k = 0; k < count; k++)
                    {
                        if (SceneryObjs[i, j][k].locationRect.Intersects(camera.view))
                        {
                            SceneryObjs[i, j][k].DrawBack(spriteBatch);
                        }
                    }

                }
            }
        }

        private void drawEventObjectsFore(SpriteBatch spriteBatch)
        {
            for (int j = 0; j < EventObjects.Count; j++)
            {
                if (EventObjects[j].locationRect.Intersects(camera.view))
                {
                    EventObjects[j].DrawFore(spriteBatch);
                }
            }


        }

        /// <summary>
        /// Only objects with a fore animation have a front layer to draw.
        /// </summary>
        private void drawDestructObjectsFore(SpriteBatch spriteBatch)
        {
            for (int i = camera.DrawObjLeft; i <= camera.DrawObjRight; i++)
            {
                for (int j = camera.DrawObjTop; j <= camera.DrawObjBottom; j++)
                {
                    int count = DestructObjs[i, j].Count;
                    for (int k = 0; k < count; k++)
                    {

                        if (DestructObjs[i, j][k].foreAnimation != null)
                        {
                            if (DestructObjs[i, j][k].locationRect.Intersects(camera.view))
                            {
                                DestructObjs[i, j][k].DrawFore(spriteBatch);
                            }
                        }
                    }
                }
            }
        }

        private void drawScenObjectsFore(SpriteBatch spriteBatch)
        {

            for (int i = camera.DrawObjLeft; i <= camera.DrawObjRight; i++)
            {
                for (int j = camera.DrawObjTop; j <= camera.DrawObjBottom; j++)
                {
                    int count = SceneryObjs[i, j].Count;
                    for (int k = 0; k < count; k++)
                    {
                        if (SceneryObjs[i, j][k].foreAnimation != null)
                        {
                            if (SceneryObjs[i, j][k].locationRect.Intersects(camera.view))
                            {
                                SceneryObjs[i, j][k].DrawFore(spriteBatch);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cash and power-ups are culled by their collision rectangles.
        /// </summary>
        private void drawCash(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < droppedCash.Count; i++)
            {
                if (droppedCash[i].collisionRect.Intersects(camera.view))
                {
                    droppedCash[i].DrawBack(spriteBatch);
                }
            }
        }

        private void drawPowerUps(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < droppedPowerUps.Count; i++)
            {
                if (droppedPowerUps[i].collisionRect.Intersects(camera.view))
                {
                    droppedPowerUps[i].DrawBack(spriteBatch);
                }
            }
        }

        /// <summary>
        /// Draws each visible, unhidden player with a shadow, optional reticle, shield, focus ring,
        /// revive bar, ice block and corruption overlay. Visibility uses a rectangle at the
        /// player's location with its size, while drawing uses collisionCenter minus camera.offset.
        /// </summary>
        private void drawPlayers(SpriteBatch spriteBatch)
        {
            int playerCount = ActivePlayers.Count;
            for (int i = 0; i < playerCount; i++)
            {
                PlayerUnit player = ActivePlayers[i];
                if (!player.Hide)
                {
                    if (camera.view.Intersects(new Rectangle((int)player.location.X, (int)player.location.Y, player.sizeX, player.sizeY)))
                    {
                        Vector2.Subtract(ref player.collisionCenter, ref camera.offset, out drawPos);
                        // The shadow sits at depth 0.86, behind the player layer at 0.7, whatever
                        // the call order.
                        spriteBatch.Draw(Unit.shadow, drawPos, null,
                            new Color(0, 0, 0, 255), 0, shadowOrigin, 1f, SpriteEffects.None, LayerShadows);
                        player.currentAnimation.DrawUnit(spriteBatch, drawPos, Color.White);
                        #region targeting
                        if (player.showTargetingRectical)
                        {
                            // The reticle is drawn centred on its world location, tinted with the
                            // player's colour and rotated by recticalAngle.
                            spriteBatch.Draw(PlayerUnit.targetingRecticalTexture, player.targetingRecticalLocation - camera.offset, null, player.color, player.recticalAngle, new Vector2(PlayerUnit.targetingRecticalTexture.Width / 2, PlayerUnit.targetingRecticalTexture.Height / 2), 1, SpriteEffects.None, LayerRangedRet);
                        }
                          #endregion
                            // The shield shows while defending or when hit while defending, scaled
                            // to 1.3 at the shield layer.
                            if (player.unitState == Unit.UnitState.Defending || player.unitState == Unit.UnitState.HitWhileDefending)
                            {
                                spriteBatch.Draw(player.shieldTexture, drawPos, null,
                                    Color.White, 0f, ShieldOrigin, (1.3f), SpriteEffects.None, LayerShield);
                            }

                        if (player.showFocusRing)
                        {
                            player.FoucsAnimation.DrawFrame(spriteBatch, drawPos, player.color);
                        }

                        // A downed player with no potions shows a 75-pixel bar that shrinks with
                        // deathTimer over 20: at deathTimer 10 the fill is 37 pixels wide. The
                        // button prompt is scaled by 1 / zoom to undo the batch's zoom, so at zoom
                        // 0.5 it draws at scale 2 and keeps its screen size.
                        if (player.unitState == Unit.UnitState.Dead && player.HealthPotions < 1)
                        {
                            Rectangle healthBarWorldRet = new Rectangle((int)drawPos.X - 35, (int)drawPos.Y - 40, 75, 12);
                            spriteBatch.Draw(ComContent.healthBarBorder, healthBarWorldRet, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0);
                            healthBarWorldRet.Width = (int)((healthBarWorldRet.Width * player.deathTimer) / 20f);
                            spriteBatch.Draw(ComContent.HealthBar, healthBarWorldRet, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0);
                            PlayerUnit.YButton.Scale = (1 / camera.zoom);
                            PlayerUnit.YButton.DrawFrame(spriteBatch, drawPos);
                        }
                        if (player.AIState == Unit.AIStates.Frozen && player.unitState != Unit.UnitState.Dead)
                        {
                            
                            // The translucent ice block sits at 0.65, in front of the player layer
                            // at 0.7, and turns with the player's rotation.
                            spriteBatch.Draw(iceBlock, drawPos, null, new Color(255, 255, 255, 155), player.currentAnimation.Rotation, new Vector2(iceBlock.Width, iceBlock.Height) * .5f, 1, SpriteEffects.None, (float)(0.65f));
                        }

                        // A powered player's slam uses a fire-tinted or ice texture, and the
                        // matching overlay from the shared PlayerUnit animations is drawn 0.02 in
                        // front of the body with its frame and rotation. Blocking, Bow,
                        // KnockedDown and unlisted animations get no overlay.
                        if (player.playerPower != Arrow.AType.Normal)
                        {
                            switch (player.playerPower)
                            {
                                case Arrow.AType.Fire:
                                    {
                                        if (!player.slamEffect.IsPaused)
                                        {
                                            player.slamEffect.myTexture = slamEffect;
                                            player.slamEffect.DrawUnit(spriteBatch, drawPos, new Color(255, 102, 0));
                                        }
                                        // The idle overlay runs its own frames, advanced here once
                                        // for each drawn player, instead of copying the body's
                                        // frame.
                                        switch (player.currentAnimation.unitAnimation)
                                        {
                                            case AnimatedTexture.UnitAnimation.Idle:
                                                {
                                                    CorEffectCurrent = PlayerUnit.fireIdle;
                                                    PlayerUnit.fireIdle.UpdateFrame(elapsed);
                                                    CorEffectCurrent.Depth = player.currentAnimation.Depth - .02f;
                                                    CorEffectCurrent.Rotation = player.currentAnimation.Rotation;
                                                    CorEffectCurrent.DrawUnit(spriteBatch, drawPos, Color.White);
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.Attack1:
                                                {
                                                    CorEffectCurrent = PlayerUnit.fireAttack1;
                                                    CorEffectCurrent.Frame = player.currentAnimation.Frame;
                                                    CorEffectCurrent.Depth = player.currentAnimation.Depth - .02f;
                                                    CorEffectCurrent.Rotation = player.currentAnimation.Rotation;
                                                    CorEffectCurrent.DrawUnit(spriteBatch, drawPos, new Color(255, 255, 255, 255));
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.Attack2:
                                                {

                                                    CorEffectCurrent = PlayerUnit.fireAttack2;
                                                    CorEffectCurrent.Frame = player.currentAnimation.Frame;
                                                    CorEffectCurrent.Depth = player.currentAnimation.Depth - .02f;
                                                    CorEffectCurrent.Rotation = player.currentAnimation.Rotation;
                                                    CorEffectCurrent.DrawUnit(spriteBatch, drawPos, Color.White);
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.Attack3:
                                                {

                                                    CorEffectCurrent = PlayerUnit.fireAttack3;
                                                    CorEffectCurrent.Frame = player.currentAnimation.Frame;
                                                    CorEffectCurrent.Depth = player.currentAnimation.Depth - .02f;
                                                    CorEffectCurrent.Rotation = player.currentAnimation.Rotation;
                                                    CorEffectCurrent.DrawUnit(spriteBatch, drawPos, Color.White);
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.Attack4:
                                                {

                                                    CorEffectCurrent = PlayerUnit.fireAttack4;
                                                    CorEffectCurrent.Frame = player.currentAnimation.Frame;
                                                    CorEffectCurrent.Depth = player.currentAnimation.Depth - .02f;
                                                    CorEffectCurrent.Rotation = player.currentAnimation.Rotation;
                                                    CorEffectCurrent.DrawUnit(spriteBatch, drawPos, Color.White);
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.Attack5:
                                                {

                                                    CorEffectCurrent = PlayerUnit.fireAttack5;
                                                    CorEffectCurrent.Frame = player.currentAnimation.Frame;
                                                    CorEffectCurrent.Depth = player.currentAnimation.Depth - .02f;
                                                    CorEffectCurrent.Rotation = player.currentAnimation.Rotation;
                                                    CorEffectCurrent.DrawUnit(spriteBatch, drawPos, Color.White);
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.Blocking:
                                                {

                                                    CorEffectCurrent = null;
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.Bow:
                                                {

                                                    CorEffectCurrent = null;
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.Getup:
                                                {

                                                    CorEffectCurrent = PlayerUnit.fireGetup;
                                                    CorEffectCurrent.Frame = player.currentAnimation.Frame;
                                                    CorEffectCurrent.Depth = player.currentAnimation.Depth - .02f;
                                                    CorEffectCurrent.Rotation = player.currentAnimation.Rotation;
                                                    CorEffectCurrent.DrawUnit(spriteBatch, drawPos, Color.White);
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.KnockedDown:
                                                {

                                                    CorEffectCurrent = null;
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.TakeDamage:
                                                {

                                                    CorEffectCurrent = PlayerUnit.fireTakeDam;
                                                    CorEffectCurrent.Frame = player.currentAnimation.Frame;
                                                    CorEffectCurrent.Depth = player.currentAnimation.Depth - .02f;
                                                    CorEffectCurrent.Rotation = player.currentAnimation.Rotation;
                                                    CorEffectCurrent.DrawUnit(spriteBatch, drawPos, Color.White);
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.Moving:
                                                {
                                                    CorEffectCurrent = PlayerUnit.fireMoving;
                                                    CorEffectCurrent.Frame = player.currentAnimation.Frame;
                                                    CorEffectCurrent.Depth = player.currentAnimation.Depth - .02f;
                                                    CorEffectCurrent.Rotation = player.currentAnimation.Rotation;
                                                    CorEffectCurrent.DrawUnit(spriteBatch, drawPos, Color.White);
                                                    break;
                                                }
                                            default:
                                                {
                                                    CorEffectCurrent = null;
                                                    break;
                                                }
                                        }
                                        break;
                                    }
                                case Arrow.AType.Ice:
                                    {
                                        if (!player.slamEffect.IsPaused)
                                        {
                                            player.slamEffect.myTexture = iceSlam;
                                            player.slamEffect.DrawUnit(spriteBatch, drawPos, Color.White);
                                        }
                                        // Ice overlays follow the same mapping as fire, including
                                        // the idle overlay advancing its own frames.
                                        switch (player.currentAnimation.unitAnimation)
                                        {
                                            case AnimatedTexture.UnitAnimation.Idle:
                                                {

                                                    CorEffectCurrent = PlayerUnit.iceIdle;
                                                    PlayerUnit.iceIdle.UpdateFrame(elapsed);
                                                    CorEffectCurrent.Depth = player.currentAnimation.Depth - 0.02f;
                                                    CorEffectCurrent.Rotation = player.currentAnimation.Rotation;
                                                    CorEffectCurrent.DrawUnit(spriteBatch, drawPos, Color.White);
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.Attack1:
                                                {
                                                    CorEffectCurrent = PlayerUnit.iceAttack1;
                                                    CorEffectCurrent.Frame = player.currentAnimation.Frame;
                                                    CorEffectCurrent.Depth = player.currentAnimation.Depth - .02f;
                                                    CorEffectCurrent.Rotation = player.currentAnimation.Rotation;
                                                    CorEffectCurrent.DrawUnit(spriteBatch, drawPos, new Color(255, 255, 255, 255));
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.Attack2:
                                                {

                                                    CorEffectCurrent = PlayerUnit.iceAttack2;
                                                    CorEffectCurrent.Frame = player.currentAnimation.Frame;
                                                    CorEffectCurrent.Depth = player.currentAnimation.Depth - .02f;
                                                    CorEffectCurrent.Rotation = player.currentAnimation.Rotation;
                                                    CorEffectCurrent.DrawUnit(spriteBatch, drawPos, Color.White);
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.Attack3:
                                                {

                                                    CorEffectCurrent = PlayerUnit.iceAttack3;
                                                    CorEffectCurrent.Frame = player.currentAnimation.Frame;
                                                    CorEffectCurrent.Depth = player.currentAnimation.Depth - .02f;
                                                    CorEffectCurrent.Rotation = player.currentAnimation.Rotation;
                                                    CorEffectCurrent.DrawUnit(spriteBatch, drawPos, Color.White);
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.Attack4:
                                                {

                                                    CorEffectCurrent = PlayerUnit.iceAttack4;
                                                    CorEffectCurrent.Frame = player.currentAnimation.Frame;
                                                    CorEffectCurrent.Depth = player.currentAnimation.Depth - .02f;
                                                    CorEffectCurrent.Rotation = player.currentAnimation.Rotation;
                                                    CorEffectCurrent.DrawUnit(spriteBatch, drawPos, Color.White);
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.Attack5:
                                                {

                                                    CorEffectCurrent = PlayerUnit.iceAttack5;
                                                    CorEffectCurrent.Frame = player.currentAnimation.Frame;
                                                    CorEffectCurrent.Depth = player.currentAnimation.Depth - .02f;
                                                    CorEffectCurrent.Rotation = player.currentAnimation.Rotation;
                                                    CorEffectCurrent.DrawUnit(spriteBatch, drawPos, Color.White);
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.Blocking:
                                                {

                                                    CorEffectCurrent = null;
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.Bow:
                                                {
                                                    CorEffectCurrent = null;
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.Getup:
                                                {

                                                    CorEffectCurrent = PlayerUnit.iceGetup;
                                                    CorEffectCurrent.Frame = player.currentAnimation.Frame;
                                                    CorEffectCurrent.Depth = player.currentAnimation.Depth - .02f;
                                                    CorEffectCurrent.Rotation = player.currentAnimation.Rotation;
                                                    CorEffectCurrent.DrawUnit(spriteBatch, drawPos, Color.White);
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.KnockedDown:
                                                {

                                                    CorEffectCurrent = null;
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.TakeDamage:
                                                {
                                                    CorEffectCurrent = PlayerUnit.iceTakeDam;
                                                    CorEffectCurrent.Frame = player.currentAnimation.Frame;
                                                    CorEffectCurrent.Depth = player.currentAnimation.Depth - .02f;
                                                    CorEffectCurrent.Rotation = player.currentAnimation.Rotation;
                                                    CorEffectCurrent.DrawUnit(spriteBatch, drawPos, Color.White);
                                                    break;
                                                }
                                            case AnimatedTexture.UnitAnimation.Moving:
                                                {

                                                    CorEffectCurrent = PlayerUnit.iceMoving;
                                                    CorEffectCurrent.Frame = player.currentAnimation.Frame;
                                                    CorEffectCurrent.Depth = player.currentAnimation.Depth - .02f;
                                                    CorEffectCurrent.Rotation = player.currentAnimation.Rotation;
                                                    CorEffectCurrent.DrawUnit(spriteBatch, drawPos, Color.White);
                                                    break;
                                                }
                                            default:
                                                {
                                                    CorEffectCurrent = null;
                                                    break;
                                                }
                                        }
                                        break;
                                    }
                            }
                        }
                        else
                        {
                            // Players without a power still show the slam effect, using the plain
                            // texture.
                            if (!player.slamEffect.IsPaused)
                            {
                                player.slamEffect.myTexture = slamEffect;
                                player.slamEffect.DrawUnit(spriteBatch, drawPos, Color.White);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enemies are culled by their collision rectangles; their ice block sits at 0.64, just in
        /// front of the enemy layer at 0.65. Actors are drawn only during cutscene events.
        /// </summary>
        private void drawEnemies(SpriteBatch spriteBatch)
        {
            int enemyCount = Enemies.Count;
            for (int i = 0; i < enemyCount; i++)
            {
                Enemy enemy = Enemies[i];
                if (camera.view.Intersects(enemy.collisionRectangle))
                {
                    Vector2.Subtract(ref enemy.collisionCenter, ref camera.offset, out drawPos);

                    enemy.currentAnimation.DrawUnit(spriteBatch, drawPos, Color.White);
                    spriteBatch.Draw(Unit.shadow, drawPos, null,
                            new Color(0, 0, 0, 255), 0, shadowOrigin, 1f, SpriteEffects.None, LayerShadows);
                    if (enemy.AIState == Unit.AIStates.Frozen && enemy.unitState != Unit.UnitState.Dead)
                    {
                        spriteBatch.Draw(iceBlock, drawPos,
                          null, new Color(255, 255, 255, 155), enemy.currentAnimation.Rotation,
                          new Vector2(iceBlock.Width, iceBlock.Height) * .5f, 1, SpriteEffects.None, (float)(0.64f));
                    }
                }
            }

            if (eventHandler.currentEventType == EventData.KeyEvent.Cutscene)
            {
                int actorCount = Actors.Count;
                for (int i = 0; i < actorCount; i++)
                {
                    if (!Actors[i].Hide)
                    {
                        //If the camera isnt watching this than why bother wasting time drawing
                        if (camera.view.Intersects(new Rectangle((int)Actors[i].location.X, (int)Actors[i].location.Y, Actors[i].sizeX, Actors[i].sizeY)))
                        {
                            spriteBatch.Draw(Unit.shadow, (Actors[i].collisionCenter - camera.offset), null,
                            new Color(0, 0, 0, 255), 0, shadowOrigin, 1f, SpriteEffects.None, LayerShadows);
                            Actors[i].currentAnimation.DrawUnit(spriteBatch, (Actors[i].collisionCenter - camera.offset), Color.White);
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Bosses are drawn without view culling, and the ring sits on the shadow layer.
        /// HoodedFiend bosses rely on the host textures loaded only on level 11: they show the
        /// absorb effect while their current animation is the defend one, and the shield at stage
        /// 1, event 1.
        /// </summary>
        private void drawBosses(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < bosses.Count; i++)
            {
                Boss boss = bosses[i];

                Vector2.Subtract(ref boss.collisionCenter, ref camera.offset, out drawPos);
                boss.currentAnimation.DrawUnit(spriteBatch, drawPos, Color.White);
                spriteBatch.Draw(Boss.bossRing, drawPos, null, new Color(255, 255, 255, 175), boss.ringRotation, Boss.bossRingOrigin, boss.ringSize, SpriteEffects.None, LayerShadows);

                if (boss.HoodedFiend)
                {
                    if (boss.currentAnimation == boss.defend)
                    {
                        HostEffect.DrawFrame(spriteBatch, drawPos);
                    }
                    if (boss.stage == 1 && boss.evnt == 1)
                    {
                        HostShield.DrawFrame(spriteBatch, drawPos);
                    }
                }

                // drawPos is reused here. A swirl at its own location moves it to swirlLocation;
                // otherwise the swirl draws on the boss. HoodedFiend bosses show only the stars,
                // other bosses also the swirl sprite at depth 0, the very front. Alpha comes from
                // SwirlAlpha.
                if (boss.showSwirl)
                {
                    if (boss.HoodedFiend)
                    {
                        if (boss.swirlAtLoc)
                        {
                            Vector2.Subtract(ref boss.swirlLocation, ref camera.offset, out drawPos);
                            boss.BossStars.DrawFrame(spriteBatch, drawPos, new Color(255, 255, 255, (int)boss.SwirlAlpha));
                        }
                        else
                        {
                            boss.BossStars.DrawFrame(spriteBatch, drawPos, new Color(255, 255, 255, (int)boss.SwirlAlpha));
                        }
                    }
                    else if (boss.swirlAtLoc)
                    {

                        if (boss.swirlAtLoc)
                        {
                            Vector2.Subtract(ref boss.swirlLocation, ref camera.offset, out drawPos);
                        }
                        spriteBatch.Draw(Boss.BossSwirl, drawPos, null, new Color(255, 255, 255, (int)boss.SwirlAlpha), boss.BossSwirlRotation, Boss.BossSwirlOrigin, 1, SpriteEffects.None, 0f);
                        boss.BossStars.DrawFrame(spriteBatch, drawPos, new Color(255, 255, 255, (int)boss.SwirlAlpha));
                    }
                    else
                    {
                        spriteBatch.Draw(Boss.BossSwirl, drawPos, null, new Color(255, 255, 255, (int)boss.SwirlAlpha), boss.BossSwirlRotation, Boss.BossSwirlOrigin, 1, SpriteEffects.None, 0f);
                        boss.BossStars.DrawFrame(spriteBatch, drawPos, new Color(255, 255, 255, (int)boss.SwirlAlpha));
                    }
                }

                // The second swirl always draws at swirlLocation2, with its own alpha.
                if (boss.showSwirl2)
                {
                    if (boss.HoodedFiend)
                    {
                        Vector2.Subtract(ref boss.swirlLocation2, ref camera.offset, out drawPos);
                        boss.BossStars.DrawFrame(spriteBatch, drawPos, new Color(255, 255, 255, (int)boss.SwirlAlpha2));
                    }
                    else
                    {
                        Vector2.Subtract(ref boss.swirlLocation2, ref camera.offset, out drawPos);
                        spriteBatch.Draw(Boss.BossSwirl, drawPos, null, new Color(255, 255, 255, (int)boss.SwirlAlpha2), boss.BossSwirlRotation, Boss.BossSwirlOrigin, 1, SpriteEffects.None, 0f);
                    }
                }
            }
        }

        /// <summary>
        /// Screen-space pass without the zoom matrix, in Deferred order, so later calls draw on
        /// top. During a cutscene only the event handler and the cutscene draw. Otherwise it draws
        /// the gold particles, the player HUDs by slot, the shared HUD and, on success, the
        /// message.
        /// </summary>
        private void drawInterface(SpriteBatch spriteBatch)
        {

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            eventHandler.Draw(spriteBatch);
            if (eventHandler.currentEventType == EventData.KeyEvent.Cutscene)
            {
                eventHandler.cutScene.draw(spriteBatch);
            }
            else
            {
                for (int i = 0; i < NumOfPlayers; i++)
                {
                    // Gold particles draw with a zero offset because they head for HUD screen
                    // positions.
                    goldPartEffect[i].draw(spriteBatch, Vector2.Zero, Color.White);
                }
                #region drawHUD

                for (int i = 0; i < 4; i++)
                {
                    if (game1.playerUnits[i].isActive)
                    {
                        playerHUD[i].draw(spriteBatch);
                    }
                }
                commonHUD.draw(spriteBatch);

                if (levelState == LevelState.Success)
                {
                    if (SuccessMessage != null && SuccessMessage.IsDisposed == false)
                    {
                        spriteBatch.Draw(SuccessMessage, new Vector2(492.5f, 100f),Color.White);
                        // The black copy sits 2 pixels right and 4 pixels down from the yellow one
                        // and is drawn first, so it shows as a drop shadow.
                        spriteBatch.DrawString(font,"Press Start to Leave Level",new Vector2(497f, 174f),Color.Black,0,Vector2.Zero,1.05f,SpriteEffects.None,0);
                        spriteBatch.DrawString(font, "Press Start to Leave Level", new Vector2(495f, 170f), Color.Yellow, 0, Vector2.Zero, 1.05f, SpriteEffects.None, 0);

                    }
                }

                #endregion

            }
            spriteBatch.End();
        }

        /// <summary>
        /// Also prunes the list: an entry whose alpha has reached 0 is removed instead of drawn,
        /// walking backwards so a removal does not skip entries. Text is centred on its location by
        /// using half its measured size as the origin.
        /// </summary>
        private void drawDamage(SpriteBatch spritebatch)
        {

            for (int i = damageDisplay.Count - 1; i >= 0; i--)
            {
                Vector2.Subtract(ref damageDisplay[i].location, ref camera.offset, out drawPos);
                if (damageDisplay[i].color.A > 0)
                    spritebatch.DrawString(font, damageDisplay[i].damage, drawPos, damageDisplay[i].color,0, font.MeasureString(damageDisplay[i].damage)/2, damageDisplay[i].scale, SpriteEffects.None, 0);
                else
                    damageDisplay.Remove(damageDisplay[i]);
            }
        }

        /// <summary>
        /// Skipped in Pause. The world effects draw with camera.offset subtracted, unlike the gold
        /// particles in drawInterface.
        /// </summary>
        private void drawParticles(SpriteBatch spriteBatch)
        {
            if (levelState != LevelState.Pause)
            {
                firePartEffect.draw(spriteBatch, camera.offset, Color.White);
                icePartEffect.draw(spriteBatch, camera.offset, Color.White);
                WoodPartEfect.draw(spriteBatch, camera.offset, Color.White);
                PlantPartEffect.draw(spriteBatch, camera.offset, Color.White);
                StonePartEffect.draw(spriteBatch, camera.offset, Color.White);
                HPEffect.draw(spriteBatch, camera.offset, Color.White);
                for (int i = 0; i < NumOfPlayers; i++)
                {

                    SoulEffect[i].draw(spriteBatch, camera.offset, Color.White);

                }
            }
        }
        #endregion

    }
}
