/*
 * Holds two boss attack states, each advanced by a per-frame call that returns true on the frame
 * the attack ends. While running, each swaps boss.currentAnimation to a paused frame of its own
 * animation and counts Length down by elapsed seconds. On finishing, each restores the boss's idle
 * animation, zeroes movingDirection and comboStage, clears hitUnits and hitObjects, and refills
 * Length from LenghtMax so the same object can be reused. The spin can chase the nearest player
 * while turning, while the charge keeps the direction fixed in setTarget until its timer runs out
 * or movement collides.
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
    public class MeleeSpinAttack
    {
        GamePlay gamePlay;
        Boss boss;
        float Length;
        public float LenghtMax;
        int attackRadius;
        float rotation;
        public AnimatedTexture Animation;

        public MeleeSpinAttack(GamePlay _gamePlay, Boss _boss, AnimatedTexture _animation,
            int ARadius)
        {
            gamePlay = _gamePlay;
            boss = _boss;
            Animation = _animation;
            attackRadius = ARadius;
        }
        /// <summary>
        /// Must be called before Update; otherwise Length and LenghtMax stay 0 and the first Update
        /// ends the spin at once.
        /// </summary>
        public void SetLength(float L)
        {
            Length = L;
            LenghtMax = L;
        }
        public bool Update(float elapsed, Vector2 direction, bool followPlayer)
        {
            // Picks the active player nearest the boss by collision-center distance, with ties
            // keeping the lower index, and passes the unit direction toward it to boss.moveUnit.
            if (followPlayer && gamePlay.ActivePlayers.Count > 0)
            {
                float minDist = 10000000;
                int closestPlayer = 0;
                for (int i = 0; i < gamePlay.ActivePlayers.Count; i++)
                {
                    if (minDist > Vector2.Distance(gamePlay.ActivePlayers[i].collisionCenter, boss.collisionCenter))
                    {
                        minDist = Vector2.Distance(gamePlay.ActivePlayers[i].collisionCenter, boss.collisionCenter);
                        closestPlayer = i;
                    }
                }
                Vector2 tempDir;
                Vector2.Subtract(ref gamePlay.ActivePlayers[closestPlayer].collisionCenter,
                    ref boss.collisionCenter, out tempDir);
                tempDir.Normalize();
                boss.moveUnit(gamePlay, tempDir, gamePlay.eventHandler.lockedtoArea);
            }
            Animation.Frame = 4;
            Animation.Pause();

            boss.currentAnimation = Animation;
            Length -= elapsed;
            rotation += 0.3f;
            boss.checkAttackedRadius(attackRadius);
            // Rotation grows 0.3 radians per call regardless of elapsed, so a full turn takes 21
            // calls (21 × 0.3 = 6.3 ≥ 6.283); each full turn clears the hit lists so the same
            // targets can be struck again.
            if (rotation >= MathHelper.ToRadians(360))
            {
                rotation = 0;
                boss.hitUnits.Clear();
                boss.hitObjects.Clear();
            }
            Animation.Rotation = rotation;
            boss.movingDirection = direction;
            if (Length <= 0)
            {
                Animation.Play();
                Animation.resetAnimation();
                boss.currentAnimation = boss.currentIdleAnimation;
                Length = LenghtMax;
                boss.movingDirection = new Vector2(0, 0);
                boss.comboStage = 0;
                boss.hitUnits.Clear();
                boss.hitObjects.Clear();
                return true;
            }
            return false;
        }
    }
    public class MeleeChargeAttack
    {
        GamePlay gamePlay;
        Boss boss;
        float Length;
        public float LenghtMax;
        public AnimatedTexture Animation;
        int frame;
        Vector2 TargetLocation;
        Vector2 moveDir;
        float moveSpeed;
        float rotation;

        public MeleeChargeAttack(GamePlay _gamePlay, Boss _boss, AnimatedTexture _animation,
            int F, float R)
        {
            gamePlay = _gamePlay;
            boss = _boss;
            Animation = _animation;
            frame = F;
            rotation = R;
        }
        public void setTarget(Vector2 loc, float L)
        {
            TargetLocation = loc;
            Length = L;
            LenghtMax = L;
            // The direction is computed once from the boss's position at this moment, so the
            // charge does not follow a target that moves afterwards.
            Vector2.Subtract(ref TargetLocation, ref boss.collisionCenter, out moveDir);
            moveDir.Normalize();
            moveSpeed = boss.moveSpeed;
        }

        public bool update(float elapsed)
        {
            bool collided = boss.moveUnit(gamePlay, moveDir, gamePlay.eventHandler.lockedtoArea);

            Animation.Frame = frame; Animation.Pause();
            // overRideMovementFacingDir is false only on the first call of a charge, so the facing
            // is taken once from the boss's animation minus the constructor's rotation offset and
            // then held.
            if (!boss.overRideMovementFacingDir)
            {
                Animation.Rotation = boss.currentAnimation.Rotation - rotation;
            }
            boss.overRideMovementFacingDir = true;

            boss.currentAnimation = Animation;
            Length -= elapsed;
            // Ends on timeout or on the first frame moveUnit reports a collision; the charge's
            // facing is copied to the idle animation and boss.moveSpeed is restored from bossData.
            if (Length < 0 || collided)
            {
                boss.unitState = Unit.UnitState.Moving;
                Animation.Play(); Animation.resetAnimation();
                boss.overRideMovementFacingDir = false;
                boss.currentIdleAnimation.Rotation = boss.currentAnimation.Rotation;
                boss.currentAnimation = boss.currentIdleAnimation;
                boss.moveSpeed = boss.bossData.moveSpeed;
                Length = LenghtMax;
                boss.movingDirection = new Vector2(0, 0);
                boss.comboStage = 0;
                boss.hitUnits.Clear();
                boss.hitObjects.Clear();
                return true;
            }
            return false;
        }
    }
}
