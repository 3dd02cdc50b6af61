/*
 * Runs a timed spinning attack. Each Update freezes the animation on frame 4, turns it, applies
 * hits within a radius and steers the player. It returns true once the time runs out, after
 * restoring the animation and the player's normal movement.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace Corrupted
{
    class MightSuperAttack
    {
        private float Length;
        private float LenghtMax = 2.0f;
        private PlayerUnit player;
        private GamePlay gamePlay;
        private AnimatedTexture Animation;
        private int attackRadius;
        private float rotation;

        public MightSuperAttack(GamePlay _gamePlay, PlayerUnit _player, AnimatedTexture _animations)
        {
            gamePlay = _gamePlay;
            player = _player;
            Animation = _animations;
            // Scales the 2.0 base duration by the Might_SuperAttack percentage; with 50 it becomes
            // 2.0 × 150 / 100 = 3.0.
            LenghtMax *= (player.playerData.Might_SuperAttack + 100) / 100f;
            Length = LenghtMax;
            attackRadius = (int)(150 * ((100 + _player.playerData.Might_AttackRange_Effect) / 100.0f));
        }

        public bool Update(float elapsed, Vector2 direction)
        {
            Animation.Frame = 4;
            Animation.Pause();
            player.moveSpeed = player.playerData.moveSpeedMax;
            Length -= elapsed;
            // Rotation advances per call, not per elapsed time, so a full turn of 2π takes 21
            // calls whatever the frame rate. At each full turn the hit lists are emptied.
            rotation += 0.3f;
            player.checkAttackedRadius(attackRadius);
            if (rotation >= MathHelper.ToRadians(360))
            {
                rotation = 0;
                player.hitUnits.Clear();
                player.hitObjects.Clear();
            }

            Animation.Rotation = rotation;

            player.movingDirection = direction;
            
            if (Length <= 0)
            {
                Animation.Play();
                Animation.resetAnimation();
                Length = LenghtMax;
                player.movingDirection = new Vector2(0,0);
                player.comboStage = 0;
                player.moveSpeed = player.playerData.getMoveSpeed();
                return true;
            }
            return false;
        }
    }
}
