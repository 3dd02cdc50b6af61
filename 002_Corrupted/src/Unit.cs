/*
 * Holds the shared state of a moving, animated combatant: a location with a collision rectangle
 * centred on it, a velocity damped by friction, a set of animations with a common rotation, and
 * timed fire or ice effects. moveUnit is the per-step movement path. It adds input to velocity and
 * tries each axis on its own against the clamp area and the gamePlay collision checks. It then
 * applies friction and picks a moving or idle animation whose frame rate follows the speed. Attack
 * and movement both derive rotation from the input vector with atan2 and copy it onto several
 * animations so they stay aligned. The actor methods move and animate the unit for scripted scenes
 * without any collision checks.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MyDataTypes;
using Microsoft.Xna.Framework.Content;

namespace Corrupted
{
    public class Unit
    {
        public enum UnitState
        {
            Moving,
            Attacking,
            RangeAttacking,
            Stunned,
            Defending,
            Hit,
            HitWhileDefending,
            Dead,
            Waiting,
            RangedSuperAttack,
            MeleeSuperAttack,
        } ;

        public enum FacingDir
        {
            Left,
            Right,
            Up,
            Down,
        };

        /// <summary>
        /// Lists its members in the same order as FacingDir, so casting a FacingDir to this type
        /// maps each member to the one with the same name.
        /// </summary>
        protected enum AttackingDir
        {
            Left,
            Right,
            Up,
            Down,
        };

        public enum AIStates
        {
            MoveToGoal,
            Patrol,
            AttackPlayer,
            AttackObject,
            Wait,
            onFire,
            Slowed,
            Frozen,
            PlayerControlled,
            MoveToAnchor
        }

        public bool isPlayer, isBoss, MovingFast, Hide, isActive;
        public int HP;
        /// <summary>
        /// moveFriction multiplies velocity after every moveUnit or MoveActor step, so 0.8 keeps
        /// 80% of the speed for the next step.
        /// </summary>
        public float moveSpeed, moveFriction = 0.8f;
        public Vector2 velocity;
        public Vector2 location;
        //radius collision
        public int collisionRadius = 40;
        public AIStates AIState = AIStates.AttackPlayer;
        //bounding box dimensions.  Does not account for rotation.
        public int sizeX, sizeY;
        //Bounding box.  Does not account for rotation.
        public Rectangle collisionRectangle;
        public Vector2 collisionCenter;
        public PlayerUnit PowerUpPlayer;

        protected float attackBehaviorChange;
        protected int DefendDamage;

        /// <summary>
        /// A value equal to default(Arrow.AType) means no elemental effect is active; every effect
        /// method except IcedFrozen only starts an effect while that holds.
        /// </summary>
        protected Arrow.AType PowerUpEffect;
        public float PowerUpTimer;
        public int LevelDamageReceived;
        
        public List<Unit> hitUnits = new List<Unit>();
        protected Vector2 ArrowDirection;

        public Color color;
        public AnimatedTexture currentAnimation;
        public AnimatedTexture currentIdleAnimation;
        protected AnimatedTexture weaponCurrent;
        protected AnimatedTexture currentAnimationDefend;

        public AnimatedTexture idle;
        public AnimatedTexture Moving;
        public AnimatedTexture Attack1;
        public AnimatedTexture Attack2;
        public AnimatedTexture Attack3;
        public AnimatedTexture Attack4;
        public AnimatedTexture Attack5;
        public AnimatedTexture bowAttack;
        public AnimatedTexture defend;
        public AnimatedTexture takingDamage;
        public AnimatedTexture knockedDown;
        public AnimatedTexture getUp;
        public static Texture2D shadow;
        public float rotation;

        public bool overrideMovementAnimations;
        public bool overRideMovementFacingDir;
               
        public float wasHitTimer;
        public float stunTimer;
        protected float attacktimer;
        protected float attacktimerMax = 0.5f;
        public int comboStage;
        protected int comboMax = 3;
        protected int[] l;
        protected float comboTimer;        
        protected bool wasSomethingHit;
        protected bool isDefending;
        protected float defenseRate;
        public bool arrowFired;

        public float distance;
        public UnitState unitState;
        public FacingDir facingDirection;
        protected AttackingDir attackedWhere;
        protected Rectangle AttackedLeftRightArea, AttackedUpDownArea;
        public Rectangle[] AttackingUpAreas = new Rectangle[4];
        public Rectangle[] Attacking2UpAreas = new Rectangle[4];
        public Rectangle[] AttackingDownAreas = new Rectangle[4];
        public Rectangle[] Attacking2DownAreas = new Rectangle[4];
        public Rectangle[] AttackingLeftAreas = new Rectangle[4];
        public Rectangle[] Attacking2LeftAreas = new Rectangle[4];
        public Rectangle[] AttackingRightAreas = new Rectangle[4];
        public Rectangle[] Attacking2RightAreas = new Rectangle[4];
        public List<DestructObj> hitObjects = new List<DestructObj>();

        public Vector2 movingDirection;

        public int attackRange = 90;
        protected int aggroRange = 600;
        protected int rangedAttDistance = 400;
        /// <summary>
        /// Starts at 0.5 and is reset to fireDotTimerMax or iceDotTimerMax whenever a fire or
        /// freeze effect starts.
        /// </summary>
        protected float DOTTimer = 0.5f;
        protected float iceDotTimerMax = 0.5f;
        protected float fireDotTimerMax = 0.35f;

        protected GamePlay gamePlay;

        #region Constructor and Update Methods

        public Unit()
        {

        }
        /// <summary>
        /// Stores the gameplay object whose collisionDetection, random, particle effects and
        /// elapsed time the other methods use; units made with the empty constructor have none.
        /// </summary>
        public Unit(GamePlay game)
        {
            gamePlay = game;
        }

        /// <summary>
        /// Centres the rectangle on location without changing its width or height. Example:
        /// location (100, 50) with sizeX 41 and sizeY 60 gives X = 79.5, which Convert.ToInt32
        /// rounds to even as 80, and Y = 20.
        /// </summary>
        public void UpdateCollisionLocation()
        {
            collisionRectangle.X = Convert.ToInt32(this.location.X - (sizeX * .5));
            collisionCenter.X = collisionRectangle.Center.X;
            collisionRectangle.Y = Convert.ToInt32(this.location.Y - (sizeY * .5));
            collisionCenter.Y = collisionRectangle.Center.Y;
        }

        /// <summary>
        /// Updates only the X side, so moveUnit can commit one axis without moving the other.
        /// </summary>
        protected void UpdateCollisionLocationX()
        {
            collisionRectangle.X = Convert.ToInt32(this.location.X - (sizeX * .5));
            collisionCenter.X = collisionRectangle.Center.X;
        }

        protected void UpdateCollisionLocationY()
        {
            collisionRectangle.Y = Convert.ToInt32(this.location.Y - (sizeY * .5));
            collisionCenter.Y = collisionRectangle.Center.Y;
        }

        #endregion //Constructor and Update Methods

        #region Action Methods

        //---------------------------------------------
        //  Attack Action (not super)
        //---------------------------------------------
        public void setAttackDirection(AnimatedTexture animation, Vector2 input, Vector2 moveDir)
        {
            // For PlayerUnit the Y of input is flipped only while the animation rotation is
            // computed, then flipped back before movingDirection is set.
            if (this.GetType() == typeof(PlayerUnit))
            {
                input = input * new Vector2(1, -1);
            }
            // Always passes FacingDir.Right, so attackedWhere always becomes AttackingDir.Right
            // here.
            setAttackingAnimation(animation, FacingDir.Right, input);

            
            if (this.GetType() == typeof(PlayerUnit))
            {
                input = input * new Vector2(1, -1);
            }
            input.Normalize();
            // Scales the normalised input by moveDir one component at a time.
            this.movingDirection = input*moveDir;
        }

        protected void setAttackingAnimation(AnimatedTexture animation, FacingDir direction, Vector2 input)
        {
            // Resets the animation being replaced before switching, so it starts from its first
            // frame the next time it is used.
            currentAnimation.resetAnimation();
            currentAnimation = animation;
            currentAnimation.Play();
            attackedWhere = (AttackingDir)direction;
            // The attack animation gets atan2(-y, -x) minus about a quarter turn, while idle,
            // takingDamage and defend get the angle without that offset. Example: input (0, 1)
            // gives atan2(-1, 0) = -1.571, so the attack rotation is about -3.141.
            rotation = (float)(Math.Atan2((double)(-input.Y), (double)(-input.X))) - 1.57f;
            currentAnimation.Rotation = rotation;
            rotation = (float)(Math.Atan2((double)(-input.Y), (double)(-input.X)));
            idle.Rotation = rotation;
            takingDamage.Rotation = rotation;
            if (defend != null)
                defend.Rotation = rotation;
        }
        #endregion //Action Methods

        #region Movement Methods

        /// <summary>
        /// Returns true if either axis was stopped by the clamp area or a collision, and that
        /// axis's velocity is zeroed.
        /// </summary>
        public bool moveUnit(GamePlay gamePlay, Vector2 input, Rectangle clampArea)
        {
            bool blocked = false;
            // Clears velocity when its X component is NaN, so the input is added to a finite
            // value.
            if (float.IsNaN(velocity.X) || float.IsNaN(velocity.X))
            {
                velocity = new Vector2(0, 0);
            }
            velocity += input * moveSpeed;
            Rectangle testRect = collisionRectangle;
            Vector2 testLoc = location;
            // Skips the move when the combined speed is 0.01 or less; friction is still applied
            // below.
            if (Math.Abs(velocity.X) + Math.Abs(velocity.Y) > 0.01)
            {
                if (Math.Abs(velocity.X) > 0)
                {
                    testLoc.X = testLoc.X + velocity.X;
                    testRect.X = Convert.ToInt32(testLoc.X - (sizeX * .5));
                    // A move is refused when the unit would come within half its width of the
                    // clamp edge. Moving away from an edge is always allowed, so a unit outside
                    // the area can move back in.
                    if ((testLoc.X > (sizeX * .5) + clampArea.Left || velocity.X > 0) && (testLoc.X < clampArea.Right - (sizeX * .5) || velocity.X < 0))
                    {
                        // All three checks (pixel, object, dynamic object) must report no
                        // collision before the new X is committed.
                        if (!gamePlay.collisionDetection.PixelColDetectionX(testRect, velocity)
                            && !gamePlay.collisionDetection.objectColDetection(testRect, this)
                            && !gamePlay.collisionDetection.dynamicObjColDectX(testRect, this, velocity))
                        {
                            this.location.X = testLoc.X;
                            UpdateCollisionLocationX();
                        }
                        else
                        {
                            blocked = true;
                            velocity.X = 0;
                        }
                    }
                    else
                    {
                        blocked = true;
                        velocity.X = 0;
                    }
                }
                if (Math.Abs(velocity.Y) > 0)
                {

                    testLoc.Y = testLoc.Y + velocity.Y;
                    // Rebuilds X from location, which already holds any X move made just above, so
                    // the Y test uses the committed X position.
                    testRect.X = Convert.ToInt32(location.X - (sizeX * .5));
                    testRect.Y = Convert.ToInt32(testLoc.Y - (sizeY * .5));
                    if ((testLoc.Y > (sizeY * .5) + clampArea.Top || velocity.Y > 0) && (testLoc.Y < clampArea.Bottom - (sizeY * .5) || velocity.Y < 0))
                    {
                        if (!gamePlay.collisionDetection.PixelColDetectionY(testRect, velocity)
                            && !gamePlay.collisionDetection.objectColDetection(testRect, this)
                            && !gamePlay.collisionDetection.dynamicObjColDectY(testRect, this, velocity))
                        {
                            this.location.Y = testLoc.Y;
                            UpdateCollisionLocationY();
                        }
                        else
                        {
                            blocked = true;
                            velocity.Y = 0;
                        }
                    }
                    else
                    {

                        blocked = true;
                        velocity.Y = 0;
                    }
                }
            }
            // Friction comes after the move, so the speed passed to the animations is the damped
            // one. Example: a velocity of 10 becomes 8, which counts as MovingFast because it is
            // above 6.1.
            velocity *= moveFriction;
            float speedValue = velocity.Length();
            if (speedValue > 6.1)
            {
                MovingFast = true;
            }
            else
            {
                MovingFast = false;
            }
            //---------------------------
            // Setting Animations
            //---------------------------
            setMovementAnimations(speedValue, input, velocity);

            return blocked;
        }

        /// <summary>
        /// animationRate is a speed. The frame rate is 3.363 × speed + 0.5, so a speed of 5 gives
        /// about 17.3 frames per second and 0.058 seconds per frame, and a speed of 0 gives 2
        /// seconds per frame.
        /// </summary>
        protected virtual void setMovementAnimations(float animationRate, Vector2 input, Vector2 velocity)
        {
            if (!overrideMovementAnimations)
            {
                // Input below 0.1 in summed absolute size counts as no input and shows the idle
                // animation.
                if (Math.Abs(input.X) + Math.Abs(input.Y) > .1)
                {
                    // A locked frame rate keeps the current animation and its timing, but the
                    // facing rotation is still updated below.
                    if (!currentAnimation.lockFrameRate)
                    {
                        currentAnimation = Moving;
                        float frameRate = (3 * 1.121f) * animationRate+ .5f;
                        currentAnimation.TimePerFrame = 1.0f / (frameRate);
                    }
                    setAnimations(input);
                }
                else
                {
                    currentAnimation = idle;
                }
            }
        }

        /// <summary>
        /// Copies one rotation onto the current, current idle, taking-damage and defend animations.
        /// overRideMovementFacingDir freezes the facing while movement goes on.
        /// </summary>
        protected void setAnimations(Vector2 input)
        {
            if (!overRideMovementFacingDir)
            {
                rotation = (float)(Math.Atan2((double)(-input.Y), (double)(-input.X))) - 1.57f;

                currentAnimation.Rotation = rotation;
                currentIdleAnimation.Rotation = rotation;
                takingDamage.Rotation = rotation;
                if (defend != null)
                    defend.Rotation = rotation;
            }
        }
        #endregion //Movement Methods
        
        #region Determine attack/hit areas        
        public virtual void checkAttackedArea(Rectangle attackedArea)
        {
        }
        #endregion //Determine attack/hit areas
        #region Elemental Methods

        /// <summary>
        /// Spawns one particle at a random point inside the collision rectangle, drawn at a depth
        /// 0.02 below the unit's current animation.
        /// </summary>
        protected void AddFireParticle()
        {
            float particleSpeed = 6.5f;
            float particleLife = 8.2f; // Should not be more than this.xml <value> for dot_fire because the particles won't be getting spawned then destroyed and then the effect won't end.
            float scale = 0.75f;

            // Random.Next excludes its upper bound, so particles never start on the right or
            // bottom edge unless the rectangle has zero width or height.
            gamePlay.firePartEffect.addParticle(new Vector2(gamePlay.random.Next(collisionRectangle.Left, collisionRectangle.Right), gamePlay.random.Next(collisionRectangle.Top, collisionRectangle.Bottom)), particleSpeed, particleLife, scale, currentAnimation.Depth - 0.02f, 85);
        }
        protected void AddIceParticle()
        {
            float particleSpeed = 6.5f;
            float particleLife = 8.2f;
            float scale = 0.75f;

            gamePlay.icePartEffect.addParticle(new Vector2(gamePlay.random.Next(collisionRectangle.Left, collisionRectangle.Right), gamePlay.random.Next(collisionRectangle.Top, collisionRectangle.Bottom)), particleSpeed, particleLife, scale, currentAnimation.Depth - 0.02f, 85);
        }
        /// <summary>
        /// Burn time is 5 seconds plus the player's fire enhancement, so an enhancement of 2 gives
        /// 7. attackBehaviorChange is reset to 0 when the effect starts.
        /// </summary>
        public void SetOnFire(PlayerUnit player)
        {
            if (PowerUpEffect == default(Arrow.AType))
            {
                this.PowerUpPlayer = player;
                AIState = AIStates.onFire;
                attackBehaviorChange = 0;
                PowerUpEffect = Arrow.AType.Fire;
                PowerUpTimer = 5+ PowerUpPlayer.playerData.Enchancement_Fire;
                DOTTimer = fireDotTimerMax;
            }
        }
        /// <summary>
        /// Same as the player overload but with a given duration in place of the enhancement-based
        /// one.
        /// </summary>
        public void SetOnFire(PlayerUnit player, float time)
        {
            if (PowerUpEffect == default(Arrow.AType))
            {
                this.PowerUpPlayer = player;
                AIState = AIStates.onFire;
                attackBehaviorChange = 0;
                PowerUpEffect = Arrow.AType.Fire;
                PowerUpTimer = time;
                DOTTimer = fireDotTimerMax;
            }
        }

        /// <summary>
        /// Has no source player, so PowerUpPlayer keeps its previous value and the burn lasts 3.
        /// </summary>
        public void SetOnFire()
        {
            if (PowerUpEffect == default(Arrow.AType))
            {
                attackBehaviorChange = 0;
                AIState = AIStates.onFire;
                PowerUpEffect = Arrow.AType.Fire;
                PowerUpTimer = 3;
                DOTTimer = fireDotTimerMax;
            }
        }

        /// <summary>
        /// Returns true only when the ice also froze the unit. The effect and its timer are set
        /// even when no freeze happens, but AIState is then left unchanged.
        /// </summary>
        public bool Iced(PlayerUnit player)
        {
            if (PowerUpEffect == default(Arrow.AType))
            {
                this.PowerUpPlayer = player;
                PowerUpTimer = 5 + PowerUpPlayer.playerData.Enchancement_Ice;
                PowerUpEffect = Arrow.AType.Ice;
                // Next(100) gives 0 to 99. With a freezing chance of 10, rolls of 66 and above
                // freeze, which is 34 of 100. Dead units never freeze.
                if (gamePlay.random.Next(100) + PowerUpPlayer.playerData.Enchancement_Ice_Effects_Freezing_Chance > 75 && unitState != UnitState.Dead)
                {
                    AIState = AIStates.Frozen;
                    movingDirection = Vector2.Zero;
                    velocity = Vector2.Zero;
                    DOTTimer = iceDotTimerMax;
                    overrideMovementAnimations = true;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// The freeze needs a roll of 86 to 99, which is 14 of 100. Unlike the player overload,
        /// this does not set overrideMovementAnimations.
        /// </summary>
        public bool Iced()
        {
            if (PowerUpEffect == default(Arrow.AType))
            {
                PowerUpTimer = 3;
                PowerUpEffect = Arrow.AType.Ice;
                if (gamePlay.random.Next(100) > 85)
                {
                    AIState = AIStates.Frozen;
                    movingDirection = Vector2.Zero;
                    velocity = Vector2.Zero;
                    DOTTimer = iceDotTimerMax;
                    return true;
                }
                return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Freezes without a roll and without checking for an active effect, replacing any fire or
        /// ice already running. Its duration is 3 plus the ice enhancement.
        /// </summary>
        public void IcedFrozen(PlayerUnit player)
        {
            this.PowerUpPlayer = player;
            PowerUpTimer = 3 + PowerUpPlayer.playerData.Enchancement_Ice;
            PowerUpEffect = Arrow.AType.Ice;
            AIState = AIStates.Frozen;
            movingDirection = Vector2.Zero;
            velocity = Vector2.Zero;
            DOTTimer = iceDotTimerMax;
        }
        #endregion
        #region Combat Methods

        /// <summary>
        /// The base version returns 0 and changes nothing; checkAttackedArea above is likewise
        /// empty in the base.
        /// </summary>
        public virtual int takeDamage(Vector2 direction, int damage, float hitTime, Unit attackingUnit, int comboStage)
        {
            //set to be overridden in inheriting classes
            return 0;
        }

        #endregion//Combat

        /// <summary>
        /// Rotates the point about the origin by angle in radians, and the int casts truncate
        /// toward zero. Example: (10, 0) turned by π/2 gives (0, 10).
        /// </summary>
        protected Point RotateVector2(float angle, Point vector)
        {
            float x1, y1;
            Point newVec;
            newVec = new Point();
            x1 = vector.X;
            y1 = vector.Y;
            newVec.X = (int)(x1 * Math.Cos(angle) - y1 * Math.Sin(angle));
            newVec.Y = (int)(x1 * Math.Sin(angle) + y1 * Math.Cos(angle));
            return newVec;
        }

        #region Actor/Cutscene methods
        /// <summary>
        /// Moves straight toward the target with no collision or clamp checks and returns true once
        /// collisionCenter is within 4 pixels. Because velocity keeps 80% between calls, the step
        /// with speed 1 settles near 5 pixels per call.
        /// </summary>
        public bool MoveActor(Vector2 moveToLoc, float speed, float rotation)
        {
            if ((this.collisionCenter - moveToLoc).Length() > 4)
            {
                Vector2 dir = moveToLoc - this.collisionCenter;
                dir.Normalize();
                velocity += dir * speed;
                this.location += velocity;
                velocity *= moveFriction;

                currentAnimation = Moving;
                setMovementAnimations(velocity.Length(), dir, velocity);
                currentAnimation.UpdateFrame(gamePlay.elapsed);
                this.UpdateCollisionLocation();
            }
            else
            {
                // Snaps to the exact target, stops, and shows idle with the given final rotation.
                // The rotation parameter hides the field of the same name.
                this.location = moveToLoc;
                UpdateCollisionLocation();
                velocity = Vector2.Zero;
                currentAnimation = idle;
                currentAnimation.Rotation = rotation;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps the current rotation for the new animation. Idle returns early, so it is neither
        /// reset nor rotated; a value with no case resets the current animation in place.
        /// </summary>
        public void setActorAnimation(CutsceneData.Animations CSAnimation)
        {
            float rotation = currentAnimation.Rotation;
            switch (CSAnimation)
            {
                case CutsceneData.Animations.Idle:
                    currentAnimation = idle;
                    return;
                case CutsceneData.Animations.Attack1:
                    currentAnimation = Attack1;
                    break;
                case CutsceneData.Animations.Attack2:
                    currentAnimation = Attack2;
                    break;
                case CutsceneData.Animations.Defend:
                    currentAnimation = defend;
                    // Makes defend play one cycle; AnimateActor clears this again once the last
                    // frame is reached.
                    defend.isOneCycle = true;
                    break;
                case CutsceneData.Animations.TakeDamage:
                    currentAnimation = takingDamage;
                    break;
                case CutsceneData.Animations.KnockDown:
                    currentAnimation = knockedDown;
                    break;
                case CutsceneData.Animations.GetUp:
                    currentAnimation = getUp;
                    break;
            }
            currentAnimation.resetAnimation();
            currentAnimation.Rotation = rotation;
        }
       
        /// <summary>
        /// Returns true when the scripted animation is finished, that is at its last frame or when
        /// idle; otherwise it advances one step of gamePlay.elapsed and returns false.
        /// </summary>
        public bool AnimateActor()
        {
            if (currentAnimation.IsMaxFrame())
            {
                
                if (currentAnimation == defend)
                {
                    defend.isOneCycle = false;
                }
                return true;
            }
            else if (currentAnimation == idle)
                return true;
            
            else
            {
                currentAnimation.UpdateFrame(gamePlay.elapsed);

                return false;
            }
        }
        #endregion//Cutscene Methods
    }
}
