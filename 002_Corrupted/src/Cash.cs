/*
 * Represents a collectable coin, bag or chest drawn as an animated sprite, built either from level
 * data or when dropped at a point. LoadAnimation picks the texture, frame count and rate for the
 * type, shifts the location and sets the collision rectangle. Update advances the animation and
 * gives coins the shared GamePlay.coinRotation, and DrawBack draws the sprite relative to the
 * camera offset.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Corrupted
{
    /// <summary>
    /// ...........CASH...............
    /// </summary>
    #region Cash

    public class Cash : GameObject
    {
        // Enumarations
        public enum CashType
        {
            Coin,
            Bag,
            Chest
        }

        // Data Types
        public CashType cashType;

        // Data Objects
        private AnimatedTexture animation;
        /// <summary>
        /// World position; it starts as the point passed in and is shifted by LoadAnimation.
        /// </summary>
        private Vector2 location;
        /// <summary>
        /// Collision area in world coordinates, one frame in size at the final location.
        /// </summary>
        public Rectangle collisionRect;

        // Level Cash Item constructor
        public Cash(GamePlay gamePlay, MyDataTypes.CashObjectData objectData) : base(gamePlay)
        {
            // Level data stores the type as a value cast to CashType.
            cashType = (CashType)objectData.cashType;
            location = objectData.location;
            LoadAnimation(GamePlay.LayerDynObjBack);
            // Each level item lowers the shared back and fore layer depths by 0.00001, so later
            // items get distinct depths.
            GamePlay.LayerDynObjBack -= 0.00001f;
            GamePlay.LayerDynObjFore -= 0.00001f;
        }

        // Dropped Cash Items constructor
        public Cash(GamePlay gamePlay, CashType _cashType, Vector2 _location) : base(gamePlay)
        {
            cashType = _cashType;
            location = _location;
            // Dropped items all use LayerDroppedCash and leave the shared layer depths unchanged.
            LoadAnimation(GamePlay.LayerDroppedCash);
        }

        // Load Animation
        void LoadAnimation(float Layer)
        {
            // The origin is half a frame: the coin sheet holds 5 frames, so 0.1 of its width, the
            // bag 6 frames, so 0.0833, and the chest a single frame, so 0.5.
            switch (cashType)
            {
                case CashType.Coin:
                    animation = new AnimatedTexture(new Vector2(0.1f * GamePlay.coinTex.Width, 0.5f * GamePlay.coinTex.Height), 0.0f, 1, Layer);
                    animation.Load(GamePlay.coinTex, 5, 4.0f);
                    location.X -= (GamePlay.coinTex.Width / 10);
                    location.Y -= (GamePlay.coinTex.Height / 2);
                    collisionRect = new Rectangle((int)location.X, (int)location.Y, animation.getFrameWidth(), animation.getTexture().Height);
                    collisionRect.Inflate(-3, -3);
                    break;
                case CashType.Bag:
                    animation = new AnimatedTexture(new Vector2(.0833f * GamePlay.goldBarTex.Width, 0.5f * GamePlay.goldBarTex.Height), 0.0f, 1, Layer);
                    animation.Load(GamePlay.goldBarTex, 6, 8.0f);
                    location.X -= (GamePlay.goldBarTex.Width / 12);
                    location.Y -= (GamePlay.goldBarTex.Height / 2);
                    collisionRect = new Rectangle((int)location.X, (int)location.Y, animation.getFrameWidth(), animation.getTexture().Height);
                    collisionRect.Inflate(-5, -5);
                    break;
                case CashType.Chest:
                    animation = new AnimatedTexture(new Vector2(0.5f * GamePlay.chestTex.Width, 0.5f * GamePlay.chestTex.Height), 0.0f, 1, Layer);
                    animation.Load(GamePlay.chestTex, 1, 1.0f);
                    location.X -= (GamePlay.chestTex.Width / 2);
                    location.Y -= (GamePlay.chestTex.Height / 2);
                    collisionRect = new Rectangle((int)location.X, (int)location.Y, animation.getFrameWidth(), animation.getTexture().Height);
                    collisionRect.Inflate(-6, -6);
                    break;
            }
            // Adds twice the origin, one full frame; with the earlier half-frame subtraction the
            // net shift is half a frame, e.g. a 200-wide coin sheet gives -20 then +40, so +20
            // overall.
            location += (animation.Origin * 2.0f);

            // The collision rectangle is rebuilt at full frame size from the shifted location,
            // replacing the one set in the switch.
            collisionRect = new Rectangle(
                (int)location.X, (int)location.Y, animation.getFrameWidth(), animation.getTexture().Height
                );
        }

        public void Update(float elapsed)
        {
            animation.UpdateFrame(elapsed);
            switch (cashType) 
            {
                case CashType.Coin:
                    // All coins share GamePlay.coinRotation, so they turn in step.
                    animation.Rotation = GamePlay.coinRotation;
                    break;
                case CashType.Bag:
                    break;
                case CashType.Chest:
                    break;
            }
        }

        public override void DrawBack(SpriteBatch spriteBatch)
        {
            // Subtracting the camera offset turns the world position into a screen position.
            animation.DrawFrame(spriteBatch, location - gamePlay.camera.offset, Color.White);
        }
    }
    #endregion
}
