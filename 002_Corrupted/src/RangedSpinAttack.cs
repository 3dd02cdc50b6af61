/*
 * Drives a boss's spinning arrow attack. Each Update turns the bow animation a fixed 0.05 radians
 * and, on a 0.02-second timer, fires one arrow outward along the current facing. After a full turn
 * it restores the animation, gives the boss its idle animation, clears its movement and combo
 * stage and returns true; every other call returns false. SetAtype picks the arrow type and should
 * be called before a spin, because Update never changes it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Corrupted
{
    public class RangedSpinAttack
    {
        GamePlay gamePlay;
        float timeBetweenAttacks = 0.02f;
        float timeBetweenAttacksMax = 0.02f;
        /// <summary>
        /// Angle turned so far in this spin, in radians. It goes back to 0 after each full turn.
        /// </summary>
        float CurrentRotation;
        float animationFPS;
        Boss boss;
        AnimatedTexture Animation;
        Arrow.AType AType;
        public RangedSpinAttack(GamePlay _gamePlay, Boss _boss, AnimatedTexture _bowAttack)
        {
            gamePlay = _gamePlay;
            boss = _boss;
            Animation = _bowAttack;
            animationFPS = Animation.TimePerFrame;
        }
        public void SetAtype()
        {
            AType = Arrow.AType.Normal;
            if (boss.HoodedFiend == true)
            {
                AType = (Arrow.AType)gamePlay.random.Next(1, 3);
            }
        }
        public bool Update(float elapsed, Vector2 direction)
        {
            // A quarter of the frame time makes the bow loop four times faster during the spin.
            Animation.TimePerFrame = animationFPS * 0.25f;
            Animation.isOneCycle = false;
            boss.currentAnimation = Animation;
            // The step is per call, not per second: 2π / 0.05 ≈ 125.7, so a spin ends on the 126th
            // Update whatever elapsed is.
            CurrentRotation += 0.05f;
            Animation.Rotation = CurrentRotation;
            timeBetweenAttacks -= elapsed;

            if (timeBetweenAttacks <= 0)
            {
                Vector2 AttackDirection = Vector2.Zero;
                // currentAnimation was just set to Animation, so this is CurrentRotation plus a
                // quarter turn. The next lines give (-cos, -sin) of that angle wherever tan is
                // defined and nonzero.
                float rotation = boss.currentAnimation.Rotation + 1.57f;
                AttackDirection.X = (float)-(Math.Sin(rotation) / Math.Tan((float)rotation));
                AttackDirection.Y = (float)-(Math.Cos(rotation) * Math.Tan(rotation));
                AttackDirection.Normalize();
                // Unlike the cone attack, the arrow spawns 50 units out along its own flight
                // direction.
                Vector2 Location = boss.collisionCenter + AttackDirection * new Vector2(50, 50);
                gamePlay.arrows.AddArrow(boss, Location, AttackDirection, Vector2.Zero, AType, Animation.Rotation);
                // The timer is reset rather than carried over. With elapsed at 1/60 s (under
                // 0.02), an arrow comes every second Update.
                timeBetweenAttacks = timeBetweenAttacksMax;
            }

            if (CurrentRotation >= MathHelper.ToRadians(360))
            {
                Animation.TimePerFrame = animationFPS; //reset TimeperFrame
                CurrentRotation = 0;
                Animation.Play();
                Animation.isOneCycle = true;
                Animation.resetAnimation();
                boss.currentAnimation = boss.currentIdleAnimation;
                boss.movingDirection = new Vector2(0, 0);
                boss.comboStage = 0;
                timeBetweenAttacks = timeBetweenAttacksMax;
                boss.unitState = Unit.UnitState.Moving;
                return true;
            }
            return false;
        }
    }
}
