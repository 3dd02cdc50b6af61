/*
 * Loads the game's shared textures, sound effects, fonts and boss song from a ContentManager into
 * public static fields, so any class can read them without holding its own loader. LoadContent is
 * the single entry point and loads the whole set in one pass. A static flag and a check on one
 * texture decide whether a later call loads everything again. Every field stays null until a call
 * to LoadContent has finished.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace Corrupted
{
    /// <summary>
    /// Holds only static members, so one copy of each asset is shared across the program, and a
    /// reload replaces what every reader sees.
    /// </summary>
    public class ComContent
    {
        /// <summary>
        /// Set to true only as the last step of a load, so a load that throws part way leaves it
        /// false and the next LoadContent call starts over from the top.
        /// </summary>
        private static bool ContentLoaded;
        #region Textures
        public static SoundEffect soundGold;
        public static SoundEffect soundEat;
        public static SoundEffect soundAttack1;
        public static SoundEffect soundAttack2;
        public static SoundEffect soundBow;
        public static SoundEffect soundLowHealth;
        public static SoundEffect hitWood;
        public static SoundEffect hitPlant;
        public static SoundEffect hitStone;
        public static SoundEffect hitMetal;
        public static SoundEffect KnightHit1;
        public static SoundEffect KnightHit2;
        public static SoundEffect VillagerHit1;
        public static SoundEffect VillagerHit2;
        public static SoundEffect ThrustSound;
        public static SoundEffect MeleeSuperSound;
        public static SoundEffect BossDying;
        public static SoundEffect HealthUsed;
        public static SoundEffect PickupHealth;
        public static SoundEffect RezSound;
        /// <summary>
        /// Unlike the other fields this is an object constructed from the content manager, so each
        /// reload builds a new instance instead of fetching an asset.
        /// </summary>
        public static DrawButtons drawButtons;
        public static Texture2D coinTex;
        public static Texture2D goldBarTex;
        public static Texture2D chestTex;
        public static Texture2D fireGemTex;
        public static Texture2D iceGemTex;
        public static Texture2D healthGemTex;
        public static Texture2D iceBlock;
        public static Texture2D slamEffect;
        public static Texture2D shadow;
        public static Texture2D iceSlam;
        public static Texture2D HudImage;
        public static Texture2D pointer;
        public static Texture2D chatBubble;
        public static Texture2D hand;
        public static Texture2D soulTex;
        public static Texture2D healthSign;
        public static Texture2D healthBarBorder;
        public static Texture2D FireEffect;
        public static Texture2D IceEffect;
        public static Texture2D WoodEffect;
        public static Texture2D PlantEffect;
        public static Texture2D OverLay;
        public static Texture2D HealthBar;
        public static Texture2D goldImage;
        public static Texture2D CorruptionBarImage;
        public static Texture2D SuperAttackBar;
        public static Texture2D HealthBorder;
        public static Texture2D CorruptionBorder;
        public static SpriteFont font;
        public static SpriteFont HUDFont;
        public static SpriteFont ComHUDfont;
        public static Song BossSong;
        #endregion


        /// <summary>
        /// Content must be a usable ContentManager with every listed asset name present. A missing
        /// asset makes Content.Load throw, which leaves the fields already assigned in this call in
        /// place and the flag unset.
        /// </summary>
        public static void LoadContent(ContentManager Content)
        {
            // The || short-circuits, so on the first call hand is still null but is never
            // dereferenced. After a load, a disposed hand texture, as happens when the manager
            // that produced it is unloaded, is the sign that every asset must be loaded again. If
            // the flag is set and hand is still alive, the call does nothing, even when a
            // different manager is passed in.
            if (!ContentLoaded || hand.IsDisposed)
            {
                #region Load Levels and their Graphics
                // Loaded first because it is the texture the guard above tests on later calls.
                hand = Content.Load<Texture2D>(@"Levels\Level Graphics\hand");
                #endregion
                #region Load Cut Scenes
                chatBubble = Content.Load<Texture2D>(@"Cutscenes\chatbubble");
                #endregion

                drawButtons = new DrawButtons(Content);
                shadow = Content.Load<Texture2D>(@"Player\Common Sprites\shadow");
                iceSlam = Content.Load<Texture2D>(@"Player\Common Sprites\ice-SlamEffect");
                slamEffect = Content.Load<Texture2D>(@"Player\Common Sprites\SlamEffect");
                #region Load Objects
                coinTex = Content.Load<Texture2D>(@"Objects\Cash\coinAna20x5");
                goldBarTex = Content.Load<Texture2D>(@"Objects\Cash\GoldBar30x6");
                chestTex = Content.Load<Texture2D>(@"Objects\Cash\chest");
                healthGemTex = Content.Load<Texture2D>(@"Objects\PowerUps\healthGem");
                #endregion
                #region effects
                FireEffect = Content.Load<Texture2D>(@"Effects\fire-particle");
                IceEffect = Content.Load<Texture2D>(@"Effects\ice-particle");
                WoodEffect = Content.Load<Texture2D>(@"Effects\wood");
                PlantEffect = Content.Load<Texture2D>(@"Effects\plant");
                soulTex = Content.Load<Texture2D>(@"Effects//Soul");
                healthSign = Content.Load<Texture2D>(@"Effects//healthSign");
                iceBlock = Content.Load<Texture2D>(@"Effects\freeze");
                #endregion
                #region Hud
                HealthBar = Content.Load<Texture2D>(@"HUD\HealthBarSolid");
                goldImage = Content.Load<Texture2D>(@"Hud\goldPile2");
                HudImage = Content.Load<Texture2D>(@"HUD\HUD");
                OverLay = Content.Load<Texture2D>(@"HUD\overlay");
                CorruptionBarImage = Content.Load<Texture2D>(@"Hud\comboBar");
                SuperAttackBar = Content.Load<Texture2D>(@"Hud\SuperAttackBar");
                HealthBorder = Content.Load<Texture2D>(@"Hud\HealthOutLine");
                CorruptionBorder = Content.Load<Texture2D>(@"Hud\CorruptionBorder");
                healthBarBorder = Content.Load<Texture2D>(@"HUD\healthBar-Border");
                pointer = Content.Load<Texture2D>(@"HUD\arrow");

                #endregion
                #region Sound
                soundGold = Content.Load<SoundEffect>(@"Sounds\pickup-gold");
                soundAttack1 = Content.Load<SoundEffect>(@"Sounds\attack1");
                soundAttack2 = Content.Load<SoundEffect>(@"Sounds\attack2");
                soundBow = Content.Load<SoundEffect>(@"Sounds\bow");
                soundLowHealth = Content.Load<SoundEffect>(@"sounds\low-health");
                KnightHit1 = Content.Load<SoundEffect>(@"sounds\knighthit1");
                KnightHit2 = Content.Load<SoundEffect>(@"sounds\knighthit2");
                VillagerHit1 = Content.Load<SoundEffect>(@"sounds\VillagerHit1");
                VillagerHit2 = Content.Load<SoundEffect>(@"sounds\VillagerHit2");
                ThrustSound = Content.Load<SoundEffect>(@"Sounds\Thrust");
                MeleeSuperSound = Content.Load<SoundEffect>(@"Sounds\Melee Super");

                BossDying = Content.Load<SoundEffect>(@"Sounds\BossDying");
                HealthUsed = Content.Load<SoundEffect>(@"Sounds\HealthUsed");
                PickupHealth = Content.Load<SoundEffect>(@"Sounds\pickuphealth");
                RezSound = Content.Load<SoundEffect>(@"Sounds\RezSound");
                // Loaded as a Song, the type MediaPlayer plays, rather than as a SoundEffect;
                // nothing here starts it.
                BossSong = Content.Load<Song>(@"Music\LevelMusic7");
                #endregion


                font = Content.Load<SpriteFont>(@"fonts//FloatingDamage");
                HUDFont = Content.Load<SpriteFont>(@"fonts\font2");
                ComHUDfont = Content.Load<SpriteFont>(@"fonts\Kootenay24");
                // Reached only if every load above returned, which is what lets the guard trust
                // the flag.
                ContentLoaded = true;
            }
        }
    }
}
