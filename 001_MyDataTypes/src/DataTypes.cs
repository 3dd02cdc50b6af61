/*
 * Plain data holders for a game built on the XNA framework types: upgrade lookup tables, saved
 * settings and scores, the player's save record, and the level description that a level carries. A
 * LevelData owns its tiles, objects, enemy types and an EventData. Each GameEvent in that
 * EventData can point to spawn points, static enemies, event objects, a cutscene and bosses, and a
 * boss in turn lists its own stages and spawn points. The only behaviour here is three copy
 * routines and PlayerData's getters, which turn stored percentage bonuses into multipliers or
 * totals. Everything else is public fields with defaults, so any invariant lives in the code that
 * fills them.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;

namespace MyDataTypes
{
    /// <summary>
    /// Constant lookup tables for the Might, Ranged and enchantment upgrade trees. In the Might and
    /// Ranged tables an Effect or Description array has Max+1 entries, with a zero or blank entry
    /// at index 0, while the Costs array has Max entries. A table indexed by a rank from 0 to Max
    /// therefore reads index 0 as "no points spent".
    /// </summary>
    public class PlayerStats
    {
        //Might
        //HP
        public int[] Might_Effect_HP = { 0, 25, 50, 75, 100, 125 };
        //SuperAttack
        public int[] Might_Effect_SuperAttack = { 0, 15, 15, 15, 15, 15 };
        //Damage
        public string Might_Damage_Name = "Power";
        /// <summary>
        /// Five ranks. Might_Damage_Effect grows by 10 per rank, so rank 3 reads 30, which its
        /// description shows as "+30%".
        /// </summary>
        public int Might_Damage_Max = 5;
        public int[] Might_Damage_Costs = { 1, 2, 3, 4, 5 };
        public int[] Might_Damage_Effect = { 0, 10, 20, 30, 40, 50 };
        public string[] Might_Damage_Description = {"","Damage +10%","Damage +20%", "Damage +30%", "Damage +40%", "Damage +50%" };
        //Defense
        public string Might_Defense_Name = "Defense";
        public int Might_Defense_Max = 5;
        public int[] Might_Defense_Costs = { 1, 2, 3, 4, 5 };
        /// <summary>
        /// The three defense tables are indexed by the same rank, so one Might_Defense value
        /// selects a damage, a knockback and a speed-penalty figure together. For example, rank 2
        /// gives 10, 30 and 40.
        /// </summary>
        public int[] Might_Defense_Effect_ReduceDamage = { 0, 5, 10, 15, 20, 25 };
        public int[] Might_Defense_Effect_ReduceKnockBack = { 0, 20, 30, 40, 50, 60 };
        public int[] Might_Defense_Effect_SpeedPenaltyReduction = { 0, 20, 40, 60, 80, 100 };
        public string[] Might_Defense_Description = {"","Damage -5%, Speed Penalty -20%",
            "Damage -10%, Speed Penalty -40%",
            "Damage -15%, Speed Penalty -60%",
            "Damage -20%, Speed Penalty -80%",
            "Damage -25%, -20% Speed Penalty" };
        //Combo
        public string Might_Combo_Name = "Combo";
        public int Might_Combo_Max = 5;
        /// <summary>
        /// Per-rank costs here rise and then fall again (2, 3, 4, 3, 2), unlike the linear 1 to 5
        /// of Damage and Defense.
        /// </summary>
        public int[] Might_Combo_Costs = { 2, 3, 4, 3, 2 };
        /// <summary>
        /// This holds five entries and has no blank first entry, unlike the other Might and Ranged
        /// description arrays, so its index 0 already describes a purchased rank.
        /// </summary>
        public string[] Might_Combo_Description = {"Max Combo 3",
            "Max Combo 4",
            "Max Combo 5",
            "Max Combo 5\nCombo 5 is mass damage AOE",
            "Max Combo 5\nCombo 5 is mass damage AOE\nFaster attacking" };
        //AttackRange
        public string Might_AttackRange_Name = "Striking Distance";
        public int Might_AttackRange_Max = 5;
        public int[] Might_AttackRange_Costs = { 2, 3, 4, 3, 2 };
        /// <summary>
        /// Ranks 1 and 2 share 25, ranks 3 and 4 share 50, and rank 5 doubles to 100. The
        /// Description array below repeats its text in the same pairs.
        /// </summary>
        public int[] Might_AttackRange_Effect = { 0, 25, 25, 50, 50, 100 };
        public string[] Might_AttackRange_Description = {"","Moderate Attack Distance",
            "Moderate Attack Distance",
            "Bonus Attack Distance",
            "Bonus Attack Distance",
            "Closeness Required\nMaximum Attack Distance" };

        //Ranged
        //Dodge
        public int[] Ranged_Effect_Dodge = { 0, 25, 50, 75, 100, 125 };
        //SuperAttack
        public int[] Ranged_Effect_SuperAttack = { 0, 15, 15, 15, 15, 15 };
        //Damage
        public string Ranged_Damage_Name = "Power";
        public int Ranged_Damage_Max = 5;
        public int[] Ranged_Damage_Costs = { 1, 2, 3, 4, 5 };
        public int[] Ranged_Damage_Effect = { 0, 10, 20, 30, 40, 50 };
        public string[] Ranged_Damage_Description = {"","Damage +10%","Damage +20%", "Damage +30%", "Damage +40%", "Damage +50%" };
        //Speed
        public string Ranged_MoveSpeed_Name = "Quick Run";
        public int Ranged_MoveSpeed_Max = 5;
        public int[] Ranged_MoveSpeed_Costs = { 1, 2, 3, 4, 5 };
        /// <summary>
        /// Same 0 to 125 progression in steps of 25 as Ranged_Effect_Dodge and Might_Effect_HP.
        /// </summary>
        public int[] Ranged_MoveSpeed_Effect = { 0, 25, 50, 75, 100, 125 };
        public string[] Ranged_MoveSpeed_Description = {"","Speed + 25%","Speed + 50%", "Speed + 75%", "Speed + 100%", "Speed + 125%" };
        //Arrows
        public string Ranged_Arrows_Name = "Volley";
        public int Ranged_Arrows_Max = 5;
        public int[] Ranged_Arrows_Costs = { 1, 2, 3, 4, 5 };
        /// <summary>
        /// Volley has no Effect table. Its ranks change only the described arrow count, in pairs:
        /// ranks 1 and 2 give double, and ranks 3 to 5 give triple.
        /// </summary>
        public string[] Ranged_Arrows_Description = {"","Double Arrows",
            "Double Arrows",
            "Triple Arrows",
            "Triple Arrows",
            "Triple Arrows\nLighter Movement Penalty" };
        //AttackMovementPenalty
        public string Ranged_AttackMovement_Name = "On the move";
        public int Ranged_AttackMovement_Max = 5;
        public int[] Ranged_AttackMovement_Costs = { 2, 3, 4, 3, 2 };
        /// <summary>
        /// Same paired progression as Might_AttackRange_Effect: 0, 25, 25, 50, 50, 100.
        /// </summary>
        public int[] Ranged_AttackMovement_Effect = { 0, 25, 25, 50, 50, 100 };
        public string[] Ranged_AttackMovement_Description = {"","Moderate Movement Penalty On Attack",
            "Moderate Movement Penalty On Attack",
            "Reduced Movement Penalty On Attack",
            "Reduced Movement Penalty On Attack",
            "Minimal Movement Penalty On Attack" };

        //Enchancement
        public int[] Enchancement_TotalPoints_Effect_PowerupDuration = {30,45,60,75,90,105,120 };
        //Fire
        public string Enchancement_Fire_Name = "Fire Arrows";
        /// <summary>
        /// The fire tables below each hold exactly Max (7) entries with no zero entry, so index 0
        /// already carries a nonzero value, such as drop rate 25 and carry limit 2.
        /// </summary>
        public int Enchancement_Fire_Max = 7;
        public int[] Enchancement_Fire_Costs = { 1, 1, 1, 1, 1, 1, 1 };
        //DropRate
        public int[] Enchancement_Fire_Effects_DropRate = {25,50, 75, 100, 125, 150, 175};
        //CanCarry
        public int[] Enchancement_Fire_Effects_CanCarry = {2,3, 4, 5, 6, 7, 8 };
        //Hold
        public int[] Enchancement_Fire_Effects_Chance = {10,20,40,80,120,160,200 };
        public int[] Enchancement_Fire_Effects_Duration = {20,30,40,50,60,70,80 };
        public int[] Enchancement_Fire_Effects_Damage = {5,10,15,20,25,30,35 };
        /// <summary>
        /// Has no initializer, so it stays null until other code assigns it. The same is true of
        /// Enchancement_Ice_Description.
        /// </summary>
        public string[] Enchancement_Fire_Description;
        //Ice
        public string Enchancement_Ice_Name = "Ice Arrows";
        /// <summary>
        /// Mirrors the fire block: seven ranks, each costing 1, with identical DropRate and
        /// CanCarry tables.
        /// </summary>
        public int Enchancement_Ice_Max = 7;
        public int[] Enchancement_Ice_Costs = { 1, 1, 1, 1, 1, 1, 1 };
        //DropRate
        public int[] Enchancement_Ice_Effects_DropRate = { 25, 50, 75, 100, 125, 150, 175 };
        //CanCarry
        public int[] Enchancement_Ice_Effects_CanCarry = { 2, 3, 4, 5, 6, 7, 8 };
        //Hold
        public int[] Enchancement_Ice_Effects_Slowing_Rate = {10,25,40,55,70,90,100 };
        /// <summary>
        /// Slowing rate and slowing duration use identical values, so a given index yields the same
        /// number from both.
        /// </summary>
        public int[] Enchancement_Ice_Effects_Slowing_Duration = {10,25,40,55,70,90,100 };
        public int[] Enchancement_Ice_Effects_Freezing_Chance = {1,5,10,25,40,50,60 };
        public int[] Enchancement_Ice_Effects_Freezing_Duration = {5,10,15,20,25,30,35 };
        public string[] Enchancement_Ice_Description;
        //Leadership
        public string Enchantment_Leadership_Name = "Helpful Boost";
        /// <summary>
        /// Six ranks, one fewer than fire and ice, and the Costs, Duration and Radius tables each
        /// have six entries to match.
        /// </summary>
        public int Enchantment_Leadership_Max = 6;
        public int[] Enchantment_Leadership_Costs = { 1, 1, 1, 1, 1, 1 };
        public int[] Enchantment_Leadership_Effects_Duration = { 30, 45, 60, 75, 90, 105 };
        /// <summary>
        /// The multiplication runs before the integer division, so 200*105/150 is 140. The
        /// resulting radii are 450, 340, 360, 380, 400 and 600.
        /// </summary>
        public int[] Enchantment_Leadership_Effects_Radius = {450,200+(int)200*105/150,200+(int)200*120/150,200+(int)200*135/150,200+(int)200*150/150,600 };
        /// <summary>
        /// Five entries against six ranks. The first is blank, so an index here runs one step out
        /// of line with the Duration and Radius tables.
        /// </summary>
        public string[] Enchancement_Leadership_Description = {"","Duration Of Boost +15s\nTeammate Radius +100%){",
            "Duration Of Boost +30s\nTeammate Radius +134%){",
            "Duration Of Boost +45s\nTeammate Radius +167%){",
            "Duration Of Boost +60s\nTeammate Radius +200%){",
            "Duration Of Boost +75s\nTeammate Radius +300%)"};
    }

    /// <summary>
    /// One score record: a fixed array of ten names, whose slots are null until set, plus round,
    /// wave, elapsed time and kill count.
    /// </summary>
    public class ArenaHighScore
    {
        public string[] Names = new string[10];
        public int round = 0;
        public int wave = 0;
        public float time = 0.0f;
        public int kills = 0;
    }

    /// <summary>
    /// Settings and score tables held together. Each of the four score arrays has six slots, and
    /// every slot starts null, so a reader must allocate an ArenaHighScore before writing its
    /// fields.
    /// </summary>
    public class GameData
    {
        public int difficulty = 0;
        /// <summary>
        /// Volumes start at 100.0, with no range check here.
        /// </summary>
        public float SFXVolume = 100.0f;
        public float MusicVolume = 100.0f;
        public ArenaHighScore[] arenaHighScores = new ArenaHighScore[6];
        public ArenaHighScore[] stopWavesHighScores = new ArenaHighScore[6];
        public ArenaHighScore[] protectHighScores = new ArenaHighScore[6];
        public ArenaHighScore[] destroyHighScores = new ArenaHighScore[6]; 
    }

    /// <summary>
    /// Template for one kind of enemy. The Animations and EColor choices are independent of each
    /// other, and the damage pairs give min and max bounds with defaults of 5 and 15.
    /// </summary>
    public class EnemyData
    {
        public enum Animations {VillagerAxe,VillagePick,Ranger,KnightSword,KnightMace,KnightSwordShield,Host,Princess};
        public enum EColor { None, Blue, Red, Yellow, Black, Purple, Orange }
        public string Name="Enemy";
        /// <summary>
        /// No initializer, so health defaults to 0 unless set.
        /// </summary>
        public int health;
        public float moveRate= 1.0f;
        public int MeleeComboLevel=1;
        public int minMeleeDamage = 5;
        public int maxMeleeDamage= 15;
        public int minRangedDamage= 5;
        public int maxRangedDamage= 15;
        public bool hasRangedAttack=false;
        /// <summary>
        /// Used alongside hasRangedAttack, which defaults to false, so by default the arrow count
        /// has no ranged attack to apply to.
        /// </summary>
        public int numberOfArrows=1;
        public Animations animation = Animations.KnightSword;
        public EColor eColor = EColor.Red;
    }

    /// <summary>
    /// Base for everything placed in a level. location starts at (0,0), and objectType defaults to
    /// Coin even for subclasses unless they set it.
    /// </summary>
    public class ObjectData
    {
        public enum ObjectType{Coin,Bag,Chest,Powerup,Destruct,PlayerDestruct,EnemyDestruct, Event, Scenary, Decorative}
        public ObjectType objectType = ObjectType.Coin;
        public Vector2 location = new Vector2(0);
        public string name = "Surprise";
    }

    /// <summary>
    /// Carries its own CashType besides the inherited ObjectType. Both enums contain Coin, Bag and
    /// Chest, and nothing here keeps the two fields in agreement.
    /// </summary>
    public class CashObjectData : ObjectData
    {
        public enum CashType {Coin, Bag, Chest}
        public CashType cashType = CashType.Coin;
    }

    /// <summary>
    /// Ordered list of scripted events for a level. The keyEvent value on each GameEvent selects
    /// which of the struct's fields are meaningful.
    /// </summary>
    public class EventData
    {
        public enum KeyEvent { EnemySpawns, StaticEnemys, Location, Time, Cutscene, StopRush, PlayerObject, EnemyObject, TimeFail, Boss, FillSuper, FillCorruption }
        public enum TimeFail { StaticEnemys,Location,PlayerObject }
        public List<GameEvent> gameEvents = new List<GameEvent>();
        /// <summary>
        /// A struct of mostly reference-type fields. Copying a GameEvent copies references, so both
        /// copies share the same lists and arrays. Reading gameEvents[i] returns a copy, so
        /// changing a field means modifying a local copy and writing it back into the list.
        /// </summary>
        public struct GameEvent
        {
            public KeyEvent keyEvent;
            public TimeFail timeFail;
            /// <summary>
            /// eventTimer is a float in the same struct as timeFail. The TimeFail enum repeats
            /// three names from KeyEvent: StaticEnemys, Location and PlayerObject.
            /// </summary>
            public float eventTimer;
            public bool triggerObjects;
            /// <summary>
            /// Null in a default GameEvent, as are all the list fields and cutsenceData, because
            /// struct fields get no initializers.
            /// </summary>
            public int[] ObjectsToTrigger;

            public Rectangle location;
            public bool isLockedtoArea;
            /// <summary>
            /// Rectangle and Vector2 are value types, so these fields are copied with the struct
            /// rather than shared.
            /// </summary>
            public Rectangle lockedtoArea;
            public bool showHand;
            public Vector2 HandLocation;
            public float HandRotation;
            public List<SpawnPointData> spawnPoints;

            public bool destroyOldSpawns;
            public List<StaticEnemyData> staticEnemies;
            public List<ObjectData> eventObjects;
            public bool destroyOldObjects;

            public CutsceneData cutsenceData;
            /// <summary>
            /// Plain int with a default of 0.
            /// </summary>
            public int maxEnemiesToReachGoal;
            public List<BossData> bossData;
        }
    }

    /// <summary>
    /// Object with its own sprite sheet. texture defaults to "TestTexture", while the mid and fore
    /// layers default to empty strings. frames and FPS describe the animation, and collisionMap may
    /// carry its own frame count.
    /// </summary>
    public class DynamicObjectData : ObjectData
    {
        public string texture = "TestTexture";
        public string midTexture="";
        public string foreTexture = "";
        public int frames = 1;
        public float FPS = 1.0f;
        public int CollisionMapFrames = 1;
        public string collisionMap = "";
        /// <summary>
        /// A Rectangle value that defaults to all zeros when not set.
        /// </summary>
        public Rectangle collisionRectangle;
        public float scale = 1.0f;
        public float rotation = 0.0f;
        /// <summary>
        /// EventObjectData declares a field with this same name, which hides this one rather than
        /// replacing it.
        /// </summary>
        public bool triggered = false;
        public bool hideForeground = false;
    }

    /// <summary>
    /// Adds no members. It differs from DynamicObjectData only by its runtime type.
    /// </summary>
    public class SceneryObjectData : DynamicObjectData
    {

    }

    /// <summary>
    /// One credits heading and the names listed under it. Both fields start null.
    /// </summary>
    public class CreditInfo
    {
        public string Title;
        public List<string> People;
    }

    public class CreditsData
    {
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<CreditInfo> CreditList;
    }

    /// <summary>
    /// Complete description of one level: mode, rewards, camera bounds, start positions, objects,
    /// enemy templates, the scripted events, and a tile grid of tilesWide by tilesHigh.
    /// </summary>
    public class LevelData
    {
        public enum LevelMode {Story,Survive,PVP,StopWaves,Protect,Destroy,Corrupt}
        public LevelMode levelMode = LevelMode.Story;
        public int levelNumber=1;
        public string name = "Level";
        public int coinValue = 0;
        public int barValue = 0;
        public int chestValue = 0;
        public string levelDescription="test";
        /// <summary>
        /// Rectangle(x, y, width, height), so the default area is a 100 by 100 box at (100,100).
        /// </summary>
        public Rectangle CameraArea = new Rectangle(100,100,100,100);
        public Vector2 CameraStart= new Vector2(200,200);
        /// <summary>
        /// Unlike levelObjs, enemyTypes and tileData, this list has no initializer and is null
        /// until assigned.
        /// </summary>
        public List<Vector2> playerStartLocation;
        public float playerStartRotation = 0.0f;
        public List<ObjectData> levelObjs = new List<ObjectData>();
        /// <summary>
        /// A template list. Other data here refers to entries by an int enemyType, presumably a
        /// position in this list, but nothing in this file checks that index.
        /// </summary>
        public List<EnemyData> enemyTypes = new List<EnemyData>();

        public EventData levelEvents = new EventData();

        public int tilesWide;
        public int tilesHigh;
        /// <summary>
        /// Filled as a flat list. Each TileData carries its own XLoc and YLoc, so the list order is
        /// not what places a tile.
        /// </summary>
        public List<TileData> tileData = new List<TileData>();
    }

    /// <summary>
    /// One grid cell with two layers, a base index and a topIndex, and a separate rotation for each
    /// layer.
    /// </summary>
    public class TileData
    {
        public int index = 0;
        public int topIndex = 0;
        public int XLoc;
        public int YLoc;
        public float rotation = 0f;
        public float topRotation = 0f;
    }

    /// <summary>
    /// healthValue defaults to 0, and the powerupType field defaults to Health, the first enum
    /// member.
    /// </summary>
    public class PowerupObjectData : ObjectData
    {
        public enum PowerupType {Health, Fire, Ice}
        public PowerupType powerupType;
        public int healthValue=0;
    }

    /// <summary>
    /// One boss: base stats, a list of stages, and drop counts. Each BossStage pairs an HP
    /// threshold with a set of states and parallel per-state lists.
    /// </summary>
    public class BossData
    {
        public enum State {AttackPlayer,AttackPlayerRanged,MoveToLocation,BlinkToLocation,
            MeleeAttack,RangedAttack,
            SuperMeleeSpin,SuperMeleeCharge,SuperRangedCone,SuperRangedSpin,
            Wait }

        #region Boss Stats
        public int bossType = 0;
        public string Name = "Volgelve Ridge";
        public int health = 500;
        public int comboLevel = 1;
        /// <summary>
        /// Vector2 value, so each BossData gets its own copy of (578,10).
        /// </summary>
        public Vector2 StartLocation = new Vector2(578,10);
        /// <summary>
        /// Declared alongside comboLevel with different defaults: 5 here and 1 there.
        /// </summary>
        public int MeleeComboLevel =5;
        public float moveSpeed=1.0f;
        public int minMeleeDamage=70;
        public int maxMeleeDamage=90;
        public int minRangedDamage=30;
        public int maxRangedDamage =60;
        public int ArrowsFired=3;
        #endregion
        //Stages
        public List<BossStage> bossStages = new List<BossStage>();
        /// <summary>
        /// A struct whose lists are null in a default instance. As with GameEvent, copying a stage
        /// shares its lists, and an entry read from bossStages must be written back after a change.
        /// </summary>
        public struct BossStage 
        {
            public List<SpawnPointData> spawnPoints;
            /// <summary>
            /// An int threshold with no range check in this file.
            /// </summary>
            public int StageEndHP;
            #region StateData
            /// <summary>
            /// states, Location, rotation, ImmuneToDamage, moveSpeed and time are separate lists.
            /// Nothing here forces them to the same length, so code that reads them by one index
            /// depends on whoever fills them.
            /// </summary>
            public List<State> states;
            public List<Vector2> Location;
            public List<float> rotation;
            public List<bool> ImmuneToDamage;
            public List<float> moveSpeed;
            public List<float> time;
            #endregion
        }

        /// <summary>
        /// Drop counts default to 0. SpawnPointData declares the same six fields under the same
        /// names.
        /// </summary>
        public int coinDrops;
        public int barDrops;
        public int chestDrops;
        public int fireDrops;
        public int iceDrops;
        public int HealthDrops;
    }

    /// <summary>
    /// A cutscene cast plus its ordered events. actors and Objects are keyed by int, and every
    /// per-event dictionary in CutsceneEvent is keyed the same way. All three fields start null.
    /// </summary>
    public class CutsceneData
    {
        public enum Animations { Idle, Attack1, Attack2, Defend, TakeDamage, KnockDown, GetUp}
        public enum Portraits { None, Clear,Host,HostBelt,Hunger,Greed, KnightRed,KnightYellow,KnightBlue, KnightBlack,KnightPurple, Villager, RangerGreen,
            RangerBlue, RangerOrange,RangerBlack,RangerPurple, PrincessBlue,PrincessWhite,PrincessPurple,PrincessPink, Player,
            Health,HealthStone,Multiplier,SuperMeter,CorruptionBar, EvilKnight, AttackDemo,VillagerRed,VillagerGreen,VillagerMiner}
        //Cast
        public Dictionary<int, int> actors;
        /// <summary>
        /// Values are CSObjectData, the cutscene object type declared below.
        /// </summary>
        public Dictionary<int, CSObjectData> Objects;

        /// <summary>
        /// Null until assigned, like actors and Objects.
        /// </summary>
        public List<CutsceneEvent> events;
    }

    /// <summary>
    /// One step of a cutscene: a camera setting, an optional portrait and dialog, the player's
    /// pose, and per-actor and per-object changes. The dictionaries need no entry for an id they
    /// leave unchanged, and all of them start null.
    /// </summary>
    public class CutsceneEvent
    {
        /// <summary>
        /// CutsceneCameraData is a struct, so this is stored by value.
        /// </summary>
        public CutsceneCameraData cameraData;
        public CutsceneData.Portraits portrait;
        public string dialog;

        public Vector2 playerLocation;
        public float playerRotation;
        public float playerSpeed;
        public CutsceneData.Animations playerAnimation;
        public bool PlayerHide;

        /// <summary>
        /// Keyed by the same int ids as CutsceneData.actors. There is no check here that a key
        /// exists in the cast.
        /// </summary>
        public Dictionary<int, float> actorSpeed;
        public Dictionary<int, Vector2> actorLocation;
        public Dictionary<int, float> actorRotation;
        public Dictionary<int, CutsceneData.Animations> actorAnimations;
        public Dictionary<int, bool> ActorHide;

        /// <summary>
        /// Keyed by the same int ids as CutsceneData.Objects.
        /// </summary>
        public Dictionary<int, float> objectSpeed;
        public Dictionary<int, Vector2> objectLocation;
        public Dictionary<int, float> objectRotation;
        public Dictionary<int, float> objectScale;
        public Dictionary<int, bool> objectPlayAnimation;
        public Dictionary<int, bool> objectHide;
        public Dictionary<int,bool> objectBlink;
        public Dictionary<int,bool> objectSpin;
    }

    /// <summary>
    /// One enemy spawner: where enemies appear and head for, how they behave, which enemy template
    /// they use, and how spawning is paced, either by count or by timer. It also holds drop counts
    /// for what the spawned enemies carry.
    /// </summary>
    public class SpawnPointData
    {
        public enum EnemySetting {Attack,MoveTo,MoveToRemove, MoveToAnchored, Object }
        public enum SpawnPointType {SpawnedNumber,TimeBased }

        public Rectangle spawnLocation;
        public Rectangle goalLocation;
        public bool attackPlayers;
        public EnemySetting enemySetting;

        /// <summary>
        /// Plain int with no bounds check here.
        /// </summary>
        public int enemyType;
        /// <summary>
        /// Ints here, while TimerInSeconds below is a float.
        /// </summary>
        public int minSpawnTime;
        public int maxSpawnTime;
        public SpawnPointType spawnPointType;
        public int numberToSpawn;
        public float TimerInSeconds;

        public int coinDrops;
        public int barDrops;
        public int chestDrops;
        public int fireDrops;
        public int iceDrops;
        public int HealthDrops;

        /// <summary>
        /// Copies every field from input. The spawn rectangle is moved 5 units right and down, so
        /// input (100,200,50,50) becomes (105,205,50,50). goalLocation is copied unchanged.
        /// Rectangle is a value type, so the offset changes only this copy and input keeps its
        /// position.
        /// </summary>
        public void Copy(SpawnPointData input)
        {
            spawnLocation = input.spawnLocation;
            spawnLocation.X += 5;
            spawnLocation.Y += 5;
            goalLocation = input.goalLocation;
            attackPlayers = input.attackPlayers;
            enemySetting = input.enemySetting;
            enemyType = input.enemyType;
            minSpawnTime = input.minSpawnTime;
            maxSpawnTime = input.maxSpawnTime;
            spawnPointType = input.spawnPointType;
            numberToSpawn = input.numberToSpawn;
            TimerInSeconds = input.TimerInSeconds;
            coinDrops = input.coinDrops;
            barDrops = input.barDrops;
            chestDrops = input.chestDrops;
            fireDrops = input.fireDrops;
            iceDrops = input.iceDrops;
            HealthDrops = input.HealthDrops;
        }
    }

    /// <summary>
    /// A tile-type description: a name, a background sheet animated at backFrames and backFPS, and
    /// a collision map name. The strings start null.
    /// </summary>
    public class TileInfo
    {
        public int index = 0;
        public string name;
        public string background;
        public int backFrames = 1;
        public float backFPS = 1;
        public string collision;
    }

    /// <summary>
    /// Event trigger object. It adds removeEnemies, with values No, Kill or Vanish, and its own
    /// triggered field defaulting to true.
    /// </summary>
    public class EventObjectData : DynamicObjectData
    {
        public enum RemoveEnemies {No,Kill,Vanish }
        /// <summary>
        /// Hides the inherited triggered field. Code reading through an EventObjectData reference
        /// sees this field, which starts true, while code reading through a DynamicObjectData
        /// reference sees the inherited one, which starts false.
        /// </summary>
        public bool triggered = true;
        public RemoveEnemies removeEnemies;
    }

    /// <summary>
    /// Breakable object with hit points, a hit sound, and a choice of when its animation plays. HP
    /// defaults to 1, so one hit counts down to zero unless a larger value is set.
    /// </summary>
    public class DestructObjectData : DynamicObjectData
    {
        public enum HitSound {None,Wood,Metal,Stone,Plant}
        public enum PlayAnimationAfter { Destroyed, Hit, DestroyKeep }
        public bool MoveWhenDestroyed = false;
        public PlayAnimationAfter playAnimationAfter;
        public HitSound hitSound;
        public int HP = 1;
    }

    /// <summary>
    /// Cutscene object with two flags, oneCycle and Players, both defaulting to false.
    /// </summary>
    public class CSObjectData : DynamicObjectData
    {
        public bool oneCycle;
        public bool Players;
    }

    /// <summary>
    /// The player's save record: progress per difficulty, currency, consumables, base stats, and
    /// the points and derived effect values of each upgrade tree. The getters at the end combine
    /// base values with the stored percentage effects.
    /// </summary>
    public class PlayerData
    {
        /// <summary>
        /// Needed once the copy constructor exists, because without it the class would have no
        /// parameterless constructor. The field initializers below still run.
        /// </summary>
        public PlayerData()
        {

        }

        /// <summary>
        /// Copies every field declared in this class one by one, so a field added later must also
        /// be added here or the copy keeps its default. comboDamage is an array, so the copy and
        /// the source share one array instance.
        /// </summary>
        public PlayerData(PlayerData pData)
        {
            saveIndex = pData.saveIndex;
            name = pData.name;
            maxLevel = pData.maxLevel;
            maxLevelHard = pData.maxLevelHard;
            maxLevelInsanity = pData.maxLevelInsanity;
            gold = pData.gold;
            potionHealth = pData.potionHealth;
            potionsMax = pData.potionsMax;
            FirePowerUps = pData.FirePowerUps;
            IcePowerUps = pData.IcePowerUps;
            HPmax = pData.HPmax;
            moveSpeedMax = pData.moveSpeedMax;
            comboMax = pData.comboMax;
            comboDamage = pData.comboDamage;
            
            Might_TotalPoints = pData.Might_TotalPoints;
            Might_HP = pData.Might_HP;
            Might_SuperAttack = pData.Might_SuperAttack;
            Might_Damage = pData.Might_Damage;
            Might_Damage_Effect = pData.Might_Damage_Effect;
            Might_Defense = pData.Might_Defense;
            Might_Defense_Effect_ReduceDamage = pData.Might_Defense_Effect_ReduceDamage;
            Might_Defense_Effect_ReduceKnockBack = pData.Might_Defense_Effect_ReduceKnockBack;
            Might_Defense_Effect_SpeedPenaltyReduction = pData.Might_Defense_Effect_SpeedPenaltyReduction;
            Might_Combo = pData.Might_Combo;
            Might_AttackRange = pData.Might_AttackRange;
            Might_AttackRange_Effect = pData.Might_AttackRange_Effect;

            Ranged_TotalPoints = pData.Ranged_TotalPoints;
            Ranged_SuperAttack = pData.Ranged_SuperAttack;
            Ranged_Dodge = pData.Ranged_Dodge;
            Ranged_Aiming = pData.Ranged_Aiming;
            Ranged_Damage = pData.Ranged_Damage;
            Ranged_Damage_Effect = pData.Ranged_Damage_Effect;
            Ranged_Arrows = pData.Ranged_Arrows;
            Ranged_MoveSpeed = pData.Ranged_MoveSpeed;
            Ranged_MoveSpeed_Effect = pData.Ranged_MoveSpeed_Effect;
            Ranged_AttackMovement = pData.Ranged_AttackMovement;
            Ranged_AttackMovement_Effect = pData.Ranged_AttackMovement_Effect;

            Enchancement_TotalPoints = pData.Enchancement_TotalPoints;
            Enchancement_TotalPoints_BuffDuration = pData.Enchancement_TotalPoints_BuffDuration;
            Enchancement_Fire = pData.Enchancement_Fire;
            Enchancement_Fire_DropRate = pData.Enchancement_Fire_DropRate;
            Enchancement_Fire_CanCarry = pData.Enchancement_Fire_CanCarry;
            Enchancement_Fire_Held = pData.Enchancement_Fire_Held;
            Enchancement_Fire_Effects_Chance = pData.Enchancement_Fire_Effects_Chance;
            Enchancement_Fire_Effects_Duration = pData.Enchancement_Fire_Effects_Duration;
            Enchancement_Fire_Effects_Damage = pData.Enchancement_Fire_Effects_Damage;
            Enchancement_Ice = pData.Enchancement_Ice;
            Enchancement_Ice_DropRate = pData.Enchancement_Ice_DropRate;
            Enchancement_Ice_CanCarry = pData.Enchancement_Ice_CanCarry;
            Enchancement_Ice_Held = pData.Enchancement_Ice_Held;
            Enchancement_Ice_Effects_Slowing_Rate = pData.Enchancement_Ice_Effects_Slowing_Rate;
            Enchancement_Ice_Effects_Slowing_Duration = pData.Enchancement_Ice_Effects_Slowing_Duration;
            Enchancement_Ice_Effects_Freezing_Chance = pData.Enchancement_Ice_Effects_Freezing_Chance;
            Enchancement_Ice_Effects_Freezing_Duration = pData.Enchancement_Ice_Effects_Freezing_Duration;
            Enchantment_Leadership = pData.Enchantment_Leadership;
            Enchantment_Leadership_Duration = pData.Enchantment_Leadership_Duration;
            Enchantment_Leadership_Radius = pData.Enchantment_Leadership_Radius;
        }

        //Save//
        public int saveIndex;

        public string name;
        public int maxLevel = 1;
        public int maxLevelHard = 0;
        public int maxLevelInsanity = 0;
        /// <summary>
        /// New records start with 999 gold, 25 potion health and 3 potions.
        /// </summary>
        public int gold = 999;
        public int potionHealth = 25;
        public int potionsMax = 3;
        public int FirePowerUps = 0;
        public int IcePowerUps = 0;

        public int HPmax = 100;
        public float moveSpeedMax = 1f;
        public int comboMax = 1;
        /// <summary>
        /// Five entries, while comboMax starts at 1.
        /// </summary>
        public int[] comboDamage = {15,25,35,50,35};

        //Might Tree//
        public int Might_TotalPoints = 0;

        public int Might_HP = 0;
        public int Might_SuperAttack = 0;

        public int Might_Damage = 0;
        /// <summary>
        /// Each *_Effect field stores a percentage. The getters below treat 0 as "no bonus".
        /// </summary>
        public int Might_Damage_Effect = 0;

        public int Might_Defense = 0;
        public int Might_Defense_Effect_ReduceDamage = 0;
        public int Might_Defense_Effect_ReduceKnockBack = 0;
        public int Might_Defense_Effect_SpeedPenaltyReduction = 0;

        public int Might_Combo = 0;

        public int Might_AttackRange = 0;
        public int Might_AttackRange_Effect = 0;

        //Ranged Tree//
        public int Ranged_TotalPoints = 0;

        public int Ranged_SuperAttack = 0;

        public int Ranged_Dodge = 0;
        public int Ranged_Aiming = 0;

        public int Ranged_Damage = 0;
        public int Ranged_Damage_Effect = 0;

        public int Ranged_Arrows = 0;

        public int Ranged_MoveSpeed = 0;
        public int Ranged_MoveSpeed_Effect = 0;

        public int Ranged_AttackMovement = 0;
        public int Ranged_AttackMovement_Effect = 0;

        //Enchancement
        public int Enchancement_TotalPoints = 0;
        public int Enchancement_TotalPoints_BuffDuration = 0;

        public int Enchancement_Fire = 0;
        public int Enchancement_Fire_DropRate = 0;
        public int Enchancement_Fire_CanCarry = 0;
        public int Enchancement_Fire_Held = 0;
        public int Enchancement_Fire_Effects_Chance = 0;
        public int Enchancement_Fire_Effects_Duration = 0;
        public int Enchancement_Fire_Effects_Damage = 0;

        public int Enchancement_Ice = 0;
        public int Enchancement_Ice_DropRate = 0;
        public int Enchancement_Ice_CanCarry = 0;
        public int Enchancement_Ice_Held = 0;
        public int Enchancement_Ice_Effects_Slowing_Rate = 0;
        public int Enchancement_Ice_Effects_Slowing_Duration = 0;
        public int Enchancement_Ice_Effects_Freezing_Chance = 0;
        public int Enchancement_Ice_Effects_Freezing_Duration = 0;

        public int Enchantment_Leadership = 0;
        public int Enchantment_Leadership_Duration = 0;
        public int Enchantment_Leadership_Radius = 0;

        //Bonus
        public float getMoveSpeed()
        {
            // The float moveSpeedMax times an int gives a float before the division. With
            // moveSpeedMax 1.0 and an effect of 50 this is 1.0 × 150 / 100 = 1.5.
            return moveSpeedMax * (Ranged_MoveSpeed_Effect + 100) / 100.0f;
        }
        public float getMight_Defense_Effect_SpeedPenaltyReduction()
        {
            // The percentage becomes a multiplier. For example, 40 gives 140 / 100.0 = 1.4, and 0
            // gives 1.0.
            return ((Might_Defense_Effect_SpeedPenaltyReduction + 100) / 100.0f);
        }

        public float getMight_AttackRange_Effect()
        {
            // For example, 25 gives 1.25 and 100 gives 2.0.
            return ((Might_AttackRange_Effect + 100) / 100.0f);
        }
        public int getMaxHP()
        {
            // HPmax × Might_HP is an integer product, divided as a float and then truncated. HPmax
            // 100 with Might_HP 50 gives 150. HPmax 110 with 25 gives 2750 / 100 = 27.5, truncated
            // to 27, for 137.
            return HPmax+(int)(HPmax * Might_HP / 100.0f);
        }
    }

    /// <summary>
    /// Declared at namespace level and used by StaticEnemyData.dropType.
    /// </summary>
    public enum DropType { Nothing,Coin, Bar, Fire, Ice, Health, Random,Chest }
    /// <summary>
    /// An enemy placed directly in a level rather than spawned. It has a drop, a template index, a
    /// pose, an event number, and a behaviour that may follow a patrol path.
    /// </summary>
    public class StaticEnemyData
    {
        public enum Setting {Wait,Attack,Patrol}
        public DropType dropType;
        public int enemyType;
        public Vector2 location;
        public float rotation;
        public int eventNumber;
        public Setting setting;

        /// <summary>
        /// Null unless assigned. Copy below always leaves its own copy non-null.
        /// </summary>
        public List<Vector2> PatrolPath;

        /// <summary>
        /// Copies every field and moves the location by (5,5), so (40,60) becomes (45,65).
        /// PatrolPath always gets a new list. The points are Vector2 values, so later edits to
        /// either path do not affect the other, and a null source path yields an empty list rather
        /// than null.
        /// </summary>
        public void Copy(StaticEnemyData input)
        {
            dropType = input.dropType;
            enemyType = input.enemyType;
            location = input.location + new Vector2(5f);
            rotation = input.rotation;
            eventNumber = input.eventNumber;
            setting = input.setting;
            PatrolPath = new List<Vector2>();
            if (input.PatrolPath != null)
            {
                for(int i = 0; i < input.PatrolPath.Count;i++)
                {
                    PatrolPath.Add(input.PatrolPath[i]);
                }
            }
        }
    }

    /// <summary>
    /// Camera position and zoom for one cutscene step. As a struct it is copied whenever it is
    /// assigned.
    /// </summary>
    public struct CutsceneCameraData
    {
        public Vector2 Location;
        public float zoom;
    }
}
