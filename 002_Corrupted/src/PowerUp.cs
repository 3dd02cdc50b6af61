/*
 * A collectible gem of type health, fire or ice, built either from level object data or from a
 * type and position. The constructor loads the matching gem texture as a four-frame animation. It
 * sizes a collision rectangle from one frame's width and the texture height. Each Update advances
 * the animation, and fire and ice gems also emit one particle into the matching particle effect.
 * DrawBack draws the current frame at the stored world location shifted by the camera offset.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MyDataTypes;

namespace Corrupted
{
    public class Powerup : GameObject
    {
        AnimatedTexture animation;
        private Vector2 location;
        public PowerupObjectData.PowerupType powerupType;
        public Rectangle collisionRect;
        /// <summary>
        /// Builds the gem from level data; only the health case here uses the
        /// GamePlay.LayerDynObjBack depth and shrinks its collision rectangle.
        /// </summary>
        public Powerup(GamePlay gamePlay, PowerupObjectData objectData) : base(gamePlay)
        {
            this.powerupType = objectData.powerupType;
            this.location = objectData.location;

            switch (objectData.powerupType)
            {
                case PowerupObjectData.PowerupType.Health:

                    animation = new AnimatedTexture(new Vector2(5), 0, 1, GamePlay.LayerDynObjBack);
                    animation.Load(GamePlay.healthGemTex, 4, 3.5f);
                    // The health rectangle takes a quarter of the texture height, while the fire
                    // and ice cases use the full height.
                    collisionRect = new Rectangle((int)location.X, (int)location.Y, animation.getFrameWidth(),
                        GamePlay.healthGemTex.Height / 4);
                    // Negative inflation moves each edge in by 4 pixels, so a 20 by 20 box at
                    // (100,100) becomes 12 by 12 at (104,104).
                    collisionRect.Inflate(-4,-4);

                    break;
                case PowerupObjectData.PowerupType.Fire:
                    animation = new AnimatedTexture(new Vector2(5), 0, 1, 0.83f);
                    animation.Load(GamePlay.fireGemTex, 4, 3.5f);
                    collisionRect = new Rectangle((int)location.X, (int)location.Y, animation.getFrameWidth(),
                     GamePlay.fireGemTex.Height);

                    break;
                case PowerupObjectData.PowerupType.Ice:
                    animation = new AnimatedTexture(new Vector2(5), 0, 1, 0.83f);
                    animation.Load(GamePlay.iceGemTex, 4, 3.5f);
                    collisionRect = new Rectangle((int)location.X, (int)location.Y, animation.getFrameWidth(),
                       GamePlay.iceGemTex.Height);
                    break;
            }

        }

        /// <summary>
        /// Builds a gem from a type and position, with every type drawn at depth 0.83 and no
        /// rectangle shrink.
        /// </summary>
        public Powerup(GamePlay gamePlay, PowerupObjectData.PowerupType _powerupType, Vector2 loc) : base(gamePlay)
        {
            this.powerupType = _powerupType;

            switch (powerupType)
            {
                case PowerupObjectData.PowerupType.Health:

                    animation = new AnimatedTexture(new Vector2(5), 0, 1, 0.83f);
                    animation.Load(GamePlay.healthGemTex, 4, 3.5f);
                    collisionRect = new Rectangle((int)loc.X, (int)loc.Y, animation.getFrameWidth(),
                        GamePlay.healthGemTex.Height/4);

                    break;
                case PowerupObjectData.PowerupType.Fire:
                    animation = new AnimatedTexture(new Vector2(5), 0, 1, 0.83f);
                    animation.Load(GamePlay.fireGemTex, 4, 3.5f);
                    collisionRect = new Rectangle((int)loc.X, (int)loc.Y, animation.getFrameWidth(),
                        GamePlay.fireGemTex.Height);

                    break;
                case PowerupObjectData.PowerupType.Ice:
                    animation = new AnimatedTexture(new Vector2(5), 0, 1, 0.83f);
                    animation.Load(GamePlay.iceGemTex, 4, 3.5f);
                    collisionRect = new Rectangle((int)loc.X, (int)loc.Y, animation.getFrameWidth(),
                        GamePlay.iceGemTex.Height);          
                    break;
            }

            // The location is stored only after the switch, whose cases read loc directly.
            location = loc;
        }

        public void Update(float elapsed)
        {

            animation.UpdateFrame(elapsed); 

            switch (powerupType)
            {
                case PowerupObjectData.PowerupType.Fire:
                    // Random.Next(1, 19) returns 1 to 18, so each particle spawns 1 to 18 pixels
                    // right of and below the gem's location.
                    gamePlay.firePartEffect.addParticle(new Vector2(location.X + gamePlay.random.Next(1, 19), location.Y + gamePlay.random.Next(1, 19)), 1, 2f, .4f, .84f, 155);
                    break;
                case PowerupObjectData.PowerupType.Ice:
                    gamePlay.icePartEffect.addParticle(new Vector2(location.X + gamePlay.random.Next(1, 19), location.Y + gamePlay.random.Next(1, 19)), 1, 2f, .4f, .84f, 155);
                    break;
            }
        }

        public override void DrawBack(SpriteBatch spritebatch)
        {
            // Subtracting the camera offset turns the world location into a screen position.
            animation.DrawFrame(spritebatch, location - gamePlay.camera.offset, Color.White);
            base.DrawBack(spritebatch);
        }

    }
}
