/*
 * Enemy AI: choosing what to attack, moving, swinging, firing arrows, and reacting to damage.
 * attackingPlayerStateRanged picks Attack, Wait or Backup at random, then either aims or retreats.
 * attackingObjectStateMelee walks toward the nearest enemy-destructible object, or switches to a
 * player once none is left. A melee swing follows a fixed order: attack() puts the unit in
 * Attacking, attackingStuff advances the animation and calls checkAttackedArea on frames 2 to 5,
 * and the final frame clears the hit lists and settles combo and cooldown. These methods share
 * unitState, currentAnimation, target, attacktimer, comboStage and comboTimer, so a change to one
 * of these fields affects several of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MyDataTypes;

namespace Corrupted
{
    public partial class Enemy : Unit
    {
        /// <summary>
        /// Static, so these rates are shared by every Enemy instance rather than set per enemy.
        /// </summary>
        public static float MovingFPS = 15;
        public static float AttackingFPS = 17;
        public static float RAttackingFPS = 10;
        public static float hitFPS = 9;
        public static float knockFPS = 17;
        public static float getupFPS = 17;

        public static float defendFPS = 30f;

        /// <summary>
        /// What an enemy is pursuing: a unit, a destructible object, or a fixed point, chosen by
        /// targetType. TargetVector is filled in only by the constructors, so it is a snapshot;
        /// getTargetLocation reads the live position each time it is called.
        /// </summary>
        public struct Target
        {
            public enum TargetType { Unit, Object, Location };

            public TargetType targetType;
            public Unit targetUnit;
            public DestructObj targetObject;
            public Vector2 TargetLocation;
            public Vector2 TargetVector;

            /// <summary>
            /// The unused reference fields are set to null and the location to zero, because a
            /// struct constructor must assign every field.
            /// </summary>
            public Target(Unit unit)
            {
                targetUnit = unit;
                targetType = TargetType.Unit;
                TargetVector = unit.collisionCenter;
                targetObject = null;
                TargetLocation = Vector2.Zero;
            }

            public Target(DestructObj _gameObject)
            {
                targetObject = _gameObject;
                targetType = TargetType.Object;
                TargetVector = targetObject.CollisionCenter;
                targetUnit = null;
                TargetLocation = Vector2.Zero;
            }

            public Target(Vector2 vector)
            {
                TargetLocation = vector;
                targetType = TargetType.Location;
                TargetVector = TargetLocation;
                targetUnit = null;
                targetObject = null;
            }


            /// <summary>
            /// Picks the live center of whichever kind of target is active; a Location target
            /// returns its stored point unchanged.
            /// </summary>
            public Vector2 getTargetLocation()
            {
                switch (targetType)
                {
                    case TargetType.Unit:
                        return targetUnit.collisionCenter;

                    case TargetType.Object:
                        return targetObject.CollisionCenter;

                    case TargetType.Location:
                        return TargetLocation;
                    default:
                        return Vector2.Zero;
                }
            }

            public Rectangle getTargetCollisionRect()
            {
                switch (targetType)
                {
                    case TargetType.Unit:
                        return targetUnit.collisionRectangle;

                    case TargetType.Object:
                        return targetObject.collisionRect;

                    case TargetType.Location:
                        // A Location target has no body, so its rectangle has zero width and
                        // height at the stored point.
                        return new Rectangle((int)TargetLocation.X, (int)TargetLocation.Y, 0, 0);

                    default:
                        return new Rectangle();
                }
            }
        };

        /// <summary>
        /// The current tactic of the ranged AI, re-rolled in attackingPlayerStateRanged whenever
        /// attackBehaviorChange runs out.
        /// </summary>
        enum AttackState { Attack, Wait, Backup, Flee };

        public struct Textures
        {
            public Texture2D idle;
            public Texture2D moving;
            public Texture2D attacking;
            public Texture2D attacking2;
            public Texture2D rAttack;
            public Texture2D defend;
            public Texture2D hit;
            public Texture2D knockdown;
            public float[] KDDepths;
            public Texture2D getup;
        };

        /// <summary>
        /// Per-frame ranged behavior against a player. When attackBehaviorChange runs out it rolls
        /// a new tactic based on distance and a random number, then runs that tactic only while the
        /// unit is Moving. Attack can start a bow shot, Wait faces the target without moving, and
        /// Backup retreats and swings in melee if the target comes within reach.
        /// </summary>
        private void attackingPlayerStateRanged(float elapsed)
        {
            // Any stored unit forces the Unit type, so an object or location target is dropped as
            // soon as a player has been assigned.
            if (target.targetUnit != null)
                target.targetType = Target.TargetType.Unit;

            // && binds tighter than ||, so this re-picks a random active player when the current
            // unit target is inactive or the reference is empty. With no active players the old
            // target stays.
            if (target.targetType == Target.TargetType.Unit && !target.targetUnit.isActive || target.targetUnit == null)
            {
				if(gamePlay.ActivePlayers.Count > 0)
                target.targetUnit = gamePlay.ActivePlayers[gamePlay.random.Next(gamePlay.ActivePlayers.Count)];
            
            }
            // The tactic lasts for a random 0.5 to 1.4 seconds; when the timer reaches zero or
            // below, a new one is rolled on this call.
            if (attackBehaviorChange <= 0)
            {
                int randomNumber = gamePlay.random.Next(0, 100);

                float distance;
                Vector2.Distance(ref target.targetUnit.collisionCenter, ref collisionCenter, out distance);

                //if close and you have a good chance, then run
                if (distance <= 300 && (randomNumber > 66 || distance < 100))
                {
                    attackState = AttackState.Backup;
                    overRideMovementFacingDir = true;
                    // Next(5, 15) yields 5 to 14, so dividing by 10 gives a duration of 0.5 to 1.4
                    // seconds.
                    attackBehaviorChange = gamePlay.random.Next(5, 15) / 10f;
                    // Half speed while retreating; the full rate is restored at the end of a
                    // ranged attack in attackingStuff.
                    moveSpeed = enemyData.moveRate / 2f;
                }
                else if (randomNumber > 45 && distance < 500)
                {
                    attackState = AttackState.Wait;
                    overRideMovementFacingDir = false;
                    attackBehaviorChange = gamePlay.random.Next(5, 15) / 10f;
                }
                else
                {
                    attackState = AttackState.Attack;
                    overRideMovementFacingDir = false;
                    attackBehaviorChange = gamePlay.random.Next(5, 15) / 10f;
                }
            }
            // Counted down after the check, so a new tactic is first tested on the next call.
            attackBehaviorChange -= elapsed;

            if (attackState == AttackState.Attack)
            {
                if (unitState == UnitState.Moving)
                {
                    // Heads toward MovingToLocation, which this method does not set in the Attack
                    // branch.
                    Vector2.Subtract(ref MovingToLocation, ref collisionCenter, out movingDirection);

                    movingDirection.Normalize();
                    distance = (target.getTargetLocation() - collisionCenter).Length();
                    // A shot needs four things together: the target within rangedAttDistance, the
                    // enemy's own rectangle fully inside the camera view, line of sight, and the
                    // cooldown at zero. An off-screen archer therefore keeps walking instead of
                    // firing.
                    if (distance <= rangedAttDistance && gamePlay.camera.view.Contains(collisionRectangle) && LOS && attacktimer <= 0)
                    {
                        Vector2 aimingDir = target.getTargetLocation() - collisionCenter;
                        aimingDir.Normalize();
                        // The angle of the vector pointing from the target back to the enemy.
                        // Subtracting 1.57 (about a quarter turn) gives the sprite rotation, which
                        // attackingStuff later uses to aim the arrows.
                        rotation = (float)Math.Atan2(-aimingDir.Y, -aimingDir.X);
                        bowAttack.Rotation = rotation - 1.57f;
                        ArrowDirection = aimingDir;
                        // Movement stops so the archer stands still for the whole bow animation;
                        // attackingStuff returns it to Moving on the last frame.
                        velocity = Vector2.Zero;
                        movingDirection = Vector2.Zero;
                        unitState = UnitState.RangeAttacking;
                        overrideMovementAnimations = true;
                        currentAnimation = bowAttack;
                        currentAnimation.resetAnimation();
                    }

                }
            }
            else if (attackState == AttackState.Wait)
            {
                if (unitState == UnitState.Moving)
                {

                    MovingToLocation = target.getTargetLocation();
                    // MovingToLocation is briefly reused to hold the offset to the target for the
                    // angle calculation, then reset to the target position two lines below.
                    Vector2.Subtract(ref MovingToLocation, ref collisionCenter, out MovingToLocation);

                    rotation = (float)Math.Atan2(-MovingToLocation.Y, -MovingToLocation.X);
                    currentAnimation.Rotation = rotation - 1.57f;
                    idle.Rotation = currentAnimation.Rotation;
                    MovingToLocation = target.getTargetLocation();
                    Vector2.DistanceSquared(ref MovingToLocation, ref collisionCenter, out distance);
                    // Compares squared values to avoid a square root; example: rangedAttDistance
                    // 400 means a squared distance of 160000 or less. This branch only puts on the
                    // bow pose; it never enters RangeAttacking, so Wait never fires.
                    if (distance <= rangedAttDistance * rangedAttDistance && target.targetType != Target.TargetType.Location)//dont shoot loc
                    {
                        AttackingDirection = MovingToLocation;
                        currentAnimation = bowAttack;
                        currentAnimation.Rotation = rotation - 1.57f;
                    }

                    // Zero movement keeps the unit in place while it turns to follow the target.
                    movingDirection = Vector2.Zero;
                }
            }
            else if (attackState == AttackState.Backup)
            {
                if (unitState == UnitState.Moving)
                {
                    //facing target update facing position
                    Vector2 targetLoc = target.getTargetLocation() - collisionCenter;

                    // rotation points from the target toward the enemy, so the sprite keeps facing
                    // the target while moving away from it.
                    rotation = (float)Math.Atan2(-targetLoc.Y, -targetLoc.X);
                    currentAnimation.Rotation = rotation - 1.57f;
                    overRideMovementFacingDir = true;



                    // Starts with the vector away from the path destination.
                    movingDirection = collisionCenter - MovingToLocation;
                    idle.Rotation = currentAnimation.Rotation;

                    float facing = (float)Math.Atan2(-movingDirection.Y, -movingDirection.X);

                    // facing is the angle toward MovingToLocation. If that angle matches the
                    // away-from-target angle within 0.08 rad, the destination already lies on the
                    // retreat line, so the unit moves toward it; otherwise it moves away from it.
                    if (Math.Abs(rotation - facing) > .08f)
                    { movingDirection = collisionCenter - MovingToLocation; }
                    else
                    {
                        movingDirection = MovingToLocation - collisionCenter;
                    }

                    movingDirection.Normalize();
                    // A target that closes in during the retreat gets a melee swing; attack()
                    // still needs the cooldown to be zero.
                    distance = (target.getTargetLocation() - collisionCenter).Length();
                    if (distance <= attackRange)
                    {
                        AttackingDirection = targetLoc;
                        attack();
                        movingDirection = Vector2.Zero;
                        currentAnimation.Rotation = rotation - 1.57f;
                    }
                }
            }
        }

        /// <summary>
        /// Melee AI for enemies whose job is to destroy objects. The scan below treats every object
        /// of type EnemyDestruct as a candidate and keeps the one nearest collisionCenter. If no
        /// candidate exists, the enemy switches to attacking a random active player.
        /// </summary>
        private void attackingObjectStateMelee(float elapsed)
        {

            // Keep chasing the current object while it has HP. Otherwise (or once a swing has
            // destroyed it and cleared the target) look for the nearest burnable object.
            if (target.targetObject != null && target.targetObject.HP > 0)
            {
                target.targetType = Target.TargetType.Object;
                MovingToLocation = target.getTargetLocation();
                movingDirection = MovingToLocation - collisionCenter;
                movingDirection.Normalize();

                Vector2 targetLoc = target.getTargetLocation() - collisionCenter;
                rotation = (float)Math.Atan2(-targetLoc.Y, -targetLoc.X);
                currentAnimation.Rotation = rotation - 1.57f;


                distance = (target.getTargetLocation() - collisionCenter).Length();
                if (distance <= attackRange)
                {
                    attack();
                }
            }
            else
            {
                // Set by any EnemyDestruct object regardless of its HP, so a listed object still
                // counts as a candidate.
                bool AHealthyTarget = false;
                // Starting cap for the nearest search: an object 10000 or more away raises the
                // flag but never becomes closest, leaving targetObject null, so the scan runs
                // again next call.
                float distanceToClosestObj = 10000;
                DestructObj closestObject = null;
                for(int j = 0; j < gamePlay.DestructObjs.GetLength(0); j++)
                    for (int i = 0; i < gamePlay.DestructObjs.GetLength(1); i++)
                        for(int k = 0; k < gamePlay.DestructObjs[j, i].Count; k++)
                        if (gamePlay.DestructObjs[j, i][k].objectData.objectType == ObjectData.ObjectType.EnemyDestruct)
                        {
                            AHealthyTarget = true;
                            float tempDist = (gamePlay.DestructObjs[j, i][k].CollisionCenter - collisionCenter).Length();
                            if (tempDist < distanceToClosestObj)
                            {
                                closestObject = gamePlay.DestructObjs[j, i][k];
                                distanceToClosestObj = tempDist;
                            }
                        }
                // The object found here is chased starting on the next call, through the first
                // branch above.
                if (AHealthyTarget)
                    target.targetObject = closestObject;
                else if (gamePlay.ActivePlayers.Count > 0)
                {
                    AIState = AIStates.AttackPlayer;
                    target.targetType = Target.TargetType.Unit;
                    target.targetUnit = gamePlay.ActivePlayers[gamePlay.random.Next(gamePlay.ActivePlayers.Count)];
                }
            }
        }
        /// <summary>
        /// Melee swing at a given object: aims at its center and calls attack() when within
        /// attackRange. attack() still applies the cooldown and state checks, and elapsed is not
        /// used.
        /// </summary>
        public void attackObject(float elapsed, DestructObj obj)
        {
            AttackingDirection = obj.CollisionCenter - collisionCenter;
            distance = (obj.CollisionCenter - collisionCenter).Length();
            if (distance <= attackRange)
            {
                attack();
            }
        }

        /// <summary>
        /// Returns true and locks onto the first player, in ActivePlayers order, that is strictly
        /// closer than aggroRange. Units flagged RemoveAtGoal never aggro.
        /// </summary>
        protected bool checkAggro()
        {
            if (!RemoveAtGoal)
            {
                for (int i = 0; i < gamePlay.ActivePlayers.Count; i++)
                {
                    float distance = (gamePlay.ActivePlayers[i].collisionCenter - collisionCenter).Length();
                    if (distance < aggroRange)
                    {
                        AIState = AIStates.AttackPlayer;
                        target.targetUnit = gamePlay.ActivePlayers[i];
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Per-frame driver for timers and running attacks. It must be called every update, or
        /// cooldowns freeze and attack animations never end.
        /// </summary>
        protected void attackingStuff(float elapsed)
        {
            if (unitState != UnitState.Attacking)
            {
                // Cooldowns and combo timers run only between swings, never during one.
                attacktimer -= elapsed;

                // Clamped because attack() only starts a swing when attacktimer is exactly 0; a
                // slightly negative value would block attacking for good.
                if (attacktimer < 0)
                    attacktimer = 0;

                // After a hit, the combo continues only if the next swing starts before comboTimer
                // reaches zero; otherwise the chain restarts at stage 0.
                if (comboStage > 0 && comboTimer > 0)
                    comboTimer -= elapsed;

                if (comboStage > 0 && comboTimer <= 0)
                    comboStage = 0;
            }

            if (unitState == UnitState.Attacking)
            {
                if (currentAnimation.IsMaxFrame())
                {
                    unitState = UnitState.Moving;
                    overrideMovementAnimations = false;
                    hitObjects.Clear();
                    hitUnits.Clear();
                    currentAnimation = idle;
                    // A hit moves the chain forward. Going past comboMax ends it with a full
                    // cooldown; for example, with comboMax 2, hits on stages 0, 1 and 2 bring the
                    // stage to 3, which resets it and sets attacktimer to attacktimerMax. A miss
                    // lets the unit swing again at once without moving the stage forward.
                    if (wasSomethingHit)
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
                            comboTimer = .6f;
                        }
                    }
                    else
                    {
                        attacktimer = 0;
                        comboTimer = .6f;
                    }
                    wasSomethingHit = false;
                }
                else if (currentAnimation.Frame > 1 && currentAnimation.Frame < 6)
                {
                    Rectangle rec = AttackingUpAreas[currentAnimation.Frame];
                    rec.X = (int)RotateVector2(rotation - 1.57f, AttackingUpAreas[currentAnimation.Frame].Center).X - AttackingUpAreas[currentAnimation.Frame].Width;
                    rec.Y = (int)RotateVector2(rotation - 1.57f, AttackingUpAreas[currentAnimation.Frame].Center).Y - AttackingUpAreas[currentAnimation.Frame].Height;
                    checkAttackedArea(rec);
                }
            }

            if (unitState == UnitState.RangeAttacking)
            {
                // arrowFired limits the volley to one per bow animation even if frame 3 lasts
                // several updates; it is cleared when the animation ends.
                if (currentAnimation.Frame == 3 & !arrowFired)
                {
                    // numberOfArrows sets the volley shape. 1 fires one straight arrow, 2 fires
                    // two at ±0.05 rad with no center arrow, 3 fires a center arrow plus two at
                    // ±0.09, 4 fires four at ±0.06 and ±0.12, and 5 fires a center arrow plus four
                    // at ±0.07 and ±0.14. Any other count fires one straight arrow.
                    switch (enemyData.numberOfArrows)
                    {
                        case 1:
                            arrowFired = true;
                            gamePlay.arrows.AddArrow(this, collisionCenter, ArrowDirection, velocity, Arrow.AType.Normal, currentAnimation.Rotation);
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);
                            break;
                        case 2:
                            arrowFired = true;

                            float spread = .050f;
                            Vector2 ArrDir = new Vector2();

                            // -sin/tan reduces to -cos and cos·tan to sin, so the direction is
                            // (sin a, -cos a). With a = sprite rotation = aim angle minus 1.57,
                            // this gives the aim direction turned by the spread; with zero spread
                            // it matches ArrowDirection.
                            float tempAngle = currentAnimation.Rotation + spread;
                            ArrDir.Y = -(float)(Math.Sin(tempAngle) / Math.Tan(tempAngle));
                            ArrDir.X = (float)(Math.Cos(tempAngle) * Math.Tan(tempAngle));
                            ArrDir.Normalize();
                            gamePlay.arrows.AddArrow(this, collisionCenter, ArrDir, velocity, Arrow.AType.Normal, tempAngle);

                            tempAngle = currentAnimation.Rotation - spread;
                            ArrDir.Y = -(float)(Math.Sin(tempAngle) / Math.Tan(tempAngle));
                            ArrDir.X = (float)(Math.Cos(tempAngle) * Math.Tan(tempAngle));
                            ArrDir.Normalize();

                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);
                            gamePlay.arrows.AddArrow(this, collisionCenter, ArrDir, velocity, Arrow.AType.Normal, tempAngle);

                            break;
                        // The center arrow uses the stored aim vector; the side arrows are built
                        // from the sprite rotation plus or minus the spread.
                        case 3:
                            arrowFired = true;
                            ArrowDirection.Normalize();
                            gamePlay.arrows.AddArrow(this, collisionCenter, ArrowDirection, velocity, Arrow.AType.Normal, currentAnimation.Rotation);
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);

                            spread = .090f;
                            ArrDir = new Vector2();

                            tempAngle = currentAnimation.Rotation + spread;
                            ArrDir.Y = -(float)(Math.Sin(tempAngle) / Math.Tan(tempAngle));
                            ArrDir.X = (float)(Math.Cos(tempAngle) * Math.Tan(tempAngle));
                            ArrDir.Normalize();
                            gamePlay.arrows.AddArrow(this, collisionCenter, ArrDir, velocity, Arrow.AType.Normal, tempAngle);

                            tempAngle = currentAnimation.Rotation - spread;
                            ArrDir.Y = -(float)(Math.Sin(tempAngle) / Math.Tan(tempAngle));
                            ArrDir.X = (float)(Math.Cos(tempAngle) * Math.Tan(tempAngle));
                            ArrDir.Normalize();
                            gamePlay.arrows.AddArrow(this, collisionCenter, ArrDir, velocity, Arrow.AType.Normal, tempAngle);
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);

                            break;
                        // Two symmetric pairs with no center arrow: spread 0.06, then doubled to
                        // 0.12 for the outer pair.
                        case 4:
                            arrowFired = true;

                            spread = .060f;
                            ArrDir = new Vector2();

                            tempAngle = currentAnimation.Rotation + spread;
                            ArrDir.Y = -(float)(Math.Sin(tempAngle) / Math.Tan(tempAngle));
                            ArrDir.X = (float)(Math.Cos(tempAngle) * Math.Tan(tempAngle));
                            ArrDir.Normalize();
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);
                            gamePlay.arrows.AddArrow(this, collisionCenter, ArrDir, velocity, Arrow.AType.Normal, tempAngle);

                            tempAngle = currentAnimation.Rotation - spread;
                            ArrDir.Y = -(float)(Math.Sin(tempAngle) / Math.Tan(tempAngle));
                            ArrDir.X = (float)(Math.Cos(tempAngle) * Math.Tan(tempAngle));
                            ArrDir.Normalize();

                            gamePlay.arrows.AddArrow(this, collisionCenter, ArrDir, velocity, Arrow.AType.Normal, tempAngle);

                            spread += .060f;
                            tempAngle = currentAnimation.Rotation + spread;
                            ArrDir.Y = -(float)(Math.Sin(tempAngle) / Math.Tan(tempAngle));
                            ArrDir.X = (float)(Math.Cos(tempAngle) * Math.Tan(tempAngle));
                            ArrDir.Normalize();
                            gamePlay.arrows.AddArrow(this, collisionCenter, ArrDir, velocity, Arrow.AType.Normal, tempAngle);

                            tempAngle = currentAnimation.Rotation - spread;
                            ArrDir.Y = -(float)(Math.Sin(tempAngle) / Math.Tan(tempAngle));
                            ArrDir.X = (float)(Math.Cos(tempAngle) * Math.Tan(tempAngle));
                            ArrDir.Normalize();

                            gamePlay.arrows.AddArrow(this, collisionCenter, ArrDir, velocity, Arrow.AType.Normal, tempAngle);

                            break;
                        // A center arrow plus two pairs at ±0.07 and ±0.14 rad, with a bow sound
                        // for each arrow.
                        case 5:
                            arrowFired = true;
                            ArrowDirection.Normalize();
                            gamePlay.arrows.AddArrow(this, collisionCenter, ArrowDirection, velocity, Arrow.AType.Normal, currentAnimation.Rotation);
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);

                            spread = .070f;
                            ArrDir = new Vector2();

                            tempAngle = currentAnimation.Rotation + spread;
                            ArrDir.Y = -(float)(Math.Sin(tempAngle) / Math.Tan(tempAngle));
                            ArrDir.X = (float)(Math.Cos(tempAngle) * Math.Tan(tempAngle));
                            ArrDir.Normalize();
                            gamePlay.arrows.AddArrow(this, collisionCenter, ArrDir, velocity, Arrow.AType.Normal, tempAngle);
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);

                            tempAngle = currentAnimation.Rotation - spread;
                            ArrDir.Y = -(float)(Math.Sin(tempAngle) / Math.Tan(tempAngle));
                            ArrDir.X = (float)(Math.Cos(tempAngle) * Math.Tan(tempAngle));
                            ArrDir.Normalize();

                            gamePlay.arrows.AddArrow(this, collisionCenter, ArrDir, velocity, Arrow.AType.Normal, tempAngle);
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);

                            spread += .070f;
                            tempAngle = currentAnimation.Rotation + spread;
                            ArrDir.Y = -(float)(Math.Sin(tempAngle) / Math.Tan(tempAngle));
                            ArrDir.X = (float)(Math.Cos(tempAngle) * Math.Tan(tempAngle));
                            ArrDir.Normalize();
                            gamePlay.arrows.AddArrow(this, collisionCenter, ArrDir, velocity, Arrow.AType.Normal, tempAngle);
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);

                            tempAngle = currentAnimation.Rotation - spread;
                            ArrDir.Y = -(float)(Math.Sin(tempAngle) / Math.Tan(tempAngle));
                            ArrDir.X = (float)(Math.Cos(tempAngle) * Math.Tan(tempAngle));
                            ArrDir.Normalize();

                            gamePlay.arrows.AddArrow(this, collisionCenter, ArrDir, velocity, Arrow.AType.Normal, tempAngle);
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);

                            break;
                        default:
                            //sound & ArrowList
                            arrowFired = true;
                            gamePlay.arrows.AddArrow(this, collisionCenter, ArrowDirection, velocity, Arrow.AType.Normal, currentAnimation.Rotation);
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);
                            break;
                    }
                }

                // End of the bow animation: return to Moving and idle with the same facing,
                // restore the move speed that Backup halved, and start the full cooldown.
                if (currentAnimation.IsMaxFrame())
                {
                    currentAnimation.resetAnimation();
                    arrowFired = false;
                    unitState = UnitState.Moving;
                    overrideMovementAnimations = false;
                    idle.Rotation = currentAnimation.Rotation;
                    currentAnimation = idle;
                    moveSpeed = enemyData.moveRate;
                    attacktimer = attacktimerMax;
                }
            }
        }

        /// <summary>
        /// Moves through moveUnit within the level bounds. The bookkeeping below runs only when
        /// moveUnit returns true.
        /// </summary>
        public void move(GamePlay gamePlay, Vector2 direction)
        {
            if (this.moveUnit(gamePlay, direction, gamePlay.levelRect))
            {
                // A burning enemy re-rolls its ranged tactic on the next call, because
                // attackingPlayerStateRanged picks a new one once attackBehaviorChange is zero or
                // below.
                if (AIState == AIStates.onFire)
                    attackBehaviorChange = 0;
                // While following a path without line of sight, the path is dropped after
                // waitingTimer runs out, and the timer is reset to one second.
                if (path.Count > 0 && !LOS )
                {
                    waitingTimer -= gamePlay.elapsed;
                    if (waitingTimer < 0)
                    {
                        path.Clear();
                        waitingTimer = 1;
                    }
                }
                // Time spent outside the event handler's locked area adds up; after more than 12
                // seconds the enemy's HP is set to 0. Entering the area again resets the count.
                if (!collisionRectangle.Intersects(gamePlay.eventHandler.lockedtoArea))
                {
                    failSafeTimer += gamePlay.elapsed;
                    if (failSafeTimer > 12f)
                    {
                        HP = 0;
                    }
                }
                else
                    failSafeTimer = 0;
                
            }
        }
        /// <summary>
        /// Starts a melee swing only when the cooldown is exactly 0 and the unit is Moving or
        /// Defending; starting one cancels defending. Combo stages 0 to 3 alternate Attack1 and
        /// Attack2, with larger vectors passed for stages 2 and 3.
        /// </summary>
        public void attack()
        {
            if (attacktimer == 0)
            {

                if (unitState == UnitState.Moving || unitState == UnitState.Defending)
                {
                    isDefending = false;
                    overrideMovementAnimations = true;
					if (comboStage == 0)
					{
						setAttackDirection(Attack1, AttackingDirection, new Vector2(.3f, .3f));
					}
					else if (comboStage == 1)
					{
						setAttackDirection(Attack2, AttackingDirection, new Vector2(.25f, .25f));
					}
					else if (comboStage == 2)
					{
						setAttackDirection(Attack1, AttackingDirection, new Vector2(.5f, .5f));
					}
					else if (comboStage == 3)
					{
						setAttackDirection(Attack2, AttackingDirection, new Vector2(.5f, .5f));
					}
					// With a stage above 3 none of the branches matches, so the animation already
					// playing is the one restarted.
					currentAnimation.resetAnimation();

                    unitState = UnitState.Attacking;
                }
            }
        }

        /// <summary>
        /// Applies a melee hit box to players and to destructible objects. attackedArea arrives
        /// relative to the unit and is moved into world space first.
        /// </summary>
        public override void checkAttackedArea(Rectangle attackedArea)
        {
            attackedArea = new Rectangle(attackedArea.X + (int)collisionCenter.X, attackedArea.Y + (int)collisionCenter.Y, attackedArea.Width, attackedArea.Height);

            for (int i = 0; i < gamePlay.ActivePlayers.Count; i++)
            {
                // hitUnits stops one swing from damaging the same player on each of frames 2 to 5;
                // attackingStuff clears it on the swing's last frame.
                if (attackedArea.Intersects(gamePlay.ActivePlayers[i].collisionRectangle) && !hitUnits.Contains((Unit)gamePlay.ActivePlayers[i]))
                {
                    hitUnits.Add((Unit)gamePlay.ActivePlayers[i]);
                    // Damage is drawn from Random.Next(min, max), which includes min and excludes
                    // max. A result of 2 sets the player's deathTimer: 4 seconds when the player
                    // has health potions, 20 seconds otherwise.
                    if (gamePlay.ActivePlayers[i].takeDamage(movingDirection, gamePlay.random.Next(enemyData.minMeleeDamage, enemyData.maxMeleeDamage), 0, this) == 2)
                    {
                        if (gamePlay.ActivePlayers[i].HealthPotions > 0)
                        {
                            gamePlay.ActivePlayers[i].deathTimer = 4f;
                        }
                        else
                        {
                            gamePlay.ActivePlayers[i].deathTimer = 20f;
                        }
                    }

                    // wasSomethingHit tells attackingStuff to advance the combo stage when the
                    // swing ends.
                    wasSomethingHit = true;
                    comboTimer = .4f;
                }
            }

            // Walks every grid cell's list from back to front and damages objects of type Destruct
            // or EnemyDestruct that overlap the area and were not already hit in this swing.
            for(int i = 0; i < gamePlay.DestructObjs.GetLength(0); i++)
                for (int j = 0; j < gamePlay.DestructObjs.GetLength(1); j++)
                    for (int k = gamePlay.DestructObjs[i,j].Count-1; k >= 0; k--)
                        if (gamePlay.DestructObjs[i, j][k].objectData.objectType == ObjectData.ObjectType.EnemyDestruct ||
                            gamePlay.DestructObjs[i, j][k].objectData.objectType == ObjectData.ObjectType.Destruct)
                            if (attackedArea.Intersects(gamePlay.DestructObjs[i, j][k].collisionRect) && !hitObjects.Contains(gamePlay.DestructObjs[i, j][k]))
                            {
                                Vector2 tHitDirection = gamePlay.DestructObjs[i, j][k].CollisionCenter - collisionCenter;
                                tHitDirection.Normalize();
                                wasSomethingHit = true;
                                hitObjects.Add(gamePlay.DestructObjs[i, j][k]);

                                // When takeDamage returns true, the current target object is
                                // removed from hitObjects and cleared, so
                                // attackingObjectStateMelee looks for a new one on its next call.
                                if (gamePlay.DestructObjs[i, j][k].takeDamage(gamePlay.random.Next(enemyData.minMeleeDamage, enemyData.maxMeleeDamage), tHitDirection))
                                {
                                    hitObjects.Remove(target.targetObject);
                                    target.targetObject = null;
                                }
                            }
        }







        /// <summary>
        /// Applies an incoming hit and returns 0 when nothing was taken (dead, or in
        /// HitWhileDefending), 1 when damaged but alive, and 2 when this hit brought HP to 0 or
        /// below. A blocked hit while Defending also returns 0. The hit cancels the combo, starts
        /// the full cooldown, and turns the AI toward the attacker unless it is on fire or frozen.
        /// </summary>
        public override int takeDamage(Vector2 direction, int damage, float hitTime, Unit attackingUnit, int comboStage)
        {
            if (unitState != UnitState.Dead)
            {
                PlayerUnit attUnit = (PlayerUnit)attackingUnit;
                int wasInsulted = 0;
                // A normal hit: either state of defending skips this branch.
                if (unitState != UnitState.Defending && unitState != UnitState.HitWhileDefending)
                {
					// Next(101) yields 0 to 100, so HitSound1 plays on 50 of 101 values and
					// HitSound2 on the rest.
					if (gamePlay.random.Next(101) < 50)
                        gamePlay.PlaySoundAtLocRandomPitch(HitSound1, collisionCenter);
                    else
                        gamePlay.PlaySoundAtLocRandomPitch(HitSound2, collisionCenter);

                    HP -= damage;
                    if (HP <= 0)
                    {
                        wasInsulted = 2;
                    }
                    else
                    {
                        wasInsulted = 1;
                    }

                    direction.Normalize();
                    
                    velocity = Vector2.Zero;
                    unitState = UnitState.Hit;
                    overrideMovementAnimations = true;
                    this.comboStage = 0;
                    attacktimer = attacktimerMax;
                    currentAnimation.resetAnimation();

                    wasHitTimer = hitTime;
                    takingDamage.Rotation = currentAnimation.Rotation;
                    currentAnimation = takingDamage;

                    //knockdown data
                    if (attackingUnit.comboStage == 2)
                    {
                        movingDirection = direction * new Vector2(1, -1);
                        moveSpeed = 1.5f;
                        moveFriction = .7f;
                        velocity = movingDirection * moveSpeed;
                    }
                    else if (attackingUnit.comboStage == 3)
                    {
                        movingDirection = direction * new Vector2(1, -1);
                        moveSpeed = 1.5f;
                        moveFriction = .6f;
                        velocity = movingDirection * moveSpeed;
                    }
                    else if (attackingUnit.comboStage == 4)
                    {
                        movingDirection = direction * new Vector2(1, -1);
                        moveSpeed = 2.8f;
                        moveFriction = .4f;
                        velocity = movingDirection * moveSpeed;
                    }
                    else if (attackingUnit.comboStage == 5)
                    {
                        // Only stage 5 knocks the enemy down (a slime, which has no knock-down
                        // animation, is only pushed back). The get-up animation takes the same
                        // rotation so it starts from the same facing.
                        movingDirection = direction * new Vector2(1, -1);
                        moveSpeed = 2.8f;
                        moveFriction = .4f;
                        velocity = movingDirection * moveSpeed;

                       

                        if (knockedDown != null)
                        {
                            knockedDown.Rotation = currentAnimation.Rotation;
                            getUp.Rotation = currentAnimation.Rotation;
                            currentAnimation = knockedDown;
                        }

                    }

                    //visual effect

                    gamePlay.damageDisplay.Add(new DamageDisplay(collisionCenter, damage, Color.Red, direction * new Vector2(1, -1)));

                    // Burning or frozen enemies keep their current AI state and target when hit.
                    if (AIState != Unit.AIStates.onFire && AIState != AIStates.Frozen)
                    {
                        AIState = AIStates.AttackPlayer;
                        target.targetUnit = attackingUnit;
                    }
                }
                else if (unitState == UnitState.Defending && unitState != UnitState.HitWhileDefending)
                {
                    #region Unit Defending Hit!
                    // A blocked hit: damage comes out of the DefendDamage pool instead of HP,
                    // shown in gray. The guard drops back to Moving once the pool reaches zero.
                    DefendDamage -= damage;
                    movingDirection = direction * new Vector2(1, -1);

                    gamePlay.damageDisplay.Add(new DamageDisplay(collisionCenter, damage, Color.Gray, direction * new Vector2(1, -1)));

                    AIState = AIStates.AttackPlayer;
                    target.targetUnit = attackingUnit;
                    if (DefendDamage <= 0)
                    {
                        unitState = UnitState.Moving;
                    }
                    #endregion
                }
                // Stays 0 for a blocked hit, because only the normal-hit branch sets this value.
                return wasInsulted;
            }
            else return 0;
        }

        /// <summary>
        /// Chooses walking, defend or idle animations unless an attack, hit or knockdown has set
        /// overrideMovementAnimations. Any input with |x| + |y| above 0.1 counts as moving, and the
        /// frame rate grows with animationRate.
        /// </summary>
        protected override void setMovementAnimations(float animationRate, Vector2 input, Vector2 velocity)
        {
            if (!overrideMovementAnimations)
            {
                // When lockFrameRate is set, the current animation and its frame timing are left
                // unchanged, though setAnimations still runs.
                if (Math.Abs(input.X) + Math.Abs(input.Y) > .1)
                {
                    if(!currentAnimation.lockFrameRate)
                    {
                        if (unitState == UnitState.Defending)
                        {
                            currentAnimation = defend;
                            if (velocity.Length() < .1)
                            {
                                // A defending unit that is barely moving holds its defend frame
                                // instead of animating in place.
                                defend.Pause();
                            }
                            else
                            {
                                defend.Play();
                            }
                            // Example: animationRate 1 gives 3.363 + 0.5 = 3.863 frames per
                            // second, so TimePerFrame is about 0.259 s; the 0.5 keeps the rate
                            // above zero when animationRate is 0.
                            float frameRate = (3.363f * animationRate) + .5f;
                            currentAnimation.TimePerFrame = 1f / frameRate;
                        }
                        else
                        {
                            currentAnimation = Moving;

                            float frameRate = (3.363f * animationRate) + .5f;

                            currentAnimation.TimePerFrame = 1f / frameRate;
                        }
                    }
                    setAnimations(input);
                }
                else
                    currentAnimation = currentIdleAnimation;
            }
        }
    }
}
