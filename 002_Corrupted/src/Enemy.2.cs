/*
 * Builds an Enemy from an EnemyData record. It first scales the record's health, damage range and
 * move rate by the current Game1.gameDifficulty. It then turns eColor and animation into content
 * asset names and per-frame rectangle tables. A colour switch produces a folder-and-prefix
 * fragment that the matching animation branch splices into each asset name, and every frame array
 * is paired with an origin array of the same length. After the branch, the shared step loads the
 * textures through game1.Content; Princess instead loads only its idle and walk sheets and returns
 * early.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using MyDataTypes;

namespace Corrupted
{
    public partial class Enemy : Unit
    {

        /// <summary>
        /// Float timer that every new instance starts at 1. The constructor below never changes it,
        /// so any other value has to be set after construction.
        /// </summary>
        private float waitingTimer = 1;
        /// <summary>
        /// Created empty for each instance, so two enemies never share one list. The constructor
        /// adds no rectangles to it.
        /// </summary>
        private List<Rectangle> attackA = new List<Rectangle>();
        /// <summary>
        /// Takes game1 only to reach its Content manager, which loads every texture. The steps run
        /// in a fixed order: scale the stats, choose the colour fragment, fill the frame tables in
        /// one animation branch, then load. Because loading happens here, the content pipeline must
        /// be ready before an Enemy is built. Every composed asset name must also exist, or
        /// ContentManager.Load throws and the enemy is never created.
        /// </summary>
        public Enemy(Game1 game1, EnemyData _enemyData) 
        {
            // Stored first, because the difficulty switch reads and rewrites the stat fields
            // through enemyData, and the later branches read eColor, animation and hasRangedAttack
            // from it.
            enemyData = _enemyData;


            // Only Normal and Hard have cases and there is no default, so any other difficulty
            // leaves the stats exactly as given. The scaling runs once for each constructor call.
            switch (Game1.gameDifficulty)
            {
                case Game1.Difficulty.Normal:
                    // Each stat is multiplied in double and truncated toward zero by the int cast.
                    // Health 15 gives 22.5 and becomes 22; damage 3 gives 4.5 and becomes 4. Min
                    // and max use the same factor, and truncation never reverses order, so a min
                    // no larger than max stays no larger.
                    enemyData.health = (int)(1.50 * enemyData.health);
                    enemyData.minMeleeDamage = (int)(1.50 * enemyData.minMeleeDamage);
                    enemyData.minRangedDamage = (int)(1.50 * enemyData.minRangedDamage);
                    enemyData.maxMeleeDamage = (int)(1.50 * enemyData.maxMeleeDamage);
                    enemyData.maxRangedDamage = (int)(1.50 * enemyData.maxRangedDamage);
                    // moveRate is widened to double for the 1.125 product and cast back to float.
                    // A moveRate of 2 becomes 2.25, so Normal enemies move an eighth faster while
                    // hitting half again as hard.
                    enemyData.moveRate = (float)(1.125 * enemyData.moveRate);
                    break;
                case Game1.Difficulty.Hard:
                    // Hard doubles health and both damage bounds. With an integer factor the
                    // product is already whole, so the cast changes nothing: 15 health becomes
                    // exactly 30 and a 3 to 5 damage range becomes 6 to 10.
                    enemyData.health = (int)(2 * enemyData.health);
                    enemyData.minMeleeDamage = (int)(2 * enemyData.minMeleeDamage);
                    enemyData.minRangedDamage = (int)(2 * enemyData.minRangedDamage);
                    enemyData.maxMeleeDamage = (int)(2 * enemyData.maxMeleeDamage);
                    enemyData.maxRangedDamage = (int)(2 * enemyData.maxRangedDamage);
                    // Hard raises movement by a quarter: a moveRate of 2 becomes 2.5, against 2.25
                    // on Normal.
                    enemyData.moveRate = (float)(1.25 * enemyData.moveRate);
                    break;
            }

            //**set up reference strings,normal and attack animations go here, the special ones are in their if statements later
            string idle = "";
            // Each name starts empty, and a branch overwrites only the names it uses. A name no
            // branch touched therefore still holds its starting value when the shared load step
            // tests it.
            string moving = "";
            string textureNameAttack1 = "";
            string textureNameAttack2 = "";
            // Only the Ranger and the three Knight branches assign this name, so only those
            // animations pass the non-empty test before the ranged sheet is loaded.
            string textureNameRAttack = "";
            string textureNameHit = "";
            string textureName = "";
            string textureNameRDefend = "";
            // KnightSwordShield, KnightMace and Host assign a block name here. Whether
            // textures.defend is actually loaded is decided by the animation test near the end,
            // not by this string.
            string textureNameBlock = "";

            // Fallback fragment for any eColor that the switch below does not list. With it, the
            // Host idle path "Enemy/Host" + "/" + "idle" becomes "Enemy/Host/idle".
            string color = "/";

            // Produces the fragment that sits between a character folder and a file stem, for
            // example "/red/red-". Some colour and animation pairs are redirected: the inner if
            // statements replace the fragment with a different folder or with the bare "/" root.
            switch (enemyData.eColor)
            {
                case EnemyData.EColor.Blue:
                    color = "/blue/blue-";
                    // A blue pickaxe villager uses the lightblue folder, giving
                    // "Enemy/VillagePickAxe/lightblue/lightblue-VillagePickAxe-idle". A blue axe
                    // villager keeps "/blue/blue-".
                    if (enemyData.animation == EnemyData.Animations.VillagePick)
                        color = "/lightblue/lightblue-";
                    // Each case ends with break, so a pair is redirected only by the if statements
                    // inside its own case.
                    break;
                case EnemyData.EColor.Red:
                    color = "/red/red-";
                    // A red axe villager loads from the green folder. A red pickaxe villager keeps
                    // "/red/red-", because only VillagerAxe is tested here.
                    if (enemyData.animation == EnemyData.Animations.VillagerAxe)
                        color = "/green/green-";
                    else if (enemyData.animation == EnemyData.Animations.Ranger)
                    {
                        // A red Ranger falls back to the root folder, so its idle asset is
                        // "Enemy/ranger/ranger-idle". Red Knights and Hosts still use "/red/red-".
                        color = "/";
                    }
                    break;
                case EnemyData.EColor.Yellow:
                    color = "/Yellow/Yellow-";
                    // Yellow keeps its capitalised folder for Ranger, Knight and Host, but both
                    // villager types drop to the root folder.
                    if (enemyData.animation == EnemyData.Animations.VillagerAxe || enemyData.animation == EnemyData.Animations.VillagePick)
                    {
                        color = "/";
                    }
                    break;
                case EnemyData.EColor.Black:
                    // Black has no override for any animation, so every animation looks in
                    // "/Black/Black-", villagers included.
                    color = "/Black/Black-";
                    break;
                case EnemyData.EColor.Purple:
                    color = "/Purple/Purple-";
                    // Purple uses the same villager rule as Yellow: axe and pickaxe villagers fall
                    // back to "/", and the others use "/Purple/Purple-".
                    if (enemyData.animation == EnemyData.Animations.VillagerAxe || enemyData.animation == EnemyData.Animations.VillagePick)
                        color = "/";
                    break;
                case EnemyData.EColor.Orange:
                    color = "/Orange/Orange-";
                    // Orange applies the same villager rule again, so only non-villager orange
                    // enemies load from the Orange folder.
                    if (enemyData.animation == EnemyData.Animations.VillagerAxe || enemyData.animation == EnemyData.Animations.VillagePick)
                        color = "/";

                    break;
            }

            // Each branch builds its names as folder + colour fragment + stem. A Black axe
            // villager's idle becomes "Enemy/VillageAxe/Black/Black-VillageAxe-idle". The chain is
            // else-if, so exactly one branch fills the names and tables, or none if the animation
            // matches none.
            if (enemyData.animation == EnemyData.Animations.VillagerAxe)
            {

                idle = "Enemy/VillageAxe" + color + "VillageAxe-idle";
                moving = "Enemy/VillageAxe" + color + "VillageAxe-moving";
                // attack1 and attack2 end up in textures.attacking and textures.attacking2. Their
                // frame tables are the LeftSlash and RightSlash arrays filled below.
                textureNameAttack1 = "Enemy/VillageAxe" + color + "VillageAxe-attack1";
                textureNameAttack2 = "Enemy/VillageAxe" + color + "VillageAxe-attack2";
                textureNameHit = "Enemy/VillageAxe" + color + "VillageAxe-takedamage";
                // textureName holds the knockdown sheet and textureNameRDefend holds the get-up
                // sheet. The shared step loads them into textures.knockdown and textures.getup, so
                // swapping these two names would swap those animations.
                textureName = "Enemy/VillageAxe" + color + "VillageAxe-knockdown";
                textureNameRDefend = "Enemy/VillageAxe" + color + "VillageAxe-getup";


                #region animation frames for axe
                // The frames sit side by side on one row with y at 0, and each x is the previous x
                // plus the previous width plus 1: 0 + 93 + 1 = 94, then 94 + 102 + 1 = 197. Each
                // width and height fits one pose, so the rectangles differ in size. There are 14
                // frames.
                LeftSlashanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 93, 93),
            new Rectangle(0 +  94, 0, 102, 104),
            new Rectangle(0 +  197, 0, 115, 88),
            new Rectangle(0 +  313, 0, 140, 80),
            new Rectangle(0 +  454, 0, 102, 130),
            new Rectangle(0 +  557, 0, 75, 131),
            new Rectangle(0 +  633, 0, 106, 107),
            new Rectangle(0 +  740, 0, 106, 90),
            new Rectangle(0 +  847, 0, 98, 90),
            new Rectangle(0 +  946, 0, 88, 88),
            new Rectangle(0 +  1035, 0, 86, 91),
            new Rectangle(0 +  1122, 0, 82, 72),
            new Rectangle(0 +  1205, 0, 76, 79),
            new Rectangle(0 +  1282, 0, 66, 83),};



                // One origin per LeftSlash frame, 14 in all, matched by index. The "0 +" terms add
                // nothing, so the first origin is (40, 31). The origin moves as the frame size
                // changes, for example (45, 88) inside the fifth frame, which is 102 by 130.
                LeftSlashanimationOrigin = new Vector2[]{
            new Vector2( 0 +  40,  0 +  31),
            new Vector2( 0 +  40,  0 +  31),
            new Vector2( 0 +  41,  0 +  31),
            new Vector2( 0 +  42,  0 +  43),
            new Vector2( 0 +  45,  0 +  88),
            new Vector2( 0 +  48,  0 +  83),
            new Vector2( 0 +  82,  0 +  48),
            new Vector2( 0 +  85,  0 +  26),
            new Vector2( 0 +  80,  0 +  26),
            new Vector2( 0 +  72,  0 +  26),
            new Vector2( 0 +  71,  0 +  26),
            new Vector2( 0 +  61,  0 +  31),
            new Vector2( 0 +  46,  0 +  54),
            new Vector2( 0 +  34,  0 +  58),};


                // The axe's right slash has 16 frames against 14 for the left, so anything
                // stepping through these tables must bound its index by each array's own Length.
                RightSlashanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 60, 92),
            new Rectangle(0 +  61, 0, 66, 76),
            new Rectangle(0 +  128, 0, 85, 79),
            new Rectangle(0 +  214, 0, 85, 91),
            new Rectangle(0 +  300, 0, 80, 86),
            new Rectangle(0 +  381, 0, 100, 71),
            new Rectangle(0 +  482, 0, 126, 72),
            new Rectangle(0 +  609, 0, 127, 75),
            new Rectangle(0 +  737, 0, 117, 90),
            new Rectangle(0 +  855, 0, 107, 97),
            new Rectangle(0 +  963, 0, 113, 85),
            new Rectangle(0 +  1077, 0, 117, 78),
            new Rectangle(0 +  1195, 0, 118, 78),
            new Rectangle(0 +  1314, 0, 118, 77),
            new Rectangle(0 +  1433, 0, 119, 74),
            new Rectangle(0 +  1553, 0, 119, 76),};

                // Sixteen origins, one per right-slash frame. From the sixth frame on, x stays
                // between 20 and 22 while the frames widen to as much as 119, so the extra width
                // lies to the right of the origin point.
                RightSlashanimationOrigin = new Vector2[]{
            new Vector2( 0 +  39,  0 +  28),
            new Vector2( 0 +  45,  0 +  30),
            new Vector2( 0 +  59,  0 +  47),
            new Vector2( 0 +  36,  0 +  65),
            new Vector2( 0 +  22,  0 +  57),
            new Vector2( 0 +  20,  0 +  37),
            new Vector2( 0 +  20,  0 +  29),
            new Vector2( 0 +  20,  0 +  30),
            new Vector2( 0 +  21,  0 +  28),
            new Vector2( 0 +  22,  0 +  28),
            new Vector2( 0 +  22,  0 +  28),
            new Vector2( 0 +  22,  0 +  31),
            new Vector2( 0 +  22,  0 +  31),
            new Vector2( 0 +  22,  0 +  30),
            new Vector2( 0 +  22,  0 +  28),
            new Vector2( 0 +  22,  0 +  31),};

                // Eleven get-up frames packed the same way, with 141 = 0 + 140 + 1. The first
                // frame, 140 by 136, is much larger than the last, 56 by 59.
                GetUpanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 140, 136),
            new Rectangle(0 +  141, 0, 146, 128),
            new Rectangle(0 +  288, 0, 152, 99),
            new Rectangle(0 +  441, 0, 156, 106),
            new Rectangle(0 +  598, 0, 157, 111),
            new Rectangle(0 +  756, 0, 146, 94),
            new Rectangle(0 +  903, 0, 127, 61),
            new Rectangle(0 +  1031, 0, 116, 49),
            new Rectangle(0 +  1148, 0, 102, 71),
            new Rectangle(0 +  1251, 0, 67, 81),
            new Rectangle(0 +  1319, 0, 56, 59),
};
                // Eleven origins in frame order; y falls to 29 in the third frame and then moves
                // between 28 and 57 as the pose changes.
                GetUpanimationOrigin = new Vector2[]{
            new Vector2( 0 +  60,  0 +  57),
            new Vector2( 0 +  64,  0 +  50),
            new Vector2( 0 +  66,  0 +  29),
            new Vector2( 0 +  67,  0 +  41),
            new Vector2( 0 +  66,  0 +  55),
            new Vector2( 0 +  61,  0 +  54),
            new Vector2( 0 +  53,  0 +  35),
            new Vector2( 0 +  48,  0 +  28),
            new Vector2( 0 +  42,  0 +  38),
            new Vector2( 0 +  33,  0 +  49),
            new Vector2( 0 +  27,  0 +  36),};

                // Fifteen idle frames whose widths stay between 59 and 62 pixels. The last frame
                // has the same size as the first, 59 by 73.
                IdleanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 59, 73),
            new Rectangle(0 +  60, 0, 59, 73),
            new Rectangle(0 +  120, 0, 60, 71),
            new Rectangle(0 +  181, 0, 60, 71),
            new Rectangle(0 +  242, 0, 61, 71),
            new Rectangle(0 +  304, 0, 62, 70),
            new Rectangle(0 +  367, 0, 62, 68),
            new Rectangle(0 +  430, 0, 62, 68),
            new Rectangle(0 +  493, 0, 62, 68),
            new Rectangle(0 +  556, 0, 62, 70),
            new Rectangle(0 +  619, 0, 61, 71),
            new Rectangle(0 +  681, 0, 60, 71),
            new Rectangle(0 +  742, 0, 60, 71),
            new Rectangle(0 +  803, 0, 59, 72),
            new Rectangle(0 +  863, 0, 59, 73),
            };
                // The origins move from (29, 46) to (32, 39) and back to (29, 46), following the
                // frame heights, so going from the last entry back to the first causes no jump.
                IdleanimationOrigin = new Vector2[]{
            new Vector2( 0 +  29,  0 +  46),
            new Vector2( 0 +  29,  0 +  46),
            new Vector2( 0 +  30,  0 +  44),
            new Vector2( 0 +  30,  0 +  43),
            new Vector2( 0 +  31,  0 +  42),
            new Vector2( 0 +  32,  0 +  41),
            new Vector2( 0 +  32,  0 +  39),
            new Vector2( 0 +  32,  0 +  39),
            new Vector2( 0 +  32,  0 +  39),
            new Vector2( 0 +  32,  0 +  41),
            new Vector2( 0 +  31,  0 +  42),
            new Vector2( 0 +  30,  0 +  43),
            new Vector2( 0 +  30,  0 +  44),
            new Vector2( 0 +  29,  0 +  45),
            new Vector2( 0 +  29,  0 +  46),};
                // Sixteen knockdown frames, written on one line. The count matters because
                // KDDepths, set in the shared step, also has 16 entries.
                KnockDownanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 115, 57),new Rectangle(0 +  116, 0, 130, 78),new Rectangle(0 +  247, 0, 142, 163),new Rectangle(0 +  390, 0, 138, 178),new Rectangle(0 +  529, 0, 144, 166),new Rectangle(0 +  674, 0, 130, 155),new Rectangle(0 +  805, 0, 110, 137),new Rectangle(0 +  916, 0, 98, 121),new Rectangle(0 +  1015, 0, 96, 111),new Rectangle(0 +  1112, 0, 106, 112),new Rectangle(0 +  1219, 0, 122, 118),new Rectangle(0 +  1342, 0, 140, 131),new Rectangle(0 +  1483, 0, 107, 133),new Rectangle(0 +  1591, 0, 122, 133),new Rectangle(0 +  1714, 0, 142, 135),new Rectangle(0 +  1857, 0, 140, 136),};

                // Sixteen knockdown origins, one per frame. The pickaxe branch repeats these same
                // values.
                KnockDownanimationOrigin = new Vector2[]{
            new Vector2( 0 +  42,  0 +  23),new Vector2( 0 +  46,  0 +  27),new Vector2( 0 +  51,  0 +  73),new Vector2( 0 +  56,  0 +  70),new Vector2( 0 +  55,  0 +  59),new Vector2( 0 +  51,  0 +  54),new Vector2( 0 +  44,  0 +  44),new Vector2( 0 +  39,  0 +  37),new Vector2( 0 +  40,  0 +  33),new Vector2( 0 +  47,  0 +  36), new Vector2( 0 +  57,  0 +  39),new Vector2( 0 +  59,  0 +  52),new Vector2( 0 +  57,  0 +  55),new Vector2( 0 +  58,  0 +  55),new Vector2( 0 +  60,  0 +  56),new Vector2( 0 +  60,  0 +  57),};

                // Sixteen walk frames, 61 to 64 wide and 71 to 96 high. The x values follow the
                // +width+1 packing, for example 62 = 0 + 61 + 1.
                WalkanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 61, 78),new Rectangle(0 +  62, 0, 61, 78),new Rectangle(0 +  124, 0, 61, 81),new Rectangle(0 +  186, 0, 61, 86),new Rectangle(0 +  248, 0, 61, 93),new Rectangle(0 +  310, 0, 61, 96),new Rectangle(0 +  372, 0, 62, 95),new Rectangle(0 +  435, 0, 63, 94),new Rectangle(0 +  499, 0, 62, 88),new Rectangle(0 +  562, 0, 63, 71),new Rectangle(0 +  626, 0, 64, 78),new Rectangle(0 +  691, 0, 62, 91),new Rectangle(0 +  754, 0, 62, 96),new Rectangle(0 +  817, 0, 62, 91),new Rectangle(0 +  880, 0, 61, 83),new Rectangle(0 +  942, 0, 62, 83),
            };

                // One origin per walk frame. x stays between 30 and 32 and y between 41 and 46, so
                // the anchor barely moves while the frame height changes.
                WalkanimationOrigin = new Vector2[]{
            new Vector2( 0 +  30,  0 +  42),new Vector2( 0 +  30,  0 +  43),new Vector2( 0 +  30,  0 +  44),new Vector2( 0 +  30,  0 +  45),new Vector2( 0 +  30,  0 +  46),new Vector2( 0 +  30,  0 +  45),new Vector2( 0 +  30,  0 +  43),new Vector2( 0 +  31,  0 +  43),new Vector2( 0 +  31,  0 +  43),new Vector2( 0 +  31,  0 +  42),new Vector2( 0 +  32,  0 +  41),new Vector2( 0 +  31,  0 +  42),new Vector2( 0 +  31,  0 +  43),new Vector2( 0 +  31,  0 +  43),new Vector2( 0 +  30,  0 +  42),new Vector2( 0 +  31,  0 +  42),
            };
                // Seven take-damage frames packed as elsewhere, for example 124 + 131 + 1 = 256.
                // They are short and wide, 49 to 86 high.
                TakeDamageanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 123, 49),
            new Rectangle(0 +  124, 0, 131, 57),
            new Rectangle(0 +  256, 0, 136, 66),
            new Rectangle(0 +  393, 0, 148, 73),
            new Rectangle(0 +  542, 0, 147, 86),
            new Rectangle(0 +  690, 0, 141, 73),
            new Rectangle(0 +  832, 0, 122, 54),                 
  };
                // Seven origins, one per take-damage frame; y climbs from 13 to 28 and falls back
                // to 19.
                TakeDamageanimationOrigin = new Vector2[]{
            new Vector2( 0 +  47,  0 +  13),
            new Vector2( 0 +  49,  0 +  18),
            new Vector2( 0 +  51,  0 +  24),
            new Vector2( 0 +  58,  0 +  26),
            new Vector2( 0 +  58,  0 +  28),
            new Vector2( 0 +  56,  0 +  25),
            new Vector2( 0 +  50,  0 +  19),};
                #endregion
            }
            else if (enemyData.animation == EnemyData.Animations.VillagePick)
            {
                // Same stem pattern as the axe, with "VillagePickAxe" as both folder and prefix.
                // textureNameRAttack and textureNameBlock stay empty for this animation, so
                // neither ranged nor defend sheet is loaded.
                idle = "Enemy/VillagePickAxe" + color + "VillagePickAxe-idle";
                moving = "Enemy/VillagePickAxe" + color + "VillagePickAxe-moving";
                textureNameAttack1 = "Enemy/VillagePickAxe" + color + "VillagePickAxe-attack1";
                textureNameAttack2 = "Enemy/VillagePickAxe" + color + "VillagePickAxe-attack2";
                textureNameHit = "Enemy/VillagePickAxe" + color + "VillagePickAxe-takedamage";
                textureName = "Enemy/VillagePickAxe" + color + "VillagePickAxe-knockdown";
                textureNameRDefend = "Enemy/VillagePickAxe" + color + "VillagePickAxe-getup";

                #region animations for pickaxe
                #region pickaxe left slash
                // Pickaxe left slash, 14 frames, generally larger than the axe's; the sixth is 96
                // by 153. The packing holds: 197 + 134 + 1 = 332.
                LeftSlashanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 93, 112),
            new Rectangle(0 +  94, 0, 102, 123),
            new Rectangle(0 +  197, 0, 134, 110),
            new Rectangle(0 +  332, 0, 157, 80),
            new Rectangle(0 +  490, 0, 126, 150),
            new Rectangle(0 +  617, 0, 96, 153),
            new Rectangle(0 +  714, 0, 124, 137),
            new Rectangle(0 +  839, 0, 123, 119),
            new Rectangle(0 +  963, 0, 117, 99),
            new Rectangle(0 +  1081, 0, 106, 88),
            new Rectangle(0 +  1188, 0, 103, 100),
            new Rectangle(0 +  1292, 0, 92, 78),
            new Rectangle(0 +  1385, 0, 76, 96),
            new Rectangle(0 +  1462, 0, 66, 102),};



                // The first four origins equal the axe's. Later ones sit lower and further right,
                // for example (45, 108) against the axe's (45, 88) in frame five.
                LeftSlashanimationOrigin = new Vector2[]{
            new Vector2( 0 +  40,  0 +  31),
            new Vector2( 0 +  40,  0 +  31),
            new Vector2( 0 +  41,  0 +  31),
            new Vector2( 0 +  42,  0 +  43),
            new Vector2( 0 +  45,  0 +  108),
            new Vector2( 0 +  69,  0 +  105),
            new Vector2( 0 +  100,  0 +  78),
            new Vector2( 0 +  102,  0 +  55),
            new Vector2( 0 +  99,  0 +  35),
            new Vector2( 0 +  90,  0 +  26),
            new Vector2( 0 +  88,  0 +  35),
            new Vector2( 0 +  71,  0 +  37),
            new Vector2( 0 +  46,  0 +  71),
            new Vector2( 0 +  34,  0 +  77),};
                #endregion
                #region pickaxe right slash
                // Sixteen right-slash frames that widen from 68 to 138 pixels, so later frames are
                // about twice as wide as the first.
                RightSlashanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 68, 109),
            new Rectangle(0 +  69, 0, 84, 98),
            new Rectangle(0 +  154, 0, 102, 79),
            new Rectangle(0 +  257, 0, 90, 111),
            new Rectangle(0 +  348, 0, 86, 103),
            new Rectangle(0 +  435, 0, 121, 93),
            new Rectangle(0 +  557, 0, 144, 80),
            new Rectangle(0 +  702, 0, 144, 79),
            new Rectangle(0 +  847, 0, 136, 104),
            new Rectangle(0 +  984, 0, 127, 114),
            new Rectangle(0 +  1112, 0, 130, 96),
            new Rectangle(0 +  1243, 0, 134, 78),
            new Rectangle(0 +  1378, 0, 135, 78),
            new Rectangle(0 +  1514, 0, 137, 77),
            new Rectangle(0 +  1652, 0, 137, 74),
            new Rectangle(0 +  1790, 0, 138, 76),};

                // Sixteen origins. From the fifth entry on they equal the axe's right-slash
                // origins; the first four differ.
                RightSlashanimationOrigin = new Vector2[]{
            new Vector2( 0 +  39,  0 +  28),
            new Vector2( 0 +  63,  0 +  30),
            new Vector2( 0 +  76,  0 +  47),
            new Vector2( 0 +  41,  0 +  85),
            new Vector2( 0 +  22,  0 +  74),
            new Vector2( 0 +  20,  0 +  59),
            new Vector2( 0 +  20,  0 +  37),
            new Vector2( 0 +  20,  0 +  30),
            new Vector2( 0 +  21,  0 +  28),
            new Vector2( 0 +  22,  0 +  28),
            new Vector2( 0 +  22,  0 +  28),
            new Vector2( 0 +  22,  0 +  31),
            new Vector2( 0 +  22,  0 +  31),
            new Vector2( 0 +  22,  0 +  30),
            new Vector2( 0 +  22,  0 +  28),
            new Vector2( 0 +  22,  0 +  31),};
                #endregion
                #region pickaxe get up
                // The first rectangle is written without "0 +" but still starts at (0, 0). There
                // are 11 frames, and the next x is 156 = 0 + 155 + 1.
                GetUpanimationFrame = new Rectangle[]{
            new Rectangle(0, 0, 155, 136),
            new Rectangle(0 +  156, 0, 161, 132),
            new Rectangle(0 +  318, 0, 170, 114),
            new Rectangle(0 +  489, 0, 175, 127),
            new Rectangle(0 +  665, 0, 179, 130),
            new Rectangle(0 +  845, 0, 167, 97),
            new Rectangle(0 +  1013, 0, 146, 61),
            new Rectangle(0 +  1160, 0, 131, 52),
            new Rectangle(0 +  1292, 0, 114, 78),
            new Rectangle(0 +  1407, 0, 67, 98),
            new Rectangle(0 +  1475, 0, 64, 73),
};
                // The first seven get-up origins equal the axe's. The last four differ only in y,
                // for example (33, 66) against (33, 49).
                GetUpanimationOrigin = new Vector2[]{
            new Vector2( 0 +  60,  0 +  57),
            new Vector2( 0 +  64,  0 +  50),
            new Vector2( 0 +  66,  0 +  29),
            new Vector2( 0 +  67,  0 +  41),
            new Vector2( 0 +  66,  0 +  55),
            new Vector2( 0 +  61,  0 +  54),
            new Vector2( 0 +  53,  0 +  35),
            new Vector2( 0 +  48,  0 +  31),
            new Vector2( 0 +  42,  0 +  45),
            new Vector2( 0 +  33,  0 +  66),
            new Vector2( 0 +  35,  0 +  50),
};
                #endregion
                #region pickaxe idle
                // Fifteen idle frames, 64 to 71 wide and 88 to 93 high. The first and last are
                // both 64 by 93.
                IdleanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 64, 93),
            new Rectangle(0 +  65, 0, 64, 93),
            new Rectangle(0 +  130, 0, 65, 92),
            new Rectangle(0 +  196, 0, 67, 92),
            new Rectangle(0 +  264, 0, 68, 91),
            new Rectangle(0 +  333, 0, 69, 89),
            new Rectangle(0 +  403, 0, 70, 89),
            new Rectangle(0 +  474, 0, 71, 88),
            new Rectangle(0 +  546, 0, 70, 89),
            new Rectangle(0 +  617, 0, 69, 89),
            new Rectangle(0 +  687, 0, 68, 91),
            new Rectangle(0 +  756, 0, 67, 92),
            new Rectangle(0 +  824, 0, 65, 92),
            new Rectangle(0 +  890, 0, 64, 92),
            new Rectangle(0 +  955, 0, 64, 93),
            };
                // The origins go from (34, 66) to (41, 59) at the middle frame and back to (34,
                // 66), following the frame widths.
                IdleanimationOrigin = new Vector2[]{
            new Vector2( 0 +  34,  0 +  66),
            new Vector2( 0 +  34,  0 +  66),
            new Vector2( 0 +  35,  0 +  65),
            new Vector2( 0 +  37,  0 +  64),
            new Vector2( 0 +  38,  0 +  62),
            new Vector2( 0 +  39,  0 +  60),
            new Vector2( 0 +  40,  0 +  60),
            new Vector2( 0 +  41,  0 +  59),
            new Vector2( 0 +  40,  0 +  60),
            new Vector2( 0 +  39,  0 +  60),
            new Vector2( 0 +  38,  0 +  62),
            new Vector2( 0 +  37,  0 +  64),
            new Vector2( 0 +  35,  0 +  65),
            new Vector2( 0 +  34,  0 +  65),
            new Vector2( 0 +  34,  0 +  66),};
                #endregion
                #region pickaxe knockdown
                // Sixteen knockdown frames; most are wider than the axe's, for example 131 against
                // 115 in the first.
                KnockDownanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 131, 57),new Rectangle(0 +  132, 0, 148, 78),new Rectangle(0 +  281, 0, 164, 163),new Rectangle(0 +  446, 0, 160, 178),new Rectangle(0 +  607, 0, 153, 166),new Rectangle(0 +  761, 0, 144, 155),new Rectangle(0 +  906, 0, 132, 137),new Rectangle(0 +  1039, 0, 119, 121),new Rectangle(0 +  1159, 0, 115, 111),new Rectangle(0 +  1275, 0, 125, 112),new Rectangle(0 +  1401, 0, 141, 119),new Rectangle(0 +  1543, 0, 155, 131),new Rectangle(0 +  1699, 0, 117, 153),new Rectangle(0 +  1817, 0, 140, 153),new Rectangle(0 +  1958, 0, 162, 141),new Rectangle(0 +  2121, 0, 155, 136),};

                // Identical to the axe's knockdown origins, even though the frame sizes differ.
                KnockDownanimationOrigin = new Vector2[]{
            new Vector2( 0 +  42,  0 +  23),new Vector2( 0 +  46,  0 +  27),new Vector2( 0 +  51,  0 +  73),new Vector2( 0 +  56,  0 +  70),new Vector2( 0 +  55,  0 +  59),new Vector2( 0 +  51,  0 +  54),new Vector2( 0 +  44,  0 +  44),new Vector2( 0 +  39,  0 +  37),new Vector2( 0 +  40,  0 +  33),new Vector2( 0 +  47,  0 +  36), new Vector2( 0 +  57,  0 +  39),new Vector2( 0 +  59,  0 +  52),new Vector2( 0 +  57,  0 +  55),new Vector2( 0 +  58,  0 +  55),new Vector2( 0 +  60,  0 +  56),new Vector2( 0 +  60,  0 +  57),};
                #endregion
                #region pickaxe walk
                // Sixteen walk frames, 69 to 79 wide, with the 97-high first frame repeated as the
                // second.
                WalkanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 72, 97),new Rectangle(0 +  73, 0, 72, 97),new Rectangle(0 +  146, 0, 71, 100),new Rectangle(0 +  218, 0, 70, 106),new Rectangle(0 +  289, 0, 69, 112),new Rectangle(0 +  359, 0, 72, 115),new Rectangle(0 +  432, 0, 76, 113),new Rectangle(0 +  509, 0, 76, 112),new Rectangle(0 +  586, 0, 76, 105),new Rectangle(0 +  663, 0, 78, 88),new Rectangle(0 +  742, 0, 79, 96),new Rectangle(0 +  822, 0, 75, 110),new Rectangle(0 +  898, 0, 73, 115),new Rectangle(0 +  972, 0, 73, 110),new Rectangle(0 +  1046, 0, 72, 103),new Rectangle(0 +  1119, 0, 72, 103),
            };

                // One origin per walk frame, 16 in all; x runs from 38 to 47.
                WalkanimationOrigin = new Vector2[]{
            new Vector2( 0 +  41,  0 +  61),new Vector2( 0 +  41,  0 +  62),new Vector2( 0 +  40,  0 +  63),new Vector2( 0 +  39,  0 +  65),new Vector2( 0 +  38,  0 +  65),new Vector2( 0 +  41,  0 +  64),new Vector2( 0 +  44,  0 +  61),new Vector2( 0 +  44,  0 +  61),new Vector2( 0 +  45,  0 +  60),new Vector2( 0 +  46,  0 +  59),new Vector2( 0 +  47,  0 +  59),new Vector2( 0 +  44,  0 +  61),new Vector2( 0 +  42,  0 +  62),new Vector2( 0 +  42,  0 +  62),new Vector2( 0 +  41,  0 +  62),new Vector2( 0 +  41,  0 +  62),
            };
                #endregion
                #region pickaxe take damage

                // Seven take-damage frames, wider than the axe's: 139 to 168 pixels.
                TakeDamageanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 139, 57),
            new Rectangle(0 +  140, 0, 148, 59),
            new Rectangle(0 +  289, 0, 154, 77),
            new Rectangle(0 +  444, 0, 167, 81),
            new Rectangle(0 +  612, 0, 168, 86),
            new Rectangle(0 +  781, 0, 159, 73),
            new Rectangle(0 +  941, 0, 136, 70),                 
  };
                // Seven origins. Apart from the first and last, which differ in y, they equal the
                // axe's.
                TakeDamageanimationOrigin = new Vector2[]{
            new Vector2( 0 +  47,  0 +  21),
            new Vector2( 0 +  49,  0 +  18),
            new Vector2( 0 +  51,  0 +  24),
            new Vector2( 0 +  58,  0 +  26),
            new Vector2( 0 +  58,  0 +  28),
            new Vector2( 0 +  56,  0 +  25),
            new Vector2( 0 +  50,  0 +  35),};
                #endregion
                #endregion
            }
            else if (enemyData.animation == EnemyData.Animations.Ranger)
            {
                // The Ranger stems differ from the villagers': "walk" instead of "moving",
                // "SlashLeft" and "SlashRight" for the two attacks, and an extra "bow" sheet.
                idle = "Enemy/ranger" + color + "ranger-idle";
                moving = "Enemy/ranger" + color + "ranger-walk";
                textureNameAttack1 = "Enemy/ranger" + color + "ranger-SlashLeft";
                textureNameAttack2 = "Enemy/ranger" + color + "ranger-SlashRight";
                // Non-empty, so the shared step loads this bow sheet as textures.rAttack.
                textureNameRAttack = "Enemy/ranger" + color + "ranger-bow";
                textureNameHit = "Enemy/ranger" + color + "ranger-takedamage";
                textureName = "Enemy/ranger" + color + "ranger-knockdown";
                textureNameRDefend = "Enemy/ranger" + color + "ranger-getup";

                #region animations for bow
                
                #region bow bow
                // Seven bow frames. The width jumps from 97 to 197 at the second frame, whose x is
                // 98 = 0 + 97 + 1.
                BowanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 97, 96),
            new Rectangle(0 +  98, 0, 197, 78),
            new Rectangle(0 +  296, 0, 178, 112),
            new Rectangle(0 +  475, 0, 204, 116),
            new Rectangle(0 +  680, 0, 202, 124),
            new Rectangle(0 +  883, 0, 121, 87),
            new Rectangle(0 +  1005, 0, 110, 92),
            };

                // The first bow frame has the same 97 by 96 size as the first idle frame, and the
                // same (65, 59) origin as the idle origins below.
                BowanimationOrigin = new Vector2[]{
            new Vector2( 0 +  65,  0 +  59),
            new Vector2( 0 +  112,  0 +  52),
            new Vector2( 0 +  82,  0 +  63),
            new Vector2( 0 +  97,  0 +  64),
            new Vector2( 0 +  101,  0 +  56),
            new Vector2( 0 +  70,  0 +  49),
            new Vector2( 0 +  68,  0 +  58),
            };
                #endregion
                #region bow get up
                // Eleven get-up frames, up to 243 wide and 180 high; the packing holds, 172 = 0 +
                // 171 + 1.
                GetUpanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 171, 180),
            new Rectangle(0 +  172, 0, 174, 179),
            new Rectangle(0 +  347, 0, 223, 152),
            new Rectangle(0 +  571, 0, 234, 145),
            new Rectangle(0 +  806, 0, 243, 137),
            new Rectangle(0 +  1050, 0, 222, 99),
            new Rectangle(0 +  1273, 0, 183, 71),
            new Rectangle(0 +  1457, 0, 146, 112),
            new Rectangle(0 +  1604, 0, 119, 137),
            new Rectangle(0 +  1724, 0, 108, 111),
            new Rectangle(0 +  1833, 0, 108, 89),
};
                // Eleven origins; x swings from 64 up to 126 and back to 63.
                GetUpanimationOrigin = new Vector2[]{
            new Vector2( 0 +  64,  0 +  69),
            new Vector2( 0 +  65,  0 +  64),
            new Vector2( 0 +  105,  0 +  47),
            new Vector2( 0 +  116,  0 +  41),
            new Vector2( 0 +  126,  0 +  55),
            new Vector2( 0 +  114,  0 +  53),
            new Vector2( 0 +  90,  0 +  35),
            new Vector2( 0 +  70,  0 +  55),
            new Vector2( 0 +  59,  0 +  69),
            new Vector2( 0 +  60,  0 +  57),
            new Vector2( 0 +  63,  0 +  53),
};
                #endregion
                #region bow idle
                // Fifteen idle frames all 97 wide, so each x is a multiple of 98: 0, 98, 196, up
                // to 1372 = 14 × 98.
                IdleanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 97, 96),
            new Rectangle(0 +  98, 0, 97, 96),
            new Rectangle(0 +  196, 0, 97, 97),
            new Rectangle(0 +  294, 0, 97, 99),
            new Rectangle(0 +  392, 0, 97, 101),
            new Rectangle(0 +  490, 0, 97, 102),
            new Rectangle(0 +  588, 0, 97, 104),
            new Rectangle(0 +  686, 0, 97, 104),
            new Rectangle(0 +  784, 0, 97, 104),
            new Rectangle(0 +  882, 0, 97, 102),
            new Rectangle(0 +  980, 0, 97, 101),
            new Rectangle(0 +  1078, 0, 97, 99),
            new Rectangle(0 +  1176, 0, 97, 97),
            new Rectangle(0 +  1274, 0, 97, 95),
            new Rectangle(0 +  1372, 0, 97, 95),
            };
                // The origin stays at (65, 59) for thirteen frames and moves to (65, 58) for the
                // last two, so the figure is anchored at one point while its height changes.
                IdleanimationOrigin = new Vector2[]{
            new Vector2( 0 +  65,  0 +  59),
            new Vector2( 0 +  65,  0 +  59),
            new Vector2( 0 +  65,  0 +  59),
            new Vector2( 0 +  65,  0 +  59),
            new Vector2( 0 +  65,  0 +  59),
            new Vector2( 0 +  65,  0 +  59),
            new Vector2( 0 +  65,  0 +  59),
            new Vector2( 0 +  65,  0 +  59),
            new Vector2( 0 +  65,  0 +  59),
            new Vector2( 0 +  65,  0 +  59),
            new Vector2( 0 +  65,  0 +  59),
            new Vector2( 0 +  65,  0 +  59),
            new Vector2( 0 +  65,  0 +  59),
            new Vector2( 0 +  65,  0 +  58),
            new Vector2( 0 +  65,  0 +  58),};
                #endregion
                #region bow knockdown
                // Sixteen knockdown frames, up to 241 wide and 232 high, so KDDepths' 16 entries
                // cover this branch as well.
                KnockDownanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 147, 74),
            new Rectangle(0 +  148, 0, 166, 116),
            new Rectangle(0 +  315, 0, 189, 232),
            new Rectangle(0 +  505, 0, 210, 229),
            new Rectangle(0 +  716, 0, 224, 171),
            new Rectangle(0 +  941, 0, 230, 183),
            new Rectangle(0 +  1172, 0, 241, 214),
            new Rectangle(0 +  1414, 0, 233, 215),
            new Rectangle(0 +  1648, 0, 218, 201),
            new Rectangle(0 +  1867, 0, 209, 189),
            new Rectangle(0 +  2077, 0, 189, 190),
            new Rectangle(0 +  2267, 0, 170, 189),
            new Rectangle(0 +  2438, 0, 114, 183),
            new Rectangle(0 +  2553, 0, 156, 182),
            new Rectangle(0 +  2710, 0, 185, 181),
            new Rectangle(0 +  2896, 0, 171, 180),
            };

                // Sixteen origins in frame order; x peaks at 117 in the seventh.
                KnockDownanimationOrigin = new Vector2[]{
            new Vector2( 0 +  88,  0 +  43),
            new Vector2( 0 +  95,  0 +  53),
            new Vector2( 0 +  94,  0 +  112),
            new Vector2( 0 +  97,  0 +  115),
            new Vector2( 0 +  105,  0 +  67),
            new Vector2( 0 +  110,  0 +  72),
            new Vector2( 0 +  117,  0 +  88),
            new Vector2( 0 +  114,  0 +  85),
            new Vector2( 0 +  104,  0 +  80),
            new Vector2( 0 +  97,  0 +  82),
            new Vector2( 0 +  80,  0 +  87),
            new Vector2( 0 +  61,  0 +  77),
            new Vector2( 0 +  59,  0 +  68),
            new Vector2( 0 +  61,  0 +  68),
            new Vector2( 0 +  64,  0 +  69),
            new Vector2( 0 +  64,  0 +  69),};
                #endregion
                #region bow left slash
                // Thirteen left-slash frames, against 14 for both villagers.
                LeftSlashanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 91, 81),
            new Rectangle(0 +  92, 0, 105, 119),
            new Rectangle(0 +  198, 0, 159, 84),
            new Rectangle(0 +  358, 0, 76, 162),
            new Rectangle(0 +  435, 0, 116, 129),
            new Rectangle(0 +  552, 0, 130, 92),
            new Rectangle(0 +  683, 0, 118, 85),
            new Rectangle(0 +  802, 0, 102, 87),
            new Rectangle(0 +  905, 0, 76, 87),
            new Rectangle(0 +  982, 0, 92, 78),
            new Rectangle(0 +  1075, 0, 94, 85),
            new Rectangle(0 +  1170, 0, 86, 98),
            new Rectangle(0 +  1257, 0, 86, 108),
            };

                // Thirteen origins; the fourth, (51, 119), sits low in the tall 76 by 162 frame.
                LeftSlashanimationOrigin = new Vector2[]{
            new Vector2( 0 +  43,  0 +  28),
            new Vector2( 0 +  42,  0 +  28),
            new Vector2( 0 +  42,  0 +  41),
            new Vector2( 0 +  51,  0 +  119),
            new Vector2( 0 +  95,  0 +  67),
            new Vector2( 0 +  109,  0 +  27),
            new Vector2( 0 +  97,  0 +  25),
            new Vector2( 0 +  81,  0 +  26),
            new Vector2( 0 +  55,  0 +  28),
            new Vector2( 0 +  70,  0 +  26),
            new Vector2( 0 +  65,  0 +  43),
            new Vector2( 0 +  52,  0 +  63),
            new Vector2( 0 +  50,  0 +  74),
            };
                #endregion
                #region bow right slash
                // Ten right-slash frames, 60 to 153 wide.
                RightSlashanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 60, 109),
            new Rectangle(0 +  61, 0, 108, 89),
            new Rectangle(0 +  170, 0, 111, 123),
            new Rectangle(0 +  282, 0, 150, 91),
            new Rectangle(0 +  433, 0, 161, 98),
            new Rectangle(0 +  595, 0, 142, 116),
            new Rectangle(0 +  738, 0, 142, 101),
            new Rectangle(0 +  881, 0, 145, 98),
            new Rectangle(0 +  1027, 0, 151, 83),
            new Rectangle(0 +  1179, 0, 153, 79),
            };

                // Ten origins, one per right-slash frame.
                RightSlashanimationOrigin = new Vector2[]{
            new Vector2( 0 +  37,  0 +  25),
            new Vector2( 0 +  87,  0 +  48),
            new Vector2( 0 +  43,  0 +  94),
            new Vector2( 0 +  34,  0 +  50),
            new Vector2( 0 +  31,  0 +  51),
            new Vector2( 0 +  28,  0 +  53),
            new Vector2( 0 +  28,  0 +  53),
            new Vector2( 0 +  31,  0 +  51),
            new Vector2( 0 +  45,  0 +  40),
            new Vector2( 0 +  56,  0 +  41),
            };
                #endregion
                #region bow take damage
                // Seven take-damage frames, up to 227 wide.
                TakeDamageanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 149, 82),
            new Rectangle(0 +  150, 0, 165, 78),
            new Rectangle(0 +  316, 0, 179, 75),
            new Rectangle(0 +  496, 0, 200, 83),
            new Rectangle(0 +  697, 0, 227, 114),
            new Rectangle(0 +  925, 0, 188, 126),
            new Rectangle(0 +  1114, 0, 143, 109),                 
  };
                // Seven origins; x peaks at 112 in the fifth frame.
                TakeDamageanimationOrigin = new Vector2[]{
            new Vector2( 0 +  75,  0 +  50),
            new Vector2( 0 +  84,  0 +  42),
            new Vector2( 0 +  92,  0 +  35),
            new Vector2( 0 +  96,  0 +  39),
            new Vector2( 0 +  112,  0 +  50),
            new Vector2( 0 +  88,  0 +  36),
            new Vector2( 0 +  68,  0 +  58),};
                #endregion
                #region bow walk
                // Eight walk frames, half the villagers' 16. The blank line inside the initializer
                // has no effect.
                WalkanimationFrame = new Rectangle[]{

            new Rectangle(0 +  0, 0, 90, 91),
            new Rectangle(0 +  91, 0, 87, 98),
            new Rectangle(0 +  179, 0, 88, 120),
            new Rectangle(0 +  268, 0, 94, 134),
            new Rectangle(0 +  363, 0, 93, 129),
            new Rectangle(0 +  457, 0, 93, 117),
            new Rectangle(0 +  551, 0, 88, 111),
            new Rectangle(0 +  640, 0, 90, 96),
            };

                // Eight origins, matching the eight walk frames.
                WalkanimationOrigin = new Vector2[]{
            new Vector2( 0 +  58,  0 +  55),
            new Vector2( 0 +  56,  0 +  60),
            new Vector2( 0 +  58,  0 +  69),
            new Vector2( 0 +  65,  0 +  71),
            new Vector2( 0 +  65,  0 +  70),
            new Vector2( 0 +  64,  0 +  65),
            new Vector2( 0 +  57,  0 +  58),
            new Vector2( 0 +  58,  0 +  55),
            };
                #endregion
                #endregion 
            }
            else if (enemyData.animation == EnemyData.Animations.KnightSword)
            {
                // Knight names add a weapon suffix ("-Sword") after the action. The colour
                // fragment still goes between "Enemy/Knight" and the stem, for example
                // "Enemy/Knight/red/red-Knight-idle-Sword".
                idle = "Enemy/Knight" + color + "Knight-idle-Sword";
                moving = "Enemy/Knight" + color + "Knight-Walk-Sword";
                textureNameAttack1 = "Enemy/Knight" + color + "Knight-LeftSlash-Sword";
                textureNameAttack2 = "Enemy/Knight" + color + "Knight-RightSlash-Sword";
                // Every Knight branch points its ranged name at the same "Knight-bow" sheet, with
                // no weapon suffix.
                textureNameRAttack = "Enemy/Knight" + color + "Knight-bow";
                textureNameHit = "Enemy/Knight" + color + "Knight-takedamage-Sword";
                textureName = "Enemy/Knight" + color + "Knight-knockdown-Sword";
                textureNameRDefend = "Enemy/Knight" + color + "Knight-getup-Sword";

                #region animations for long sword
                #region swd bow
                // Twelve bow frames. The first and last both measure 87 by 68, and their origins
                // are both (46, 22). The shield and mace branches repeat these 12 frames and
                // origins unchanged.
                BowanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 87, 68),
            new Rectangle(0 +  88, 0, 91, 172),
            new Rectangle(0 +  180, 0, 197, 79),
            new Rectangle(0 +  378, 0, 195, 91),
            new Rectangle(0 +  574, 0, 178, 111),
            new Rectangle(0 +  753, 0, 204, 116),
            new Rectangle(0 +  958, 0, 203, 122),
            new Rectangle(0 +  1162, 0, 202, 124),
            new Rectangle(0 +  1365, 0, 122, 138),
            new Rectangle(0 +  1488, 0, 102, 197),
            new Rectangle(0 +  1591, 0, 91, 116),
            new Rectangle(0 +  1683, 0, 87, 68),
            };

                // Twelve origins; the second, (45, 94), sits low in the tall 91 by 172 frame.
                BowanimationOrigin = new Vector2[]{
            new Vector2( 0 +  46,  0 +  22),
            new Vector2( 0 +  45,  0 +  94),
            new Vector2( 0 +  112,  0 +  52),
            new Vector2( 0 +  97,  0 +  61),
            new Vector2( 0 +  82,  0 +  63),
            new Vector2( 0 +  97,  0 +  64),
            new Vector2( 0 +  98,  0 +  60),
            new Vector2( 0 +  101,  0 +  56),
            new Vector2( 0 +  71,  0 +  79),
            new Vector2( 0 +  50,  0 +  113),
            new Vector2( 0 +  43,  0 +  54),
            new Vector2( 0 +  46,  0 +  22),
            };
                #endregion
                #region swd get up
                // Eleven get-up frames, shrinking from 140 by 139 to 104 by 55.
                GetUpanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 140, 139),
            new Rectangle(0 +  141, 0, 145, 135),
            new Rectangle(0 +  287, 0, 150, 119),
            new Rectangle(0 +  438, 0, 151, 132),
            new Rectangle(0 +  590, 0, 154, 133),
            new Rectangle(0 +  745, 0, 142, 99),
            new Rectangle(0 +  888, 0, 125, 62),
            new Rectangle(0 +  1014, 0, 114, 53),
            new Rectangle(0 +  1129, 0, 105, 79),
            new Rectangle(0 +  1235, 0, 102, 71),
            new Rectangle(0 +  1338, 0, 104, 55),
            };
                // Eleven origins in frame order.
                GetUpanimationOrigin = new Vector2[]{
            new Vector2( 0 +  60,  0 +  56),
            new Vector2( 0 +  64,  0 +  48),
            new Vector2( 0 +  66,  0 +  28),
            new Vector2( 0 +  66,  0 +  39),
            new Vector2( 0 +  65,  0 +  53),
            new Vector2( 0 +  60,  0 +  53),
            new Vector2( 0 +  54,  0 +  35),
            new Vector2( 0 +  48,  0 +  30),
            new Vector2( 0 +  42,  0 +  47),
            new Vector2( 0 +  38,  0 +  42),
            new Vector2( 0 +  37,  0 +  31),
            };
                #endregion
                #region swd idle
                // Eight idle frames of about 104 by 53, wider than they are tall, unlike the
                // villagers' idle frames.
                IdleanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 104, 53),
            new Rectangle(0 +  105, 0, 104, 54),
            new Rectangle(0 +  210, 0, 105, 52),
            new Rectangle(0 +  316, 0, 106, 51),
            new Rectangle(0 +  423, 0, 106, 51),
            new Rectangle(0 +  530, 0, 105, 52),
            new Rectangle(0 +  636, 0, 105, 53),
            new Rectangle(0 +  742, 0, 104, 53),
            
            };
                // The origins move between (42, 26) and (43, 22) and come back to (42, 26).
                IdleanimationOrigin = new Vector2[]{
            new Vector2( 0 +  42,  0 +  26),
            new Vector2( 0 +  42,  0 +  26),
            new Vector2( 0 +  42,  0 +  24),
            new Vector2( 0 +  43,  0 +  22),
            new Vector2( 0 +  43,  0 +  22),
            new Vector2( 0 +  42,  0 +  24),
            new Vector2( 0 +  42,  0 +  25),
            new Vector2( 0 +  42,  0 +  26),
            };
                #endregion
                #region swd knockdown
                // Sixteen knockdown frames, consistent with the 16 KDDepths entries.
                KnockDownanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 132, 54),
            new Rectangle(0 +  133, 0, 148, 75),
            new Rectangle(0 +  282, 0, 156, 156),
            new Rectangle(0 +  439, 0, 143, 170),
            new Rectangle(0 +  583, 0, 144, 157),
            new Rectangle(0 +  728, 0, 131, 147),
            new Rectangle(0 +  860, 0, 108, 131),
            new Rectangle(0 +  969, 0, 91, 116),
            new Rectangle(0 +  1061, 0, 88, 106),
            new Rectangle(0 +  1150, 0, 102, 109),
            new Rectangle(0 +  1253, 0, 133, 113),
            new Rectangle(0 +  1387, 0, 143, 133),
            new Rectangle(0 +  1531, 0, 135, 153),
            new Rectangle(0 +  1667, 0, 132, 154),
            new Rectangle(0 +  1800, 0, 137, 143),
            new Rectangle(0 +  1938, 0, 140, 139),
            };

                // The mace branch repeats these 16 origins exactly.
                KnockDownanimationOrigin = new Vector2[]{
            new Vector2( 0 +  42,  0 +  23),
            new Vector2( 0 +  46,  0 +  27),
            new Vector2( 0 +  52,  0 +  72),
            new Vector2( 0 +  57,  0 +  68),
            new Vector2( 0 +  56,  0 +  56),
            new Vector2( 0 +  52,  0 +  50),
            new Vector2( 0 +  46,  0 +  42),
            new Vector2( 0 +  40,  0 +  35),
            new Vector2( 0 +  40,  0 +  31),
            new Vector2( 0 +  48,  0 +  35), 
            new Vector2( 0 +  58,  0 +  38),
            new Vector2( 0 +  59,  0 +  50),
            new Vector2( 0 +  58,  0 +  54),
            new Vector2( 0 +  59,  0 +  54),
            new Vector2( 0 +  60,  0 +  54),
            new Vector2( 0 +  60,  0 +  56),
            };
                #endregion
                #region swd left slash
                // Ten left-slash frames; the fourth is tall and narrow, 77 by 161.
                LeftSlashanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 91, 82),
            new Rectangle(0 +  92, 0, 104, 119),
            new Rectangle(0 +  197, 0, 159, 83),
            new Rectangle(0 +  357, 0, 77, 161),
            new Rectangle(0 +  435, 0, 116, 129),
            new Rectangle(0 +  552, 0, 130, 94),
            new Rectangle(0 +  683, 0, 118, 89),
            new Rectangle(0 +  802, 0, 102, 90),
            new Rectangle(0 +  905, 0, 76, 87),
            new Rectangle(0 +  982, 0, 94, 79),
           };


                // Ten origins, one per frame.
                LeftSlashanimationOrigin = new Vector2[]{
            new Vector2( 0 +  43,  0 +  29),
            new Vector2( 0 +  41,  0 +  28),
            new Vector2( 0 +  42,  0 +  41),
            new Vector2( 0 +  52,  0 +  119),
            new Vector2( 0 +  95,  0 +  67),
            new Vector2( 0 +  109,  0 +  28),
            new Vector2( 0 +  97,  0 +  27),
            new Vector2( 0 +  81,  0 +  28),
            new Vector2( 0 +  55,  0 +  27),
            new Vector2( 0 +  70,  0 +  26),
            };
                #endregion
                #region swd right slash
                // Ten right-slash frames, up to 154 wide.
                RightSlashanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 61, 110),
            new Rectangle(0 +  62, 0, 112, 90),
            new Rectangle(0 +  175, 0, 112, 121),
            new Rectangle(0 +  288, 0, 151, 89),
            new Rectangle(0 +  440, 0, 162, 97),
            new Rectangle(0 +  603, 0, 142, 117),
            new Rectangle(0 +  746, 0, 143, 102),
            new Rectangle(0 +  890, 0, 146, 97),
            new Rectangle(0 +  1037, 0, 152, 81),
            new Rectangle(0 +  1190, 0, 154, 77),
            };

                // Ten origins; the third, (44, 94), sits low in the 112 by 121 frame.
                RightSlashanimationOrigin = new Vector2[]{
            new Vector2( 0 +  37,  0 +  26),
            new Vector2( 0 +  87,  0 +  48),
            new Vector2( 0 +  44,  0 +  94),
            new Vector2( 0 +  35,  0 +  50),
           new Vector2( 0 +  32,  0 +  52),
            new Vector2( 0 +  28,  0 +  54),
            new Vector2( 0 +  29,  0 +  54),
            new Vector2( 0 +  32,  0 +  52),
            new Vector2( 0 +  46,  0 +  40),
            new Vector2( 0 +  57,  0 +  41),
            };
                #endregion
                #region swd take damage
                // Seven take-damage frames, 124 to 152 wide.
                TakeDamageanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 131, 49),
            new Rectangle(0 +  132, 0, 140, 52),
            new Rectangle(0 +  273, 0, 147, 64),
            new Rectangle(0 +  421, 0, 152, 86),
            new Rectangle(0 +  574, 0, 145, 107),
            new Rectangle(0 +  720, 0, 143, 73),
            new Rectangle(0 +  864, 0, 124, 53),                 
  };
                // Seven origins; y climbs to 50 in the fifth frame and drops to 19.
                TakeDamageanimationOrigin = new Vector2[]{
            new Vector2( 0 +  47,  0 +  15),
            new Vector2( 0 +  49,  0 +  16),
            new Vector2( 0 +  52,  0 +  24),
            new Vector2( 0 +  59,  0 +  38),
            new Vector2( 0 +  58,  0 +  50),
            new Vector2( 0 +  57,  0 +  26),
            new Vector2( 0 +  50,  0 +  19),};
                #endregion
                #region swd walk
                // Eight walk frames, 84 to 99 wide.
                WalkanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 86, 75),
            new Rectangle(0 +  87, 0, 92, 76),
            new Rectangle(0 +  180, 0, 99, 87),
            new Rectangle(0 +  280, 0, 99, 104),
            new Rectangle(0 +  380, 0, 99, 101),
            new Rectangle(0 +  480, 0, 93, 93),
            new Rectangle(0 +  574, 0, 89, 95),
            new Rectangle(0 +  664, 0, 84, 78),
            };

                // Eight origins; y rises to 57 in the sixth frame while the frame height peaks
                // earlier.
                WalkanimationOrigin = new Vector2[]{
            new Vector2( 0 +  39,  0 +  40),
            new Vector2( 0 +  40,  0 +  41),
            new Vector2( 0 +  39,  0 +  42),
            new Vector2( 0 +  41,  0 +  53),
            new Vector2( 0 +  41,  0 +  56),
            new Vector2( 0 +  41,  0 +  57),
            new Vector2( 0 +  40,  0 +  43),
            new Vector2( 0 +  39,  0 +  39),
            };
                #endregion
                #endregion
            }
            else if(enemyData.animation == EnemyData.Animations.KnightSwordShield)
            {
                // Shield-and-sword names use the "-ShldSwd" suffix. The ranged name is still the
                // shared "Knight-bow" sheet.
                idle = "Enemy/Knight" + color + "Knight-idle-ShldSwd";
                moving = "Enemy/Knight" + color + "Knight-Walk-ShldSwd";
                textureNameAttack1 = "Enemy/Knight" + color + "Knight-LeftSlash-ShldSwd";
                textureNameAttack2 = "Enemy/Knight" + color + "Knight-RightSlash-ShldSwd";
                textureNameRAttack = "Enemy/Knight" + color + "Knight-bow";
                textureNameHit = "Enemy/Knight" + color + "Knight-takedamage-ShldSwd";
                textureName = "Enemy/Knight" + color + "Knight-knockdown-ShldSwd";
                textureNameRDefend = "Enemy/Knight" + color + "Knight-getup-ShldSwd";
                // The block stem here is "Knight-block-ShldSwd". KnightSwordShield is one of the
                // two animations the shared step tests before loading textures.defend.
                textureNameBlock = "Enemy/Knight" + color + "Knight-block-ShldSwd";

                #region animations for shield sword
                #region shldswd block
                // Twelve block frames, 76 to 78 wide and 84 to 108 high.
                BlockanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 78, 94),
            new Rectangle(0 +  79, 0, 77, 93),
            new Rectangle(0 +  157, 0, 77, 95),
            new Rectangle(0 +  235, 0, 77, 99),
            new Rectangle(0 +  313, 0, 77, 99),
            new Rectangle(0 +  391, 0, 77, 99),
            new Rectangle(0 +  469, 0, 76, 99),
            new Rectangle(0 +  546, 0, 76, 84),
            new Rectangle(0 +  623, 0, 78, 95),
            new Rectangle(0 +  702, 0, 76, 108),
            new Rectangle(0 +  779, 0, 77, 108),
            new Rectangle(0 +  857, 0, 77, 98),
            };

                // Twelve origins; x stays between 36 and 40 and y between 58 and 59.
                BlockanimationOrigin = new Vector2[]{
            new Vector2( 0 +  38,  0 +  59),
            new Vector2( 0 +  38,  0 +  59),
            new Vector2( 0 +  37,  0 +  58),
            new Vector2( 0 +  36,  0 +  58),
            new Vector2( 0 +  37,  0 +  58),
            new Vector2( 0 +  39,  0 +  59),
            new Vector2( 0 +  39,  0 +  59),
            new Vector2( 0 +  39,  0 +  59),
            new Vector2( 0 +  40,  0 +  59),
            new Vector2( 0 +  38,  0 +  59),
            new Vector2( 0 +  38,  0 +  59),
            new Vector2( 0 +  38,  0 +  59),
            };
                #endregion
                #region shldswd bow
                // The same values as the sword branch's bow arrays.
                BowanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 87, 68),
            new Rectangle(0 +  88, 0, 91, 172),
            new Rectangle(0 +  180, 0, 197, 79),
            new Rectangle(0 +  378, 0, 195, 91),
            new Rectangle(0 +  574, 0, 178, 111),
            new Rectangle(0 +  753, 0, 204, 116),
            new Rectangle(0 +  958, 0, 203, 122),
            new Rectangle(0 +  1162, 0, 202, 124),
            new Rectangle(0 +  1365, 0, 122, 138),
            new Rectangle(0 +  1488, 0, 102, 197),
            new Rectangle(0 +  1591, 0, 91, 116),
            new Rectangle(0 +  1683, 0, 87, 68),
            };

                BowanimationOrigin = new Vector2[]{
            new Vector2( 0 +  46,  0 +  22),
            new Vector2( 0 +  45,  0 +  94),
            new Vector2( 0 +  112,  0 +  52),
            new Vector2( 0 +  97,  0 +  61),
            new Vector2( 0 +  82,  0 +  63),
            new Vector2( 0 +  97,  0 +  64),
            new Vector2( 0 +  98,  0 +  60),
            new Vector2( 0 +  101,  0 +  56),
            new Vector2( 0 +  71,  0 +  79),
            new Vector2( 0 +  50,  0 +  113),
            new Vector2( 0 +  43,  0 +  54),
            new Vector2( 0 +  46,  0 +  22),
            };
                #endregion
                #region shldswd get up
                // Eleven get-up frames, wider than the sword's at each step, for example 154
                // against 140 in the first.
                GetUpanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 154, 139),
            new Rectangle(0 +  155, 0, 153, 135),
            new Rectangle(0 +  309, 0, 161, 119),
            new Rectangle(0 +  471, 0, 164, 132),
            new Rectangle(0 +  636, 0, 169, 133),
            new Rectangle(0 +  806, 0, 158, 99),
            new Rectangle(0 +  965, 0, 140, 67),
            new Rectangle(0 +  1106, 0, 126, 64),
            new Rectangle(0 +  1233, 0, 115, 81),
            new Rectangle(0 +  1349, 0, 111, 73),
            new Rectangle(0 +  1461, 0, 113, 59),
            };
                // The y values equal the sword branch's get-up origins, while x sits 8 to 16
                // pixels further right, for example (74, 56) against (60, 56).
                GetUpanimationOrigin = new Vector2[]{
            new Vector2( 0 +  74,  0 +  56),
            new Vector2( 0 +  72,  0 +  48),
            new Vector2( 0 +  77,  0 +  28),
            new Vector2( 0 +  79,  0 +  39),
            new Vector2( 0 +  80,  0 +  53),
            new Vector2( 0 +  76,  0 +  53),
            new Vector2( 0 +  69,  0 +  35),
            new Vector2( 0 +  60,  0 +  30),
            new Vector2( 0 +  52,  0 +  47),
            new Vector2( 0 +  47,  0 +  42),
            new Vector2( 0 +  46,  0 +  31),
            };
                #endregion
                #region shldswd idle
                // Eight idle frames of 112 to 115 by 59 to 62.
                IdleanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 112, 61),
            new Rectangle(0 +  113, 0, 112, 62),
            new Rectangle(0 +  226, 0, 114, 61),
            new Rectangle(0 +  341, 0, 115, 59),
            new Rectangle(0 +  457, 0, 115, 59),
            new Rectangle(0 +  573, 0, 114, 61),
            new Rectangle(0 +  688, 0, 113, 61),
            new Rectangle(0 +  802, 0, 112, 61),
            
            };
                // The origins move between (50, 26) and (52, 22).
                IdleanimationOrigin = new Vector2[]{
            new Vector2( 0 +  50,  0 +  26),
            new Vector2( 0 +  50,  0 +  26),
            new Vector2( 0 +  51,  0 +  24),
            new Vector2( 0 +  52,  0 +  22),
            new Vector2( 0 +  52,  0 +  22),
            new Vector2( 0 +  51,  0 +  24),
            new Vector2( 0 +  50,  0 +  25),
            new Vector2( 0 +  50,  0 +  26),
            };
                #endregion
                #region shldswd knockdown
                // Sixteen knockdown frames, up to 173 wide.
                KnockDownanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 146, 68),
            new Rectangle(0 +  147, 0, 164, 93),
            new Rectangle(0 +  312, 0, 173, 156),
            new Rectangle(0 +  486, 0, 160, 170),
            new Rectangle(0 +  647, 0, 164, 164),
            new Rectangle(0 +  812, 0, 153, 151),
            new Rectangle(0 +  966, 0, 132, 131),
            new Rectangle(0 +  1099, 0, 115, 116),
            new Rectangle(0 +  1215, 0, 111, 106),
            new Rectangle(0 +  1327, 0, 123, 109),
            new Rectangle(0 +  1451, 0, 153, 113),
            new Rectangle(0 +  1605, 0, 162, 133),
            new Rectangle(0 +  1768, 0, 153, 153),
            new Rectangle(0 +  1922, 0, 149, 154),
            new Rectangle(0 +  2072, 0, 152, 143),
            new Rectangle(0 +  2225, 0, 154, 139),
            };

                // Sixteen origins, one per knockdown frame.
                KnockDownanimationOrigin = new Vector2[]{
            new Vector2( 0 +  56,  0 +  37),
            new Vector2( 0 +  62,  0 +  45),
            new Vector2( 0 +  69,  0 +  72),
            new Vector2( 0 +  74,  0 +  68),
            new Vector2( 0 +  76,  0 +  56),
            new Vector2( 0 +  74,  0 +  50),
            new Vector2( 0 +  70,  0 +  42),
            new Vector2( 0 +  64,  0 +  35),
            new Vector2( 0 +  63,  0 +  31),
            new Vector2( 0 +  69,  0 +  35), 
            new Vector2( 0 +  78,  0 +  38),
            new Vector2( 0 +  78,  0 +  50),
            new Vector2( 0 +  76,  0 +  54),
            new Vector2( 0 +  76,  0 +  54),
            new Vector2( 0 +  75,  0 +  54),
            new Vector2( 0 +  74,  0 +  56),
            };
                #endregion
                #region shldswd left slash
                // Ten left-slash frames; the fourth is 95 by 168.
                LeftSlashanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 98, 99),
            new Rectangle(0 +  99, 0, 115, 135),
            new Rectangle(0 +  215, 0, 168, 83),
            new Rectangle(0 +  384, 0, 95, 168),
            new Rectangle(0 +  480, 0, 116, 143),
            new Rectangle(0 +  597, 0, 130, 112),
            new Rectangle(0 +  728, 0, 121, 108),
            new Rectangle(0 +  850, 0, 102, 109),
            new Rectangle(0 +  953, 0, 76, 105),
            new Rectangle(0 +  1030, 0, 94, 92),
            };



                // From the fifth entry on, these origins equal the sword branch's left-slash
                // origins; the first four differ.
                LeftSlashanimationOrigin = new Vector2[]{
            new Vector2( 0 +  50,  0 +  46),
            new Vector2( 0 +  52,  0 +  44),
            new Vector2( 0 +  51,  0 +  41),
            new Vector2( 0 +  70,  0 +  119),
            new Vector2( 0 +  95,  0 +  67),
            new Vector2( 0 +  109,  0 +  28),
            new Vector2( 0 +  97,  0 +  27),
            new Vector2( 0 +  81,  0 +  28),
            new Vector2( 0 +  55,  0 +  27),
            new Vector2( 0 +  70,  0 +  26),
            };


                #endregion
                #region shldswd right slash
                // Ten right-slash frames, up to 178 wide.
                RightSlashanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 74, 110),
            new Rectangle(0 +  75, 0, 112, 107),
            new Rectangle(0 +  188, 0, 130, 121),
            new Rectangle(0 +  319, 0, 168, 108),
            new Rectangle(0 +  488, 0, 178, 116),
            new Rectangle(0 +  667, 0, 157, 136),
            new Rectangle(0 +  825, 0, 159, 120),
            new Rectangle(0 +  985, 0, 162, 116),
            new Rectangle(0 +  1148, 0, 169, 98),
            new Rectangle(0 +  1318, 0, 171, 77),
            };

                // Ten origins; the first two equal the sword's.
                RightSlashanimationOrigin = new Vector2[]{
            new Vector2( 0 +  37,  0 +  26),
            new Vector2( 0 +  87,  0 +  48),
            new Vector2( 0 +  62,  0 +  94),
            new Vector2( 0 +  52,  0 +  69),
           new Vector2( 0 +  48,  0 +  71),
            new Vector2( 0 +  43,  0 +  73),
            new Vector2( 0 +  45,  0 +  72),
            new Vector2( 0 +  48,  0 +  71),
            new Vector2( 0 +  63,  0 +  57),
            new Vector2( 0 +  74,  0 +  41),
            };
                #endregion
                #region shldswd take damage
                // Seven take-damage frames, 139 to 170 wide.
                TakeDamageanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 144, 58),
            new Rectangle(0 +  145, 0, 156, 62),
            new Rectangle(0 +  302, 0, 163, 69),
            new Rectangle(0 +  466, 0, 170, 86),
            new Rectangle(0 +  637, 0, 159, 112),
            new Rectangle(0 +  797, 0, 161, 79),
            new Rectangle(0 +  959, 0, 139, 60),                 
  };
                // Seven origins in frame order.
                TakeDamageanimationOrigin = new Vector2[]{
            new Vector2( 0 +  60,  0 +  24),
            new Vector2( 0 +  65,  0 +  26),
            new Vector2( 0 +  68,  0 +  29),
            new Vector2( 0 +  77,  0 +  38),
            new Vector2( 0 +  72,  0 +  50),
            new Vector2( 0 +  75,  0 +  26),
            new Vector2( 0 +  65,  0 +  19),};
                #endregion
                #region shldswd walk
                // Eight walk frames, 93 to 108 wide. The blank line inside the initializer has no
                // effect.
                WalkanimationFrame = new Rectangle[]{

            new Rectangle(0 +  0, 0, 95, 75),
            new Rectangle(0 +  96, 0, 100, 76),
            new Rectangle(0 +  197, 0, 108, 87),
            new Rectangle(0 +  306, 0, 106, 104),
            new Rectangle(0 +  413, 0, 108, 101),
            new Rectangle(0 +  522, 0, 104, 93),
            new Rectangle(0 +  627, 0, 99, 95),
            new Rectangle(0 +  727, 0, 93, 78),
            };

                // Eight origins; x stays between 48 and 52.
                WalkanimationOrigin = new Vector2[]{
            new Vector2( 0 +  48,  0 +  40),
            new Vector2( 0 +  48,  0 +  41),
            new Vector2( 0 +  48,  0 +  42),
            new Vector2( 0 +  48,  0 +  53),
            new Vector2( 0 +  50,  0 +  56),
            new Vector2( 0 +  52,  0 +  57),
            new Vector2( 0 +  50,  0 +  43),
            new Vector2( 0 +  48,  0 +  39),
            };
                #endregion
                #endregion
            }
            else if (enemyData.animation == EnemyData.Animations.KnightMace)
            {

                // Mace names use the "-Mace" suffix. The ranged name is again the shared
                // "Knight-bow" sheet.
                idle = "Enemy/Knight" + color + "Knight-idle-Mace";
                moving = "Enemy/Knight" + color + "Knight-Walk-Mace";
                textureNameAttack1 = "Enemy/Knight" + color + "Knight-LeftSlash-Mace";
                textureNameAttack2 = "Enemy/Knight" + color + "Knight-RightSlash-Mace";
                textureNameRAttack = "Enemy/Knight" + color + "Knight-bow";
                textureNameHit = "Enemy/Knight" + color + "Knight-takedamage-Mace";
                textureName = "Enemy/Knight" + color + "Knight-knockdown-Mace";
                textureNameRDefend = "Enemy/Knight" + color + "Knight-getup-Mace";
                // The mace block stem reads "blocking" rather than the shield branch's "block".
                textureNameBlock = "Enemy/Knight" + color + "Knight-blocking-Mace";

                #region animations for mace sword
                #region maceswd bow
                // The same 12 bow frames as the other Knight branches.
                BowanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 87, 68),
            new Rectangle(0 +  88, 0, 91, 172),
            new Rectangle(0 +  180, 0, 197, 79),
            new Rectangle(0 +  378, 0, 195, 91),
            new Rectangle(0 +  574, 0, 178, 111),
            new Rectangle(0 +  753, 0, 204, 116),
            new Rectangle(0 +  958, 0, 203, 122),
            new Rectangle(0 +  1162, 0, 202, 124),
            new Rectangle(0 +  1365, 0, 122, 138),
            new Rectangle(0 +  1488, 0, 102, 197),
            new Rectangle(0 +  1591, 0, 91, 116),
            new Rectangle(0 +  1683, 0, 87, 68),
            };


                // The same 12 bow origins as the other Knight branches.
                BowanimationOrigin = new Vector2[]{
            new Vector2( 0 +  46,  0 +  22),
            new Vector2( 0 +  45,  0 +  94),
            new Vector2( 0 +  112,  0 +  52),
            new Vector2( 0 +  97,  0 +  61),
            new Vector2( 0 +  82,  0 +  63),
            new Vector2( 0 +  97,  0 +  64),
            new Vector2( 0 +  98,  0 +  60),
            new Vector2( 0 +  101,  0 +  56),
            new Vector2( 0 +  71,  0 +  79),
            new Vector2( 0 +  50,  0 +  113),
            new Vector2( 0 +  43,  0 +  54),
            new Vector2( 0 +  46,  0 +  22),
            };
                #endregion
                #region maceswd get up
                // Eleven get-up frames, up to 164 wide.
                GetUpanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 149, 143),
            new Rectangle(0 +  150, 0, 155, 138),
            new Rectangle(0 +  306, 0, 159, 122),
            new Rectangle(0 +  466, 0, 161, 135),
            new Rectangle(0 +  628, 0, 164, 139),
            new Rectangle(0 +  793, 0, 153, 109),
            new Rectangle(0 +  947, 0, 136, 62),
            new Rectangle(0 +  1084, 0, 124, 61),
            new Rectangle(0 +  1209, 0, 115, 84),
            new Rectangle(0 +  1325, 0, 112, 77),
            new Rectangle(0 +  1438, 0, 114, 65),
            };
                // The first seven origins equal the sword branch's. The last four keep the same x
                // with larger y, for example (48, 38) against (48, 30).
                GetUpanimationOrigin = new Vector2[]{
            new Vector2( 0 +  60,  0 +  56),
            new Vector2( 0 +  64,  0 +  48),
            new Vector2( 0 +  66,  0 +  28),
            new Vector2( 0 +  66,  0 +  39),
            new Vector2( 0 +  65,  0 +  53),
            new Vector2( 0 +  60,  0 +  53),
            new Vector2( 0 +  54,  0 +  35),
            new Vector2( 0 +  48,  0 +  38),
            new Vector2( 0 +  42,  0 +  52),
            new Vector2( 0 +  38,  0 +  48),
            new Vector2( 0 +  37,  0 +  41),
            };
                #endregion
                #region maceswd idle
                // Eight idle frames of 115 to 117 by 63 to 65.
                IdleanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 115, 64),
            new Rectangle(0 +  116, 0, 116, 65),
            new Rectangle(0 +  233, 0, 116, 63),
            new Rectangle(0 +  350, 0, 117, 63),
            new Rectangle(0 +  468, 0, 117, 63),
            new Rectangle(0 +  586, 0, 116, 63),
            new Rectangle(0 +  703, 0, 116, 65),
            new Rectangle(0 +  820, 0, 115, 64),
            
            };
                // The origins move between (42, 37) and (43, 34).
                IdleanimationOrigin = new Vector2[]{
            new Vector2( 0 +  42,  0 +  37),
            new Vector2( 0 +  42,  0 +  37),
            new Vector2( 0 +  42,  0 +  35),
            new Vector2( 0 +  43,  0 +  34),
            new Vector2( 0 +  43,  0 +  34),
            new Vector2( 0 +  42,  0 +  35),
            new Vector2( 0 +  42,  0 +  37),
            new Vector2( 0 +  42,  0 +  37),
            };
                #endregion
                #region maceswd knockdown
                // Sixteen knockdown frames, in line with the 16 KDDepths entries.
                KnockDownanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 137, 54),
            new Rectangle(0 +  138, 0, 154, 75),
            new Rectangle(0 +  293, 0, 165, 157),
            new Rectangle(0 +  459, 0, 152, 170),
            new Rectangle(0 +  612, 0, 144, 157),
            new Rectangle(0 +  757, 0, 132, 147),
            new Rectangle(0 +  890, 0, 120, 131),
            new Rectangle(0 +  1011, 0, 104, 116),
            new Rectangle(0 +  1116, 0, 97, 106),
            new Rectangle(0 +  1214, 0, 114, 109),
            new Rectangle(0 +  1329, 0, 143, 117),
            new Rectangle(0 +  1473, 0, 151, 137),
            new Rectangle(0 +  1625, 0, 147, 156),
            new Rectangle(0 +  1773, 0, 144, 157),
            new Rectangle(0 +  1918, 0, 147, 146),
            new Rectangle(0 +  2066, 0, 149, 143),
            };

                // Identical to the sword branch's knockdown origins.
                KnockDownanimationOrigin = new Vector2[]{
            new Vector2( 0 +  42,  0 +  23),
            new Vector2( 0 +  46,  0 +  27),
            new Vector2( 0 +  52,  0 +  72),
            new Vector2( 0 +  57,  0 +  68),
            new Vector2( 0 +  56,  0 +  56),
            new Vector2( 0 +  52,  0 +  50),
            new Vector2( 0 +  46,  0 +  42),
            new Vector2( 0 +  40,  0 +  35),
            new Vector2( 0 +  40,  0 +  31),
            new Vector2( 0 +  48,  0 +  35), 
            new Vector2( 0 +  58,  0 +  38),
            new Vector2( 0 +  59,  0 +  50),
            new Vector2( 0 +  58,  0 +  54),
            new Vector2( 0 +  59,  0 +  54),
            new Vector2( 0 +  60,  0 +  54),
            new Vector2( 0 +  60,  0 +  56),
            };          
                #endregion
                #region maceswd left slash
                // Thirteen left-slash frames, three more than the other two Knight branches.
                LeftSlashanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 94, 91),
            new Rectangle(0 +  95, 0, 104, 124),
            new Rectangle(0 +  200, 0, 164, 83),
            new Rectangle(0 +  365, 0, 87, 165),
            new Rectangle(0 +  453, 0, 123, 137),
            new Rectangle(0 +  577, 0, 133, 94),
            new Rectangle(0 +  711, 0, 122, 89),
            new Rectangle(0 +  834, 0, 108, 90),
            new Rectangle(0 +  943, 0, 87, 88),
            new Rectangle(0 +  1031, 0, 102, 91),
            new Rectangle(0 +  1134, 0, 101, 96),
            new Rectangle(0 +  1236, 0, 87, 107),
            new Rectangle(0 +  1324, 0, 89, 113),
            };

                // Thirteen origins; the fourth, (52, 123), sits low in the 87 by 165 frame.
                LeftSlashanimationOrigin = new Vector2[]{
            new Vector2( 0 +  46,  0 +  29),
            new Vector2( 0 +  41,  0 +  28),
            new Vector2( 0 +  42,  0 +  41),
            new Vector2( 0 +  52,  0 +  123),
            new Vector2( 0 +  102,  0 +  75),
            new Vector2( 0 +  112,  0 +  28),
            new Vector2( 0 +  101,  0 +  27),
            new Vector2( 0 +  87,  0 +  28),
            new Vector2( 0 +  66,  0 +  28),
            new Vector2( 0 +  78,  0 +  38),
            new Vector2( 0 +  71,  0 +  53),
            new Vector2( 0 +  53,  0 +  71),
            new Vector2( 0 +  52,  0 +  79),
            };
                #endregion
                #region maceswd right slash
                // Ten right-slash frames, up to 165 wide.
                RightSlashanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 60, 114),
            new Rectangle(0 +  61, 0, 116, 89),
            new Rectangle(0 +  178, 0, 115, 124),
            new Rectangle(0 +  294, 0, 158, 89),
            new Rectangle(0 +  453, 0, 165, 97),
            new Rectangle(0 +  619, 0, 146, 119),
            new Rectangle(0 +  766, 0, 147, 102),
            new Rectangle(0 +  914, 0, 151, 97),
            new Rectangle(0 +  1066, 0, 158, 81),
            new Rectangle(0 +  1225, 0, 160, 85),
            };

                // Ten origins; the first nine stay close to the sword branch's values.
                RightSlashanimationOrigin = new Vector2[]{
            new Vector2( 0 +  36,  0 +  26),
            new Vector2( 0 +  91,  0 +  47),
            new Vector2( 0 +  44,  0 +  97),
            new Vector2( 0 +  35,  0 +  50),
           new Vector2( 0 +  32,  0 +  52),
            new Vector2( 0 +  28,  0 +  54),
            new Vector2( 0 +  29,  0 +  54),
            new Vector2( 0 +  32,  0 +  52),
            new Vector2( 0 +  46,  0 +  40),
            new Vector2( 0 +  57,  0 +  49),
            };
                #endregion
                #region maceswd take damage
                // Seven take-damage frames, 134 to 161 wide.
                TakeDamageanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 138, 49),
            new Rectangle(0 +  139, 0, 146, 52),
            new Rectangle(0 +  286, 0, 153, 75),
            new Rectangle(0 +  440, 0, 161, 95),
            new Rectangle(0 +  602, 0, 155, 109),
            new Rectangle(0 +  758, 0, 152, 73),
            new Rectangle(0 +  911, 0, 134, 61),                 
  };
                // Seven origins; the first six equal the sword branch's.
                TakeDamageanimationOrigin = new Vector2[]{
            new Vector2( 0 +  47,  0 +  15),
            new Vector2( 0 +  49,  0 +  16),
            new Vector2( 0 +  52,  0 +  24),
            new Vector2( 0 +  59,  0 +  38),
            new Vector2( 0 +  58,  0 +  50),
            new Vector2( 0 +  57,  0 +  26),
            new Vector2( 0 +  50,  0 +  27),
            };
                #endregion
                #region maceswd walk
                // Eight walk frames, 98 to 110 wide.
                WalkanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 100, 85),
            new Rectangle(0 +  101, 0, 105, 85),
            new Rectangle(0 +  207, 0, 110, 95),
            new Rectangle(0 +  318, 0, 110, 110),
            new Rectangle(0 +  429, 0, 110, 106),
            new Rectangle(0 +  540, 0, 105, 99),
            new Rectangle(0 +  646, 0, 102, 105),
            new Rectangle(0 +  749, 0, 98, 89),
            };

                // Eight origins; y rises from 50 to 63 and returns to 50.
                WalkanimationOrigin = new Vector2[]{
            new Vector2( 0 +  39,  0 +  50),
            new Vector2( 0 +  40,  0 +  50),
            new Vector2( 0 +  39,  0 +  50),
            new Vector2( 0 +  41,  0 +  59),
            new Vector2( 0 +  41,  0 +  61),
            new Vector2( 0 +  41,  0 +  63),
            new Vector2( 0 +  40,  0 +  53),
            new Vector2( 0 +  39,  0 +  50),
            };
                #endregion
                #endregion
            }
            else if(enemyData.animation==EnemyData.Animations.Host)
            {
                // Host names have no "Host-" prefix after the colour fragment, so a blue Host idle
                // is "Enemy/Host/blue/blue-idle". No ranged name is set, so the ranged sheet is
                // skipped in the shared step.
                idle = "Enemy/Host" + color + "idle";
                moving = "Enemy/Host" + color + "moving";
                textureNameAttack1 = "Enemy/Host" + color + "attack1";
                textureNameAttack2 = "Enemy/Host" + color + "attack2";
                textureNameHit = "Enemy/Host" + color + "takedamage";
                textureName = "Enemy/Host" + color + "knockdown";
                textureNameRDefend = "Enemy/Host" + color + "getup";
                // Host is the other animation the shared step tests before loading textures.defend
                // from this name.
                textureNameBlock = "Enemy/Host" + color + "blocking";

                #region animations for host
                #region host take damage
                // Seven take-damage frames, 91 to 123 wide.
                TakeDamageanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 106, 62),
            new Rectangle(0 +  107, 0, 101, 60),
            new Rectangle(0 +  209, 0, 91, 84),
            new Rectangle(0 +  301, 0, 118, 62),
            new Rectangle(0 +  420, 0, 123, 85),
            new Rectangle(0 +  544, 0, 122, 93),
            new Rectangle(0 +  667, 0, 106, 73),                           
  };
                // Seven origins in frame order.
                TakeDamageanimationOrigin = new Vector2[]{
            new Vector2( 0 +  52,  0 +  27),
            new Vector2( 0 +  50,  0 +  20),
            new Vector2( 0 +  48,  0 +  32),
            new Vector2( 0 +  64,  0 +  17),
            new Vector2( 0 +  62,  0 +  27),
            new Vector2( 0 +  64,  0 +  45),
            new Vector2( 0 +  55,  0 +  36),};
                #endregion
                #region host left slash
                // Fourteen left-slash frames, 82 to 109 wide.
                LeftSlashanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 84, 93),
            new Rectangle(0 +  85, 0, 90, 92),
            new Rectangle(0 +  176, 0, 107, 100),
            new Rectangle(0 +  284, 0, 109, 96),
            new Rectangle(0 +  394, 0, 90, 123),
            new Rectangle(0 +  485, 0, 87, 127),
            new Rectangle(0 +  573, 0, 86, 103),
            new Rectangle(0 +  660, 0, 87, 102),
            new Rectangle(0 +  748, 0, 87, 101),
            new Rectangle(0 +  836, 0, 85, 99),
            new Rectangle(0 +  922, 0, 87, 90),
            new Rectangle(0 +  1010, 0, 89, 84),
            new Rectangle(0 +  1100, 0, 84, 80),
            new Rectangle(0 +  1185, 0, 82, 80),
            };

                // Fourteen origins; x stays between 42 and 58.
                LeftSlashanimationOrigin = new Vector2[]{
            new Vector2( 0 +  44,  0 +  53),
            new Vector2( 0 +  44,  0 +  54),
            new Vector2( 0 +  49,  0 +  57),
            new Vector2( 0 +  52,  0 +  53),
            new Vector2( 0 +  58,  0 +  64),
            new Vector2( 0 +  58,  0 +  63),
            new Vector2( 0 +  58,  0 +  39),
            new Vector2( 0 +  58,  0 +  38),
            new Vector2( 0 +  58,  0 +  38),
            new Vector2( 0 +  54,  0 +  46),
            new Vector2( 0 +  49,  0 +  49),
            new Vector2( 0 +  48,  0 +  49),
            new Vector2( 0 +  44,  0 +  48),
            new Vector2( 0 +  42,  0 +  48),};
                #endregion
                #region host right slash
                // Eleven right-slash frames; the third is the widest at 124.
                RightSlashanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 77, 114),
            new Rectangle(0 +  78, 0, 74, 110),
            new Rectangle(0 +  153, 0, 124, 93),
            new Rectangle(0 +  278, 0, 105, 96),
            new Rectangle(0 +  384, 0, 98, 117),
            new Rectangle(0 +  483, 0, 97, 110),
            new Rectangle(0 +  581, 0, 101, 96),
            new Rectangle(0 +  683, 0, 95, 96),
            new Rectangle(0 +  779, 0, 86, 97),
            new Rectangle(0 +  866, 0, 96, 93),
            new Rectangle(0 +  963, 0, 112, 93),};

                // Eleven origins, one per frame.
                RightSlashanimationOrigin = new Vector2[]{
            new Vector2( 0 +  45,  0 +  54),
            new Vector2( 0 +  48,  0 +  55),
            new Vector2( 0 +  58,  0 +  54),
            new Vector2( 0 +  37,  0 +  55),
           new Vector2( 0 +  36,  0 +  69),
            new Vector2( 0 +  37,  0 +  45),
            new Vector2( 0 +  38,  0 +  44),
            new Vector2( 0 +  36,  0 +  49),
            new Vector2( 0 +  38,  0 +  54),
            new Vector2( 0 +  50,  0 +  52),
            new Vector2( 0 +  66,  0 +  52),};

                #endregion
                #region host block
                // Sixteen block frames, each 68 or 69 high. The width shrinks from 116 to 83 and
                // grows back to 116, so the sequence ends at its starting size.
                BlockanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 116, 68),
            new Rectangle(0 +  117, 0, 114, 68),
            new Rectangle(0 +  232, 0, 109, 68),
            new Rectangle(0 +  342, 0, 102, 68),
            new Rectangle(0 +  445, 0, 94, 68),
            new Rectangle(0 +  540, 0, 86, 68),
            new Rectangle(0 +  627, 0, 84, 69),
            new Rectangle(0 +  712, 0, 83, 69),
            new Rectangle(0 +  796, 0, 83, 69),
            new Rectangle(0 +  880, 0, 85, 68),
            new Rectangle(0 +  966, 0, 92, 68),
            new Rectangle(0 +  1059, 0, 98, 68),
            new Rectangle(0 +  1158, 0, 104, 69),
            new Rectangle(0 +  1263, 0, 109, 68),
            new Rectangle(0 +  1373, 0, 114, 68),
            new Rectangle(0 +  1488, 0, 116, 68),
            };

                // The origins follow the same shrink-and-return path, from (58, 39) down to (43,
                // 36) and back to (58, 39).
                BlockanimationOrigin = new Vector2[]{
            new Vector2( 0 +  58,  0 +  39),
            new Vector2( 0 +  57,  0 +  39),
            new Vector2( 0 +  54,  0 +  39),
            new Vector2( 0 +  51,  0 +  38),
            new Vector2( 0 +  47,  0 +  37),
            new Vector2( 0 +  43,  0 +  36),
            new Vector2( 0 +  43,  0 +  36),
            new Vector2( 0 +  43,  0 +  36),
            new Vector2( 0 +  43,  0 +  36),
            new Vector2( 0 +  43,  0 +  36),
            new Vector2( 0 +  46,  0 +  37),
            new Vector2( 0 +  49,  0 +  38),
            new Vector2( 0 +  52,  0 +  39),
            new Vector2( 0 +  55,  0 +  39),
            new Vector2( 0 +  57,  0 +  39),
            new Vector2( 0 +  58,  0 +  39),
            };
                #endregion
                #region host get up
                // Eleven get-up frames, shrinking from 130 by 136 to 74 by 72.
                GetUpanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 130, 136),
            new Rectangle(0 +  131, 0, 125, 123),
            new Rectangle(0 +  257, 0, 132, 109),
            new Rectangle(0 +  390, 0, 132, 104),
            new Rectangle(0 +  523, 0, 130, 108),
            new Rectangle(0 +  654, 0, 118, 95),
            new Rectangle(0 +  773, 0, 103, 70),
            new Rectangle(0 +  877, 0, 93, 73),
            new Rectangle(0 +  971, 0, 82, 91),
            new Rectangle(0 +  1054, 0, 75, 87),
            new Rectangle(0 +  1130, 0, 74, 72),
};
                // Eleven origins in frame order.
                GetUpanimationOrigin = new Vector2[]{
            new Vector2( 0 +  68,  0 +  57),
            new Vector2( 0 +  64,  0 +  50),
            new Vector2( 0 +  68,  0 +  41),
            new Vector2( 0 +  68,  0 +  41),
            new Vector2( 0 +  67,  0 +  55),
            new Vector2( 0 +  61,  0 +  53),
            new Vector2( 0 +  53,  0 +  39),
            new Vector2( 0 +  48,  0 +  50),
            new Vector2( 0 +  42,  0 +  58),
            new Vector2( 0 +  38,  0 +  57),
            new Vector2( 0 +  38,  0 +  46),
};
                #endregion
                #region host idle
                // The Host idle has a single 86 by 68 frame, so any index into it other than 0 is
                // out of range.
                IdleanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 86, 68),
            };
                // Its one origin, (43, 36), equals the middle block origins above.
                IdleanimationOrigin = new Vector2[]{
            new Vector2( 0 +  43,  0 +  36)};
                #endregion
                #region host knockdown
                // Sixteen knockdown frames, up to 168 wide and 201 high.
                KnockDownanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 99, 67),
            new Rectangle(0 +  100, 0, 105, 78),
            new Rectangle(0 +  206, 0, 123, 155),
            new Rectangle(0 +  330, 0, 155, 201),
            new Rectangle(0 +  486, 0, 168, 197),
            new Rectangle(0 +  655, 0, 154, 190),
            new Rectangle(0 +  810, 0, 125, 176),
            new Rectangle(0 +  936, 0, 111, 161),
            new Rectangle(0 +  1048, 0, 100, 150),
            new Rectangle(0 +  1149, 0, 101, 143),
            new Rectangle(0 +  1251, 0, 117, 133),
            new Rectangle(0 +  1369, 0, 124, 130),
            new Rectangle(0 +  1494, 0, 114, 128),
            new Rectangle(0 +  1609, 0, 120, 128),
            new Rectangle(0 +  1730, 0, 129, 133),
            new Rectangle(0 +  1860, 0, 130, 136),
            };

                // Sixteen origins; x peaks at 79 in the fifth frame.
                KnockDownanimationOrigin = new Vector2[]{
            new Vector2( 0 +  53,  0 +  35),
            new Vector2( 0 +  57,  0 +  30),
            new Vector2( 0 +  60,  0 +  73),
            new Vector2( 0 +  76,  0 +  70),
            new Vector2( 0 +  79,  0 +  60),
            new Vector2( 0 +  75,  0 +  58),
            new Vector2( 0 +  66,  0 +  53),
            new Vector2( 0 +  58,  0 +  48),
            new Vector2( 0 +  51,  0 +  45),
            new Vector2( 0 +  51,  0 +  43), 
            new Vector2( 0 +  64,  0 +  42),
            new Vector2( 0 +  66,  0 +  52),
            new Vector2( 0 +  63,  0 +  55),
            new Vector2( 0 +  64,  0 +  55),
            new Vector2( 0 +  65,  0 +  56),
            new Vector2( 0 +  68,  0 +  57),};
                #endregion
                #region host walk
                // Sixteen walk frames, 81 to 87 wide.
                WalkanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 82, 80),
            new Rectangle(0 +  83, 0, 81, 78),
            new Rectangle(0 +  165, 0, 81, 75),
            new Rectangle(0 +  247, 0, 82, 79),
            new Rectangle(0 +  330, 0, 82, 85),
            new Rectangle(0 +  413, 0, 83, 89),
            new Rectangle(0 +  497, 0, 83, 94),
            new Rectangle(0 +  581, 0, 83, 89),
            new Rectangle(0 +  665, 0, 83, 83),
            new Rectangle(0 +  749, 0, 81, 70),
            new Rectangle(0 +  831, 0, 83, 75),
            new Rectangle(0 +  915, 0, 86, 87),
            new Rectangle(0 +  1002, 0, 87, 91),
            new Rectangle(0 +  1090, 0, 85, 86),
            new Rectangle(0 +  1176, 0, 82, 81),
            new Rectangle(0 +  1259, 0, 81, 80),
            };

                // Sixteen origins; y stays at 38 except for 42 in the seventh frame.
                WalkanimationOrigin = new Vector2[]{
            new Vector2( 0 +  42,  0 +  38),
            new Vector2( 0 +  42,  0 +  38),
            new Vector2( 0 +  43,  0 +  38),
            new Vector2( 0 +  44,  0 +  38),
            new Vector2( 0 +  45,  0 +  38),
            new Vector2( 0 +  46,  0 +  38),
            new Vector2( 0 +  46,  0 +  42),
            new Vector2( 0 +  46,  0 +  38),
            new Vector2( 0 +  46,  0 +  38),
            new Vector2( 0 +  43,  0 +  38),
            new Vector2( 0 +  43,  0 +  38),
            new Vector2( 0 +  44,  0 +  38),
            new Vector2( 0 +  44,  0 +  38),
            new Vector2( 0 +  43,  0 +  38),
            new Vector2( 0 +  42,  0 +  38),
            new Vector2( 0 +  42,  0 +  38),
            };

                #endregion
                #endregion

            }
            else if(enemyData.animation==EnemyData.Animations.Princess)
            {
                // Princess replaces the fragment chosen earlier with its own table. Red maps to
                // Pink, Yellow to White and Purple stays Purple, while Blue, Black and any other
                // colour use the root "/".
                switch (enemyData.eColor)
                {
                    case EnemyData.EColor.Blue:
                        color = "/";
                        break;
                    case EnemyData.EColor.Red:
                        color = "/Pink/Pink-";
                        break;
                    case EnemyData.EColor.Yellow:
                        color = "/White/White-";
                        break;
                    case EnemyData.EColor.Black:
                        color = "/";
                        break;
                    case EnemyData.EColor.Purple:
                        color = "/Purple/Purple-";
                        break;
                    // Unlike the earlier switch, this one has a default, so every eColor ends with
                    // a defined Princess fragment.
                    default:
                        color = "/";
                        break;
                }
                // Only the idle and walk names are built; a red princess's idle is
                // "Enemy/Princess/Pink/Pink-Princess-idle".
                idle = "Enemy/Princess" + color + "Princess-idle";
                moving = "Enemy/Princess" + color + "Princess-Walk";
                // The Textures object is created and filled inside this branch, because the return
                // below skips the shared creation and load step.
                textures = new Textures();
                textures.idle = game1.Content.Load<Texture2D>(idle);

                // The walk sheet goes into textures.moving, the same slot the shared step uses for
                // the other animations.
                textures.moving = game1.Content.Load<Texture2D>(moving);

                #region animations for princess
                #region princess idle
                // Eight idle frames all 53 wide, so each x is a multiple of 54, up to 378 = 7 ×
                // 54.
                IdleanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 53, 52),
            new Rectangle(0 +  54, 0, 53, 53),
            new Rectangle(0 +  108, 0, 53, 53),
            new Rectangle(0 +  162, 0, 53, 53),
            new Rectangle(0 +  216, 0, 53, 53),
            new Rectangle(0 +  270, 0, 53, 53),
            new Rectangle(0 +  324, 0, 53, 53),
            new Rectangle(0 +  378, 0, 53, 52),
            
            };
                // The origin x stays at 27, and y moves only between 19 and 20.
                IdleanimationOrigin = new Vector2[]{
            new Vector2( 0 +  27,  0 +  19),
            new Vector2( 0 +  27,  0 +  20),
            new Vector2( 0 +  27,  0 +  20),
            new Vector2( 0 +  27,  0 +  20),
            new Vector2( 0 +  27,  0 +  20),
            new Vector2( 0 +  27,  0 +  20),
            new Vector2( 0 +  27,  0 +  20),
            new Vector2( 0 +  27,  0 +  19),
            };
                #endregion
                #region princess walk
                // Eight walk frames all 59 wide, so each x is a multiple of 60, up to 420.
                WalkanimationFrame = new Rectangle[]{
            new Rectangle(0 +  0, 0, 59, 57),
            new Rectangle(0 +  60, 0, 59, 71),
            new Rectangle(0 +  120, 0, 59, 77),
            new Rectangle(0 +  180, 0, 59, 67),
            new Rectangle(0 +  240, 0, 59, 60),
            new Rectangle(0 +  300, 0, 59, 68),
            new Rectangle(0 +  360, 0, 59, 73),
            new Rectangle(0 +  420, 0, 59, 56),
           };

                // Eight origins; y rises from 18 to 37 and returns to 18.
                WalkanimationOrigin = new Vector2[]{
            new Vector2( 0 +  30,  0 +  18),
            new Vector2( 0 +  31,  0 +  35),
            new Vector2( 0 +  32,  0 +  37),
            new Vector2( 0 +  31,  0 +  29),
            new Vector2( 0 +  31,  0 +  25),
            new Vector2( 0 +  30,  0 +  28),
            new Vector2( 0 +  30,  0 +  30),
            new Vector2( 0 +  30,  0 +  18),
            };
                #endregion
                #endregion 
                // Leaving here skips the attack, hit, knockdown, getup, ranged and defend loads
                // and KDDepths. A Princess built by this constructor therefore has only the idle
                // and moving textures and the Idle and Walk frame tables.
                return;
            }
          
            // Reached by every animation except Princess; each enemy gets its own Textures object.
            textures = new Textures();
            textures.idle = game1.Content.Load<Texture2D>(idle);
            // The first attack name fills attacking and the second fills attacking2. For the
            // Ranger and the Knights these are the left-slash and right-slash sheets.
            textures.attacking = game1.Content.Load<Texture2D>(textureNameAttack1);
            textures.attacking2 = game1.Content.Load<Texture2D>(textureNameAttack2);
            // The moving slot takes the walk sheet, named "moving" for villagers and Host and
            // "walk" or "Walk" for Ranger and Knights.
            textures.moving = game1.Content.Load<Texture2D>(moving);

            // Loads the ranged sheet only for animations that assigned textureNameRAttack, the
            // Ranger and the three Knights. The villagers and Host skip it.
            if (textureNameRAttack != "")
            {
                textures.rAttack = game1.Content.Load<Texture2D>(textureNameRAttack);
            }
            // Only these two animations load textures.defend. The test looks at the animation, not
            // at whether textureNameBlock was assigned.
            if (enemyData.animation == EnemyData.Animations.KnightSwordShield || enemyData.animation == EnemyData.Animations.Host)
            {
                textures.defend = game1.Content.Load<Texture2D>(textureNameBlock);
            }

            //load the animations that are the same for every enemy
            textures.hit = game1.Content.Load<Texture2D>(textureNameHit);
            // textureName holds the knockdown sheet assigned by the active branch.
            textures.knockdown = game1.Content.Load<Texture2D>(textureName);
            // The 16 values match the 16 frames in each knockdown table assigned above. The
            // sequence steps .65, then .55 for two frames, .65, .75 and finally .85 for the last
            // five.
            textures.KDDepths = new float[] { .65f, .65f, .65f, .55f, .55f, .65f, .65f, .65f, .65f, .75f, .75f, .85f, .85f, .85f, .85f, .85f };
            // getup loads from textureNameRDefend, which each non-Princess branch points at its
            // get-up sheet.
            textures.getup = game1.Content.Load<Texture2D>(textureNameRDefend);
            // When the data flags a ranged attack, rAttack is loaded from the same name tested
            // earlier. For a name already loaded through this ContentManager, Load returns the
            // cached asset rather than reading it again.
            if (enemyData.hasRangedAttack)
            {
                textures.rAttack = game1.Content.Load<Texture2D>(textureNameRAttack);
            }

        }

    }
}
