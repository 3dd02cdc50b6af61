/*
 * Runs a player's timed ranged super attack: while its duration lasts, the bow animation loops at
 * double speed and, every interval, a volley of three arrows leaves a point ahead of the player
 * with small random spreads. The player's Ranged_SuperAttack value both lengthens the duration and
 * shortens the interval. Update returns true once the duration has passed, after restoring normal
 * bow playback and refilling the duration for the next use.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using MyDataTypes;

namespace Corrupted
{
    class RangedSuperAttack
    {
        private float Length, timeBetweenAttacks;
        private float LenghtMax = 1.5f;
        private float timeBetweenAttacksMax = 0.10f;
        private GamePlay gamePlay;
        public float animationFPS;
        private PlayerUnit player;
        private AnimatedTexture bowAttack;

        public RangedSuperAttack(GamePlay _gamePlay, PlayerUnit _player, AnimatedTexture _bowAttack)
        {
            gamePlay = _gamePlay;
            player = _player;
            bowAttack = _bowAttack;
            animationFPS = 1f / 14;
            // Both use the factor (Ranged_SuperAttack + 100) / 100: a value of 50 gives 1.5, so
            // the attack lasts 2.25 seconds and fires every 0.1 / 1.5 ≈ 0.067 seconds.
            LenghtMax *= (player.playerData.Ranged_SuperAttack + 100) / 100f;
            timeBetweenAttacksMax /= (player.playerData.Ranged_SuperAttack + 100) / 100f;
            Length = LenghtMax;
            timeBetweenAttacks = timeBetweenAttacksMax;
        }

        public bool Update(float elapsed, Vector2 direction, Arrow.AType ArrowType)
        {
            bowAttack.TimePerFrame = animationFPS * 0.5f;
            bowAttack.isOneCycle = false;
            Length -= elapsed;
            if (Length >= 0)
            {
                timeBetweenAttacks -= elapsed;
                // At most one volley fires per call, even if elapsed covers more than one
                // interval.
                if (timeBetweenAttacks <= 0)
                {
                    // Spread per arrow runs from -0.300 to 0.299 radians, as Random.Next excludes
                    // 300.
                    float randAngle = gamePlay.random.Next(-300, 300) * 0.001f;
                    gamePlay.PlaySoundAtLoc(gamePlay.soundBow, player.collisionCenter);
                    Vector2 initDir;
                    // Arrows start 50 pixels along direction from the player's collision center.
                    Vector2 initLoc = player.collisionCenter + direction * new Vector2(50, 50);
                    float totalRotation = player.currentAnimation.Rotation + randAngle + 1.57f;
                    
                    // Adding 1.57 (about π/2) and taking -sin/tan and -cos·tan reduces to (sin r,
                    // -cos r), where r is the animation rotation plus spread, a unit vector that
                    // points to negative Y when r is 0; the arrow itself is drawn with rotation r.
                    double s = Math.Sin(totalRotation);
                    double t = Math.Tan(totalRotation);
                    initDir.X = -(float)(s / t);
                    s = Math.Cos(totalRotation);
                    initDir.Y = -(float)(s * t);
                    initDir.Normalize();

                    gamePlay.arrows.AddArrow(player, initLoc, initDir, Vector2.Zero, ArrowType, true, totalRotation - 1.57f);

                    randAngle = gamePlay.random.Next(-300, 300) * 0.001f;
                    totalRotation = player.currentAnimation.Rotation + randAngle + 1.57f;
                    s = Math.Sin(totalRotation);
                    t = Math.Tan(totalRotation);
                    initDir.X = -(float)(s / t);
                    s = Math.Cos(totalRotation);
                    initDir.Y = -(float)(s * t);
                    initDir.Normalize();

                    gamePlay.arrows.AddArrow(player, initLoc, initDir, Vector2.Zero, ArrowType, true,totalRotation - 1.57f);

                    randAngle = gamePlay.random.Next(-300, 300) * 0.001f;
                    totalRotation = player.currentAnimation.Rotation + randAngle + 1.57f;
                    s = Math.Sin(totalRotation);
                    t = Math.Tan(totalRotation);
                    initDir.X = -(float)(s / t);
                    s = Math.Cos(totalRotation);
                    initDir.Y = -(float)(s * t);
                    initDir.Normalize();

                    gamePlay.arrows.AddArrow(player, initLoc, initDir, Vector2.Zero, ArrowType, true, totalRotation - 1.57f);

                    timeBetweenAttacks = timeBetweenAttacksMax;
                }

                return false;
            }
            else
            {
                bowAttack.TimePerFrame = animationFPS;
                bowAttack.Reset();
                bowAttack.isOneCycle = true;
                bowAttack.Play();
                Length = LenghtMax;
                return true;
            }
        }
    }
}
