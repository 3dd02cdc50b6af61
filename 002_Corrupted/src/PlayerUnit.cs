/*
 * Runs one controller-driven hero: it loads color-specific animations, resets per-level stats from
 * saved PlayerData, and each frame turns gamepad input into movement, blocking, a staged melee
 * combo, spread bow shots, two super attacks, potion heals and revives, and fire or ice corruption
 * that can pass to nearby allies. Setup order is constructor, Load (which builds animations), then
 * SetGamePlay, which ends in setBaseVariables. acceptInput is the per-frame entry and calls
 * checkButtonPresses, hit, defending and CheckAttackInput; checkAttackedArea, checkAttackedRadius
 * and takeDamage trade damage with bosses, enemies, destructible objects and PVP rivals. Frame
 * tables and overlays are static.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace Corrupted
{
    /// <summary>
    /// Fills the animation slots inherited from Unit (idle, Moving, Attack1 to Attack5, bowAttack,
    /// defend, takingDamage, knockedDown, getUp) and layers player rules on top of Unit's state
    /// fields such as HP, unitState, comboStage and hitUnits. Members marked static are shared by
    /// every PlayerUnit, so anything loaded into them by one player is seen by all the others.
    /// </summary>
    public class PlayerUnit : Unit
    {

        /// <summary>
        /// Set by loadAnimations to Green, Blue, Red or Orange from the PlayerIndex. It is spliced
        /// into every per-player asset path, including the shield texture, the walk and attack
        /// sheets and the super-ready sound, so each of those assets has to exist under all four
        /// names.
        /// </summary>
        public string playerColor;

        /// <summary>
        /// Shared by all players, yet each constructor replaces it with a new ContentManager over
        /// the game's root directory. Static assets that are loaded only once (the fire and ice
        /// overlays, the focus ring and most sounds) stay bound to whichever manager loaded them
        /// first.
        /// </summary>
        public static ContentManager Content;
        #region Player Variables
        /// <summary>
        /// Only assigned here, in setBaseVariables, to a 20 by 20 box centered on the origin.
        /// </summary>
        Rectangle test;
        /// <summary>
        /// Seconds left before a downed player is resolved in hit(). It is set to 2 when a potion
        /// will pay for an automatic revive, and to 20 when none is left or when takeDamage reports
        /// a lethal hit.
        /// </summary>
        public float deathTimer;
        /// <summary>
        /// Accumulates seconds while this player pays for its own corruption; each time it passes
        /// 1, one second's cost is charged and it returns to 0. Potion heals also zero it. It is a
        /// different member from the PowerUpTimer that times status effects in acceptInput.
        /// </summary>
        float powerUpTimer;
        /// <summary>
        /// Zeroed for each level by setBaseVariables; the saved amount lives in playerData.gold.
        /// </summary>
        public int gold;
        /// <summary>
        /// Counts melee hits landed since this player was last damaged; together with
        /// comboRangedCounter it sets superAttackMutliper in updateSuperAttackCounter. takeDamage
        /// and setBaseVariables zero both counters.
        /// </summary>
        public int comboMeleeCounter;
        public int comboRangedCounter;
        /// <summary>
        /// Upper cap on superAttackMutliper, so one hit can add at most 10 points to the super
        /// meter.
        /// </summary>
        public static int comboCountermax = 10;
        /// <summary>
        /// The super meter, from 0 to superAttackCounterMax. Both super attacks require it to equal
        /// the max exactly, which is why updateSuperAttackCounter clamps any overshoot down to the
        /// max. Launching either super attack and being downed in hit() put it back to 0.
        /// </summary>
        public int superAttackCounter;
        /// <summary>
        /// Points added to the meter per hit, recomputed from the combo counters on each hit;
        /// takeDamage and setBaseVariables reset it to 1 and hit() sets it to 0 when the player
        /// goes down.
        /// </summary>
        public int superAttackMutliper;
        /// <summary>
        /// At a multiplier of 1 the meter fills after 240 hits; at the cap of 10 it fills after 24.
        /// </summary>
        public static int superAttackCounterMax = 240;
        public bool showComboBarArrows;
        /// <summary>
        /// True between going down with a potion in hand and the automatic revive in hit(). While
        /// set, the get-up animation starts once the 2 second deathTimer runs out, and finishing it
        /// spends one potion, restores full HP and opens with a slam.
        /// </summary>
        public bool UsedLive;


        /// <summary>
        /// Chooses which controller acceptInput reads, which pad vibrates, the team color and the
        /// asset color name.
        /// </summary>
        public PlayerIndex playerIndex;


        /// <summary>
        /// Persistent stats and upgrade effects. setBaseVariables and every attack path read it,
        /// and loadAnimations reads the attack range effect to size the hit boxes, so it must be
        /// assigned before loadAnimations runs.
        /// </summary>
        public MyDataTypes.PlayerData playerData;
        
        //levelVariables
        public int levelKills;
        /// <summary>
        /// Per-level totals zeroed by setBaseVariables. Melee damage is counted only when the
        /// target's takeDamage returns a channel above 0, and a kill only when it returns above 1.
        /// </summary>
        public int levelMeleeDamage, levelRangedDamage, levelCorruptionDamage;


        //targeting rectical
        public static Texture2D targetingRecticalTexture;

        /// <summary>
        /// Loaded per player from the shields folder under playerColor.
        /// </summary>
        public Texture2D shieldTexture;
        /// <summary>
        /// Recomputed every frame by RangedAimRecital: true while the left trigger aims a bow shot
        /// or during the ranged super attack.
        /// </summary>
        public bool showTargetingRectical;
        /// <summary>
        /// World position of the aiming reticle, 200 units out along the stick plus the current
        /// velocity.
        /// </summary>
        public Vector2 targetingRecticalLocation;
        #endregion
        /// <summary>
        /// Built in SetGamePlay around bowAttack. While unitState is RangedSuperAttack, acceptInput
        /// hands it the aim each frame and returns to Moving when its Update reports true.
        /// </summary>
        RangedSuperAttack rangedSuperAttack;
        /// <summary>
        /// Built in SetGamePlay around Attack3 and driven by the left stick while unitState is
        /// MeleeSuperAttack; acceptInput leaves that state when its Update reports true.
        /// </summary>
        private MightSuperAttack mightSuperAttack;

        /// <summary>
        /// Set true by Load.
        /// </summary>
        public bool Playing;//lets me know when the player is in play

        #region Animations
        /// <summary>
        /// Source rectangles and matching origins for each sprite-sheet frame, one pair per
        /// animation. loadAnimations fills them once and every player color is loaded with these
        /// same tables, so index i of each frame array must line up with index i of its origin
        /// array and both must keep the same length.
        /// </summary>
        static Rectangle[] IdleanimationFrame;
        static Vector2[] IdleanimationOrigin;

        static Rectangle[] BlockanimationFrame;
        static Vector2[] BlockanimationOrigin;
        static Rectangle[] BowanimationFrame;
        static Vector2[] BowanimationOrigin;
        static Rectangle[] GetUpanimationFrame;
        static Vector2[] GetUpanimationOrigin;
        static Rectangle[] KnockDownanimationFrame;
        static Vector2[] KnockDownanimationOrigin;
        static Rectangle[] LeftSlashanimationFrame;
        static Vector2[] LeftSlashanimationOrigin;
        static Rectangle[] RightSlashanimationFrame;
        static Vector2[] RightSlashanimationOrigin;
        static Rectangle[] TakeDamageanimationFrame;
        static Vector2[] TakeDamageanimationOrigin;
        static Rectangle[] WalkanimationFrame;
        static Vector2[] WalkanimationOrigin;

        /// <summary>
        /// Frame tables for the double slash (Attack3), the thrust (Attack4) and the slam
        /// (Attack5), the later combo stages.
        /// </summary>
        static Rectangle[] DoubleSlashFrames;
        static Vector2[] DoubleSlashOrigins;
        static Rectangle[] ThrustFrames;
        static Vector2[] ThrustOrigins;
        static Rectangle[] SlamAnimationFrames;
        static Vector2[] SlamAnimationOrigins;
        /// <summary>
        /// Frames for the ground impact drawn by slamEffect; SetGamePlay reads them, so
        /// loadAnimations must run first.
        /// </summary>
        static Rectangle[] SlamEffectFrames;
        static Vector2[] SlamEffectOrigins;

        /// <summary>
        /// Created in SetGamePlay and kept paused until a slam reaches frame 8 starts it;
        /// acceptInput rewinds and pauses it again once it reaches its last frame.
        /// </summary>
        public AnimatedTexture slamEffect;



        #endregion

        #region Corruption Variables
        /// <summary>
        /// Element added to this player's melee hits and arrows: Normal, Fire or Ice. The B and X
        /// toggles set it, corruptionStuff can copy it from a nearby source player, and it falls
        /// back to Normal when the pool runs dry or the sharing source is lost.
        /// </summary>
        public Arrow.AType playerPower;
        /// <summary>
        /// True when playerPower was granted by SharedPowerPlayer rather than paid from this
        /// player's own Corruption; while true nothing is drained and the element follows the
        /// source.
        /// </summary>
        public bool SharedPower;
        public PlayerUnit SharedPowerPlayer;

        /// <summary>
        /// Pool spent once per second while an element is switched on. AddSoul refills it by 22 at
        /// a time up to CorruptionMax, and going down in hit() empties it.
        /// </summary>
        public int Corruption;
        public int CorruptionMax;
        /// <summary>
        /// Corruption charged per second for fire and for ice. The same value is the minimum pool
        /// needed to switch that element on, so the player can always pay for at least one full
        /// second.
        /// </summary>
        int FireUnitSec;
        int IceUnitSec;
        /// <summary>
        /// True only while this player pays for its own element; it gates the drain in
        /// corruptionStuff and keeps the focus ring shown.
        /// </summary>
        bool UsingCorruption;


        #endregion

        /// <summary>
        /// Index into gamePlay.SoulEffect; the end of acceptInput points that effect at this
        /// player's collision center.
        /// </summary>
        public int activePlayerNumber;//lets me know the player number based on the position in the gamplay.cs
        /// <summary>
        /// Base melee damage per comboStage, indexes 0 to 5, filled by setBaseVariables.
        /// playerData.comboDamage is a separate five-entry array that this file writes in CreateNew
        /// but never reads. Every melee path adds Might_Damage_Effect to the entry for the current
        /// stage, so comboStage has to stay within 0 to 5.
        /// </summary>
        int[] comboDamage=new int[6];
        #region Healing
        /// <summary>
        /// Potions held this level. Each one heals (A), revives a downed teammate (Y) or pays for
        /// this player's own automatic revive, and hit() removes a downed player only once this
        /// count is below 1.
        /// </summary>
        public int HealthPotions;
        /// <summary>
        /// Length of the pause on thrust frame 3, during which the thrust keeps checking its hit
        /// box; it is restored to 0.05 after each pause.
        /// </summary>
        float thrustTimer = 0.05f;
        /// <summary>
        /// While healing is true, acceptInput emits health particles over the collision box for
        /// HealTime seconds, then clears the flag and restores 0.5.
        /// </summary>
        bool healing;
        float HealTime = 0.5f;

        #endregion

        #region Focus Variables


        /// <summary>
        /// Rotation for the reticle sprite, computed from the aiming stick as atan2(y, -x) minus
        /// about a quarter turn.
        /// </summary>
        public float recticalAngle;
        /// <summary>
        /// Fire and ice overlay animations, built once by the first player whose loadAnimations
        /// runs and shared by every player. They are placed 0.01 below the player layer value.
        /// </summary>
        public static AnimatedTexture fireIdle;
        public static AnimatedTexture fireAttack1;
        public static AnimatedTexture fireAttack2;
        public static AnimatedTexture fireAttack3;
        public static AnimatedTexture fireAttack4;
        public static AnimatedTexture fireAttack5;

        public static AnimatedTexture fireTakeDam;
        public static AnimatedTexture fireMoving;
        public static AnimatedTexture fireGetup;

        public static AnimatedTexture iceIdle;
        public static AnimatedTexture iceAttack1;
        public static AnimatedTexture iceAttack2;
        public static AnimatedTexture iceAttack3;
        public static AnimatedTexture iceAttack4;
        public static AnimatedTexture iceAttack5;

        public static AnimatedTexture iceTakeDam;
        public static AnimatedTexture iceMoving;
        public static AnimatedTexture iceGetup;
        /// <summary>
        /// Loaded once by LoadFocus and shared; setBaseVariables wraps it in each player's
        /// FoucsAnimation.
        /// </summary>
        public static Texture2D foucsRing;

        /// <summary>
        /// Rebuilt by every setBaseVariables call, centered on the ring texture and scaled from
        /// focusRingDiameter. checkButtonPresses turns it slowly while the ring shows and resets
        /// its rotation to 0 otherwise.
        /// </summary>
        public AnimatedTexture FoucsAnimation;



        /// <summary>
        /// Recomputed every frame in checkButtonPresses: true while A is held or while this player
        /// pays for an element.
        /// </summary>
        public bool showFocusRing;

        /// <summary>
        /// Twice Enchantment_Leadership_Radius, the same radius that limits potion healing and
        /// power sharing.
        /// </summary>
        public int focusRingDiameter;


        #endregion

        #region Super Attacck Effect 
        /// <summary>
        /// Set when the meter fills and the ready sound starts, cleared when a super attack
        /// launches. It stops the sound from replaying on every later hit while the meter sits
        /// full.
        /// </summary>
        bool SAReady;

        private static SoundEffect MeleeSuperSound;
        private static SoundEffect ThrustSound;
        private static SoundEffect TakeDamSound1;
        private static SoundEffect SlamSound;
        private static SoundEffect TakeDamSound2;
        private static SoundEffect DyingSound;
        /// <summary>
        /// Per-color ready cue. One instance is created per load and replayed, so its State can be
        /// polled to tell when the cue has finished.
        /// </summary>
        SoundEffect SAReadySound;
        SoundEffectInstance ReadySoundInst;
        /// <summary>
        /// Marks that this player started the ready cue; acceptInput clears it, together with the
        /// shared gamePlay.SoundSAPlaying flag, once the instance stops, so only one player's cue
        /// plays at a time.
        /// </summary>
        bool PlayedSAReadySound;
         private static SoundEffect infernoSound;
         private static SoundEffect FrostSound;
        #endregion
        #region Statistic Variables

        /// <summary>
        /// A shared button-prompt animation. Each constructor recreates it and every player's
        /// acceptInput advances it, so it steps once per active player per frame.
        /// </summary>
        public static AnimatedTexture YButton;
        /// <summary>
        /// Divisor applied to moveSpeed when a bow shot starts; setBaseVariables derives it from
        /// Ranged_AttackMovement_Effect.
        /// </summary>
        float SeverBonds;
        float Defense;

        /// <summary>
        /// Multiplier on damage taken while Defending, derived from
        /// Might_Defense_Effect_ReduceDamage in setBaseVariables.
        /// </summary>
        float infernalShield;
        #endregion
        /// <summary>
        /// Only prepares the shared ContentManager, the prompt animation, an empty PlayerData and
        /// the team color. The animations are not built here; they need Load (or loadAnimations)
        /// with valid playerData.
        /// </summary>
        public PlayerUnit(PlayerIndex plyrIndx, Game1 game1)
        {
            Content = new ContentManager(game1.Services, game1.Content.RootDirectory);
            YButton = new AnimatedTexture(new Vector2(20, 20), 0, 1, 0);
            YButton.Load(Content, @"Player\Common Sprites\YButton", 2, 0.7f);
            playerData = new MyDataTypes.PlayerData();
            playerIndex = plyrIndx;
            isPlayer = true;
            // The same mapping is repeated in loadAnimations, which also picks the asset color
            // name.
            switch (playerIndex)
            {
                case PlayerIndex.One:
                    color = Color.YellowGreen;
                    break;
                case PlayerIndex.Two:
                    color = Color.Blue;
                    break;
                case PlayerIndex.Three:
                    color = Color.DarkRed;
                    break;
                case PlayerIndex.Four:
                    color = Color.Orange;
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Fills a fresh save record with starting stats (30 max HP, 200 gold, one potion, combo
        /// max 2) and zeroes every upgrade track; the fire and ice carry values start at 1. It
        /// builds no animations and does not enter play.
        /// </summary>
        public void CreateNew(String _name, int _saveIndex)
        {
            playerData = new MyDataTypes.PlayerData();
            playerData.saveIndex = _saveIndex;
            playerData.name = _name;
            playerData.maxLevel = 0;
            playerData.HPmax = 30;
            playerData.gold = 200;
            playerData.moveSpeedMax = 1f;
            playerData.potionHealth = 1;
            playerData.potionsMax = 1;
            playerData.comboMax = 2;
            playerData.comboDamage = new int[5];
            playerData.comboDamage[0] = 3; playerData.comboDamage[1] = 3; playerData.comboDamage[2] = 4; playerData.comboDamage[3] = 4;
            playerData.comboDamage[4] = 6;
            isActive = true;


            playerData.Might_TotalPoints = 0;
            playerData.Might_Damage = 0;
            playerData.Might_AttackRange = 0;

            playerData.Ranged_TotalPoints = 0;
            playerData.Ranged_Damage = 0;
            playerData.Ranged_MoveSpeed = 0;
            playerData.Ranged_AttackMovement = 0;

            playerData.Enchancement_TotalPoints = 0;
            playerData.Enchancement_Fire = 0;
            playerData.Enchancement_Fire_CanCarry = 1;
            playerData.Enchancement_Ice = 0;
            playerData.Enchancement_Ice_CanCarry = 1;
            playerData.Enchantment_Leadership = 0;
        

        }

        /// <summary>
        /// Adopts a save record, marks the unit active and player-controlled, and builds animations
        /// for the stored PlayerIndex. The record is assigned before loadAnimations because the
        /// hit-box sizing there reads it.
        /// </summary>
        public void Load(MyDataTypes.PlayerData _playerData)
        {
            playerData = _playerData;
            isActive = true;
            Playing = true;
            AIState = AIStates.PlayerControlled;
            loadAnimations(playerIndex);

        }


        /// <summary>
        /// Builds the static frame tables on first use, loads this player's color sheets into the
        /// Unit animation slots, rebuilds the melee hit boxes, sets the collision shape, and on
        /// first use loads the shared overlays and sounds. Two null checks guard the one-time work,
        /// so later players only reload their own textures.
        /// </summary>
        public void loadAnimations(PlayerIndex playerindex)
        {
            // The static tables are null only before the first call; every later call, for any
            // player, reuses the tables already built.
            if (BlockanimationFrame == null)
            {


                // Frames sit in one row at y 0 with a one pixel gap between them: 0 + 75 + 1 = 76,
                // then 76 + 90 + 1 = 167. Each origin is the pivot inside its frame, so a resized
                // frame needs both its rectangle and its origin changed.
                LeftSlashanimationFrame = new Rectangle[12];
                LeftSlashanimationOrigin = new Vector2[12];
                LeftSlashanimationFrame[0] = new Rectangle(0, 0, 75, 136);
                LeftSlashanimationOrigin[0] = new Vector2(48, 25);
                LeftSlashanimationFrame[1] = new Rectangle(76, 0, 90, 131);
                LeftSlashanimationOrigin[1] = new Vector2(69, 28);
                LeftSlashanimationFrame[2] = new Rectangle(167, 0, 117, 116);
                LeftSlashanimationOrigin[2] = new Vector2(81, 92);
                LeftSlashanimationFrame[3] = new Rectangle(285, 0, 95, 143);
                LeftSlashanimationOrigin[3] = new Vector2(27, 115);
                LeftSlashanimationFrame[4] = new Rectangle(381, 0, 125, 131);
                LeftSlashanimationOrigin[4] = new Vector2(27, 96);
                LeftSlashanimationFrame[5] = new Rectangle(507, 0, 149, 104);
                LeftSlashanimationOrigin[5] = new Vector2(25, 61);
                LeftSlashanimationFrame[6] = new Rectangle(657, 0, 154, 73);
                LeftSlashanimationOrigin[6] = new Vector2(24, 27);
                LeftSlashanimationFrame[7] = new Rectangle(812, 0, 135, 89);
                LeftSlashanimationOrigin[7] = new Vector2(21, 26);
                LeftSlashanimationFrame[8] = new Rectangle(948, 0, 136, 76);
                LeftSlashanimationOrigin[8] = new Vector2(21, 27);
                LeftSlashanimationFrame[9] = new Rectangle(1085, 0, 135, 81);
                LeftSlashanimationOrigin[9] = new Vector2(21, 35);
                LeftSlashanimationFrame[10] = new Rectangle(1221, 0, 129, 124);
                LeftSlashanimationOrigin[10] = new Vector2(22, 82);
                LeftSlashanimationFrame[11] = new Rectangle(1351, 0, 125, 118);
                LeftSlashanimationOrigin[11] = new Vector2(28, 81);

                // Reuses the LeftSlash rectangles; each origin X is close to the frame width minus
                // the LeftSlash X (75 - 48 = 27 against 28 for frame 0), so the same frames pivot
                // from the other side.
                RightSlashanimationFrame = new Rectangle[12];
                RightSlashanimationOrigin = new Vector2[12];
                RightSlashanimationFrame[0] = new Rectangle(0, 0, 75, 136);
                RightSlashanimationOrigin[0] = new Vector2(28, 25);
                RightSlashanimationFrame[1] = new Rectangle(76, 0, 90, 131);
                RightSlashanimationOrigin[1] = new Vector2(22, 28);
                RightSlashanimationFrame[2] = new Rectangle(167, 0, 117, 116);
                RightSlashanimationOrigin[2] = new Vector2(37, 92);
                RightSlashanimationFrame[3] = new Rectangle(285, 0, 95, 143);
                RightSlashanimationOrigin[3] = new Vector2(69, 115);
                RightSlashanimationFrame[4] = new Rectangle(381, 0, 125, 131);
                RightSlashanimationOrigin[4] = new Vector2(99, 96);
                RightSlashanimationFrame[5] = new Rectangle(507, 0, 149, 104);
                RightSlashanimationOrigin[5] = new Vector2(125, 61);
                RightSlashanimationFrame[6] = new Rectangle(657, 0, 154, 73);
                RightSlashanimationOrigin[6] = new Vector2(131, 27);
                RightSlashanimationFrame[7] = new Rectangle(812, 0, 135, 89);
                RightSlashanimationOrigin[7] = new Vector2(115, 26);
                RightSlashanimationFrame[8] = new Rectangle(948, 0, 136, 76);
                RightSlashanimationOrigin[8] = new Vector2(116, 27);
                RightSlashanimationFrame[9] = new Rectangle(1085, 0, 135, 81);
                RightSlashanimationOrigin[9] = new Vector2(115, 35);
                RightSlashanimationFrame[10] = new Rectangle(1221, 0, 129, 124);
                RightSlashanimationOrigin[10] = new Vector2(108, 82);
                RightSlashanimationFrame[11] = new Rectangle(1351, 0, 125, 118);
                RightSlashanimationOrigin[11] = new Vector2(98, 81);


                DoubleSlashFrames = new Rectangle[11];
                DoubleSlashOrigins = new Vector2[11];
                DoubleSlashFrames[0] = new Rectangle(0, 0, 57, 59);
                DoubleSlashOrigins[0] = new Vector2(28, 28);
                DoubleSlashFrames[1] = new Rectangle(58, 0, 51, 149);
                DoubleSlashOrigins[1] = new Vector2(27, 120);
                DoubleSlashFrames[2] = new Rectangle(110, 0, 64, 164);
                DoubleSlashOrigins[2] = new Vector2(33, 129);
                DoubleSlashFrames[3] = new Rectangle(175, 0, 174, 131);
                DoubleSlashOrigins[3] = new Vector2(89, 101);
                DoubleSlashFrames[4] = new Rectangle(350, 0, 263, 78);
                DoubleSlashOrigins[4] = new Vector2(132, 31);
                DoubleSlashFrames[5] = new Rectangle(614, 0, 207, 122);
                DoubleSlashOrigins[5] = new Vector2(100, 37);
                DoubleSlashFrames[6] = new Rectangle(822, 0, 149, 128);
                DoubleSlashOrigins[6] = new Vector2(76, 44);
                DoubleSlashFrames[7] = new Rectangle(972, 0, 240, 93);
                DoubleSlashOrigins[7] = new Vector2(114, 42);
                DoubleSlashFrames[8] = new Rectangle(1213, 0, 151, 78);
                DoubleSlashOrigins[8] = new Vector2(74, 38);
                DoubleSlashFrames[9] = new Rectangle(1365, 0, 139, 97);
                DoubleSlashOrigins[9] = new Vector2(64, 61);
                DoubleSlashFrames[10] = new Rectangle(1505, 0, 173, 89);
                DoubleSlashOrigins[10] = new Vector2(75, 59);

                BlockanimationFrame = new Rectangle[12];
                BlockanimationOrigin = new Vector2[12];
                BlockanimationFrame[0] = new Rectangle(0, 0, 99, 93);
                BlockanimationOrigin[0] = new Vector2(54, 58);
                BlockanimationFrame[1] = new Rectangle(100, 0, 99, 92);
                BlockanimationOrigin[1] = new Vector2(54, 57);
                BlockanimationFrame[2] = new Rectangle(200, 0, 100, 94);
                BlockanimationOrigin[2] = new Vector2(53, 56);
                BlockanimationFrame[3] = new Rectangle(301, 0, 98, 97);
                BlockanimationOrigin[3] = new Vector2(50, 56);
                BlockanimationFrame[4] = new Rectangle(400, 0, 99, 97);
                BlockanimationOrigin[4] = new Vector2(53, 56);
                BlockanimationFrame[5] = new Rectangle(500, 0, 99, 98);
                BlockanimationOrigin[5] = new Vector2(55, 58);
                BlockanimationFrame[6] = new Rectangle(600, 0, 100, 99);
                BlockanimationOrigin[6] = new Vector2(57, 58);
                BlockanimationFrame[7] = new Rectangle(701, 0, 99, 88);
                BlockanimationOrigin[7] = new Vector2(57, 58);
                BlockanimationFrame[8] = new Rectangle(801, 0, 99, 97);
                BlockanimationOrigin[8] = new Vector2(58, 60);
                BlockanimationFrame[9] = new Rectangle(901, 0, 99, 109);
                BlockanimationOrigin[9] = new Vector2(56, 58);
                BlockanimationFrame[10] = new Rectangle(1001, 0, 99, 108);
                BlockanimationOrigin[10] = new Vector2(54, 58);
                BlockanimationFrame[11] = new Rectangle(1101, 0, 99, 98);
                BlockanimationOrigin[11] = new Vector2(54, 58);

                BowanimationFrame = new Rectangle[6];
                BowanimationOrigin = new Vector2[6];
                BowanimationFrame[0] = new Rectangle(0, 0, 87, 71);
                BowanimationOrigin[0] = new Vector2(46, 22);
                BowanimationFrame[1] = new Rectangle(88, 0, 197, 84);
                BowanimationOrigin[1] = new Vector2(112, 52);
                BowanimationFrame[2] = new Rectangle(286, 0, 178, 114);
                BowanimationOrigin[2] = new Vector2(82, 64);
                BowanimationFrame[3] = new Rectangle(465, 0, 203, 123);
                BowanimationOrigin[3] = new Vector2(98, 61);
                BowanimationFrame[4] = new Rectangle(669, 0, 122, 139);
                BowanimationOrigin[4] = new Vector2(71, 80);
                BowanimationFrame[5] = new Rectangle(792, 0, 91, 116);
                BowanimationOrigin[5] = new Vector2(43, 54);

                GetUpanimationFrame = new Rectangle[11];
                GetUpanimationOrigin = new Vector2[11];
                GetUpanimationFrame[0] = new Rectangle(0, 0, 143, 156);
                GetUpanimationOrigin[0] = new Vector2(63, 56);
                GetUpanimationFrame[1] = new Rectangle(144, 0, 155, 149);
                GetUpanimationOrigin[1] = new Vector2(74, 49);
                GetUpanimationFrame[2] = new Rectangle(300, 0, 190, 120);
                GetUpanimationOrigin[2] = new Vector2(106, 29);
                GetUpanimationFrame[3] = new Rectangle(491, 0, 201, 132);
                GetUpanimationOrigin[3] = new Vector2(115, 39);
                GetUpanimationFrame[4] = new Rectangle(693, 0, 210, 133);
                GetUpanimationOrigin[4] = new Vector2(121, 53);
                GetUpanimationFrame[5] = new Rectangle(904, 0, 192, 100);
                GetUpanimationOrigin[5] = new Vector2(110, 54);
                GetUpanimationFrame[6] = new Rectangle(1097, 0, 160, 70);
                GetUpanimationOrigin[6] = new Vector2(88, 36);
                GetUpanimationFrame[7] = new Rectangle(1258, 0, 135, 74);
                GetUpanimationOrigin[7] = new Vector2(69, 49);
                GetUpanimationFrame[8] = new Rectangle(1394, 0, 119, 92);
                GetUpanimationOrigin[8] = new Vector2(56, 60);
                GetUpanimationFrame[9] = new Rectangle(1514, 0, 118, 83);
                GetUpanimationOrigin[9] = new Vector2(54, 54);
                GetUpanimationFrame[10] = new Rectangle(1633, 0, 123, 66);
                GetUpanimationOrigin[10] = new Vector2(55, 39);

                IdleanimationFrame = new Rectangle[8];
                IdleanimationOrigin = new Vector2[8];
                IdleanimationFrame[0] = new Rectangle(0, 0, 112, 63);
                IdleanimationOrigin[0] = new Vector2(50, 32);
                IdleanimationFrame[1] = new Rectangle(113, 0, 113, 64);
                IdleanimationOrigin[1] = new Vector2(50, 33);
                IdleanimationFrame[2] = new Rectangle(227, 0, 115, 65);
                IdleanimationOrigin[2] = new Vector2(52, 33);
                IdleanimationFrame[3] = new Rectangle(343, 0, 116, 68);
                IdleanimationOrigin[3] = new Vector2(53, 34);
                IdleanimationFrame[4] = new Rectangle(460, 0, 116, 68);
                IdleanimationOrigin[4] = new Vector2(53, 34);
                IdleanimationFrame[5] = new Rectangle(577, 0, 115, 65);
                IdleanimationOrigin[5] = new Vector2(52, 33);
                IdleanimationFrame[6] = new Rectangle(693, 0, 113, 64);
                IdleanimationOrigin[6] = new Vector2(50, 32);
                IdleanimationFrame[7] = new Rectangle(807, 0, 112, 63);
                IdleanimationOrigin[7] = new Vector2(50, 32);

                KnockDownanimationFrame = new Rectangle[15];
                KnockDownanimationOrigin = new Vector2[15];
                KnockDownanimationFrame[0] = new Rectangle(0, 0, 172, 56);
                KnockDownanimationOrigin[0] = new Vector2(82, 26);
                KnockDownanimationFrame[1] = new Rectangle(173, 0, 190, 77);
                KnockDownanimationOrigin[1] = new Vector2(88, 30);
                KnockDownanimationFrame[2] = new Rectangle(364, 0, 192, 178);
                KnockDownanimationOrigin[2] = new Vector2(88, 74);
                KnockDownanimationFrame[3] = new Rectangle(557, 0, 173, 186);
                KnockDownanimationOrigin[3] = new Vector2(87, 68);
                KnockDownanimationFrame[4] = new Rectangle(731, 0, 180, 171);
                KnockDownanimationOrigin[4] = new Vector2(92, 57);
                KnockDownanimationFrame[5] = new Rectangle(912, 0, 177, 171);
                KnockDownanimationOrigin[5] = new Vector2(98, 52);
                KnockDownanimationFrame[6] = new Rectangle(1090, 0, 167, 168);
                KnockDownanimationOrigin[6] = new Vector2(107, 42);
                KnockDownanimationFrame[7] = new Rectangle(1258, 0, 159, 154);
                KnockDownanimationOrigin[7] = new Vector2(107, 35);
                KnockDownanimationFrame[8] = new Rectangle(1418, 0, 147, 140);
                KnockDownanimationOrigin[8] = new Vector2(99, 32);
                KnockDownanimationFrame[9] = new Rectangle(1566, 0, 147, 130);
                KnockDownanimationOrigin[9] = new Vector2(96, 35);
                KnockDownanimationFrame[10] = new Rectangle(1714, 0, 143, 130);
                KnockDownanimationOrigin[10] = new Vector2(84, 39);
                KnockDownanimationFrame[11] = new Rectangle(1858, 0, 148, 151);
                KnockDownanimationOrigin[11] = new Vector2(68, 51);
                KnockDownanimationFrame[12] = new Rectangle(2007, 0, 108, 162);
                KnockDownanimationOrigin[12] = new Vector2(60, 54);
                KnockDownanimationFrame[13] = new Rectangle(2116, 0, 120, 162);
                KnockDownanimationOrigin[13] = new Vector2(61, 54);
                KnockDownanimationFrame[14] = new Rectangle(2237, 0, 141, 155);
                KnockDownanimationOrigin[14] = new Vector2(63, 55);

                SlamAnimationFrames = new Rectangle[15];
                SlamAnimationOrigins = new Vector2[15];
                SlamAnimationFrames[0] = new Rectangle(0, 0, 102, 67);
                SlamAnimationOrigins[0] = new Vector2(46, 40);
                SlamAnimationFrames[1] = new Rectangle(103, 0, 102, 91);
                SlamAnimationOrigins[1] = new Vector2(48, 59);
                SlamAnimationFrames[2] = new Rectangle(206, 0, 101, 82);
                SlamAnimationOrigins[2] = new Vector2(49, 51);
                SlamAnimationFrames[3] = new Rectangle(308, 0, 114, 100);
                SlamAnimationOrigins[3] = new Vector2(55, 80);
                SlamAnimationFrames[4] = new Rectangle(423, 0, 134, 88);
                SlamAnimationOrigins[4] = new Vector2(63, 45);
                SlamAnimationFrames[5] = new Rectangle(558, 0, 145, 179);
                SlamAnimationOrigins[5] = new Vector2(70, 48);
                SlamAnimationFrames[6] = new Rectangle(704, 0, 160, 136);
                SlamAnimationOrigins[6] = new Vector2(80, 45);
                SlamAnimationFrames[7] = new Rectangle(865, 0, 201, 107);
                SlamAnimationOrigins[7] = new Vector2(90, 80);
                SlamAnimationFrames[8] = new Rectangle(1067, 0, 52, 114);
                SlamAnimationOrigins[8] = new Vector2(22, 90);
                SlamAnimationFrames[9] = new Rectangle(1120, 0, 52, 110);
                SlamAnimationOrigins[9] = new Vector2(22, 86);
                SlamAnimationFrames[10] = new Rectangle(1173, 0, 52, 109);
                SlamAnimationOrigins[10] = new Vector2(22, 85);
                SlamAnimationFrames[11] = new Rectangle(1226, 0, 57, 118);
                SlamAnimationOrigins[11] = new Vector2(28, 93);
                SlamAnimationFrames[12] = new Rectangle(1284, 0, 82, 110);
                SlamAnimationOrigins[12] = new Vector2(35, 85);
                SlamAnimationFrames[13] = new Rectangle(1367, 0, 101, 90);
                SlamAnimationOrigins[13] = new Vector2(43, 68);
                SlamAnimationFrames[14] = new Rectangle(1469, 0, 110, 80);
                SlamAnimationOrigins[14] = new Vector2(48, 59);

                TakeDamageanimationFrame = new Rectangle[8];
                TakeDamageanimationOrigin = new Vector2[8];
                TakeDamageanimationFrame[0] = new Rectangle(0, 0, 156, 53);
                TakeDamageanimationOrigin[0] = new Vector2(72, 21);
                TakeDamageanimationFrame[1] = new Rectangle(157, 0, 172, 57);
                TakeDamageanimationOrigin[1] = new Vector2(81, 21);
                TakeDamageanimationFrame[2] = new Rectangle(330, 0, 184, 66);
                TakeDamageanimationOrigin[2] = new Vector2(89, 26);
                TakeDamageanimationFrame[3] = new Rectangle(515, 0, 190, 89);
                TakeDamageanimationOrigin[3] = new Vector2(97, 41);
                TakeDamageanimationFrame[4] = new Rectangle(706, 0, 198, 109);
                TakeDamageanimationOrigin[4] = new Vector2(110, 52);
                TakeDamageanimationFrame[5] = new Rectangle(905, 0, 176, 75);
                TakeDamageanimationOrigin[5] = new Vector2(90, 28);
                TakeDamageanimationFrame[6] = new Rectangle(1082, 0, 143, 55);
                TakeDamageanimationOrigin[6] = new Vector2(69, 21);
                TakeDamageanimationFrame[7] = new Rectangle(1226, 0, 123, 66);
                TakeDamageanimationOrigin[7] = new Vector2(55, 39);

                ThrustFrames = new Rectangle[8];
                ThrustOrigins = new Vector2[8];
                ThrustFrames[0] = new Rectangle(0, 0, 112, 63);
                ThrustOrigins[0] = new Vector2(50, 32);
                ThrustFrames[1] = new Rectangle(113, 0, 153, 88);
                ThrustOrigins[1] = new Vector2(72, 17);
                ThrustFrames[2] = new Rectangle(267, 0, 126, 130);
                ThrustOrigins[2] = new Vector2(64, 93);
                ThrustFrames[3] = new Rectangle(394, 0, 59, 184);
                ThrustOrigins[3] = new Vector2(27, 134);
                ThrustFrames[4] = new Rectangle(454, 0, 76, 106);
                ThrustOrigins[4] = new Vector2(38, 76);
                ThrustFrames[5] = new Rectangle(531, 0, 72, 107);
                ThrustOrigins[5] = new Vector2(36, 29);
                ThrustFrames[6] = new Rectangle(604, 0, 91, 92);
                ThrustOrigins[6] = new Vector2(53, 38);
                ThrustFrames[7] = new Rectangle(696, 0, 114, 65);
                ThrustOrigins[7] = new Vector2(49, 37);

                WalkanimationFrame = new Rectangle[15];
                WalkanimationOrigin = new Vector2[15];
                WalkanimationFrame[0] = new Rectangle(0, 0, 119, 99);
                WalkanimationOrigin[0] = new Vector2(71, 64);
                WalkanimationFrame[1] = new Rectangle(120, 0, 121, 98);
                WalkanimationOrigin[1] = new Vector2(72, 64);
                WalkanimationFrame[2] = new Rectangle(242, 0, 125, 100);
                WalkanimationOrigin[2] = new Vector2(73, 64);
                WalkanimationFrame[3] = new Rectangle(368, 0, 128, 106);
                WalkanimationOrigin[3] = new Vector2(71, 66);
                WalkanimationFrame[4] = new Rectangle(497, 0, 130, 113);
                WalkanimationOrigin[4] = new Vector2(68, 68);
                WalkanimationFrame[5] = new Rectangle(628, 0, 126, 115);
                WalkanimationOrigin[5] = new Vector2(66, 65);
                WalkanimationFrame[6] = new Rectangle(755, 0, 119, 114);
                WalkanimationOrigin[6] = new Vector2(61, 63);
                WalkanimationFrame[7] = new Rectangle(875, 0, 117, 110);
                WalkanimationOrigin[7] = new Vector2(59, 59);
                WalkanimationFrame[8] = new Rectangle(993, 0, 118, 103);
                WalkanimationOrigin[8] = new Vector2(60, 56);
                WalkanimationFrame[9] = new Rectangle(1112, 0, 108, 92);
                WalkanimationOrigin[9] = new Vector2(53, 60);
                WalkanimationFrame[10] = new Rectangle(1221, 0, 102, 103);
                WalkanimationOrigin[10] = new Vector2(50, 66);
                WalkanimationFrame[11] = new Rectangle(1324, 0, 106, 117);
                WalkanimationOrigin[11] = new Vector2(55, 69);
                WalkanimationFrame[12] = new Rectangle(1431, 0, 109, 122);
                WalkanimationOrigin[12] = new Vector2(60, 70);
                WalkanimationFrame[13] = new Rectangle(1541, 0, 111, 115);
                WalkanimationOrigin[13] = new Vector2(64, 68);
                WalkanimationFrame[14] = new Rectangle(1653, 0, 112, 106);
                WalkanimationOrigin[14] = new Vector2(66, 66);

                SlamEffectFrames = new Rectangle[5];
                SlamEffectOrigins = new Vector2[5];
                SlamEffectFrames[0] = new Rectangle(0, 0, 241, 247);
                SlamEffectOrigins[0] = new Vector2(128, 116);
                SlamEffectFrames[1] = new Rectangle(242, 0, 281, 281);
                SlamEffectOrigins[1] = new Vector2(142, 129);
                SlamEffectFrames[2] = new Rectangle(524, 0, 358, 338);
                SlamEffectOrigins[2] = new Vector2(178, 163);
                SlamEffectFrames[3] = new Rectangle(883, 0, 396, 380);
                SlamEffectOrigins[3] = new Vector2(197, 183);
                SlamEffectFrames[4] = new Rectangle(1280, 0, 375, 382);
                SlamEffectOrigins[4] = new Vector2(201, 183);
            }
            #region Load Textures
            // Sets the asset color name and team color, then loads the reticle and shield. The
            // reticle path is the same for every case, so that static texture is simply reloaded
            // by each player.
            switch (playerindex)
            {
                case PlayerIndex.One:
                    playerColor = "Green";
                    color = Color.YellowGreen;

                    targetingRecticalTexture = Content.Load<Texture2D>(@"Player\TargetingRecticals\rectical");
                    shieldTexture = Content.Load<Texture2D>(@"Player\shields\" + playerColor);
                    break;
                case PlayerIndex.Two:
                    playerColor = "Blue";
                    color = Color.Blue;

                    targetingRecticalTexture = Content.Load<Texture2D>(@"Player\TargetingRecticals\rectical");
                    shieldTexture = Content.Load<Texture2D>(@"Player\shields\" + playerColor);
                    break;
                case PlayerIndex.Three:
                    playerColor = "Red";
                    color = Color.DarkRed;

                    targetingRecticalTexture = Content.Load<Texture2D>(@"Player\TargetingRecticals\rectical");
                    shieldTexture = Content.Load<Texture2D>(@"Player\shields\" + playerColor);
                    break;
                case PlayerIndex.Four:
                    playerColor = "Orange";
                    color = Color.Orange;

                    targetingRecticalTexture = Content.Load<Texture2D>(@"Player\TargetingRecticals\rectical");
                    shieldTexture = Content.Load<Texture2D>(@"Player\shields\" + playerColor);
                    break;
                // PlayerIndex has only four named values, so this branch sees only an undefined
                // cast. It sets the name to Green but leaves the earlier color, reticle and shield
                // untouched.
                default:
                    playerColor = "Green";
                    break;
            }

            // Each color has its own ready cue, and one reusable instance is kept for replay.
            SAReadySound = Content.Load<SoundEffect>(@"Sounds\" + playerColor + "-SuperReady");
            ReadySoundInst = SAReadySound.CreateInstance();

            // Base layer animations use the color sheets by path; the last Load argument varies
            // per animation (5 for idle, 3 for walk).
            idle = new AnimatedTexture(ref IdleanimationOrigin, ref IdleanimationFrame, ref GamePlay.LayerPlayer);
            idle.Load(Content, @"Player/" + playerColor + "/" + playerColor + "-idle", IdleanimationFrame.Length, 5);
            idle.unitAnimation = AnimatedTexture.UnitAnimation.Idle;

            Moving = new AnimatedTexture(ref WalkanimationOrigin, ref WalkanimationFrame, ref GamePlay.LayerPlayer);
            Moving.Load(Content, @"Player/" + playerColor + "/" + playerColor + "-walk", WalkanimationFrame.Length, 3);
            Moving.unitAnimation = AnimatedTexture.UnitAnimation.Moving;

            // The last Load argument for the melee attacks starts at 23 for both slashes, then
            // drops by 5 to 18 for the double slash, by 5 to 13 for the thrust, and rises by 1 to
            // 14 for the slam.
            float sizeMultiper = 23;
            Attack1 = new AnimatedTexture(ref LeftSlashanimationOrigin, ref LeftSlashanimationFrame, ref GamePlay.LayerPlayer);
            // Attack animations lock their frame rate and play a single cycle, so IsMaxFrame marks
            // the end of the swing that CheckAttackInput waits for.
            Attack1.lockFrameRate = true;
            Attack1.Load(Content, @"Player/" + playerColor + "/" + playerColor + "-attack1", LeftSlashanimationFrame.Length, sizeMultiper);
            Attack1.isOneCycle = true;
            Attack1.unitAnimation = AnimatedTexture.UnitAnimation.Attack1;

            Attack2 = new AnimatedTexture(ref RightSlashanimationOrigin, ref RightSlashanimationFrame, ref GamePlay.LayerPlayer);
            Attack2.lockFrameRate = true;
            Attack2.Load(Content, @"Player/" + playerColor + "/" + playerColor + "-attack2", RightSlashanimationFrame.Length, sizeMultiper);
            Attack2.isOneCycle = true;
            Attack2.unitAnimation = AnimatedTexture.UnitAnimation.Attack2;

            sizeMultiper -= 5;
            Attack3 = new AnimatedTexture(ref DoubleSlashOrigins, ref DoubleSlashFrames, ref GamePlay.LayerPlayer);
            Attack3.lockFrameRate = true;
            Attack3.Load(Content, @"Player/" + playerColor + "/" + playerColor + "-attack3", DoubleSlashFrames.Length, sizeMultiper);
            Attack3.isOneCycle = true;
            Attack3.unitAnimation = AnimatedTexture.UnitAnimation.Attack3;

            sizeMultiper -= 5;
            Attack4 = new AnimatedTexture(ref ThrustOrigins, ref ThrustFrames, ref GamePlay.LayerPlayer);
            Attack4.lockFrameRate = true;
            Attack4.Load(Content, @"Player/" + playerColor + "/" + playerColor + "-thrust", ThrustFrames.Length, sizeMultiper);
            Attack4.isOneCycle = true;
            Attack4.unitAnimation = AnimatedTexture.UnitAnimation.Attack4;

            sizeMultiper += 1;
            // The slam layer is passed by value as 0.15 below the player layer, unlike the
            // ref-passed layer of the other attacks.
            Attack5 = new AnimatedTexture(ref SlamAnimationOrigins, ref SlamAnimationFrames, GamePlay.LayerPlayer - 0.15f);
            Attack5.lockFrameRate = true;
            Attack5.Load(Content, @"Player/" + playerColor + "/" + playerColor + "-slam", SlamAnimationFrames.Length, sizeMultiper);
            Attack5.isOneCycle = true;
            Attack5.unitAnimation = AnimatedTexture.UnitAnimation.Attack5;

            bowAttack = new AnimatedTexture(ref BowanimationOrigin, ref BowanimationFrame, ref GamePlay.LayerPlayer);
            bowAttack.Load(Content, @"Player/" + playerColor + "/" + playerColor + "-bow", BowanimationFrame.Length, 14);
            bowAttack.lockFrameRate = true;
            bowAttack.isOneCycle = true;
            bowAttack.unitAnimation = AnimatedTexture.UnitAnimation.Bow;

            // Block and take-damage animations sit 0.1 below the player layer value. The block
            // animation is not one-cycle; defending pauses or plays it depending on the left
            // stick.
            defend = new AnimatedTexture(ref BlockanimationOrigin, ref BlockanimationFrame, GamePlay.LayerPlayer - 0.1f);
            defend.Load(Content, @"Player/" + playerColor + "/" + playerColor + "-blocking", BlockanimationFrame.Length, 7.5f);
            defend.unitAnimation = AnimatedTexture.UnitAnimation.Blocking;

            takingDamage = new AnimatedTexture(ref TakeDamageanimationOrigin, ref TakeDamageanimationFrame, GamePlay.LayerPlayer - 0.1f);
            takingDamage.Load(Content, @"Player/" + playerColor + "/" + playerColor + "-takedamage", 5, 10f);
            takingDamage.lockFrameRate = true;
            takingDamage.isOneCycle = true;
            takingDamage.unitAnimation = AnimatedTexture.UnitAnimation.TakeDamage;

            knockedDown = new AnimatedTexture(ref KnockDownanimationOrigin, ref KnockDownanimationFrame, GamePlay.LayerPlayer);
            knockedDown.Load(Content, @"Player/" + playerColor + "/" + playerColor + "-knockeddown", KnockDownanimationOrigin.Length, 15);
            knockedDown.lockFrameRate = true;
            knockedDown.isOneCycle = true;
            knockedDown.unitAnimation = AnimatedTexture.UnitAnimation.KnockedDown;

            getUp = new AnimatedTexture(ref GetUpanimationOrigin, ref GetUpanimationFrame, ref GamePlay.LayerPlayer);
            getUp.Load(Content, @"Player/" + playerColor + "/" + playerColor + "-getup", GetUpanimationFrame.Length, 15);
            getUp.lockFrameRate = true;
            getUp.isOneCycle = true;
            getUp.unitAnimation = AnimatedTexture.UnitAnimation.Getup;
            #endregion
            #region Attack up Lists
            // Seven 36 by 36 hit boxes, offsets relative to the player, one per melee animation
            // frame 0 to 6. CheckAttackInput picks the box for the current frame, turns its center
            // with the facing and passes it to checkAttackedArea. The array is rebuilt on every
            // call, so the inflation below always starts from the base size.
            AttackingUpAreas = new Rectangle[7];
            AttackingUpAreas[0] = new Rectangle(65, -50, 36, 36);
            AttackingUpAreas[1] = new Rectangle(39, -65, 36, 36);
            AttackingUpAreas[2] = new Rectangle(13, -80, 36, 36);
            AttackingUpAreas[3] = new Rectangle(-13, -100, 36, 36);
            AttackingUpAreas[4] = new Rectangle(-39, -80, 36, 36);
            AttackingUpAreas[5] = new Rectangle(-65, -65, 36, 36);
            AttackingUpAreas[6] = new Rectangle(-91, -50, 36, 36);
            #endregion
            #region Inflates Attack ing up Area for range attack
            // The loop stops one short of the length, so indices 0 to 5 grow and index 6 keeps 36
            // by 36. Example: an attack range effect of 8 inflates by (int)(8 * 1.25) = 10 on each
            // side, turning 36 into 56.
            for (int i = 0; i < AttackingUpAreas.Length-1; i++)
            {

                AttackingUpAreas[i].Inflate((int)(playerData.getMight_AttackRange_Effect() * 1.25f), (int)(playerData.getMight_AttackRange_Effect() * 1.25f));
            }
            #endregion

            // Collision is a 66 by 66 box centered on location with its center cached;
            // collisionRadius is 35.
            currentAnimation = idle;
            currentIdleAnimation = idle;
            currentAnimationDefend = defend;
            sizeX = 66;
            sizeY = 66;
            collisionRadius = 35;
            collisionRectangle = new Rectangle(Convert.ToInt32(location.X) - sizeX / 2, Convert.ToInt32(location.Y) - sizeY / 2, sizeX, sizeY);
            collisionCenter = new Vector2();
            collisionCenter.X = collisionRectangle.Center.X;
            collisionCenter.Y = collisionRectangle.Center.Y;
            // fireAttack1 is null only before the first player's load, so overlays, the focus ring
            // and the shared sounds are loaded once.
            if (fireAttack1 == null)
            {
                LoadFireAnimations();
                LoadIce();
                LoadFocus();

                // Thrust and melee super sounds come from ComContent after it loads; the grunts,
                // dying, slam, inferno and frost sounds load directly.
                ComContent.LoadContent(Content);
                ThrustSound = ComContent.ThrustSound;
                MeleeSuperSound = ComContent.MeleeSuperSound;

                TakeDamSound1 = Content.Load<SoundEffect>(@"Sounds\playergrunt1");
                TakeDamSound2 = Content.Load<SoundEffect>(@"Sounds\playergrunt2");
                DyingSound = Content.Load<SoundEffect>(@"Sounds\dying");
                SlamSound = Content.Load<SoundEffect>(@"Sounds\Slam");
                infernoSound = Content.Load<SoundEffect>(@"Sounds\inferno");
                FrostSound = Content.Load<SoundEffect>(@"Sounds\frost");
            }

        }

        #region Corruption Animations
        /// <summary>
        /// Builds the static fire overlays, one per player animation, from hand-placed rectangles
        /// and pivot offsets, and loads each sheet as a texture before handing it to Load. LoadIce
        /// repeats these exact tables with the ice sheets, so an edit to a fire table leaves its
        /// ice counterpart unchanged unless both are edited.
        /// </summary>
        private void LoadFireAnimations()
        {

          
            #region Fire anim Attack 1
            Rectangle[] OneFireframe = new Rectangle[12];

            // Same row layout as the player sheets, with a one pixel gap: 0 + 89 + 1 = 90, 90 + 73
            // + 1 = 164. Unlike the player origins, these offsets can be negative.
            OneFireframe[0] = new Rectangle(0, 0, 89, 115);
            OneFireframe[1] = new Rectangle(90, 0, 73, 144);
            OneFireframe[2] = new Rectangle(164, 0, 132, 79);
            OneFireframe[3] = new Rectangle(297, 0, 92, 124);
            OneFireframe[4] = new Rectangle(390, 0, 101, 130);
            OneFireframe[5] = new Rectangle(492, 0, 100, 121);
            OneFireframe[6] = new Rectangle(593, 0, 262, 102);
            OneFireframe[7] = new Rectangle(856, 0, 262, 118);
            OneFireframe[8] = new Rectangle(1119, 0, 262, 89);
            OneFireframe[9] = new Rectangle(1382, 0, 262, 101);
            OneFireframe[10] = new Rectangle(1645, 0, 256, 135);
            OneFireframe[11] = new Rectangle(1902, 0, 153, 124);

            Vector2[] OneFirOffFrame = new Vector2[12];
            OneFirOffFrame[0] = new Vector2(45, -14);
            OneFirOffFrame[1] = new Vector2(87, 21);
            OneFirOffFrame[2] = new Vector2(105, 109);
            OneFirOffFrame[3] = new Vector2(9, 132);
            OneFirOffFrame[4] = new Vector2(-15, 116);
            OneFirOffFrame[5] = new Vector2(-30, 84);
            OneFirOffFrame[6] = new Vector2(132, 50);
            OneFirOffFrame[7] = new Vector2(132, 40);
            OneFirOffFrame[8] = new Vector2(132, 28);
            OneFirOffFrame[9] = new Vector2(132, 63);
            OneFirOffFrame[10] = new Vector2(132, 108);
            OneFirOffFrame[11] = new Vector2(38, 105);

            Texture2D fireAttack1Text = Content.Load<Texture2D>(@"Player\common sprites\fire-Attack1");
            fireAttack1 = new AnimatedTexture(ref OneFirOffFrame, ref OneFireframe, GamePlay.LayerPlayer - 0.01f);
            // Every overlay is loaded with its table length as the frame count and 10 as the last
            // argument.
            fireAttack1.Load(fireAttack1Text, OneFireframe.Length, 10);
            #endregion
            #region Fire anim Attack 2
            Rectangle[] betFireAn = new Rectangle[12];

            betFireAn[0] = new Rectangle(0, 0, 92, 126);
            betFireAn[1] = new Rectangle(93, 0, 75, 132);
            betFireAn[2] = new Rectangle(169, 0, 126, 86);
            betFireAn[3] = new Rectangle(296, 0, 80, 119);
            betFireAn[4] = new Rectangle(377, 0, 247, 126);
            betFireAn[5] = new Rectangle(625, 0, 262, 118);
            betFireAn[6] = new Rectangle(888, 0, 262, 100);
            betFireAn[7] = new Rectangle(1151, 0, 262, 94);
            betFireAn[8] = new Rectangle(1414, 0, 95, 90);
            betFireAn[9] = new Rectangle(1510, 0, 107, 99);
            betFireAn[10] = new Rectangle(1618, 0, 121, 132);
            betFireAn[11] = new Rectangle(1740, 0, 151, 118);

            Vector2[] betFirOffSet = new Vector2[12];
            betFirOffSet[0] = new Vector2(46, -3);
            betFirOffSet[1] = new Vector2(-11, 13);
            betFirOffSet[2] = new Vector2(26, 109);
            betFirOffSet[3] = new Vector2(82, 132);
            betFirOffSet[4] = new Vector2(117, 113);
            betFirOffSet[5] = new Vector2(132, 81);
            betFirOffSet[6] = new Vector2(132, 44);
            betFirOffSet[7] = new Vector2(132, 16);
            betFirOffSet[8] = new Vector2(132, 30);
            betFirOffSet[9] = new Vector2(131, 57);
            betFirOffSet[10] = new Vector2(125, 104);
            betFirOffSet[11] = new Vector2(115, 98);

            Texture2D fireAttack2Text = Content.Load<Texture2D>(@"Player\common sprites\fire-Attack2");
            fireAttack2 = new AnimatedTexture(ref betFirOffSet, ref betFireAn, GamePlay.LayerPlayer - 0.01f);
            fireAttack2.Load(fireAttack2Text, betFireAn.Length, 10);
            #endregion
            #region Fire anim Attack 3
            Rectangle[] Fire3anmi = new Rectangle[11];

            Fire3anmi[0] = new Rectangle(0, 0, 75, 38);
            Fire3anmi[1] = new Rectangle(76, 0, 33, 82);
            Fire3anmi[2] = new Rectangle(110, 0, 83, 97);
            Fire3anmi[3] = new Rectangle(194, 0, 174, 71);
            Fire3anmi[4] = new Rectangle(369, 0, 266, 48);
            Fire3anmi[5] = new Rectangle(636, 0, 218, 66);
            Fire3anmi[6] = new Rectangle(855, 0, 159, 49);
            Fire3anmi[7] = new Rectangle(1015, 0, 255, 42);
            Fire3anmi[8] = new Rectangle(1271, 0, 171, 58);
            Fire3anmi[9] = new Rectangle(1443, 0, 152, 93);
            Fire3anmi[10] = new Rectangle(1596, 0, 186, 79);

            Vector2[] Fire3OffSet = new Vector2[11];
            Fire3OffSet[0] = new Vector2(36, -3);
            Fire3OffSet[1] = new Vector2(20, 119);
            Fire3OffSet[2] = new Vector2(34, 138);
            Fire3OffSet[3] = new Vector2(89, 101);
            Fire3OffSet[4] = new Vector2(133, 7);
            Fire3OffSet[5] = new Vector2(109, -23);
            Fire3OffSet[6] = new Vector2(84, -36);
            Fire3OffSet[7] = new Vector2(121, -6);
            Fire3OffSet[8] = new Vector2(82, 31);
            Fire3OffSet[9] = new Vector2(71, 71);
            Fire3OffSet[10] = new Vector2(82, 67);

            Texture2D fireAttack3Text = Content.Load<Texture2D>(@"Player\common sprites\fire-Attack3");
            fireAttack3 = new AnimatedTexture(ref Fire3OffSet, ref Fire3anmi, GamePlay.LayerPlayer - 0.01f);
            fireAttack3.Load(fireAttack3Text, Fire3anmi.Length, 10);
            #endregion
            #region Fire anim Stand Up
            Rectangle[] StandFire = new Rectangle[11];
            Vector2[] StandFireOff = new Vector2[11];
            StandFire[0] = new Rectangle(0, 0, 148, 89);
            StandFireOff[0] = new Vector2(61, -23);
            StandFire[1] = new Rectangle(149, 0, 173, 79);
            StandFireOff[1] = new Vector2(82, -25);
            StandFire[2] = new Rectangle(323, 0, 212, 72);
            StandFireOff[2] = new Vector2(115, -25);
            StandFire[3] = new Rectangle(536, 0, 213, 78);
            StandFireOff[3] = new Vector2(121, -22);
            StandFire[4] = new Rectangle(750, 0, 223, 64);
            StandFireOff[4] = new Vector2(128, -19);
            StandFire[5] = new Rectangle(974, 0, 213, 45);
            StandFireOff[5] = new Vector2(114, -7);
            StandFire[6] = new Rectangle(1188, 0, 175, 38);
            StandFireOff[6] = new Vector2(100, 30);
            StandFire[7] = new Rectangle(1364, 0, 143, 74);
            StandFireOff[7] = new Vector2(77, 55);
            StandFire[8] = new Rectangle(1508, 0, 128, 73);
            StandFireOff[8] = new Vector2(64, 67);
            StandFire[9] = new Rectangle(1637, 0, 133, 62);
            StandFireOff[9] = new Vector2(67, 63);
            StandFire[10] = new Rectangle(1771, 0, 142, 48);
            StandFireOff[10] = new Vector2(65, 48);

            Texture2D fireStandText = Content.Load<Texture2D>(@"Player\common sprites\fire-getup");
            fireGetup = new AnimatedTexture(ref StandFireOff, ref StandFire, GamePlay.LayerPlayer - 0.01f);
            fireGetup.Load(fireStandText, StandFire.Length, 10);
            #endregion
            #region idle

            Rectangle[] idle = new Rectangle[15];
            Vector2[] idleOff = new Vector2[15];
            idle[0] = new Rectangle(0, 0, 119, 43);
            idleOff[0] = new Vector2(55, 39);
            idle[1] = new Rectangle(120, 0, 130, 41);
            idleOff[1] = new Vector2(66, 43);
            idle[2] = new Rectangle(251, 0, 130, 45);
            idleOff[2] = new Vector2(66, 43);
            idle[3] = new Rectangle(382, 0, 130, 42);
            idleOff[3] = new Vector2(66, 42);
            idle[4] = new Rectangle(513, 0, 130, 42);
            idleOff[4] = new Vector2(66, 41);
            idle[5] = new Rectangle(644, 0, 130, 45);
            idleOff[5] = new Vector2(66, 44);
            idle[6] = new Rectangle(775, 0, 130, 49);
            idleOff[6] = new Vector2(66, 46);
            idle[7] = new Rectangle(906, 0, 130, 45);
            idleOff[7] = new Vector2(66, 43);
            idle[8] = new Rectangle(1037, 0, 130, 47);
            idleOff[8] = new Vector2(66, 43);
            idle[9] = new Rectangle(1168, 0, 130, 43);
            idleOff[9] = new Vector2(66, 42);
            idle[10] = new Rectangle(1299, 0, 130, 45);
            idleOff[10] = new Vector2(66, 45);
            idle[11] = new Rectangle(1430, 0, 130, 44);
            idleOff[11] = new Vector2(66, 41);
            idle[12] = new Rectangle(1561, 0, 130, 45);
            idleOff[12] = new Vector2(66, 44);
            idle[13] = new Rectangle(1692, 0, 130, 37);
            idleOff[13] = new Vector2(66, 39);
            idle[14] = new Rectangle(1823, 0, 130, 42);
            idleOff[14] = new Vector2(66, 40);

            Texture2D idleFire = Content.Load<Texture2D>(@"Player\common sprites\fire-idle");
            fireIdle = new AnimatedTexture(ref idleOff, ref idle, GamePlay.LayerPlayer - 0.01f);
            fireIdle.Load(idleFire, idle.Length, 10);

            #endregion
            #region SlamAttack
            Rectangle[] SlambleSlamFire = new Rectangle[15];
            Vector2[] SlambleSlamFireOff = new Vector2[15];
            SlambleSlamFire[0] = new Rectangle(0, 0, 112, 45);
            SlambleSlamFireOff[0] = new Vector2(51, 48);
            SlambleSlamFire[1] = new Rectangle(113, 0, 113, 72);
            SlambleSlamFireOff[1] = new Vector2(52, 61);
            SlambleSlamFire[2] = new Rectangle(227, 0, 110, 68);
            SlambleSlamFireOff[2] = new Vector2(52, 56);
            SlambleSlamFire[3] = new Rectangle(338, 0, 110, 81);
            SlambleSlamFireOff[3] = new Vector2(52, 85);
            SlambleSlamFire[4] = new Rectangle(449, 0, 109, 79);
            SlambleSlamFireOff[4] = new Vector2(55, 25);
            SlambleSlamFire[5] = new Rectangle(559, 0, 114, 109);
            SlambleSlamFireOff[5] = new Vector2(59, -27);
            SlambleSlamFire[6] = new Rectangle(674, 0, 112, 55);
            SlambleSlamFireOff[6] = new Vector2(58, -48);
            SlambleSlamFire[7] = new Rectangle(787, 0, 205, 83);
            SlambleSlamFireOff[7] = new Vector2(98, 66);
            SlambleSlamFire[8] = new Rectangle(993, 0, 120, 99);
            SlambleSlamFireOff[8] = new Vector2(66, 120);
            SlambleSlamFire[9] = new Rectangle(1114, 0, 45, 53);
            SlambleSlamFireOff[9] = new Vector2(25, 108);
            SlambleSlamFire[10] = new Rectangle(1160, 0, 36, 45);
            SlambleSlamFireOff[10] = new Vector2(22, 97);
            SlambleSlamFire[11] = new Rectangle(1197, 0, 53, 61);
            SlambleSlamFireOff[11] = new Vector2(24, 97);
            SlambleSlamFire[12] = new Rectangle(1251, 0, 91, 79);
            SlambleSlamFireOff[12] = new Vector2(38, 102);
            SlambleSlamFire[13] = new Rectangle(1343, 0, 113, 63);
            SlambleSlamFireOff[13] = new Vector2(51, 74);
            SlambleSlamFire[14] = new Rectangle(1457, 0, 128, 58);
            SlambleSlamFireOff[14] = new Vector2(59, 64);

            Texture2D slambleSlamText = Content.Load<Texture2D>(@"Player\common sprites\fire-slam");
            fireAttack5 = new AnimatedTexture(ref SlambleSlamFireOff, ref SlambleSlamFire, GamePlay.LayerPlayer - 0.01f);
            fireAttack5.Load(slambleSlamText, SlambleSlamFire.Length, 10);

            #endregion
            #region take damage
            Rectangle[] tDframes = new Rectangle[8];
            Vector2[] TDOffSet = new Vector2[8];
            tDframes[0] = new Rectangle(0, 0, 181, 36);
            TDOffSet[0] = new Vector2(83, 16);
            tDframes[1] = new Rectangle(182, 0, 182, 54);
            TDOffSet[1] = new Vector2(96, 14);
            tDframes[2] = new Rectangle(365, 0, 201, 133);
            TDOffSet[2] = new Vector2(100, 8);
            tDframes[3] = new Rectangle(567, 0, 203, 49);
            TDOffSet[3] = new Vector2(104, -4);
            tDframes[4] = new Rectangle(771, 0, 216, 41);
            TDOffSet[4] = new Vector2(118, -15);
            tDframes[5] = new Rectangle(988, 0, 196, 55);
            TDOffSet[5] = new Vector2(94, 33);
            tDframes[6] = new Rectangle(1185, 0, 173, 39);
            TDOffSet[6] = new Vector2(85, 31);
            tDframes[7] = new Rectangle(1359, 0, 136, 45);
            TDOffSet[7] = new Vector2(60, 44);

            Texture2D tdFireText = Content.Load<Texture2D>(@"Player\common sprites\fire-takeDamage");
            fireTakeDam = new AnimatedTexture(ref TDOffSet, ref tDframes, GamePlay.LayerPlayer - 0.01f);
            fireTakeDam.Load(tdFireText, tDframes.Length, 10);
            #endregion
            #region thrust
            Rectangle[] Thrstframes = new Rectangle[8];
            Vector2[] ThrstOffSet = new Vector2[8];
            Thrstframes[0] = new Rectangle(0, 0, 129, 55);
            ThrstOffSet[0] = new Vector2(63, 49);
            Thrstframes[1] = new Rectangle(130, 0, 164, 70);
            ThrstOffSet[1] = new Vector2(78, 10);
            Thrstframes[2] = new Rectangle(295, 0, 168, 84);
            ThrstOffSet[2] = new Vector2(85, 93);
            Thrstframes[3] = new Rectangle(464, 0, 101, 118);
            ThrstOffSet[3] = new Vector2(59, 133);
            Thrstframes[4] = new Rectangle(566, 0, 57, 46);
            ThrstOffSet[4] = new Vector2(31, 84);
            Thrstframes[5] = new Rectangle(624, 0, 51, 101);
            ThrstOffSet[5] = new Vector2(32, 13);
            Thrstframes[6] = new Rectangle(676, 0, 84, 106);
            ThrstOffSet[6] = new Vector2(46, 27);
            Thrstframes[7] = new Rectangle(761, 0, 127, 77);
            ThrstOffSet[7] = new Vector2(42, 45);

            Texture2D fireThrstText = Content.Load<Texture2D>(@"Player\common sprites\fire-thrust");
            fireAttack4 = new AnimatedTexture(ref ThrstOffSet, ref Thrstframes, GamePlay.LayerPlayer - 0.01f);
            fireAttack4.Load(fireThrstText, Thrstframes.Length, 10);
            #endregion
            #region Walk
            Rectangle[] walkFrame = new Rectangle[15];
            Vector2[] walkOff = new Vector2[15];
            walkFrame[0] = new Rectangle(0, 0, 132, 89);
            walkOff[0] = new Vector2(77, 77);
            walkFrame[1] = new Rectangle(133, 0, 132, 88);
            walkOff[1] = new Vector2(78, 77);
            walkFrame[2] = new Rectangle(266, 0, 135, 85);
            walkOff[2] = new Vector2(77, 77);
            walkFrame[3] = new Rectangle(402, 0, 143, 91);
            walkOff[3] = new Vector2(81, 81);
            walkFrame[4] = new Rectangle(546, 0, 141, 96);
            walkOff[4] = new Vector2(73, 81);
            walkFrame[5] = new Rectangle(688, 0, 138, 88);
            walkOff[5] = new Vector2(75, 78);
            walkFrame[6] = new Rectangle(827, 0, 133, 79);
            walkOff[6] = new Vector2(69, 75);
            walkFrame[7] = new Rectangle(961, 0, 127, 88);
            walkOff[7] = new Vector2(65, 72);
            walkFrame[8] = new Rectangle(1089, 0, 127, 78);
            walkOff[8] = new Vector2(65, 68);
            walkFrame[9] = new Rectangle(1217, 0, 121, 84);
            walkOff[9] = new Vector2(60, 73);
            walkFrame[10] = new Rectangle(1339, 0, 114, 84);
            walkOff[10] = new Vector2(58, 79);
            walkFrame[11] = new Rectangle(1454, 0, 118, 94);
            walkOff[11] = new Vector2(63, 85);
            walkFrame[12] = new Rectangle(1573, 0, 122, 93);
            walkOff[12] = new Vector2(67, 85);
            walkFrame[13] = new Rectangle(1696, 0, 124, 92);
            walkOff[13] = new Vector2(72, 80);
            walkFrame[14] = new Rectangle(1821, 0, 124, 94);
            walkOff[14] = new Vector2(73, 81);

            Texture2D fireMovingText = Content.Load<Texture2D>(@"Player\common sprites\fire-walk");
            fireMoving = new AnimatedTexture(ref walkOff, ref walkFrame, GamePlay.LayerPlayer - 0.01f);
            fireMoving.Load(fireMovingText, walkFrame.Length, 10);
            #endregion


        }
        /// <summary>
        /// Builds the static ice overlays with the same frame rectangles and offsets as the fire
        /// set, reading ice sheets; the local names still say Fire.
        /// </summary>
        private void LoadIce()
        {
            #region Ice Attack 1
            Rectangle[] OneFireframe = new Rectangle[12];

            OneFireframe[0] = new Rectangle(0, 0, 89, 115);
            OneFireframe[1] = new Rectangle(90, 0, 73, 144);
            OneFireframe[2] = new Rectangle(164, 0, 132, 79);
            OneFireframe[3] = new Rectangle(297, 0, 92, 124);
            OneFireframe[4] = new Rectangle(390, 0, 101, 130);
            OneFireframe[5] = new Rectangle(492, 0, 100, 121);
            OneFireframe[6] = new Rectangle(593, 0, 262, 102);
            OneFireframe[7] = new Rectangle(856, 0, 262, 118);
            OneFireframe[8] = new Rectangle(1119, 0, 262, 89);
            OneFireframe[9] = new Rectangle(1382, 0, 262, 101);
            OneFireframe[10] = new Rectangle(1645, 0, 256, 135);
            OneFireframe[11] = new Rectangle(1902, 0, 153, 124);

            Vector2[] OneFirOffFrame = new Vector2[12];
            OneFirOffFrame[0] = new Vector2(45, -14);
            OneFirOffFrame[1] = new Vector2(87, 21);
            OneFirOffFrame[2] = new Vector2(105, 109);
            OneFirOffFrame[3] = new Vector2(9, 132);
            OneFirOffFrame[4] = new Vector2(-15, 116);
            OneFirOffFrame[5] = new Vector2(-30, 84);
            OneFirOffFrame[6] = new Vector2(132, 50);
            OneFirOffFrame[7] = new Vector2(132, 40);
            OneFirOffFrame[8] = new Vector2(132, 28);
            OneFirOffFrame[9] = new Vector2(132, 63);
            OneFirOffFrame[10] = new Vector2(132, 108);
            OneFirOffFrame[11] = new Vector2(38, 105);

            Texture2D fireAttack1Text = Content.Load<Texture2D>(@"Player\common sprites\ice-Attack1");
            iceAttack1 = new AnimatedTexture(ref OneFirOffFrame, ref OneFireframe, GamePlay.LayerPlayer - 0.01f);
            iceAttack1.Load(fireAttack1Text, OneFireframe.Length, 10);
            #endregion
            #region Ice Attack 2
            Rectangle[] betFireAn = new Rectangle[12];

            betFireAn[0] = new Rectangle(0, 0, 92, 126);
            betFireAn[1] = new Rectangle(93, 0, 75, 132);
            betFireAn[2] = new Rectangle(169, 0, 126, 86);
            betFireAn[3] = new Rectangle(296, 0, 80, 119);
            betFireAn[4] = new Rectangle(377, 0, 247, 126);
            betFireAn[5] = new Rectangle(625, 0, 262, 118);
            betFireAn[6] = new Rectangle(888, 0, 262, 100);
            betFireAn[7] = new Rectangle(1151, 0, 262, 94);
            betFireAn[8] = new Rectangle(1414, 0, 95, 90);
            betFireAn[9] = new Rectangle(1510, 0, 107, 99);
            betFireAn[10] = new Rectangle(1618, 0, 121, 132);
            betFireAn[11] = new Rectangle(1740, 0, 151, 118);

            Vector2[] betFirOffSet = new Vector2[12];
            betFirOffSet[0] = new Vector2(46, -3);
            betFirOffSet[1] = new Vector2(-11, 13);
            betFirOffSet[2] = new Vector2(26, 109);
            betFirOffSet[3] = new Vector2(82, 132);
            betFirOffSet[4] = new Vector2(117, 113);
            betFirOffSet[5] = new Vector2(132, 81);
            betFirOffSet[6] = new Vector2(132, 44);
            betFirOffSet[7] = new Vector2(132, 16);
            betFirOffSet[8] = new Vector2(132, 30);
            betFirOffSet[9] = new Vector2(131, 57);
            betFirOffSet[10] = new Vector2(125, 104);
            betFirOffSet[11] = new Vector2(115, 98);

            Texture2D fireAttack2Text = Content.Load<Texture2D>(@"Player\common sprites\ice-Attack2");
            iceAttack2 = new AnimatedTexture(ref betFirOffSet, ref betFireAn, GamePlay.LayerPlayer - 0.01f);
            iceAttack2.Load(fireAttack2Text, betFireAn.Length, 10);
            #endregion
            #region Ice Attack 3
            Rectangle[] Fire3anmi = new Rectangle[11];

            Fire3anmi[0] = new Rectangle(0, 0, 75, 38);
            Fire3anmi[1] = new Rectangle(76, 0, 33, 82);
            Fire3anmi[2] = new Rectangle(110, 0, 83, 97);
            Fire3anmi[3] = new Rectangle(194, 0, 174, 71);
            Fire3anmi[4] = new Rectangle(369, 0, 266, 48);
            Fire3anmi[5] = new Rectangle(636, 0, 218, 66);
            Fire3anmi[6] = new Rectangle(855, 0, 159, 49);
            Fire3anmi[7] = new Rectangle(1015, 0, 255, 42);
            Fire3anmi[8] = new Rectangle(1271, 0, 171, 58);
            Fire3anmi[9] = new Rectangle(1443, 0, 152, 93);
            Fire3anmi[10] = new Rectangle(1596, 0, 186, 79);

            Vector2[] Fire3OffSet = new Vector2[11];
            Fire3OffSet[0] = new Vector2(36, -3);
            Fire3OffSet[1] = new Vector2(20, 119);
            Fire3OffSet[2] = new Vector2(34, 138);
            Fire3OffSet[3] = new Vector2(89, 101);
            Fire3OffSet[4] = new Vector2(133, 7);
            Fire3OffSet[5] = new Vector2(109, -23);
            Fire3OffSet[6] = new Vector2(84, -36);
            Fire3OffSet[7] = new Vector2(121, -6);
            Fire3OffSet[8] = new Vector2(82, 31);
            Fire3OffSet[9] = new Vector2(71, 71);
            Fire3OffSet[10] = new Vector2(82, 67);

            Texture2D fireAttack3Text = Content.Load<Texture2D>(@"Player\common sprites\ice-Attack3");
            iceAttack3 = new AnimatedTexture(ref Fire3OffSet, ref Fire3anmi, GamePlay.LayerPlayer - 0.01f);
            iceAttack3.Load(fireAttack3Text, Fire3anmi.Length, 10);
            #endregion
            #region Ice Stand Up
            Rectangle[] StandFire = new Rectangle[11];
            Vector2[] StandFireOff = new Vector2[11];
            StandFire[0] = new Rectangle(0, 0, 148, 89);
            StandFireOff[0] = new Vector2(61, -23);
            StandFire[1] = new Rectangle(149, 0, 173, 79);
            StandFireOff[1] = new Vector2(82, -25);
            StandFire[2] = new Rectangle(323, 0, 212, 72);
            StandFireOff[2] = new Vector2(115, -25);
            StandFire[3] = new Rectangle(536, 0, 213, 78);
            StandFireOff[3] = new Vector2(121, -22);
            StandFire[4] = new Rectangle(750, 0, 223, 64);
            StandFireOff[4] = new Vector2(128, -19);
            StandFire[5] = new Rectangle(974, 0, 213, 45);
            StandFireOff[5] = new Vector2(114, -7);
            StandFire[6] = new Rectangle(1188, 0, 175, 38);
            StandFireOff[6] = new Vector2(100, 30);
            StandFire[7] = new Rectangle(1364, 0, 143, 74);
            StandFireOff[7] = new Vector2(77, 55);
            StandFire[8] = new Rectangle(1508, 0, 128, 73);
            StandFireOff[8] = new Vector2(64, 67);
            StandFire[9] = new Rectangle(1637, 0, 133, 62);
            StandFireOff[9] = new Vector2(67, 63);
            StandFire[10] = new Rectangle(1771, 0, 142, 48);
            StandFireOff[10] = new Vector2(65, 48);

            Texture2D fireStandText = Content.Load<Texture2D>(@"Player\common sprites\ice-getup");
            iceGetup = new AnimatedTexture(ref StandFireOff, ref StandFire, GamePlay.LayerPlayer - 0.01f);
            iceGetup.Load(fireStandText, StandFire.Length, 10);
            #endregion
            #region idle

            Rectangle[] idle = new Rectangle[15];
            Vector2[] idleOff = new Vector2[15];
            idle[0] = new Rectangle(0, 0, 119, 43);
            idleOff[0] = new Vector2(55, 39);
            idle[1] = new Rectangle(120, 0, 130, 41);
            idleOff[1] = new Vector2(66, 43);
            idle[2] = new Rectangle(251, 0, 130, 45);
            idleOff[2] = new Vector2(66, 43);
            idle[3] = new Rectangle(382, 0, 130, 42);
            idleOff[3] = new Vector2(66, 42);
            idle[4] = new Rectangle(513, 0, 130, 42);
            idleOff[4] = new Vector2(66, 41);
            idle[5] = new Rectangle(644, 0, 130, 45);
            idleOff[5] = new Vector2(66, 44);
            idle[6] = new Rectangle(775, 0, 130, 49);
            idleOff[6] = new Vector2(66, 46);
            idle[7] = new Rectangle(906, 0, 130, 45);
            idleOff[7] = new Vector2(66, 43);
            idle[8] = new Rectangle(1037, 0, 130, 47);
            idleOff[8] = new Vector2(66, 43);
            idle[9] = new Rectangle(1168, 0, 130, 43);
            idleOff[9] = new Vector2(66, 42);
            idle[10] = new Rectangle(1299, 0, 130, 45);
            idleOff[10] = new Vector2(66, 45);
            idle[11] = new Rectangle(1430, 0, 130, 44);
            idleOff[11] = new Vector2(66, 41);
            idle[12] = new Rectangle(1561, 0, 130, 45);
            idleOff[12] = new Vector2(66, 44);
            idle[13] = new Rectangle(1692, 0, 130, 37);
            idleOff[13] = new Vector2(66, 39);
            idle[14] = new Rectangle(1823, 0, 130, 42);
            idleOff[14] = new Vector2(66, 40);

            Texture2D idleFire = Content.Load<Texture2D>(@"Player\common sprites\ice-idle");
            iceIdle = new AnimatedTexture(ref idleOff, ref idle, GamePlay.LayerPlayer - 0.01f);
            iceIdle.Load(idleFire, idle.Length, 10);

            #endregion 
            #region Ice Slam
            Rectangle[] SlambleSlamFire = new Rectangle[15];
            Vector2[] SlambleSlamFireOff = new Vector2[15];
            SlambleSlamFire[0] = new Rectangle(0, 0, 112, 45);
            SlambleSlamFireOff[0] = new Vector2(51, 48);
            SlambleSlamFire[1] = new Rectangle(113, 0, 113, 72);
            SlambleSlamFireOff[1] = new Vector2(52, 61);
            SlambleSlamFire[2] = new Rectangle(227, 0, 110, 68);
            SlambleSlamFireOff[2] = new Vector2(52, 56);
            SlambleSlamFire[3] = new Rectangle(338, 0, 110, 81);
            SlambleSlamFireOff[3] = new Vector2(52, 85);
            SlambleSlamFire[4] = new Rectangle(449, 0, 109, 79);
            SlambleSlamFireOff[4] = new Vector2(55, 25);
            SlambleSlamFire[5] = new Rectangle(559, 0, 114, 109);
            SlambleSlamFireOff[5] = new Vector2(59, -27);
            SlambleSlamFire[6] = new Rectangle(674, 0, 112, 55);
            SlambleSlamFireOff[6] = new Vector2(58, -48);
            SlambleSlamFire[7] = new Rectangle(787, 0, 205, 83);
            SlambleSlamFireOff[7] = new Vector2(98, 66);
            SlambleSlamFire[8] = new Rectangle(993, 0, 120, 99);
            SlambleSlamFireOff[8] = new Vector2(66, 120);
            SlambleSlamFire[9] = new Rectangle(1114, 0, 45, 53);
            SlambleSlamFireOff[9] = new Vector2(25, 108);
            SlambleSlamFire[10] = new Rectangle(1160, 0, 36, 45);
            SlambleSlamFireOff[10] = new Vector2(22, 97);
            SlambleSlamFire[11] = new Rectangle(1197, 0, 53, 61);
            SlambleSlamFireOff[11] = new Vector2(24, 97);
            SlambleSlamFire[12] = new Rectangle(1251, 0, 91, 79);
            SlambleSlamFireOff[12] = new Vector2(38, 102);
            SlambleSlamFire[13] = new Rectangle(1343, 0, 113, 63);
            SlambleSlamFireOff[13] = new Vector2(51, 74);
            SlambleSlamFire[14] = new Rectangle(1457, 0, 128, 58);
            SlambleSlamFireOff[14] = new Vector2(59, 64);

            Texture2D slambleSlamText = Content.Load<Texture2D>(@"Player\common sprites\ice-slam");
            iceAttack5 = new AnimatedTexture(ref SlambleSlamFireOff, ref SlambleSlamFire, GamePlay.LayerPlayer - 0.01f);
            iceAttack5.Load(slambleSlamText, SlambleSlamFire.Length, 10);
            #endregion
            #region take damage
            Rectangle[] tDframes = new Rectangle[8];
            Vector2[] TDOffSet = new Vector2[8];
            tDframes[0] = new Rectangle(0, 0, 181, 36);
            TDOffSet[0] = new Vector2(83, 16);
            tDframes[1] = new Rectangle(182, 0, 182, 54);
            TDOffSet[1] = new Vector2(96, 14);
            tDframes[2] = new Rectangle(365, 0, 201, 133);
            TDOffSet[2] = new Vector2(100, 8);
            tDframes[3] = new Rectangle(567, 0, 203, 49);
            TDOffSet[3] = new Vector2(104, -4);
            tDframes[4] = new Rectangle(771, 0, 216, 41);
            TDOffSet[4] = new Vector2(118, -15);
            tDframes[5] = new Rectangle(988, 0, 196, 55);
            TDOffSet[5] = new Vector2(94, 33);
            tDframes[6] = new Rectangle(1185, 0, 173, 39);
            TDOffSet[6] = new Vector2(85, 31);
            tDframes[7] = new Rectangle(1359, 0, 136, 45);
            TDOffSet[7] = new Vector2(60, 44);

            Texture2D tdFireText = Content.Load<Texture2D>(@"Player\common sprites\ice-takeDamage");
            iceTakeDam = new AnimatedTexture(ref TDOffSet, ref tDframes, GamePlay.LayerPlayer - 0.01f);
            iceTakeDam.Load(tdFireText, tDframes.Length, 10);
            #endregion
            #region thrust
            Rectangle[] Thrstframes = new Rectangle[8];
            Vector2[] ThrstOffSet = new Vector2[8];
            Thrstframes[0] = new Rectangle(0, 0, 129, 55);
            ThrstOffSet[0] = new Vector2(63, 49);
            Thrstframes[1] = new Rectangle(130, 0, 164, 70);
            ThrstOffSet[1] = new Vector2(78, 10);
            Thrstframes[2] = new Rectangle(295, 0, 168, 84);
            ThrstOffSet[2] = new Vector2(85, 93);
            Thrstframes[3] = new Rectangle(464, 0, 101, 118);
            ThrstOffSet[3] = new Vector2(59, 133);
            Thrstframes[4] = new Rectangle(566, 0, 57, 46);
            ThrstOffSet[4] = new Vector2(31, 84);
            Thrstframes[5] = new Rectangle(624, 0, 51, 101);
            ThrstOffSet[5] = new Vector2(32, 13);
            Thrstframes[6] = new Rectangle(676, 0, 84, 106);
            ThrstOffSet[6] = new Vector2(46, 27);
            Thrstframes[7] = new Rectangle(761, 0, 127, 77);
            ThrstOffSet[7] = new Vector2(42, 45);

            Texture2D fireThrstText = Content.Load<Texture2D>(@"Player\common sprites\ice-thrust");
            iceAttack4 = new AnimatedTexture(ref ThrstOffSet, ref Thrstframes, GamePlay.LayerPlayer - 0.01f);
            iceAttack4.Load(fireThrstText, Thrstframes.Length, 10);
            #endregion
            #region Walk
            Rectangle[] walkFrame = new Rectangle[15];
            Vector2[] walkOff = new Vector2[15];
            walkFrame[0] = new Rectangle(0, 0, 132, 89);
            walkOff[0] = new Vector2(77, 77);
            walkFrame[1] = new Rectangle(133, 0, 132, 88);
            walkOff[1] = new Vector2(78, 77);
            walkFrame[2] = new Rectangle(266, 0, 135, 85);
            walkOff[2] = new Vector2(77, 77);
            walkFrame[3] = new Rectangle(402, 0, 143, 91);
            walkOff[3] = new Vector2(81, 81);
            walkFrame[4] = new Rectangle(546, 0, 141, 96);
            walkOff[4] = new Vector2(73, 81);
            walkFrame[5] = new Rectangle(688, 0, 138, 88);
            walkOff[5] = new Vector2(75, 78);
            walkFrame[6] = new Rectangle(827, 0, 133, 79);
            walkOff[6] = new Vector2(69, 75);
            walkFrame[7] = new Rectangle(961, 0, 127, 88);
            walkOff[7] = new Vector2(65, 72);
            walkFrame[8] = new Rectangle(1089, 0, 127, 78);
            walkOff[8] = new Vector2(65, 68);
            walkFrame[9] = new Rectangle(1217, 0, 121, 84);
            walkOff[9] = new Vector2(60, 73);
            walkFrame[10] = new Rectangle(1339, 0, 114, 84);
            walkOff[10] = new Vector2(58, 79);
            walkFrame[11] = new Rectangle(1454, 0, 118, 94);
            walkOff[11] = new Vector2(63, 85);
            walkFrame[12] = new Rectangle(1573, 0, 122, 93);
            walkOff[12] = new Vector2(67, 85);
            walkFrame[13] = new Rectangle(1696, 0, 124, 92);
            walkOff[13] = new Vector2(72, 80);
            walkFrame[14] = new Rectangle(1821, 0, 124, 94);
            walkOff[14] = new Vector2(73, 81);

            Texture2D fireMovingText = Content.Load<Texture2D>(@"Player\common sprites\ice-walk");
            iceMoving = new AnimatedTexture(ref walkOff, ref walkFrame, GamePlay.LayerPlayer - 0.01f);
            iceMoving.Load(fireMovingText, walkFrame.Length, 10);
            #endregion

        }

        /// <summary>
        /// Loads the focus ring texture once; setBaseVariables dereferences it, so it must exist
        /// before that call.
        /// </summary>
        private void LoadFocus()
        {

           
                if (foucsRing == null)
                {
                    foucsRing = Content.Load<Texture2D>(@"player\Common Sprites\Focus");
                }
            
        }
        #endregion



        /// <summary>
        /// Resets every per-level value from playerData: HP, speed, combo limits, counters,
        /// corruption pool and drain, element, animation states and derived multipliers. It reads
        /// gamePlay.levelData, slamEffect, foucsRing, bowAttack and Attack3, so it only works after
        /// loadAnimations and inside SetGamePlay or later.
        /// </summary>
        public void setBaseVariables()
        {
            PowerUpEffect = Arrow.AType.Normal;

            // The potion count starts from playerData.potionHealth; outside Story mode it is
            // forced back to 0 further down.
            HealthPotions = playerData.potionHealth;
            gold = 0;
            HP = playerData.getMaxHP();

            overRideMovementFacingDir = false;
            overrideMovementAnimations = false;
            wasHitTimer = 0;
            unitState = UnitState.Moving;

            moveFriction = 0.8f;
            moveSpeed = playerData.getMoveSpeed();
            // Example: the starting comboMax of 2 plus a Might_Combo of 1 gives 3, so combo stages
            // 0 to 3 play before EndMeleeAttack wraps back to 0.
            comboMax = playerData.comboMax + playerData.Might_Combo;
            unitState = UnitState.Moving;

            // Cooldown after a finished or broken combo, and the attack timer a hit leaves on this
            // player.
            attacktimerMax = 0.35f;

            levelMeleeDamage = 0;
            levelKills = 0;
            levelRangedDamage = 0;
            levelCorruptionDamage = 0;
            LevelDamageReceived = 0;

            // Example: a ReduceDamage effect of 20 gives (20 + 100) / 100 = 1.2.
            defenseRate = ((float)playerData.Might_Defense_Effect_ReduceDamage + 100) / 100.0f;
            test = new Rectangle(-10, -10, 20, 20);
            isActive = true;

            comboMeleeCounter = 0;
            showComboBarArrows = false;
            comboMeleeCounter = 0;
            comboRangedCounter = 0;
            comboStage = 0;

            superAttackCounter = 0;
            superAttackMutliper = 1;

            powerUpTimer = 0;
            playerPower = Arrow.AType.Normal;

            // TimePerFrame is set to 1/13 here before the dodge scaling below, so repeated calls
            // start from the same base and do not compound.
            bowAttack.isOneCycle = true;
            bowAttack.TimePerFrame = 1f / 13f;
            bowAttack.resetAnimation();

            Attack3.resetAnimation();
            Attack3.Play();


            //Sets the cap of the amount the player can carry (lower corruption value means the value maxes out more quickly)
            CorruptionMax = 1000 + 150 * playerData.Enchantment_Leadership;
 
            // Example: a fire drop rate of 20 makes fire cost 80 per second and requires at least
            // 80 in the pool to switch on.
            FireUnitSec = 100 - playerData.Enchancement_Fire_DropRate;//Sets the corruption drain per Second for fire
            IceUnitSec = 100 - playerData.Enchancement_Ice_DropRate;//Sets the corruption drain per Second for ice

            // Example: Leadership 2 starts the level with 1300 * 2 / 5 = 520; Leadership 0 starts
            // empty.
            Corruption = CorruptionMax * playerData.Enchantment_Leadership / 5;//The amount of corruption the player will be able to carry 

            // The radius comes from playerData, and doubling it gives the ring size.
            focusRingDiameter = playerData.Enchantment_Leadership_Radius*2;

            // Stops a slam effect left running from an earlier level.
            slamEffect.Pause();
            slamEffect.Reset();

            // A single-frame animation centered on the ring texture, drawn 30 units wider than the
            // diameter; showFocusRing starts false.
            FoucsAnimation = new AnimatedTexture(
                new Vector2(foucsRing.Width / 2, foucsRing.Height / 2),
                0.0f, 1f, 0.945f);
            FoucsAnimation.Load(foucsRing, 1, 1);
            FoucsAnimation.Scale = (focusRingDiameter+30) / FoucsAnimation.FrameWidth;
            showFocusRing = false;

            UsingCorruption = false;

            // Example: an attack-movement effect of 50 gives 3 - 0.5 * 2 = 2, so a bow shot halves
            // walk speed; 0 gives 3.
            SeverBonds = (3 - ((float)playerData.Ranged_AttackMovement_Effect / 100.0f)*2);

            // Example: a ReduceDamage effect of 10 gives 1 - (0.4 + 0.1) = 0.5, so 7 damage taken
            // while blocking becomes (int)3.5 = 3. The factor reaches 0 at an effect of 60.
            infernalShield = 1 - (float)(((0.4f) + ((float)playerData.Might_Defense_Effect_ReduceDamage / 100.0f)));

            // Example: Ranged_Dodge 20 scales the frame time by 0.8, so the bow animation and its
            // arrow release come sooner.
            bowAttack.TimePerFrame  *= (100-playerData.Ranged_Dodge)/100.0f;
            DOTTimer = 1; //reset DOT
            // Only Story levels keep potions; other modes start every level with none.
            if (gamePlay.levelData.levelMode != MyDataTypes.LevelData.LevelMode.Story)
            {
                HealthPotions = 0;
            }

            // Stage damage table: stages 0 to 2 deal 3, the double slash 5, the thrust 6 and the
            // slam 7, each before Might_Damage_Effect.
            comboDamage[0] = 3;
            comboDamage[1] = 3;
            comboDamage[2] = 3;

            comboDamage[3] = 5;

            comboDamage[4] = 6;
            comboDamage[5] = 7;
        }

        /// <summary>
        /// Attaches the level, builds the slam impact effect and both super attack objects, then
        /// resets stats. The super attacks take bowAttack and Attack3 as they exist now, so this
        /// must run after loadAnimations.
        /// </summary>
        public void SetGamePlay(GamePlay game)
        {
            gamePlay = game;
            slamEffect = new AnimatedTexture(ref  SlamEffectOrigins, ref SlamEffectFrames, GamePlay.LayerPlayer);
            slamEffect.Load(GamePlay.slamEffect, SlamEffectFrames.Length, 14);
            slamEffect.Pause();
            slamEffect.isOneCycle = true;
            // Overrides the frame count with texture width over height; for a 1655 by 382 sheet
            // that is 1655 / 382 = 4.
            slamEffect.framecount = (slamEffect.getTexture().Width / slamEffect.getTexture().Height);

            rangedSuperAttack = new RangedSuperAttack(gamePlay, this, bowAttack);
            mightSuperAttack = new MightSuperAttack(gamePlay, this, Attack3);
            setBaseVariables();
        }


        /// <summary>
        /// The per-frame update: advances timers and animations, applies fire or ice status
        /// effects, handles buttons, then picks one path by unitState (recovery, normal control or
        /// one of the super attacks) before moving the unit. An early return from hit() skips
        /// movement and the soul-effect update for that frame.
        /// </summary>
        public void acceptInput(float elapsed)
        {


            // Advances the shared prompt; it is called by every player each frame.
            YButton.UpdateFrame(elapsed);

            Single randomNumberX, randomNumberY;
            // A status effect landed on this player (PowerUpEffect, timed by PowerUpTimer),
            // separate from the element this player wields (playerPower). When the timer expires,
            // control, the Normal effect and move speed are restored.
            if (PowerUpEffect != Arrow.AType.Normal)
            {
                PowerUpTimer -= elapsed;
                DOTTimer -= elapsed;
                if (PowerUpTimer <= 0)
                {
                    AIState = AIStates.PlayerControlled;
                    PowerUpEffect = Arrow.AType.Normal;
                    moveSpeed = playerData.getMoveSpeed();
                }
                switch (PowerUpEffect)
                {
                    case Arrow.AType.Normal:
                        {
                            break;
                        }
                    case Arrow.AType.Fire:
                        {
                            // While burning, the player wanders: every 1 or 2 seconds (Next(1, 3))
                            // a new direction is drawn with each axis in -1.0 to 0.9 in tenths,
                            // then normalized.
                            attackBehaviorChange -= elapsed;
                            if (attackBehaviorChange < 0)
                            {
                                attackBehaviorChange = gamePlay.random.Next(1, 3);
                                movingDirection = new Vector2((float)gamePlay.random.Next(-10, 10) / 10f,
                                    (float)gamePlay.random.Next(-10, 10) / 10f);
                                movingDirection.Normalize();
                            }
                                AddFireParticle();
                                // Burning costs 1 HP each fireDotTimerMax seconds, shown as a red
                                // number drifting opposite the wander direction.
                                if (DOTTimer <= 0)
                                {
                                    DOTTimer = fireDotTimerMax;
                                    HP--;

                                    gamePlay.damageDisplay.Add(new DamageDisplay(location + new Vector2(sizeX, sizeY) / 2,
                                        1,
                                        Color.Red, movingDirection * new Vector2(-1, -1)));
                                }
                                break;
                        }
                    case Arrow.AType.Ice:
                        {
                            AddIceParticle();
                            // Speed is recomputed from the base every frame, so the halving never
                            // compounds. Ice damage ticks only while AIState is Frozen.
                            moveSpeed = playerData.getMoveSpeed() / 2;
                                if (AIState ==AIStates.Frozen && DOTTimer <= 0)
                                {
                                    DOTTimer = iceDotTimerMax;
                                    HP--;

                                    randomNumberX = gamePlay.random.Next(-10, 10) / 10f;
                                    randomNumberY = gamePlay.random.Next(-10, 10) / 10f;
                                    gamePlay.damageDisplay.Add(new DamageDisplay(location + new Vector2(sizeX, sizeY) / 2, 1,
                                        Color.Red, new Vector2(randomNumberX, randomNumberY)));
                                }
                                break;
                        }
                }

            }
            // When this player's ready cue stops, the shared flag is released so
            // updateSuperAttackCounter can play another player's cue.
            if (PlayedSAReadySound == true && ReadySoundInst.State != SoundState.Playing)
            {
                gamePlay.SoundSAPlaying = false;
                PlayedSAReadySound = false;
            }
            // The current animation advances before any state logic, so the Frame and IsMaxFrame
            // checks below see this frame's step.
            currentAnimation.UpdateFrame(elapsed);
            #region Healing Effect
            if (healing)
            {

                HealTime -= elapsed;
                // One particle per frame at a random point inside the collision box.
                gamePlay.HPEffect.addParticle(
                            new Vector2(gamePlay.random.Next(collisionRectangle.Left, collisionRectangle.Right),
                            gamePlay.random.Next(collisionRectangle.Top, collisionRectangle.Bottom)), 1, 1, 1, GamePlay.LayerPlayer - 0.1f, 255);
                if (HealTime <= 0)
                {
                    healing = false;
                    HealTime = 0.5f;
                }
            }
            #endregion
            // Controller state comes from the shared input array indexed by PlayerIndex (0 to 3).
            GamePadState gamePadState = gamePlay.game1.inputOne[(int)playerIndex].curState;

            slamEffect.UpdateFrame(elapsed);
            // Once the impact effect shows its last frame it is rewound and paused, waiting for
            // the next slam.
            if (!slamEffect.IsPaused)
            {
                if (slamEffect.IsMaxFrame())
                {
                    slamEffect.resetAnimation();
                    slamEffect.Pause();
                }
            }
            // Runs before the state branches, so element toggles, potions and super attack
            // launches take effect in this same frame.
            checkButtonPresses(elapsed, gamePadState);

            // Hit, blocked-hit and dead players go through hit(); a true result means the player
            // was removed from ActivePlayers, so the rest of the frame is skipped.
            if (unitState == UnitState.Hit || unitState == UnitState.HitWhileDefending ||
              unitState == UnitState.Dead)
            {
                if (hit(elapsed))
                {
                    return;
                }
            }
            else if (unitState != UnitState.RangedSuperAttack
                   && unitState != UnitState.MeleeSuperAttack)
            {
                // Block and attack input are read only while the player controls the unit; burning
                // or frozen players skip both.
                if (AIState == AIStates.PlayerControlled)
                {
                    defending(gamePadState);
                    CheckAttackInput(gamePlay.game1, gamePlay, gamePadState.ThumbSticks.Right, elapsed);
                }
            }
            else if (unitState == UnitState.RangedSuperAttack)
            {
                // While the ranged super attack runs, the bow animation is held in frames 1 to 3
                // by jumping back to 1 past frame 3, so it keeps looping its draw pose.
                if (bowAttack.Frame > 3)
                {
                    bowAttack.Frame = 1;
                }
                // Aim updates only for a clear stick push (length above 0.4). Y is flipped because
                // stick up is positive while screen Y grows downward, and the +90 degrees turns
                // the atan2 angle into the sprite's facing.
                if (gamePadState.ThumbSticks.Right.Length() > .4f)
                {
                    ArrowDirection = gamePadState.ThumbSticks.Right * new Vector2(1, -1);
                    currentAnimation.Rotation = (float)Math.Atan2(ArrowDirection.Y, ArrowDirection.X) + (float)MathHelper.ToRadians(90);
                }
                RangedAimRecital(gamePlay.game1, gamePadState.ThumbSticks.Right);
                // On completion the bow facing carries over to idle and the level returns to
                // Playing.
                if (rangedSuperAttack.Update(elapsed, ArrowDirection, playerPower))
                {

                    unitState = UnitState.Moving;
                    idle.Rotation = currentAnimation.Rotation;
                    currentAnimation = idle;
                    gamePlay.levelState = GamePlay.LevelState.Playing;
                    overrideMovementAnimations = false;
                }
            }
            else if (unitState == UnitState.MeleeSuperAttack)
            {
                // The melee super attack is steered with the left stick; on completion the player
                // stops dead and returns to the current idle animation.
                if (mightSuperAttack.Update(elapsed, gamePadState.ThumbSticks.Left))
                {
                    unitState = UnitState.Moving;
                    currentAnimation = currentIdleAnimation;
                    gamePlay.levelState = GamePlay.LevelState.Playing;
                    overrideMovementAnimations = false;
                    velocity =  Vector2.Zero;

                }
            }
            
            


            // Clears vibration left over from hits or attacks whenever the player is back to
            // Moving.
            if (unitState == UnitState.Moving)
            {
                GamePad.SetVibration(playerIndex,0, 0);
            }
            // Stick movement applies only while moving, blocking or shooting under player control,
            // and only while the camera follows the players and is not panning.
            if ((unitState == UnitState.Moving ||
                unitState == UnitState.Defending ||
                unitState == UnitState.RangeAttacking) &&
                AIState == AIStates.PlayerControlled)
            {
                if (gamePlay.camera.cameraMode == Camera.CameraMode.ViewPlayers &&
                    gamePlay.camera.isMoving == false)
                {
                    moveUnit(gamePlay,
                        gamePadState.ThumbSticks.Left * new Vector2(1, -1),
                    gamePlay.camera.viewSafeArea);
                }
            }
            #region stays infront of the other units
            else if (gamePlay.camera.cameraMode == Camera.CameraMode.ViewPlayers ||
                AIState != AIStates.PlayerControlled)
            {
                if (moveUnit(gamePlay,
                        movingDirection * new Vector2(1, -1),
                    gamePlay.camera.viewSafeArea))
                {
                    attackBehaviorChange = 0;
                }
            }
            #endregion
            // Keeps this player's soul effect aimed at the current collision center.
            gamePlay.SoulEffect[activePlayerNumber].MoveFinish = collisionCenter;
        }

        /// <summary>
        /// Handles face buttons: B and X toggle fire or ice, A uses a potion and shows the focus
        /// ring, and Y revives a teammate. It also runs the corruption upkeep and both super attack
        /// checks every frame.
        /// </summary>
        private void checkButtonPresses(float elapsed, GamePadState gamePadState)
        {
            // The element toggles are locked on level 0 until event 19 or later; every other level
            // allows them.
            if (gamePlay.levelData.levelNumber != 0 || gamePlay.eventHandler.currentEvent >18)
            {
                // B turns fire off if this player is paying for it; otherwise it switches to fire
                // (even from ice or from a shared power) when the pool covers one second. The
                // else-if means B wins over X in the same frame.
                if (gamePlay.game1.inputOne[(int)playerIndex].wasButtonPressed(Buttons.B))
                {
                    if (UsingCorruption == true && playerPower == Arrow.AType.Fire)
                    {
                        UsingCorruption = false;
                        playerPower = Arrow.AType.Normal;
                    }
                    else if (Corruption >= FireUnitSec)
                    {
                        SharedPower = false;
                        playerPower = Arrow.AType.Fire;
                        UsingCorruption = true;
                        gamePlay.PlaySoundAtLoc(infernoSound, collisionCenter);
                    }
                }
                else if (gamePlay.game1.inputOne[(int)playerIndex].wasButtonPressed(Buttons.X))
                {
                    if (UsingCorruption == true && playerPower == Arrow.AType.Ice)
                    {
                        UsingCorruption = false;
                        playerPower = Arrow.AType.Normal;
                        showFocusRing = true;
                    }
                    else if (Corruption >= IceUnitSec)
                    {

                        SharedPower = false;
                        playerPower = Arrow.AType.Ice;
                        UsingCorruption = true;
                        showFocusRing = true;
                        gamePlay.PlaySoundAtLoc(FrostSound, collisionCenter);
                    }
                }

            }
            // Runs even while the toggles are locked, so a shared or active element keeps its
            // upkeep.
            corruptionStuff(elapsed);

            // Both checks return whether no attack started, and the results are not used here.
            checkRangedSuperAttack(gamePadState);



            checkMightSuperAttack(gamePadState);






            // The ring shows while A is held or this player pays for an element, and it slowly
            // turns (0.005 per frame) while shown.
            if (gamePlay.game1.inputOne[(int)playerIndex].curState.Buttons.A == ButtonState.Pressed
                || UsingCorruption == true)
            {
                showFocusRing = true;
                FoucsAnimation.Rotation += 0.005f;

            }
            else
            {
                showFocusRing = false;
                FoucsAnimation.Rotation = 0;
            }
            #region HealthPotion code
            // A potion needs a live player, at least one potion, and a non-PVP mode. With
            // Leadership above 0 it refills every living player within the radius who is below max
            // HP; the player's own refill follows. At most one potion is spent per press, and only
            // if anyone was healed.
            if (gamePlay.game1.inputOne[(int)playerIndex].wasButtonPressed(Buttons.A))
                if (HealthPotions > 0 && unitState != UnitState.Dead &&
                    gamePlay.levelMode != MyDataTypes.LevelData.LevelMode.PVP)
                {
                    bool someoneUsedIt = false;
                    if (playerData.Enchantment_Leadership > 0)
                    {
                        for (int i = 0; i < gamePlay.ActivePlayers.Count; i++)
                        {
                            if (gamePlay.ActivePlayers[i].unitState != UnitState.Dead)
                            {
                                if ((collisionCenter - gamePlay.ActivePlayers[i].collisionCenter).Length() <
                                playerData.Enchantment_Leadership_Radius &&
                                gamePlay.ActivePlayers[i].HP < gamePlay.ActivePlayers[i].playerData.getMaxHP())
                                {
                                    gamePlay.ActivePlayers[i].powerUpTimer = 0;
                                    gamePlay.ActivePlayers[i].HP = gamePlay.ActivePlayers[i].playerData.getMaxHP();
                                    gamePlay.ActivePlayers[i].healing = true;
                                    someoneUsedIt = true;
                                }
                            }
                        }
                    }
                    // If the leadership pass already refilled this player, HP is at max here and
                    // this block does nothing.
                    if (HP < playerData.getMaxHP())
                    {
                        powerUpTimer = 0;
                        HP = playerData.getMaxHP();
                        someoneUsedIt = true;
                        healing = true;
                    }
                    if (someoneUsedIt == true)
                    {
                        HealthPotions--;
                        gamePlay.PlaySoundAtLoc(ComContent.HealthUsed, collisionCenter);
                    }

                }
            // Y spends one potion per dead teammate within 130 units who holds no potions. The
            // revived teammate gets full HP and the Hit state, and its own hit() then plays the
            // get-up from the knockdown pose. The potion check inside the loop stops revives when
            // this player runs out.
            if (gamePlay.game1.inputOne[(int)playerIndex].wasButtonPressed(Buttons.Y))
                if (unitState != UnitState.Dead && HealthPotions > 0)
                {
                    for (int i = 0; i < gamePlay.ActivePlayers.Count; i++)
                    {
                        if (gamePlay.ActivePlayers[i] != this &&
                            gamePlay.ActivePlayers[i].unitState == UnitState.Dead
                            && gamePlay.ActivePlayers[i].HealthPotions < 1 && HealthPotions > 0)
                        {
                            if ((collisionCenter - gamePlay.ActivePlayers[i].collisionCenter).Length() < 130)
                            {
                                gamePlay.ActivePlayers[i].HP = gamePlay.ActivePlayers[i].playerData.getMaxHP();
                                gamePlay.ActivePlayers[i].unitState = UnitState.Hit;
                                gamePlay.PlaySoundAtLoc(ComContent.RezSound, gamePlay.ActivePlayers[i].collisionCenter);
                                HealthPotions--;
                            }
                        }
                    }

                }
            #endregion

        }
        /// <summary>
        /// Resolves damage states each frame: going down, dying and being removed, the potion-paid
        /// revive, getting up after a hit, and recovering from a blocked hit. It returns true only
        /// when this player has just been removed from ActivePlayers.
        /// </summary>
        private bool hit(float elapsed)
        {

            if (HP <= 0)
            {
                // Despite its name, this stays true only when every player in ActivePlayers is
                // Dead (or the list is empty); any player in another state sets it to false. The
                // potion sum is collected but not read.
                bool someoneStillAlive = true;
                int potions = 0;
                for (int i = 0; i < gamePlay.ActivePlayers.Count; i++)
                {
                    potions += gamePlay.ActivePlayers[i].HealthPotions;
                    if (gamePlay.ActivePlayers[i].unitState != UnitState.Dead)
                        someoneStillAlive = false;

                }

                deathTimer -= elapsed;
                // Removal waits until the 20 second timer runs out or nobody is left standing, and
                // then only for a Dead player with no potions. When that empties the list outside
                // PVP, the level fails.
                if (deathTimer < 0 || gamePlay.ActivePlayers.Count < 1
                    || someoneStillAlive == true)
                {

                    if (HealthPotions < 1 && unitState == UnitState.Dead)
                    {
                        isActive = false;
                        gamePlay.ActivePlayers.Remove(this);


                        if (gamePlay.ActivePlayers.Count == 0 && gamePlay.levelMode != MyDataTypes.LevelData.LevelMode.PVP)
                        {
                            gamePlay.levelState = GamePlay.LevelState.Failed;
                        }
                        GamePad.SetVibration(playerIndex, 0, 0);
                        return true;
                    }
                }
                // First fall with a potion: knocked down with a 2 second deathTimer and UsedLive
                // set, so the get-up below starts after 2 seconds and its end pays for the revive.
                // Meter, multiplier and corruption pool are emptied.
                if (UsedLive == false && HealthPotions > 0)
                {
                    velocity = Vector2.Zero;
                    movingDirection = Vector2.Zero;
                    knockedDown.Rotation = currentAnimation.Rotation;
                    knockedDown.Reset();
                    currentAnimation = knockedDown;
                    UsedLive = true;
                    deathTimer = 2;
                    superAttackCounter = 0;
                    superAttackMutliper = 0;
                    Corruption = 0;
                }
                else if (unitState != UnitState.Dead)
                {
                    velocity = Vector2.Zero;
                    movingDirection = Vector2.Zero;
                    knockedDown.Rotation = currentAnimation.Rotation;
                    knockedDown.Reset();
                    currentAnimation = knockedDown;
                    superAttackCounter = 0;
                    superAttackMutliper = 0;
                    Corruption = 0;
                    deathTimer = 20;
                }

                // Set after both branches so that, on the first call, the not-Dead test above
                // still sees the Hit state set by takeDamage.
                unitState = UnitState.Dead;


            }
            if (unitState == UnitState.Hit || unitState == UnitState.Dead)
            {

                // A finished take-damage or get-up animation ends the hit: state, speed and
                // friction return to normal and idle resumes. After a potion-paid get-up, the
                // potion is spent, HP refilled, and the player rises straight into a slam (combo
                // stage 5).
                if (currentAnimation == takingDamage || currentAnimation == getUp)
                {
                    if (currentAnimation.IsMaxFrame())
                    {

                        unitState = UnitState.Moving;
                        velocity = Vector2.Zero;
                        overrideMovementAnimations = false;
                        movingDirection = Vector2.Zero;
                        moveSpeed = playerData.getMoveSpeed();
                        moveFriction = 0.8f;

                        currentAnimation.Play();
                        currentAnimation.resetAnimation();
                        currentAnimation = idle;
                        if (UsedLive == true)
                        {
                            gamePlay.PlaySoundAtLoc(ComContent.RezSound, collisionCenter);
                            HealthPotions--;
                            HP = playerData.getMaxHP();
                            UsedLive = false;
                            Attack5.Reset();
                            comboStage = 5;
                            setAttackDirection(Attack5, new Vector2(0, -1), new Vector2(.5f, .5f));
                            gamePlay.PlaySoundAtLoc(gamePlay.soundAttack2, collisionCenter);
                            unitState = UnitState.Attacking;
                            overrideMovementAnimations = true;
                            return true;
                        }
                    }
                }
                else if (currentAnimation.IsMaxFrame() && ((unitState == UnitState.Dead
                    && deathTimer <= 0f && UsedLive) || (unitState != UnitState.Dead)))  //gets knocked down;
                {

                    velocity = Vector2.Zero;
                    movingDirection = Vector2.Zero;
                    getUp.Reset();
                    getUp.Rotation = currentAnimation.Rotation;
                    currentAnimation = getUp;
                }
            }
            else if (unitState == UnitState.HitWhileDefending)
            {
                // A blocked hit pushes the player back for wasHitTimer seconds, then returns to
                // Defending at quarter speed.
                wasHitTimer -= elapsed;
                if (wasHitTimer <= 0)
                {
                    GamePad.SetVibration(playerIndex, 0, 0);
                    unitState = UnitState.Defending;
                    moveSpeed = .25f * playerData.getMoveSpeed();
                    moveFriction = 0.8f;
                }
            }
            return false;
        }

        /// <summary>
        /// Right trigger past 0.2 starts or keeps a block while no attack, shot or blocked hit is
        /// in progress. Blocking moves at quarter speed, clears hitUnits, and turns the shield
        /// toward the right stick. Releasing the trigger below 0.2 returns to Moving.
        /// </summary>
        private void defending(GamePadState gamePadState)
        {
            Vector2 direction;
            if (gamePadState.Triggers.Right > 0.2 &&
                unitState != UnitState.Attacking &&
                unitState != UnitState.RangeAttacking &&
                unitState != UnitState.HitWhileDefending)
            {
                unitState = UnitState.Defending;
                // Example: a base speed of 1 and a speed penalty reduction effect of 1.2 give 0.25
                // * 1 * 1.2 = 0.3.
                moveSpeed = .25f * playerData.getMoveSpeed() * playerData.getMight_Defense_Effect_SpeedPenaltyReduction();

                currentAnimation = currentAnimationDefend;
                overrideMovementAnimations = true;
                hitUnits.Clear();

                // The block animation is held on its first frame while standing and plays only
                // while the left stick moves.
                if (gamePadState.ThumbSticks.Left.Length() == 0)
                {///resets the animation to frame one if the player doesn't move
                    defend.resetAnimation();
                    defend.Pause();
                }
                else
                {
                    defend.Play();
                }

                // Stick Y is flipped to screen coordinates; the shield turns only when |x| + |y|
                // exceeds 0.1. All four directional branches do the same thing and return after
                // setAnimations.
                direction = gamePadState.ThumbSticks.Right * new Vector2(1, -1);
                if (Math.Abs(direction.X) + Math.Abs(direction.Y) > .1)
                {
                    if (Math.Abs(direction.X) >= Math.Abs(direction.Y))
                    {
                        if (direction.X > 0)
                        {
                            currentAnimation = defend;
                            setAnimations(direction);
                            return;
                        }
                        else if (direction.X < 0)
                        {
                            currentAnimation = defend;
                            setAnimations(direction);
                            return;
                        }
                    }
                    else
                    {
                        if (direction.Y < 0)
                        {
                            currentAnimation = defend;
                            setAnimations(direction);
                            return;
                        }
                        else if (direction.Y > 0)
                        {
                            currentAnimation = defend;
                            setAnimations(direction);
                            return;
                        }
                    }
                }
            }
            else if (unitState == UnitState.Defending)
            {///resets idle and returns to moving mode if the player let's
                //go of the right trigger

                if ((float)gamePadState.Triggers.Right < 0.2)
                {
                    unitState = UnitState.Moving;
                    moveSpeed = playerData.getMoveSpeed();
                    currentAnimation = currentIdleAnimation;
                    velocity = Vector2.Zero;
                    overrideMovementAnimations = false;
                }
            }
        }

        /// <summary>
        /// Upkeep for an active element. Outside PVP, a player paying for its own element hands it
        /// to every Normal player within its Leadership radius, and a player holding a shared
        /// element loses it when its source dies, turns Normal or moves out of range. A self-paid
        /// element then drains the pool once per second.
        /// </summary>
        private void corruptionStuff(float elapsed)
        {
            if (playerPower == Arrow.AType.Normal)
            {
                return;
            }
            if (gamePlay.levelMode != MyDataTypes.LevelData.LevelMode.PVP)
            {
                for (int i = 0; i < gamePlay.ActivePlayers.Count; i++)
                {
                    // Only a self-paid source hands out power, and only to players whose element
                    // is Normal, so shared powers never chain from one receiver to another.
                    if (SharedPower == false && gamePlay.ActivePlayers[i].playerPower == Arrow.AType.Normal)
                    {
                        Vector2 distance = collisionCenter - gamePlay.ActivePlayers[i].collisionCenter;
                        if (distance.Length() <= playerData.Enchantment_Leadership_Radius)
                        {
                            if (playerPower == Arrow.AType.Fire)
                            {
                                gamePlay.ActivePlayers[i].playerPower = Arrow.AType.Fire;
                            }
                            else if (playerPower == Arrow.AType.Ice)
                                gamePlay.ActivePlayers[i].playerPower = Arrow.AType.Ice;

                            gamePlay.ActivePlayers[i].SharedPower = true;
                            gamePlay.ActivePlayers[i].SharedPowerPlayer = this;
                            continue;
                        }

                    }
                    // This receiver check sits inside the loop and repeats for each listed player;
                    // once it drops the power, SharedPower is false and later passes skip it. The
                    // range test uses the source's radius, not this player's.
                    if (SharedPower == true)
                    {
                        if (SharedPowerPlayer.unitState == UnitState.Dead ||
                            SharedPowerPlayer.playerPower == Arrow.AType.Normal ||
                            (SharedPowerPlayer.collisionCenter - collisionCenter).Length() >
                            SharedPowerPlayer.playerData.Enchantment_Leadership_Radius)
                        {
                            playerPower = Arrow.AType.Normal;
                            SharedPower = false;
                            SharedPowerPlayer = null;
                        }
                        else if (playerPower != SharedPowerPlayer.playerPower)
                        {
                            playerPower = SharedPowerPlayer.playerPower;
                        }
                    }
                }
            }
            //the corruption effect
            if (UsingCorruption == true && SharedPower == false)
            {
                powerUpTimer += elapsed;
                // Example: 520 in the pool at 100 per second drops to 20 after five charges; the
                // sixth takes it to -80, which the check below clamps to 0 and switches the
                // element off.
                if (playerPower == Arrow.AType.Fire && powerUpTimer > 1)
                {
                    Corruption -= FireUnitSec;
                    powerUpTimer = 0;
                }
                else if (playerPower == Arrow.AType.Ice && powerUpTimer > 1)
                {
                    Corruption -= IceUnitSec;
                    powerUpTimer = 0;
                }
                if (Corruption <= 0)
                {
                    playerPower = Arrow.AType.Normal;
                    Corruption = 0;
                    UsingCorruption = false;
                    powerUpTimer = 0;
                }
            }
        }
        /// <summary>
        /// Starts and runs melee swings and bow shots. Outside an attack it ticks down the attack
        /// cooldown and combo window; during a swing it checks the hit box for the current frame
        /// (or the slam radius, or the paused thrust); during a shot it fires once at frame 3. A
        /// new attack starts when the right stick is pushed past 0.7 with no cooldown.
        /// </summary>
        private void CheckAttackInput(Game1 game1, GamePlay gamePlay, Vector2 direction, float elapsed)
        {
            if (unitState != UnitState.Attacking)
            {
                // The cooldown is clamped at exactly 0 because the start test below compares it
                // with == 0.
                attacktimer -= elapsed;
                if (attacktimer < 0)
                {
                    attacktimer = 0;
                }
                if (comboStage > 0 && comboTimer > 0)
                {
                    comboTimer -= elapsed;
                }
                // The combo window (comboTimer, set to 0.4 by every landed hit) runs out only
                // while not attacking; when it expires the next swing starts over at stage 0.
                if (comboStage > 0 && comboTimer <= 0)
                {
                    comboStage = 0;
                }
            }
            // The thrust (stage 4) pauses on frame 3 for thrustTimer seconds and checks its box
            // each frame of the pause. When the pause ends it steps past the frame and marks the
            // swing as landed, so EndMeleeAttack can advance the combo as long as comboTimer is
            // still positive.
            if (unitState == UnitState.Attacking && comboStage == 4 && currentAnimation.Frame == 3)
            {
                currentAnimation.Pause();
                thrustTimer -= elapsed;
                if (thrustTimer <= 0)
                {
                    thrustTimer = 0.05f;
                    moveSpeed = playerData.getMoveSpeed() + 0;
                    currentAnimation.Frame += 1;
                    currentAnimation.Play();
                    wasSomethingHit = true;
                }
                else if (currentAnimation.Frame < AttackingUpAreas.Length)
                {
                    // The box takes its size from box 0 and its position from box 3's center
                    // turned through RotateVector2 by rotation minus 1.57, minus the width. The
                    // direction terms multiply by 0 and add nothing. checkAttackedArea adds back
                    // half the width, which centers the box on the turned point.
                    Rectangle tempRect = AttackingUpAreas[0];
                    tempRect.X = RotateVector2(rotation - (float)1.57, AttackingUpAreas[3].Center).X - AttackingUpAreas[3].Width
                   + (int)(direction.X * (0));
                    tempRect.Y = RotateVector2(rotation - (float)1.57, AttackingUpAreas[3].Center).Y - AttackingUpAreas[3].Height
                        + (int)(direction.Y * (0));
                    checkAttackedArea(tempRect);
                }
            }
            else if (unitState == UnitState.Attacking)
            {

                // The swing ends on its last frame through EndMeleeAttack.
                if (currentAnimation.IsMaxFrame())
                {
                    EndMeleeAttack();
                }
                else if (comboStage == 5 && currentAnimation.Frame == 8)
                {
                    gamePlay.PlaySoundAtLoc(SlamSound, collisionCenter);
                    checkAttackedRadius((int)(185 * (((float)playerData.Might_AttackRange_Effect + 100) / 100)));
                    
                    slamEffect.Play();
                    movingDirection = Vector2.Zero;
                    velocity = Vector2.Zero;
                }
                else if (comboStage < 4 && currentAnimation.Frame < AttackingUpAreas.Length)
                {
                    Rectangle tempRect = AttackingUpAreas[currentAnimation.Frame];
                    tempRect.X = RotateVector2(rotation - (float)1.57, AttackingUpAreas[currentAnimation.Frame].Center).X - AttackingUpAreas[currentAnimation.Frame].Width
                       + (int)(direction.X * (0));
                    tempRect.Y = RotateVector2(rotation - (float)1.57, AttackingUpAreas[currentAnimation.Frame].Center).Y - AttackingUpAreas[currentAnimation.Frame].Height
                        + (int)(direction.Y * (0));
                    checkAttackedArea(tempRect);
                }
            }
            else if (unitState == UnitState.RangeAttacking)
            {
                // An arrow volley is released once, at frame 3; arrowFired stops repeats until the
                // animation ends. ArrowDirection is flipped to screen Y and the arrows appear 50
                // units ahead of the collision center.
                if (currentAnimation.Frame == 3 & arrowFired == false)
                {
                    arrowFired = true;
                    ArrowDirection = ArrowDirection * new Vector2(1, -1);
                    Vector2 arrowLocation = collisionCenter + ArrowDirection * new Vector2(50, 50); ;
                    // Ranged_Arrows sets the volley: 0 fires one arrow, 1 fires two at ±0.03 rad,
                    // 2 fires three (center and ±0.07), 3 fires four (±0.03 and ±0.09) and 4 or
                    // more fires five (center, ±0.07, ±0.14).
                    if (playerData.Ranged_Arrows == 0)
                    {
                        ArrowDirection.Normalize();
                        gamePlay.arrows.AddArrow(this, arrowLocation,
                        ArrowDirection, velocity, playerPower, currentAnimation.Rotation);
                        gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);
                    }
                    else if (playerData.Ranged_Arrows == 1)
                    {
                        double a = 0.03f;
                        Vector2 tempDir;
                        tempDir = new Vector2();
                        a = currentAnimation.Rotation + a;
                        // sin(a) / tan(a) equals cos(a) and cos(a) * tan(a) equals sin(a), so the
                        // side arrows fly along (sin a, -cos a). Example: a = 0.03 gives about
                        // (0.030, -1.000), almost straight up on screen.
                        tempDir.Y = -(float)(Math.Sin(a) / Math.Tan(a));
                        tempDir.X = (float)(Math.Cos(a) * Math.Tan(a));
                        tempDir.Normalize();
                        gamePlay.arrows.AddArrow(this, arrowLocation, tempDir, velocity, playerPower, (float)a);
                        a = currentAnimation.Rotation - 0.03f;
                        tempDir.Y = -(float)(Math.Sin(a) / Math.Tan(a));
                        tempDir.X = (float)(Math.Cos(a) * Math.Tan(a));
                        tempDir.Normalize();
                        gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);
                        gamePlay.arrows.AddArrow(this, arrowLocation, tempDir, velocity, playerPower, (float)a);
                    }
                    else if (playerData.Ranged_Arrows == 2)
                    {
                        ArrowDirection.Normalize();
                        gamePlay.arrows.AddArrow(this, arrowLocation,
                        ArrowDirection, velocity, playerPower, currentAnimation.Rotation);
                        gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);
                        double a = 0.07f;
                        Vector2 tempDirx2;
                        tempDirx2 = new Vector2();
                        a = currentAnimation.Rotation + a;
                        tempDirx2.Y = -(float)(Math.Sin(a) / Math.Tan(a));
                        tempDirx2.X = (float)(Math.Cos(a) * Math.Tan(a));
                        tempDirx2.Normalize();
                        gamePlay.arrows.AddArrow(this, arrowLocation, tempDirx2, velocity, playerPower, (float)a);
                        a = currentAnimation.Rotation - 0.07f;
                        tempDirx2.Y = -(float)(Math.Sin(a) / Math.Tan(a));
                        tempDirx2.X = (float)(Math.Cos(a) * Math.Tan(a));
                        tempDirx2.Normalize();
                        gamePlay.arrows.AddArrow(this, arrowLocation, tempDirx2, velocity, playerPower, (float)a);
                   }
                    else if (playerData.Ranged_Arrows == 3)
                    {
                        float spread = 0.03f;
                        double a;
                        Vector2 tempDirx2;
                        tempDirx2 = new Vector2();
                        a = currentAnimation.Rotation + spread;
                        tempDirx2.Y = -(float)(Math.Sin(a) / Math.Tan(a));
                        tempDirx2.X = (float)(Math.Cos(a) * Math.Tan(a));
                        tempDirx2.Normalize();
                        gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);
                        gamePlay.arrows.AddArrow(this, arrowLocation, tempDirx2, velocity, playerPower, (float)a);
                        a = currentAnimation.Rotation - spread;
                        tempDirx2.Y = -(float)(Math.Sin(a) / Math.Tan(a));
                        tempDirx2.X = (float)(Math.Cos(a) * Math.Tan(a));
                        tempDirx2.Normalize();
                        gamePlay.arrows.AddArrow(this, arrowLocation, tempDirx2, velocity, playerPower, (float)a);
                        // The outer pair sits at 0.03 + 0.06 = 0.09 rad either side of the facing.
                        spread += 0.06f;
                        a = currentAnimation.Rotation + spread;
                        tempDirx2.Y = -(float)(Math.Sin(a) / Math.Tan(a));
                        tempDirx2.X = (float)(Math.Cos(a) * Math.Tan(a));
                        tempDirx2.Normalize();
                        gamePlay.arrows.AddArrow(this, arrowLocation, tempDirx2, velocity, playerPower, (float)a);
                        a = currentAnimation.Rotation - spread;
                        tempDirx2.Y = -(float)(Math.Sin(a) / Math.Tan(a));
                        tempDirx2.X = (float)(Math.Cos(a) * Math.Tan(a));
                        tempDirx2.Normalize();
                        gamePlay.arrows.AddArrow(this, arrowLocation, tempDirx2, velocity, playerPower, (float)a);
                    }
                    else if (playerData.Ranged_Arrows>= 4)
                    {
                        ArrowDirection.Normalize();
                        gamePlay.arrows.AddArrow(this, arrowLocation,
                        ArrowDirection, velocity, playerPower, currentAnimation.Rotation);
                        gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);
                        float spread = 0.07f;
                        double a;
                        Vector2 tempDirx2;
                        tempDirx2 = new Vector2();
                        a = currentAnimation.Rotation + spread;
                        tempDirx2.Y = -(float)(Math.Sin(a) / Math.Tan(a));
                        tempDirx2.X = (float)(Math.Cos(a) * Math.Tan(a));
                        tempDirx2.Normalize();
                        gamePlay.arrows.AddArrow(this, arrowLocation, tempDirx2, velocity, playerPower, (float)a);
                        a = currentAnimation.Rotation - spread;
                        tempDirx2.Y = -(float)(Math.Sin(a) / Math.Tan(a));
                        tempDirx2.X = (float)(Math.Cos(a) * Math.Tan(a));
                        tempDirx2.Normalize();
                        gamePlay.arrows.AddArrow(this, arrowLocation, tempDirx2, velocity, playerPower, (float)a);
                        spread += 0.07f;
                        a = currentAnimation.Rotation + spread;
                        tempDirx2.Y = -(float)(Math.Sin(a) / Math.Tan(a));
                        tempDirx2.X = (float)(Math.Cos(a) * Math.Tan(a));
                        tempDirx2.Normalize();
                        gamePlay.arrows.AddArrow(this, arrowLocation, tempDirx2, velocity, playerPower, (float)a);
                        a = currentAnimation.Rotation - spread;
                        tempDirx2.Y = -(float)(Math.Sin(a) / Math.Tan(a));
                        tempDirx2.X = (float)(Math.Cos(a) * Math.Tan(a));
                        tempDirx2.Normalize();
                        gamePlay.arrows.AddArrow(this, arrowLocation, tempDirx2, velocity, playerPower, (float)a);
                    }

                }
                // After the bow animation ends, the facing carries over to idle, speed is restored
                // from SeverBonds' slowdown, and a 0.2 second cooldown applies.
                if (currentAnimation.IsMaxFrame())
                {
                    arrowFired = false;
                    unitState = UnitState.Moving;
                    overrideMovementAnimations = false;
                    idle.Rotation = currentAnimation.Rotation;
                    currentAnimation = idle;
                    attacktimer = .2f;
                    moveSpeed = playerData.getMoveSpeed();
                }
            }
            else if (direction.Length() > .7f && attacktimer == 0 && unitState == UnitState.Moving)
            {
                overrideMovementAnimations = true;
                bool rangedAttackStarted = false;
                if (game1.inputOne[(int)playerIndex].curState.Triggers.Left > 0.2)
                {

                    if (gamePlay.levelData.levelNumber != 0 || gamePlay.eventHandler.currentEvent > 11)
                    {

                        setAttackDirection(bowAttack, direction, Vector2.Zero);
                        unitState = UnitState.RangeAttacking;
                        ArrowDirection = direction;
                        moveSpeed = moveSpeed / SeverBonds;
                        rangedAttackStarted = true;
                    }
                }

                if (rangedAttackStarted == false)
                {
                    if (comboStage == 0)
                    {
                        setAttackDirection(Attack1, direction, new Vector2(.3f, .3f));
                        gamePlay.PlaySoundAtLoc(gamePlay.soundAttack1, collisionCenter);
                    }
                    else if (comboStage == 1)
                    {
                        setAttackDirection(Attack2, direction, new Vector2(.5f, .5f));
                        gamePlay.PlaySoundAtLoc(gamePlay.soundAttack2, collisionCenter);
                    }
                    else if (comboStage == 2)
                    {
                        setAttackDirection(Attack1, direction, new Vector2(.5f, .5f));
                        gamePlay.PlaySoundAtLoc(gamePlay.soundAttack1, collisionCenter);
                    }
                    else if (comboStage == 3)
                    {
                        setAttackDirection(Attack3, direction, new Vector2(.7f, .7f));
                        gamePlay.PlaySoundAtLoc(gamePlay.soundAttack1, collisionCenter);
                        gamePlay.PlaySoundAtLoc(gamePlay.soundAttack2, collisionCenter);
                    }
                    else if (comboStage == 4)
                    {
                        setAttackDirection(Attack4, direction, new Vector2(1, 1));
                        gamePlay.PlaySoundAtLoc(ThrustSound, collisionCenter);
                        // The thrust lunges at 2.5 times current speed; hit() or the end of the
                        // thrust puts the normal speed back.
                        moveSpeed *= 2.5f;
                        currentAnimation.Play();
                    }
                    else if (comboStage == 5)
                    {
                        setAttackDirection(Attack5, direction, new Vector2(.5f, .5f));
                        gamePlay.PlaySoundAtLoc(gamePlay.soundAttack2, collisionCenter);
                    }
                    unitState = UnitState.Attacking;
                }

                // Whatever animation is now current restarts from its first frame.
                currentAnimation.resetAnimation();
            }
            // Runs every call, so the reticle follows the stick even when no shot starts.
            RangedAimRecital(game1, direction);
        }


        /// <summary>
        /// Ends a swing: clears vibration and the per-swing hit lists, then advances or resets the
        /// combo. A swing that landed within the combo window moves to the next stage, or wraps to
        /// 0 with the full cooldown once past comboMax. A landed swing outside the window resets
        /// with a quarter cooldown, and a miss resets with the full cooldown.
        /// </summary>
        private void EndMeleeAttack()
        {
            overrideMovementAnimations = false;
            GamePad.SetVibration(playerIndex, 0, 0);
            hitUnits.Clear();
            hitObjects.Clear();
            // Example: with comboMax 2 and a landed stage-2 swing, comboStage becomes 3 > 2, so it
            // wraps to 0 and waits 0.35 seconds. A miss at any stage also waits 0.35, while a late
            // landed swing waits 0.35 * 0.25 = 0.0875.
            if (wasSomethingHit == true && comboTimer > 0)
            {
                comboStage++;
                if (comboStage > comboMax)
                {
                    comboStage = 0;
                    attacktimer = attacktimerMax;
                }
                else
                {
                    attacktimer = 0;
                }
                idle.Rotation = currentAnimation.Rotation;
                currentAnimation = idle;
            }
            else
            {

                comboStage = 0;
                idle.Rotation = currentAnimation.Rotation;
                currentAnimation = idle;
                if (wasSomethingHit == true)
                {
                    attacktimer = attacktimerMax * 0.25f;
                }
                else
                {
                    attacktimer = attacktimerMax;
                }
            }
            wasSomethingHit = false;
            currentAnimation = idle;
            unitState = UnitState.Moving;
        }
        /// <summary>
        /// Places the aiming reticle: along the stick while the left trigger aims a shot, or during
        /// the ranged super attack; otherwise it is hidden.
        /// </summary>
        private void RangedAimRecital(Game1 game1, Vector2 direction)
        {


            if (game1.inputOne[(int)playerIndex].curState.Triggers.Left > 0.2
               && direction.Length() > .2f)
            {/////shows the aiming curser when the left trigger is pressed
                /// displaying the rectical
                showTargetingRectical = true;

                // The stick is scaled by (200, -200), turning stick-up into screen-up, and the
                // reticle leads by the current velocity.
                targetingRecticalLocation = collisionCenter + direction
                    * new Vector2(200, -200) + velocity;
                recticalAngle = (float)Math.Atan2(direction.Y, -direction.X) - 1.57f;
            }
            else if (unitState == UnitState.RangedSuperAttack)
            {
                showTargetingRectical = true;
                
                // During the super attack a strong push (above 0.9) aims from the stick. A weaker
                // one keeps the last ArrowDirection, which acceptInput already flipped to screen
                // Y, so it is scaled by (200, 200). Both offset by half the reticle texture.
                if (direction.Length() > .9f)
                {
                    
                    targetingRecticalLocation = collisionCenter + direction 
                        * new Vector2(200, -200) + new Vector2(-targetingRecticalTexture.Width/2,targetingRecticalTexture.Height/2) + velocity;
                }
                else
                {
                    targetingRecticalLocation = collisionCenter + ArrowDirection
                      * new Vector2(200, 200) + new Vector2(-targetingRecticalTexture.Width / 2, targetingRecticalTexture.Height / 2) + velocity;
                }
                recticalAngle = (float)Math.Atan2(direction.Y, -direction.X) - 1.57f;
            }
            else
            {
                showTargetingRectical = false;
            }

        }

        /// <summary>
        /// Starts the ranged super attack when the player is Moving, the left shoulder is held and
        /// the meter is exactly full; on level 0 it is locked until event 15 or later. It returns
        /// false when the attack starts and true otherwise.
        /// </summary>
        private bool checkRangedSuperAttack(GamePadState gamePadState)
        {
            if (gamePlay.levelData.levelNumber != 0 || gamePlay.eventHandler.currentEvent > 14)
            {
                if (unitState == UnitState.Moving)//### Checks to see if the unit is currently in
                    //###an attack or blocking and
                    //###Checks to see if the button was pressed and the counter is at max
                    if (gamePadState.Buttons.LeftShoulder == ButtonState.Pressed
                        && superAttackCounter == superAttackCounterMax)
                    {
                        velocity = Vector2.Zero;
                        movingDirection = Vector2.Zero;
                        Vector2 direction = new Vector2();
                        bowAttack.Rotation = currentAnimation.Rotation;
                        currentAnimation = bowAttack;
                        // Both expressions reduce to sin and cos of the facing: with r the current
                        // rotation, X becomes sin r and Y becomes -cos r. The arrow direction thus
                        // points the way the bow sprite faces, and the meter empties on launch.
                        direction.X = (float)(Math.Sin(currentAnimation.Rotation - MathHelper.ToRadians(90))
                            / Math.Tan(currentAnimation.Rotation - MathHelper.ToRadians(90)));
                        direction.Y = (float)(Math.Cos(currentAnimation.Rotation - MathHelper.ToRadians(90))
                            * Math.Tan(currentAnimation.Rotation - MathHelper.ToRadians(90)));
                        direction.Normalize();
                        unitState = UnitState.RangedSuperAttack;
                        ArrowDirection = direction;
                        direction = direction * new Vector2(1, -1);


                        gamePlay.levelState = GamePlay.LevelState.SuperAttacking;
                        overrideMovementAnimations = true;
                        superAttackCounter = 0;
                        SAReady = false;
                        return false;
                    }
            }
            return true;
        }
        /// <summary>
        /// Starts the melee super attack on the right shoulder with a full meter while Moving,
        /// turning the double slash toward the right stick. Returns false when it starts and true
        /// otherwise.
        /// </summary>
        private bool checkMightSuperAttack(GamePadState gamePadState)
        {
            // && binds tighter than ||, so this reads: any level other than 0, or level 0 once
            // past event 8 but not at event 16.
            if (gamePlay.levelData.levelNumber != 0 || gamePlay.eventHandler.currentEvent > 8 && gamePlay.eventHandler.currentEvent != 16)
            {
                if (unitState == UnitState.Moving)
                //#### check if the unit is in a Moving are currently not in an attack
                //###,Checks to see if the button was pressed and the counter is at max
                if (gamePadState.Buttons.RightShoulder == ButtonState.Pressed
                    && superAttackCounter == superAttackCounterMax)
                {
                    gamePlay.PlaySoundAtLoc(MeleeSuperSound, collisionCenter);

                    unitState = UnitState.MeleeSuperAttack;
                    setAttackDirection(Attack3, gamePadState.ThumbSticks.Right, Vector2.Zero);
                    gamePlay.levelState = GamePlay.LevelState.SuperAttacking;
                    overrideMovementAnimations = true;
                    currentAnimation = Attack3;
                    superAttackCounter = 0;
                    SAReady = false;
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Called on every counted hit: refreshes the multiplier from the combo counters (after
        /// event 4 on level 0), then adds it to the meter (after event 8). When the meter reaches
        /// the max it is clamped and, if no other player's cue is playing, the ready cue plays
        /// once.
        /// </summary>
        public void updateSuperAttackCounter()
        {
            if (gamePlay.levelData.levelNumber != 0 || gamePlay.eventHandler.currentEvent > 4)
            {
                // Integer arithmetic throughout. Example: 10 melee hits and 9 ranged with
                // Ranged_Arrows 2 give 1 + (20 + 9 / 3) / 15 = 1 + 23 / 15 = 2; the cap holds it
                // at 10.
                superAttackMutliper = 1 + (int)(comboMeleeCounter*2+comboRangedCounter/(playerData.Ranged_Arrows+1)) / 15;
                if (superAttackMutliper > comboCountermax)
                {
                    superAttackMutliper = comboCountermax;
                }
            }
            if (gamePlay.levelData.levelNumber != 0 || gamePlay.eventHandler.currentEvent > 8)
            {
                if (superAttackCounter < superAttackCounterMax)
                {
                    superAttackCounter += superAttackMutliper;
                }

                //SA badge ready graphic changes
                if (superAttackCounter >= superAttackCounterMax)
                {
                    // Clamping to the max is what lets the super attack checks compare with ==.
                    superAttackCounter = superAttackCounterMax;
                    if (SAReady == false && gamePlay.SoundSAPlaying == false)
                    {
                        ReadySoundInst.Volume = gamePlay.game1.SFXVolume;
                        ReadySoundInst.Play();
                        SAReady = true;
                        gamePlay.SoundSAPlaying = true;
                        PlayedSAReadySound = true;
                    }
                }

            }
        }
        /// <summary>
        /// Applies one melee hit box to bosses, enemies, destructible objects in the camera's drawn
        /// cells and, in PVP, other players. hitUnits and hitObjects keep anything from being
        /// struck twice in one swing. Each hit adds to the combo counters and meter, sets
        /// wasSomethingHit and opens the 0.4 second combo window.
        /// </summary>
        public override void checkAttackedArea(Rectangle attackedArea)
        {
            // The incoming box is in player-relative offsets; adding the collision center and half
            // the size moves it into the world. Example: a 36 wide box at X = 10 - 36 = -26
            // becomes X = cx - 26 + 18 = cx - 8, spanning cx - 8 to cx + 28, centered at cx + 10.
            attackedArea = new Rectangle(attackedArea.X + (int)collisionCenter.X + (attackedArea.Width / 2), attackedArea.Y +
     (int)collisionCenter.Y + (attackedArea.Height / 2), attackedArea.Width, attackedArea.Height);
            int damage = 0;

            // Bosses and enemies are walked from the end, so a target removed from its list during
            // takeDamage does not shift the ones still to visit.
            for (int i = gamePlay.bosses.Count - 1; i >= 0; i--)
            {
                if (attackedArea.Intersects(gamePlay.bosses[i].collisionRectangle)
               && hitUnits.Contains(gamePlay.bosses[i]) == false)
                {

                    hitUnits.Add(gamePlay.bosses[i]);
                    GamePad.SetVibration(playerIndex, .3f, .3f);
                    Vector2 direction = collisionCenter - gamePlay.bosses[i].collisionCenter;

                    direction.Normalize();
                    // Damage is the stage entry plus Might_Damage_Effect; stage 3 with an effect
                    // of 2 gives 5 + 2 = 7.
                    damage = (int)((comboDamage[comboStage]) + (playerData.Might_Damage_Effect));
                    // Knockback points from the player toward the boss, with X negated and Y kept,
                    // scaled by 2 * stage + 1: stage 0 gives 0.1 per axis and stage 4 gives 0.9.
                    direction = direction * new Vector2(-.1f, .1f) * (comboStage * 2 + 1);
                    comboMeleeCounter++;

                    updateSuperAttackCounter();
                    switch (playerPower)
                    {
                        case Arrow.AType.Fire:
                            {
                                // Fire adds Enchancement_Fire + 1 damage and ignites when chance +
                                // 50 beats a roll of 0 to 99. A chance of 0 ignites on rolls 0 to
                                // 49 (50 percent), and a chance of 50 always ignites. On bosses
                                // the damage is not halved when ignited.
                                damage += playerData.Enchancement_Fire+1;
                                if (playerData.Enchancement_Fire_Effects_Chance+50 > gamePlay.random.Next(0, 100))
                                {
                                    gamePlay.bosses[i].SetOnFire(this);
                                }
                                break;
                            }
                        case Arrow.AType.Ice:
                            {
                                damage += playerData.Enchancement_Ice+1;
                                gamePlay.bosses[i].Iced(this);
                                break;
                            }
                    }

                    // The returned channel decides the level stats: above 0 counts the damage,
                    // above 1 also counts a kill.
                    int channel = gamePlay.bosses[i].takeDamage(direction, damage, attacktimerMax,this, comboStage);
                    if (channel > 0)
                    {
                        levelMeleeDamage += damage;
                        if (channel > 1)//dead
                        {
                            levelKills += 1;
                        }
                    }
                    wasSomethingHit = true;
                    comboTimer = 0.4f;
                }
            }
            for (int i = gamePlay.Enemies.Count - 1; i >= 0; i--)
            {

                Enemy character = gamePlay.Enemies[i];
                if (attackedArea.Intersects(character.collisionRectangle)
                    && (hitUnits.Contains(gamePlay.Enemies[i]) == false))
                {
                    damage = (int)((comboDamage[comboStage]) + (playerData.Might_Damage_Effect));
                    hitUnits.Add(gamePlay.Enemies[i]);
                    GamePad.SetVibration(playerIndex, .3f, .3f);

                    Vector2 direction = collisionCenter - character.collisionCenter;
                    direction.Normalize();
                    direction = direction * new Vector2(-.1f, .1f) * (comboStage * 2 + 1);
                    comboMeleeCounter++;

                    updateSuperAttackCounter();
                    switch (playerPower)
                    {
                        case Arrow.AType.Fire:
                            {

                                damage += playerData.Enchancement_Fire+1;
                                if (playerData.Enchancement_Fire_Effects_Chance + 50 > gamePlay.random.Next(0, 100))
                                {
                                    character.SetOnFire(this);
                                    // On ordinary enemies an ignite or a successful freeze halves
                                    // the boosted damage, in integer division: (5 + 3) / 2 = 4.
                                    damage = damage / 2;
                                }
                                break;
                            }
                        case Arrow.AType.Ice:
                            {
                                damage += playerData.Enchancement_Ice+1;
                                if (character.Iced(this) == true)
                                {
                                    damage = damage / 2;
                                }
                                break;
                            }
                    }


                    int channel = character.takeDamage(direction, damage, attacktimerMax, this, comboStage);
                    if (channel > 0)
                    {
                        levelMeleeDamage += damage;
                        if (channel > 1)//dead
                        {
                            levelKills += 1;
                        }
                    }
                    wasSomethingHit = true;
                    comboTimer = 0.4f;
                }
            }

                // Only the grid cells the camera draws are tested, both bounds inclusive; objects
                // typed Destruct or PlayerDestruct take plain stage damage with no element bonus,
                // pushed away from the player.
                for (int x = gamePlay.camera.DrawObjLeft;
                x <= gamePlay.camera.DrawObjRight; x++)
                {
                    for (int y = gamePlay.camera.DrawObjTop;
                    y <= gamePlay.camera.DrawObjBottom; y++)
                    {
                        for (int z = gamePlay.DestructObjs[x, y].Count - 1; z >= 0; z--)
                        {

                            if (hitObjects.Contains(gamePlay.DestructObjs[x, y][z]) == false
                               && attackedArea.Intersects(gamePlay.DestructObjs[x, y][z].collisionRect))
                            {
                                if (gamePlay.DestructObjs[x, y][z].objectData.objectType == MyDataTypes.ObjectData.ObjectType.Destruct ||
                                    gamePlay.DestructObjs[x, y][z].objectData.objectType == MyDataTypes.ObjectData.ObjectType.PlayerDestruct)
                                {
                                    damage = (int)((comboDamage[comboStage]) + (playerData.Might_Damage_Effect));
                                    GamePad.SetVibration(playerIndex, .3f, .3f);
                                    Vector2 direction = gamePlay.DestructObjs[x, y][z].CollisionCenter - collisionCenter;
                                    direction.Normalize();
                                    hitObjects.Add(gamePlay.DestructObjs[x, y][z]);
                                    gamePlay.DestructObjs[x, y][z].takeDamage(damage, direction);


                                    wasSomethingHit = true;
                                    comboTimer = 0.4f;
                                }
                            }

                        }
                    }
                }
            
            // In PVP, other players take stage damage through PlayerUnit.takeDamage, which reads
            // this player's comboStage to choose the reaction. Both knockback axes are negated
            // here.
            if (gamePlay.levelMode == MyDataTypes.LevelData.LevelMode.PVP)
            {
                for (int i = 0; i < gamePlay.ActivePlayers.Count; i++)
                {

                    if (gamePlay.ActivePlayers[i] != this && hitUnits.Contains(gamePlay.ActivePlayers[i]) == false
                          && attackedArea.Intersects(gamePlay.ActivePlayers[i].collisionRectangle))
                    {

                        hitUnits.Add(gamePlay.ActivePlayers[i]);
                        GamePad.SetVibration(playerIndex, .3f, .3f);
                        Vector2 direction = collisionCenter - gamePlay.ActivePlayers[i].collisionCenter;

                        direction.Normalize();
                        direction = direction * new Vector2(-.1f, -.1f) * (comboStage * 2 + 1);
                        damage = (int)((comboDamage[comboStage]) + (playerData.Might_Damage_Effect));
                        comboMeleeCounter++;

                        updateSuperAttackCounter();
                       


                        int channel = gamePlay.ActivePlayers[i].takeDamage(direction, damage, attacktimerMax, this);
                        if (channel > 0)
                        {
                            levelMeleeDamage += damage;
                            if (channel > 1)//dead
                            {
                                levelKills += 1;
                            }
                        }
                        wasSomethingHit = true;
                        comboTimer = 0.4f;
                    }
                }
            }
        }

        /// <summary>
        /// Applies a circular hit of the given radius around the collision center to the same
        /// targets as checkAttackedArea, using distance between centers instead of box overlap.
        /// During the melee super attack the hit deals a flat 12 (10 to players in PVP) plus the
        /// Might effect and pushes harder, without feeding the meter.
        /// </summary>
        public void checkAttackedRadius(int radius)
        {

            int damage = 0;
            for (int i = 0; i < gamePlay.bosses.Count; i++)
            {

                if (((gamePlay.bosses[i].collisionCenter - collisionCenter).Length() <= radius)
               && hitUnits.Contains(gamePlay.bosses[i]) == false)
                {

                    hitUnits.Add(gamePlay.bosses[i]);
                    GamePad.SetVibration(playerIndex, .3f, .3f);
                    Vector2 direction = collisionCenter - gamePlay.bosses[i].collisionCenter;
                    direction.Normalize();
                    // Example: Might_Damage_Effect 3 makes a super attack hit deal 15 to a boss,
                    // pushed by 0.5 per axis, while a slam at stage 5 deals 7 + 3 = 10.
                    if (unitState == UnitState.MeleeSuperAttack)
                    {
                        damage = (int)(12 + playerData.Might_Damage_Effect);
                        direction = direction * new Vector2(-.5f, .5f);

                    }
                    else
                    {
                        direction = direction * new Vector2(-.1f, .1f) * (comboStage * 2 + 1);
                        damage = (int)(comboDamage[comboStage] + playerData.Might_Damage_Effect);
                        comboMeleeCounter++;
                        updateSuperAttackCounter();
                    }
                    switch (playerPower)
                    {
                        case Arrow.AType.Fire:
                            {
                                damage += playerData.Enchancement_Fire+1;
                                if (playerData.Enchancement_Fire_Effects_Chance + 50 > gamePlay.random.Next(0, 100))
                                {
                                    gamePlay.bosses[i].SetOnFire(this);
                                    damage = damage / 2;
                                }
                                break;
                            }
                        case Arrow.AType.Ice:
                            {
                                damage += playerData.Enchancement_Ice+1;
                                if (gamePlay.bosses[i].Iced(this) == true)
                                {
                                    damage = damage / 2;
                                }
                                break;
                            }
                    }
                    int channel = gamePlay.bosses[i].takeDamage(direction, damage, attacktimerMax, this, comboStage);
                    if (channel > 0)
                    {
                        levelMeleeDamage += damage;
                        if (channel > 1)//dead
                        {
                            levelKills += 1;
                        }
                    }
                    wasSomethingHit = true;
                    comboTimer = 0.4f;
                }
            }
            // Enemies in the radius get the 0.5 push in both branches, do not add to
            // comboMeleeCounter or the meter, and keep full damage when ignited or frozen.
            for (int i = gamePlay.Enemies.Count - 1; i >= 0; i--)
            {

                Enemy character = gamePlay.Enemies[i];
                if (((character.collisionCenter - collisionCenter).Length() <= radius)
                    && hitUnits.Contains(gamePlay.Enemies[i]) == false)
                {

                    hitUnits.Add(gamePlay.Enemies[i]);
                    GamePad.SetVibration(playerIndex, .3f, .3f);

                    Vector2 direction = collisionCenter - character.collisionCenter;
                    direction.Normalize();
                    if (unitState == UnitState.MeleeSuperAttack)
                    {
                        direction = direction * new Vector2(-.5f, .5f);
                        damage = (int)(12 + playerData.Might_Damage_Effect);
                    }
                    else
                    {
                        direction = direction * new Vector2(-.5f, .5f);
                        damage = (int)(comboDamage[comboStage] + playerData.Might_Damage_Effect);
                    }
                    switch (playerPower)
                    {
                        case Arrow.AType.Fire:
                            {
                                damage += playerData.Enchancement_Fire+1;
                                if (playerData.Enchancement_Fire_Effects_Chance + 50 > gamePlay.random.Next(0, 100))
                                {
                                    character.SetOnFire(this);
                                }
                                break;
                            }
                        case Arrow.AType.Ice:
                            {
                                damage += playerData.Enchancement_Ice+1;
                                character.Iced(this);
                                break;
                            }
                    }


                    int channel = character.takeDamage(direction, damage, attacktimerMax, this, comboStage);
                    if (channel > 0)
                    {
                        levelMeleeDamage += damage;
                        if (channel > 1)//dead
                        {
                            levelKills += 1;
                        }
                    }
                    wasSomethingHit = true;
                    comboTimer = 0.4f;
                }
            }

                // Destructibles in range take stage damage even during the super attack, since
                // this branch does not check unitState.
                for (int x = gamePlay.camera.DrawObjLeft;
               x <= gamePlay.camera.DrawObjRight; x++)
                {
                    for (int y = gamePlay.camera.DrawObjTop;
                    y <= gamePlay.camera.DrawObjBottom; y++)
                    {
                        for (int z = gamePlay.DestructObjs[x, y].Count - 1; z >= 0; z--)
                        {
                            if (hitObjects.Contains(gamePlay.DestructObjs[x, y][z]) == false)
                            {

                                if ((gamePlay.DestructObjs[x, y][z].CollisionCenter - collisionCenter).Length() <= radius)
                                {
                                    if (gamePlay.DestructObjs[x, y][z].objectData.objectType == MyDataTypes.ObjectData.ObjectType.Destruct ||
                                        gamePlay.DestructObjs[x, y][z].objectData.objectType == MyDataTypes.ObjectData.ObjectType.PlayerDestruct)
                                    {
                                        GamePad.SetVibration(playerIndex, .3f, .3f);
                                        Vector2 direction = gamePlay.DestructObjs[x, y][z].CollisionCenter - collisionCenter;
                                        direction.Normalize();
                                        damage = (int)((comboDamage[comboStage]) + (playerData.Might_Damage_Effect));
                                        hitObjects.Add(gamePlay.DestructObjs[x, y][z]);
                                        gamePlay.DestructObjs[x, y][z].takeDamage(damage, direction);


                                        wasSomethingHit = true;
                                        comboTimer = 0.4f;
                                    }
                                }

                            }
                        }
                    }
                }
            
            // Other players in range in PVP; as in the box version, both knockback axes are
            // negated.
            if (gamePlay.levelMode == MyDataTypes.LevelData.LevelMode.PVP)
            {
                for (int i = 0; i < gamePlay.ActivePlayers.Count; i++)
                {
                    if (gamePlay.ActivePlayers[i] != this && hitUnits.Contains(gamePlay.ActivePlayers[i]) == false)
                    {


                        if ((gamePlay.ActivePlayers[i].collisionCenter - collisionCenter).Length() <= radius)
                        {
                            hitUnits.Add(gamePlay.ActivePlayers[i]);
                            GamePad.SetVibration(playerIndex, .3f, .3f);
                            Vector2 direction = collisionCenter - gamePlay.ActivePlayers[i].collisionCenter;

                            direction.Normalize();
                            if (unitState == UnitState.MeleeSuperAttack)
                            {
                                direction = direction * new Vector2(-.5f, -.5f);
                                damage = (int)(10 + playerData.Might_Damage_Effect);
                            }
                            else
                            {
                                direction = direction * new Vector2(-.1f, -.1f) * (comboStage * 2 + 1);
                                damage = (int)(comboDamage[comboStage] + playerData.Might_Damage_Effect);
                                comboMeleeCounter++;
                                updateSuperAttackCounter();
                            }


                            int channel = gamePlay.ActivePlayers[i].takeDamage(direction, damage, attacktimerMax, this);
                            if (channel > 0)
                            {
                                levelMeleeDamage += damage;
                                if (channel > 1)//dead
                                {
                                    levelKills += 1;
                                }
                            }
                            wasSomethingHit = true;
                            comboTimer = 0.4f;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Applies a hit to this player and reports 0 for no damage, 1 for a hit and 2 for a lethal
        /// one. The response depends on state: Moving takes full damage and is thrown into a hit
        /// reaction; Defending takes shielded damage and a short push; Attacking or RangeAttacking
        /// take a quarter of boss damage only. Any other state (hit, down, super attacking) takes
        /// nothing.
        /// </summary>
        public int takeDamage(Vector2 direction, int damage, float hitTime, Unit attackingUnit)//attackingUnit refers to another unit
        {
            int channel = 0;
            if (unitState == UnitState.Moving)
            {
                // HP is left untouched in god mode, but sounds, reactions and the damage number
                // still play.
                if (gamePlay.game1.godMode == false)
                {
                    HP -= damage;
                }

                if (HP <= 0)
                {
                    gamePlay.PlaySoundAtLoc(DyingSound, collisionCenter);
                    channel = 2;
                    deathTimer = 20f;
                }
                else
                {
                    
                    // Next(101) returns 0 to 100, so the first grunt pair plays on 50 of 101
                    // rolls.
                    if (gamePlay.random.Next(101) < 50)
                    {
                        gamePlay.Play2SoundsAtLocRandomPitch(TakeDamSound1, ComContent.KnightHit1, collisionCenter);
                    }
                    else
                    {
                        gamePlay.Play2SoundsAtLocRandomPitch(TakeDamSound2, ComContent.KnightHit2, collisionCenter);
                    }
                     channel = 1;
                }
                // A hit breaks the combo chain: both counters reset and the meter multiplier drops
                // to 1.
                LevelDamageReceived += damage;
                comboMeleeCounter = 0;
                comboRangedCounter = 0;
                superAttackMutliper = 1;
                // A burning player still loses HP but keeps its wander instead of entering the Hit
                // state.
                if (AIState != AIStates.onFire)
                {
                    overrideMovementAnimations = true;
                    velocity = Vector2.Zero;
                    unitState = UnitState.Hit;
                    // Knockback goes along the attacker's push with Y flipped and scaled by 0.1,
                    // with 2.2 extra speed and lower friction; hit() restores both when the
                    // reaction animation ends.
                    direction.Normalize();
                    movingDirection = direction * new Vector2(.1f, -.1f);
                    wasHitTimer = 0.25f;
                    moveSpeed += 2.2f;
                    moveFriction = 0.5f;
                    if (attackingUnit != null)
                    {
                        // The attacker's combo stage picks the reaction: stage 1 flinches with
                        // another 2.2 speed (4.4 in all), stage 2 knocks down (hit() later plays
                        // the get-up), and others flinch. A null attacker flinches with the extra
                        // speed.
                        switch (attackingUnit.comboStage)
                        {
                            case 1:
                                {
                                    takingDamage.Rotation = currentAnimation.Rotation;
                                    currentAnimation = takingDamage;
                                    moveSpeed += 2.2f;
                                    break;
                                }
                            case 2:
                                {
                                    knockedDown.Rotation = currentAnimation.Rotation;
                                    getUp.Rotation = currentAnimation.Rotation;
                                    knockedDown.Reset();
                                    currentAnimation = knockedDown;
                                    break;
                                }
                            default:
                                {
                                    takingDamage.Rotation = currentAnimation.Rotation;
                                    currentAnimation = takingDamage;
                                    break;
                                }
                        }
                    }
                    else
                    {
                        takingDamage.Rotation = currentAnimation.Rotation;
                        currentAnimation = takingDamage;
                        moveSpeed += 2.2f;
                    }
                }
                // Also cancels this player's own combo and imposes the full attack cooldown.
                comboStage = 0;
                attacktimer = attacktimerMax;
                gamePlay.damageDisplay.Add(new DamageDisplay(collisionCenter, damage, color, direction));
                GamePad.SetVibration(playerIndex, .8f, .8f);

            }
            else if (unitState == UnitState.Defending)
            {
                // Example: with infernalShield 0.5, 9 damage becomes (int)4.5 = 4.
                double temp = damage * infernalShield;
                damage = (int)temp;
                if (gamePlay.game1.godMode == false)
                {
                    HP -= damage;
                }

                if (HP < 1)
                {
                    gamePlay.PlaySoundAtLoc(DyingSound, collisionCenter);
                    channel = 2;
                    deathTimer = 20f;
                }
                else
                {

                    if (gamePlay.random.Next(101) < 50)
                    {
                        gamePlay.Play2SoundsAtLocRandomPitch(TakeDamSound1, ComContent.KnightHit1, collisionCenter);
                    }
                    else
                    {
                        gamePlay.Play2SoundsAtLocRandomPitch(TakeDamSound2, ComContent.KnightHit2, collisionCenter);
                    }
                    channel = 1;
                }

                unitState = UnitState.HitWhileDefending;
                // The division runs left to right: direction / (knock-back effect + 100) / 100, so
                // an effect of 0 scales the push by 1 / 10000.
                movingDirection = direction * new Vector2(1f, -1f)/ (playerData.Might_Defense_Effect_ReduceKnockBack + 100) /100.0f;
                wasHitTimer = 0.1f;
                // Same left-to-right order: 2.2 / (penalty effect + 100) / 100, so an effect of 0
                // gives 0.00022; hit() sets the quarter block speed when the 0.1 second timer
                // ends.
                moveSpeed = 2.2f/ (playerData.Might_Defense_Effect_SpeedPenaltyReduction + 100) / 100.0f;
                gamePlay.damageDisplay.Add(new DamageDisplay(collisionCenter, damage, color, direction));
                GamePad.SetVibration(playerIndex, .45f, .45f);
            }
            else if (unitState == UnitState.Attacking || unitState == UnitState.RangeAttacking)
            {
                // Only a boss can damage an attacking player. Its damage is divided by 4 in
                // integers, so 7 becomes 1 and anything below 4 does nothing.
                if (attackingUnit != null)
                {
                    if (attackingUnit.isBoss)
                    {
                        damage = damage / 4;
                        if (damage > 0)
                        {
                            HP -= damage;
                            if (HP < 1)
                            {
                                gamePlay.PlaySoundAtLoc(DyingSound, collisionCenter);
                                channel = 2;
                                deathTimer = 20f;
                            }
                            else
                            {

                                if (gamePlay.random.Next(101) < 50)
                                {
                                    gamePlay.Play2SoundsAtLocRandomPitch(TakeDamSound1, ComContent.KnightHit1, collisionCenter);
                                }
                                else
                                {
                                    gamePlay.Play2SoundsAtLocRandomPitch(TakeDamSound2, ComContent.KnightHit2, collisionCenter);
                                }
                                channel = 1;
                                gamePlay.damageDisplay.Add(new DamageDisplay(collisionCenter, damage, color, direction));
                                // A boss hit at its combo stage 2 knocks an attacking player down
                                // on half the rolls of Next(100).
                                if (attackingUnit.comboStage == 2)
                                {
                                    if (gamePlay.random.Next(100) < 50)
                                    {
                                        velocity = Vector2.Zero;
                                        unitState = UnitState.Hit;
                                        knockedDown.Rotation = currentAnimation.Rotation;
                                        getUp.Rotation = currentAnimation.Rotation;
                                        knockedDown.Reset();
                                        currentAnimation = knockedDown;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // 0 also covers states with no handling here, such as Hit, Dead and both super
            // attacks.
            return channel;
        }

        /// <summary>
        /// Has the EventHandler signature so it can be attached to an event. Each call adds 22 to
        /// the pool, clamped to CorruptionMax: at a max of 1300, a pool of 1290 becomes 1300, not
        /// 1312.
        /// </summary>
        public void AddSoul(object sender, System.EventArgs e)
        {
            Corruption += 22;
            if (Corruption > CorruptionMax)
            {
                Corruption = CorruptionMax;
            }
        }


    }
}
