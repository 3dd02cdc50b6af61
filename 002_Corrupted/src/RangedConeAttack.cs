/*
 * Drives a boss's timed bow volley. For a set time it fires three arrows at once, spread around
 * the boss's current facing, and then hands the boss back to its idle animation. SetLength arms a
 * volley by setting how long it lasts and choosing the arrow type. Update is called each frame and
 * returns false while firing. It returns true once, on the frame the volley ends, and then resets
 * the duration for the next volley.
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
    public class RangedConeAttack
    {
        GamePlay gamePlay;

        /// <summary>
        /// Seconds left in the current volley. It counts down in Update and is set back to
        /// LenghtMax when the volley ends.
        /// </summary>
        float Length;
        float LenghtMax = 1.5f;
        /// <summary>
        /// Countdown to the next three-arrow burst, reset to timeBetweenAttacksMax after each
        /// burst. With 0.1 s and 60 updates a second, a burst comes about every sixth update.
        /// </summary>
        float timeBetweenAttacks;
        float timeBetweenAttacksMax = 0.1f;
        float animationFPS;
        Boss boss;
        AnimatedTexture bowAttack;
        Arrow.AType AType;
        public RangedConeAttack(GamePlay _gamePlay, Boss _boss, AnimatedTexture _bowAttack)
        {
            gamePlay = _gamePlay;
            boss = _boss;
            bowAttack = _bowAttack;
            animationFPS = bowAttack.TimePerFrame;
            // Overrides the field initializer, so a volley lasts 3 seconds unless SetLength
            // changes it. Until SetLength runs, AType keeps its default enum value.
            LenghtMax = 3;
            if (boss.HoodedFiend == true)
            {
                timeBetweenAttacksMax = 0.2f;
            }
            Length = LenghtMax;
            timeBetweenAttacks = timeBetweenAttacksMax;
        }
        public void SetLength(float L)
        {
            LenghtMax = L;
            AType = Arrow.AType.Normal;
            if (boss.HoodedFiend == true)
            {
                // Next(1, 3) yields 1 or 2, so a HoodedFiend boss fires one of those two arrow
                // types, chosen once per volley.
                AType = (Arrow.AType)gamePlay.random.Next(1, 3);
            }
            Length = LenghtMax;
        }

        public bool Update(float elapsed, Vector2 direction, Arrow.AType ArrowType)
        {
            // Halves the frame time so the bow animation loops at double speed while firing. The
            // normal frame time is restored when the volley ends.
            bowAttack.TimePerFrame = animationFPS *0.5f;
            bowAttack.isOneCycle = false;
            Length -= elapsed;
            if (Length >= 0)
            {
                timeBetweenAttacks -= elapsed;
                if (timeBetweenAttacks <= 0)
                {
                    // A random spread of -0.3 to 0.299 radians is added to the boss's facing,
                    // drawn fresh for each of the three arrows.
                    float angle = ((float)gamePlay.random.Next(-300, 300))*0.001f;
                    gamePlay.PlaySoundAtLoc(gamePlay.soundBow, boss.collisionCenter);
                    Vector2 AttackDirection = new Vector2();
                    // All three arrows start 50 units out from the boss along direction. The
                    // Vector2 multiply works per component.
                    Vector2 Location = boss.collisionCenter+ direction * new Vector2(50, 50);
                    float rotation = boss.currentAnimation.Rotation + angle + 1.57f;
                    // For rotation r these give (-cos r, -sin r) wherever tan r is defined and
                    // nonzero. The 1.57 added first turns the facing a quarter turn.
                    AttackDirection.X = (float)-(Math.Sin(rotation) / Math.Tan((float)rotation));
                    AttackDirection.Y = (float)-(Math.Cos(rotation) * Math.Tan(rotation));
                    AttackDirection.Normalize();
                    // The arrow's own rotation takes the quarter turn off again, leaving facing
                    // plus spread.
                    gamePlay.arrows.AddArrow(boss, Location, AttackDirection, Vector2.Zero, AType, rotation - 1.57f);

                    angle = ((float)gamePlay.random.Next(-300, 300))*0.001f;
                    rotation = boss.currentAnimation.Rotation + angle + 1.57f;
                    AttackDirection.X = (float)-(Math.Sin(rotation) / Math.Tan((float)rotation));
                    AttackDirection.Y = (float)-(Math.Cos(rotation) * Math.Tan(rotation));
                    AttackDirection.Normalize();
                    gamePlay.arrows.AddArrow(boss, Location, AttackDirection, Vector2.Zero, AType, rotation - 1.57f);

                    angle = ((float)gamePlay.random.Next(-300, 300))*0.001f;
                    rotation = boss.currentAnimation.Rotation + angle + 1.57f;
                    AttackDirection.X = (float)-(Math.Sin(rotation) / Math.Tan((float)rotation));
                    AttackDirection.Y = (float)-(Math.Cos(rotation) * Math.Tan(rotation));
                    AttackDirection.Normalize();
                    gamePlay.arrows.AddArrow(boss, Location, AttackDirection, Vector2.Zero, AType, rotation - 1.57f);
                    timeBetweenAttacks = timeBetweenAttacksMax;
                }
                return false;
            }
            else
            {
                // Volley over: restore the normal frame rate and play the bow animation once more
                // as a single cycle.
                bowAttack.TimePerFrame = animationFPS;
                bowAttack.Reset();
                bowAttack.isOneCycle = true;
                bowAttack.Play();
                Length = LenghtMax;
                // The idle animation takes over the current facing, so the boss does not snap back
                // to an older rotation.
                boss.idle.Rotation = boss.currentAnimation.Rotation;
                boss.currentAnimation = boss.idle;
                boss.unitState = Unit.UnitState.Moving;
                return true;
            }
        }
    }
}
