/*
 * Runs a boss enemy for the Corrupted game. It scales stats for difficulty, loads its animations,
 * and walks a scripted list of states for each stage. It also picks and chases targets, swings and
 * fires arrows, and takes damage and status effects. Each frame, AI first handles hit, stun and
 * death through hit(), then pathFinding and attackingStuff, then runs the current scripted state.
 * nextEvent is the only place that moves to the next state or stage, and it does so only while
 * unitState is Moving. While the boss moves, it removes itself from the levelColMap grid cells it
 * covers and adds itself back afterwards, so the grid's occupant lists stay current.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MyDataTypes;

namespace Corrupted
{
    public class Boss : Unit
    {
        /// <summary>
        /// Sub-behaviour used inside the AttackPlayer and AttackPlayerRanged states. The attacking
        /// methods roll a new one at random every attackBehaviorChange seconds. Flee is never
        /// assigned here.
        /// </summary>
        private enum AttackState
        {
            Attack,
            Wait,
            Backup,
            Flee
        }

        /// <summary>
        /// Stage script and stats for this boss. The constructor scales its health, damage and
        /// speed in place for the chosen difficulty.
        /// </summary>
        public BossData bossData;
        /// <summary>
        /// Index into bossData.bossStages. It only goes up, in nextEvent, when HP falls below the
        /// stage's end threshold.
        /// </summary>
        public int stage = 0;
        /// <summary>
        /// Countdown in seconds for the timed states (AttackPlayer, AttackPlayerRanged, Wait).
        /// nextEvent loads it from the stage's time list, and AI moves on when it reaches zero.
        /// </summary>
        private float time = 0;

        private AttackState attackState = AttackState.Attack;
        private Target target;
        /// <summary>
        /// State that nextEvent most recently set up. The movement gating in AI and nextEvent's
        /// stage check read this field. The AI switch itself reads states[evnt] directly.
        /// </summary>
        public BossData.State currentState;
        /// <summary>
        /// HP right after construction, which is scaled by player count. Stage thresholds are
        /// percentages of this value.
        /// </summary>
        private int MaxHP;
        /// <summary>
        /// What the boss is chasing or aiming at: a unit, a destructible object, or a fixed point.
        /// targetType chooses which field the getters read.
        /// </summary>
        public struct Target
        {
            public enum TargetType
            {
                Unit,
                Object,
                Location
            }

            public TargetType targetType;
            public Unit targetUnit;
            public DestructObj targetObject;
            public Vector2 TargetLocation;
            /// <summary>
            /// Position captured when the struct is built. It is not refreshed afterwards.
            /// getTargetLocation reads the live position instead.
            /// </summary>
            public Vector2 TargetVector;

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
            /// Reads the current position of the unit or object, so a moving player is tracked
            /// every call. The Location case returns the stored point.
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
            /// <summary>
            /// For a plain location, returns a zero-size rectangle at that point. Line-of-sight
            /// checks then treat it as a single pixel.
            /// </summary>
            public Rectangle getTargetCollisionRect()
            {
                switch (targetType)
                {
                    case TargetType.Unit:
                        return targetUnit.collisionRectangle;
                    case TargetType.Object:
                        return targetObject.collisionRect;
                    case TargetType.Location:
                        return new Rectangle((int)TargetLocation.X, (int)TargetLocation.Y, 0, 0);
                    default:
                        return Rectangle.Empty;
                }
            }
        }

        /// <summary>
        /// Builds the boss from its data. The order is: difficulty scaling, HP, sounds, textures,
        /// animation set, HUD registration, then Start. Start must come last because it builds
        /// attack helpers from the animations made here.
        /// </summary>
        public Boss(BossData _bossData, GamePlay game)
            : base(game)
        {
            isBoss = true;
            bossData = _bossData;
            ///////////////////////////////////////////////////////DIFFICLULTY MODIFIED BELOW            
            switch (Game1.gameDifficulty)
            {
                case Game1.Difficulty.Easy:
                    break;

                case Game1.Difficulty.Normal:
                    bossData.health = (int)(1.25f * bossData.health);
                    bossData.minMeleeDamage = (int)(1.25f * bossData.minMeleeDamage);
                    bossData.minRangedDamage = (int)(1.25f * bossData.minRangedDamage);
                    bossData.maxMeleeDamage = (int)(1.25f * bossData.maxMeleeDamage);
                    bossData.maxRangedDamage = (int)(1.25f * bossData.maxRangedDamage);
                    bossData.moveSpeed *= 1.07f;
                    break;

                case Game1.Difficulty.Hard:
                    bossData.health = (int)(1.5f * bossData.health);
                    bossData.minMeleeDamage = (int)(1.5f * bossData.minMeleeDamage);
                    bossData.minRangedDamage = (int)(1.5f * bossData.minRangedDamage);
                    bossData.maxMeleeDamage = (int)(1.5f * bossData.maxMeleeDamage);
                    bossData.maxRangedDamage = (int)(1.5f * bossData.maxRangedDamage);
                    bossData.moveSpeed *= 1.125f;
                    break;
            }
            //////////////////////////////////////////////////////DIFFICULTY MODIFIED ABOVE
            HP = bossData.health*game.ActivePlayers.Count;
            MaxHP = HP;
            moveSpeed = bossData.moveSpeed;
            location = bossData.StartLocation;
            sizeX = 74;
            sizeY = 74;

            float scale = 1.4f;
            attacktimerMax = 1.5f;
            collisionRectangle.Width = sizeX;
            collisionRectangle.Height = sizeY;
            UpdateCollisionLocation();
            attackRange = 140;

            DyingSound = ComContent.BossDying;
            MeleeSuperSound = ComContent.MeleeSuperSound;
            ThrustSound = ComContent.ThrustSound;
            // The boss borrows the animation set of an ordinary enemy type picked by bossType. Its
            // animation name decides the hit sounds, and whether it is the hooded Host variant.
            Enemy enemyType = game.EnemiesTypes[bossData.bossType];
            if (enemyType.enemyData.animation.ToString().Contains("Knight"))
            {
                HitSound1 = ComContent.KnightHit1;
                HitSound2 = ComContent.KnightHit2;
            }
            else
            {
                HitSound1 = ComContent.VillagerHit1;
                HitSound2 = ComContent.VillagerHit2;
            }
            if (enemyType.enemyData.animation == EnemyData.Animations.Host)
            {
                HoodedFiend = true;
                // These textures and origins are static. Each constructed boss reloads them and
                // overwrites the values shared by every Boss.
                bossRing = game.game1.Content.Load<Texture2D>("enemy\\hostring");
                bossRingOrigin = new Vector2(bossRing.Width / 2, bossRing.Height / 2);
                BossSwirlTex = game.game1.Content.Load<Texture2D>("Enemy\\HostSmoke");

                BossStars = new AnimatedTexture(new Vector2(75, 75), 0, 1, 0.01f);
                BossStars.Load(BossSwirlTex, 4, 6);
            }
            else
            {
                bossRing = game.game1.Content.Load<Texture2D>("enemy\\bossring");
                bossRingOrigin = new Vector2(bossRing.Width / 2, bossRing.Height / 2);
                BossSwirlTex = game.game1.Content.Load<Texture2D>("Levels\\CSObjects\\BossStars\\BossStars-back");
                BossSwirl = game.game1.Content.Load<Texture2D>("Levels\\CSObjects\\BossSwirl\\BossSwirl-back");

                BossStars = new AnimatedTexture(new Vector2(75, 75), 0, 1, 0.01f);
                BossStars.Load(BossSwirlTex, 4, 6);
                BossSwirlOrigin = new Vector2(75, 75);
            }

            // One melee hit box per swing frame. Offsets are relative to collisionCenter and laid
            // out for a sweep in the unrotated direction. attackingStuff rotates the box for the
            // current frame before testing it.
            AttackingUpAreas = new Rectangle[7];
            AttackingUpAreas[0] = new Rectangle(65, -50, 36, 36);
            AttackingUpAreas[1] = new Rectangle(39, -65, 36, 36);
            AttackingUpAreas[2] = new Rectangle(13, -80, 36, 36);
            AttackingUpAreas[3] = new Rectangle(-13, -100, 36, 36);
            AttackingUpAreas[4] = new Rectangle(-39, -80, 36, 36);
            AttackingUpAreas[5] = new Rectangle(-65, -65, 36, 36);
            AttackingUpAreas[6] = new Rectangle(-91, -50, 36, 36);

            // Every animation is drawn 1.4 times larger and uses the frame origins and rectangles
            // of the borrowed enemy type. The one-cycle animations stop after one pass, so
            // attackingStuff and hit() can watch IsMaxFrame.
            idle = new AnimatedTexture(ref enemyType.IdleanimationOrigin, ref enemyType.IdleanimationFrame, ref GamePlay.LayerEnemy);
            idle.Load(enemyType.textures.idle, enemyType.IdleanimationOrigin.Length, 10);
            idle.Scale = scale;
            if (enemyType.textures.defend != null)
            {
                defend = new AnimatedTexture(ref enemyType.BlockanimationOrigin, ref enemyType.BlockanimationFrame, ref GamePlay.LayerEnemy);
                defend.Load(enemyType.textures.defend, enemyType.BlockanimationOrigin.Length, Enemy.defendFPS);
                defend.Scale = scale;
            }
            float TempMovingFPS = Enemy.MovingFPS;
            Moving = new AnimatedTexture(ref enemyType.WalkanimationOrigin, ref enemyType.WalkanimationFrame, ref GamePlay.LayerEnemy);
            Moving.Load(enemyType.textures.moving, enemyType.WalkanimationOrigin.Length,  TempMovingFPS);
            Moving.Scale = scale;

            Attack1 = new AnimatedTexture(ref enemyType.LeftSlashanimationOrigin, ref enemyType.LeftSlashanimationFrame, ref GamePlay.LayerEnemy);
            Attack1.lockFrameRate = true;
            float TempAttackingFPS = Enemy.AttackingFPS;
            Attack1.Load(enemyType.textures.attacking, enemyType.LeftSlashanimationOrigin.Length, TempAttackingFPS);
            Attack1.isOneCycle = true;
            Attack1.Scale = scale;

            Attack2 = new AnimatedTexture(ref enemyType.RightSlashanimationOrigin, ref enemyType.RightSlashanimationFrame, ref GamePlay.LayerEnemy);
            Attack2.lockFrameRate = true;
            Attack2.Load(enemyType.textures.attacking2, enemyType.RightSlashanimationOrigin.Length, TempAttackingFPS);
            Attack2.isOneCycle = true;
            Attack2.Scale = scale;

            // The third combo swing reuses the left slash frames and texture of Attack1.
            Attack3 = new AnimatedTexture(ref enemyType.LeftSlashanimationOrigin, ref enemyType.LeftSlashanimationFrame, ref GamePlay.LayerEnemy);
            Attack3.lockFrameRate = true;
            Attack3.Load(enemyType.textures.attacking, enemyType.LeftSlashanimationOrigin.Length, TempAttackingFPS);
            Attack3.isOneCycle = true;
            Attack3.Scale = scale;
            // A bow animation exists only if the enemy type has a ranged texture. The hooded
            // variant instead replaces it with a slash animation. In both cases TimePerFrame is
            // cut to 0.75, so the shot cycle runs about a third faster.
            if (enemyType.textures.rAttack != null)
            {
                bowAttack = new AnimatedTexture(ref enemyType.BowanimationOrigin, ref enemyType.BowanimationFrame, ref GamePlay.LayerEnemy);
                bowAttack.lockFrameRate = true;
                bowAttack.Load(enemyType.textures.rAttack, enemyType.BowanimationOrigin.Length, Enemy.RAttackingFPS);
                bowAttack.isOneCycle = true;
                bowAttack.Scale = scale;
                bowAttack.TimePerFrame *= 0.75f;
            }
            if (HoodedFiend)
            {
                bowAttack = new AnimatedTexture(ref enemyType.LeftSlashanimationOrigin, ref enemyType.LeftSlashanimationFrame, ref GamePlay.LayerEnemy);
                bowAttack.lockFrameRate = true;
                bowAttack.Load(enemyType.textures.attacking, enemyType.LeftSlashanimationOrigin.Length, TempAttackingFPS);
                bowAttack.isOneCycle = true;
                bowAttack.Scale = scale;
                bowAttack.TimePerFrame *= 0.75f;
            }

            takingDamage = new AnimatedTexture(ref enemyType.TakeDamageanimationOrigin, ref enemyType.TakeDamageanimationFrame, ref GamePlay.LayerEnemy);
            takingDamage.Load(enemyType.textures.hit, enemyType.TakeDamageanimationOrigin.Length, Enemy.hitFPS);
            takingDamage.lockFrameRate = true;
            takingDamage.isOneCycle = true;
            takingDamage.Scale = scale;

            knockedDown = new AnimatedTexture(ref enemyType.KnockDownanimationOrigin, ref enemyType.KnockDownanimationFrame, GamePlay.LayerEnemy, ref enemyType.textures.KDDepths);
            knockedDown.Load(enemyType.textures.knockdown,enemyType.KnockDownanimationOrigin.Length,Enemy.knockFPS);
            knockedDown.lockFrameRate = true;
            knockedDown.isOneCycle = true;
            knockedDown.Scale = scale;

            getUp = new AnimatedTexture(ref enemyType.GetUpanimationOrigin, ref enemyType.GetUpanimationFrame, ref GamePlay.LayerEnemy);
            getUp.Load(enemyType.textures.getup, enemyType.GetUpanimationOrigin.Length, Enemy.getupFPS);
            getUp.lockFrameRate = true;
            getUp.isOneCycle = true;
            getUp.Scale = scale;

            currentAnimation = idle;
            currentIdleAnimation = idle;
            comboMax = bossData.comboLevel;

            // Several bosses can share one HUD bar. Their HP adds into BossMaxHp, and their names
            // are joined with " & ", giving for example "Alpha & Beta".
            game.commonHUD.BossMaxHp += HP;
            if (game.commonHUD.BossName == null)
            {
                game.commonHUD.BossName = bossData.Name;
            }
            else
            {
                game.commonHUD.BossName += " & " + bossData.Name;
            }
            Start(game);
        }
        /// <summary>
        /// Creates the super-attack helpers and picks the first scripted state and target. It also
        /// replaces the level's enemy spawners with those listed for the current stage.
        /// </summary>
        protected void Start(GamePlay game)
        {
            meleeSpin = new MeleeSpinAttack(game, this, Attack1, 120);
            if (bowAttack != null)
            {
                rangedCone = new RangedConeAttack(game, this, bowAttack);
                rangedSpin = new RangedSpinAttack(game, this, bowAttack);
            }
            if (HoodedFiend)
            {
                // The hooded variant gets different charge settings (6 and 0.4 instead of 2 and
                // 0.3). This file passes both numbers to MeleeChargeAttack without using them
                // itself.
                meleeCharge = new MeleeChargeAttack(game, this, Attack2, 6, 0.4f);
            }
            else
            {
                meleeCharge = new MeleeChargeAttack(game, this, Attack2, 2, 0.3f);
            }
            // nextEvent does nothing unless unitState is Moving, so the state must be set before
            // the call below.
            unitState = UnitState.Moving;
            // Setting evnt to the state count makes nextEvent wrap to the first state. With 4
            // states, evnt is 4, the test 5 < 4 fails, and evnt becomes 0.
            evnt = bossData.bossStages[stage].states.Count;
            nextEvent();
            if (target.targetUnit != null)
            {
                target.targetType = Target.TargetType.Unit;
            }
            if (target.targetUnit == null || (target.targetType == Target.TargetType.Unit && !target.targetUnit.isActive))
            {
                if (gamePlay.ActivePlayers.Count > 0)
                {
                    target.targetUnit = gamePlay.ActivePlayers[gamePlay.random.Next(gamePlay.ActivePlayers.Count)];
                }
            }
            // Existing spawners are cleared so that only the current stage's spawn points produce
            // enemies while the boss is alive.
            if (gamePlay.eventHandler != null)
            {
                gamePlay.eventHandler.enemySpawner.Clear();
            }
            if (bossData.bossStages[stage].spawnPoints != null)
            {
                foreach (SpawnPointData spawnpoint in bossData.bossStages[stage].spawnPoints)
                {
                    gamePlay.eventHandler.enemySpawner.Add(new EnemySpawner(gamePlay, spawnpoint));
                }
            }
        }
        /// <summary>
        /// Fade state for the two swirl effects. The first marks where the boss vanishes at a
        /// blink; the second marks where it reappears. AI lowers each alpha by 2 per frame until
        /// the effect ends.
        /// </summary>
        public bool start = true;
        public bool showSwirl = true;
        public byte SwirlAlpha = 255;
        public Vector2 swirlLocation = new Vector2();

        public bool showSwirl2 = true;
        public byte SwirlAlpha2 = 255;
        public Vector2 swirlLocation2 = new Vector2();
        /// <summary>
        /// Per-frame boss update. It runs effect timers, then hit and death handling, which can end
        /// the frame early. After that come pathing, the attack cooldown and combo, the current
        /// scripted state, grid-tracked movement, and finally the animation frame.
        /// </summary>
        public virtual void AI(float elapsed)
        {
            if (showSwirl)
            {
                // The byte alpha starts at 255 and drops by 2, going 253, 251, … down to 1. At 1
                // the test below ends the effect after 127 frames and resets the alpha, so it
                // never wraps below zero.
                SwirlAlpha -= 2;

                if (SwirlAlpha < 2)
                {
                    showSwirl = false;
                    SwirlAlpha = 255;
                    swirlAtLoc = false;
                }
            }
            if (showSwirl2)
            {
                SwirlAlpha2 -= 2;

                if (SwirlAlpha2 < 2)
                {
                    showSwirl2 = false;
                    SwirlAlpha2 = 255;
                }
            }
            if (HoodedFiend)
            {
                gamePlay.HostEffect.UpdateFrame(elapsed);
            }
            if (showSwirl || showSwirl2)
            {
                BossStars.UpdateFrame(elapsed);
                BossSwirlRotation += 0.06f;
                if (BossSwirlRotation >= MathHelper.ToRadians(360))
                {
                    BossSwirlRotation = 0;
                }
            }
            //Rotationality ring
            if (ringSize < 1.2 && ringGrow)
            {
                ringSize += 0.01f;
            }
            else if (ringSize >= 1.2 && ringGrow)
            {
                ringGrow = false;
            }
            else if (ringSize > 0.8 && !ringGrow)
            {
                ringSize -= 0.01f;
            }
            else if (ringSize <= 1.2 && !ringGrow)
            {
                ringGrow = true;
            }
            ringRotation += 0.01f;
            if (ringRotation >= MathHelper.ToRadians(360))
            {
                ringRotation = 0;
            }

            // hit() returns true only while HP is below 1. The death animation then owns the frame
            // and no AI runs.
            if (hit(elapsed))
            {
                return;
            }

            // During a blink the boss is parked off the map, so pathfinding is skipped.
            // MovingToLocation then still holds the blink destination.
            if (currentState != BossData.State.BlinkToLocation && unitState == UnitState.Moving)
            {
                pathFinding(elapsed);
                movingDirection = MovingToLocation - collisionCenter;
                movingDirection.Normalize();
            }

            attackingStuff(elapsed);

            // The switch reads the scripted state at evnt. Each case decides when its state is
            // done and calls nextEvent to set up the next one.
            switch (bossData.bossStages[stage].states[evnt])
            {
                case BossData.State.AttackPlayer:
                    attackingPlayerStateMelee(elapsed);
                    time -= elapsed;
                    if (time <= 0)
                    {
                        nextEvent();
                    }
                    break;
                case BossData.State.AttackPlayerRanged:
                    attackingPlayerStateRanged(elapsed);
                    time -= elapsed;
                    if (time <= 0)
                    {
                        nextEvent();
                    }
                    break;
                case BossData.State.MoveToLocation:
                    if (unitState == UnitState.Moving)
                    {
                        // Arrival means within 5 pixels of the scripted point. The boss then stops
                        // and turns to the scripted rotation before moving on.
                        if ((collisionCenter - bossData.bossStages[stage].Location[evnt]).Length() < 5)
                        {
                            velocity = Vector2.Zero;
                            currentAnimation = idle;
                            currentAnimation.Rotation = bossData.bossStages[stage].rotation[evnt];
                            nextEvent();
                        }
                    }
                    break;
                case BossData.State.BlinkToLocation:
                    // The boss stays hidden until the box it would fill, centred on the
                    // destination, is free of objects. It then reappears there with the second
                    // swirl and registers in the grid cells it now covers.
                    if (!gamePlay.collisionDetection.objectColDetection(new Rectangle(Convert.ToInt32(MovingToLocation.X - sizeX * .5f), Convert.ToInt32(MovingToLocation.Y - sizeY * .5f), sizeX, sizeY), this))
                    {
                        SwirlAlpha2 = 255;
                        showSwirl2 = true;
                        swirlLocation2 = new Vector2(MovingToLocation.X, MovingToLocation.Y);
                        location = MovingToLocation;
                        UpdateCollisionLocation();
                        currentAnimation = idle;
                        currentAnimation.Rotation = bossData.bossStages[stage].rotation[evnt];
                        unitState = UnitState.Moving;

                        // Multiplying by 0.013333334 turns the pixel edges of the collision box
                        // into levelColMap cell indices. Every cell the box touches is listed, and
                        // indices past the map's size are skipped.
                        for (int x = (int)(collisionRectangle.Left * (0.013333334f)); x <= collisionRectangle.Right * (0.013333334f); x++)
                            for (int y = (int)(collisionRectangle.Top * (0.013333334f)); y <= collisionRectangle.Bottom * (0.013333334f); y++)
                            {
                                if (x < gamePlay.levelColMap.GetLength(0) && y < gamePlay.levelColMap.GetLength(1))
                                    gamePlay.levelColMap[x, y].charOnNode.Add(this);

                            }
                        nextEvent();
                    }
                    break;
                // attack() in nextEvent switched the animation away from idle. When attackingStuff
                // restores idle at the swing's end, the state is done. RangedAttack works the same
                // way with the bow animation.
                case BossData.State.MeleeAttack:

                    if (currentAnimation == idle)
                    {
                        nextEvent();
                    }
                    break;
                case BossData.State.RangedAttack:
                    if (currentAnimation == idle)
                    {
                        nextEvent();
                    }
                    break;
                case BossData.State.SuperMeleeSpin:

                    // The spin helper reports true when its run is over. The boss then stops,
                    // keeps its facing on idle, and continues the script. The other super cases
                    // follow the same pattern.
                    if (meleeSpin.Update(elapsed, Vector2.Zero, true))
                    {
                        movingDirection = Vector2.Zero;
                        velocity = Vector2.Zero;
                        idle.Rotation = currentAnimation.Rotation;
                        currentAnimation = idle;
                        unitState = UnitState.Moving;
                        nextEvent();

                    }
                    break;
                case BossData.State.SuperMeleeCharge:
                    // The charge runs at five times the base speed. The base speed is restored
                    // when the helper finishes.
                    moveSpeed = bossData.moveSpeed * 5;
                    if (meleeCharge.update(elapsed))
                    {
                        moveSpeed = bossData.moveSpeed;
                        movingDirection = Vector2.Zero;
                        velocity = Vector2.Zero;
                        idle.Rotation = currentAnimation.Rotation;
                        currentAnimation = idle;
                        unitState = UnitState.Moving;
                        nextEvent();
                    }
                    break;
                case BossData.State.SuperRangedCone:
                    if (rangedCone.Update(elapsed, AttackingDirection, Arrow.AType.Normal))
                    { 
                        movingDirection = Vector2.Zero;
                        velocity = Vector2.Zero;
                        idle.Rotation = currentAnimation.Rotation;
                        currentAnimation = idle;
                        unitState = UnitState.Moving;
                        nextEvent();
                    }
                    break;
                case BossData.State.SuperRangedSpin:
                    if (rangedSpin.Update(elapsed, AttackingDirection))
                    {
                        movingDirection = Vector2.Zero;
                        velocity = Vector2.Zero;
                        idle.Rotation = currentAnimation.Rotation;
                        currentAnimation = idle;
                        unitState = UnitState.Moving;
                        nextEvent();
                    }
                    break;
                // Wait reapplies the idle or defend pose every frame. If another routine changed
                // the animation, the scripted facing comes back on the next frame.
                case BossData.State.Wait:
                    time -= elapsed;
                    unitState = UnitState.Waiting;
                    if (HoodedFiend)
                    {
                        currentAnimation = defend;
                        currentAnimation.Rotation = bossData.bossStages[stage].rotation[evnt];
                    }
                    else
                    {
                        currentAnimation = idle;
                        currentAnimation.Rotation = bossData.bossStages[stage].rotation[evnt];
                    }
                    if (time <= 0)
                    {
                        unitState = UnitState.Moving;
                        idle.Rotation = currentAnimation.Rotation;
                        currentAnimation = idle;
                        nextEvent();
                    }
                    break;
            }

            // Ordinary movement is skipped for blinks, charges and the two ranged supers.
            // Otherwise the boss leaves its grid cells, moves through moveUnit inside the camera
            // area, and rejoins the cells at its new spot, so occupancy matches its position.
            if (currentState != BossData.State.BlinkToLocation && currentState != BossData.State.SuperRangedCone && currentState != BossData.State.SuperRangedSpin && currentState != BossData.State.SuperMeleeCharge && movingDirection.Length() > 0)
            {
                for (int x = (int)(collisionRectangle.Left * (0.013333334f)); x <= collisionRectangle.Right * (0.013333334f); x++)
                    for (int y = (int)(collisionRectangle.Top * (0.013333334f)); y <= collisionRectangle.Bottom * (0.013333334f); y++)
                    {
                        if (x < gamePlay.levelColMap.GetLength(0) && y < gamePlay.levelColMap.GetLength(1))
                            gamePlay.levelColMap[x, y].charOnNode.Remove(this);
                    }

                moveUnit(gamePlay, movingDirection, gamePlay.levelData.CameraArea);
                for (int x = (int)(collisionRectangle.Left * (0.013333334f)); x <= collisionRectangle.Right * (0.013333334f); x++)
                    for (int y = (int)(collisionRectangle.Top * (0.013333334f)); y <= collisionRectangle.Bottom * (0.013333334f); y++)
                    {
                        if (x < gamePlay.levelColMap.GetLength(0) && y < gamePlay.levelColMap.GetLength(1))
                            gamePlay.levelColMap[x, y].charOnNode.Add(this);

                    }
            }
            if (HoodedFiend)
            {
                // For the hooded boss, the fourth state of the second stage ends early once HP is
                // under that stage's threshold, because nextEvent is where the stage advance
                // happens.
                if (stage == 1 && evnt == 3 && HP < bossData.bossStages[stage].StageEndHP / 100f * MaxHP)
                {
                    nextEvent();
                }
            }
            currentAnimation.UpdateFrame(elapsed);
        }

        /// <summary>
        /// Advances the script. It may first move to the next stage, then steps evnt with
        /// wraparound and does the one-time setup for the new state. Nothing happens unless
        /// unitState is Moving, so a call made during an attack, wait or hit is ignored.
        /// </summary>
        private void nextEvent()
        {
            if (unitState == UnitState.Moving)
            {
                // StageEndHP is a percentage of MaxHP. With StageEndHP 50 and MaxHP 1000, the
                // stage ends once HP drops below 500.
                if (HP < bossData.bossStages[stage].StageEndHP / 100f * MaxHP)
                {
                    // There must be a later stage, and the boss must not be mid-blink. Non-hooded
                    // bosses must also not overlap level pixels or dynamic objects one pixel out
                    // on either axis. The hooded boss skips that overlap test.
                    if (stage + 1 < bossData.bossStages.Count && currentState != BossData.State.BlinkToLocation)
                    {
                        if (HoodedFiend || (!gamePlay.collisionDetection.PixelColDetectionX(collisionRectangle, new Vector2(1, 1)) && !gamePlay.collisionDetection.PixelColDetectionY(collisionRectangle, new Vector2(1, 1)) && !gamePlay.collisionDetection.dynamicObjColDectX(collisionRectangle, this, new Vector2(1, 1)) && !gamePlay.collisionDetection.dynamicObjColDectY(collisionRectangle, this, new Vector2(1, 1))))
                        {
                            stage++;
                            // Setting evnt to -1 makes the increment below start the new stage at
                            // its first state.
                            evnt = -1;
                            if (gamePlay.eventHandler != null)
                            {
                                gamePlay.eventHandler.enemySpawner.Clear();
                            }
                            if (bossData.bossStages[stage].spawnPoints != null)
                            {
                                foreach (SpawnPointData spawnpoint in bossData.bossStages[stage].spawnPoints)
                                {
                                    gamePlay.eventHandler.enemySpawner.Add(new EnemySpawner(gamePlay, spawnpoint));
                                }
                            }
                        }
                    }
                }
                // Wraps at the end of the list. With 3 states, evnt 2 goes back to 0, so a stage
                // repeats its script until HP crosses its threshold.
                if (evnt + 1 < bossData.bossStages[stage].states.Count)
                {
                    evnt++;
                }
                else
                {
                    evnt = 0;
                }
                switch (bossData.bossStages[stage].states[evnt])
                {
                    case BossData.State.AttackPlayer:
                        if (gamePlay.ActivePlayers.Count > 0)
                        {
                            target.targetUnit = gamePlay.ActivePlayers[gamePlay.random.Next(gamePlay.ActivePlayers.Count)];
                        }
                        time = bossData.bossStages[stage].time[evnt];
                        break;
                    case BossData.State.AttackPlayerRanged:
                        if (gamePlay.ActivePlayers.Count > 0)
                        {
                            target.targetUnit = gamePlay.ActivePlayers[gamePlay.random.Next(gamePlay.ActivePlayers.Count)];
                        }
                        time = bossData.bossStages[stage].time[evnt];
                        break;
                    case BossData.State.MoveToLocation:
                        // The target becomes the fixed scripted point, so pathFinding plans toward
                        // it and MovingToLocation starts there.
                        target = new Target(bossData.bossStages[stage].Location[evnt]);
                        MovingToLocation = bossData.bossStages[stage].Location[evnt];
                       
                        break;
                    case BossData.State.BlinkToLocation:
                        // The blink starts by removing the boss from the grid and showing the
                        // departure swirl at its centre. The boss is moved to (-200, -200), off
                        // the map, until AI finds the destination clear.
                        for (int x = (int)(collisionRectangle.Left * (0.013333334f)); x <= collisionRectangle.Right * (0.013333334f); x++)
                            for (int y = (int)(collisionRectangle.Top * (0.013333334f)); y <= collisionRectangle.Bottom * (0.013333334f); y++)
                            {
                                if (x < gamePlay.levelColMap.GetLength(0) && y < gamePlay.levelColMap.GetLength(1))
                                    gamePlay.levelColMap[x, y].charOnNode.Remove(this);

                            }
                        showSwirl = true;
                        swirlAtLoc = true;
                        SwirlAlpha = 255;
                        swirlLocation = new Vector2(collisionCenter.X, collisionCenter.Y);
                        location = new Vector2(-200,-200);
                        UpdateCollisionLocation();
                        MovingToLocation = bossData.bossStages[stage].Location[evnt];
                        break;
                    case BossData.State.MeleeAttack:
                        // The swing points along (-cos r, -sin r), which is defined for every r.
                        AttackingDirection.X = -(float)Math.Cos(bossData.bossStages[stage].rotation[evnt]);
                        AttackingDirection.Y = -(float)Math.Sin(bossData.bossStages[stage].rotation[evnt]);
                        attacktimer = 0;
                        attack();
                        break;
                    case BossData.State.RangedAttack:

                        // Picks a random active player and aims the single bow shot at them.
                        // Setting RangeAttacking hands the shot to attackingStuff, which fires at
                        // frame 3 and returns to Moving at the last frame.
                        if (gamePlay.ActivePlayers.Count > 0)
                        {
                            target.targetUnit = gamePlay.ActivePlayers[gamePlay.random.Next(gamePlay.ActivePlayers.Count)];
                        }
                        Vector2 direction = target.getTargetLocation() - collisionCenter;
                        direction.Normalize();
                        // Atan2 of the negated direction gives the angle facing away from the
                        // target. The sprite rotation then subtracts 1.57 radians, about a quarter
                        // turn. The melee and aiming code use the same convention.
                        rotation = (float)(Math.Atan2(-direction.Y, -direction.X));
                        bowAttack.Rotation = rotation - 1.57f;

                        ArrowDirection = direction;
                        velocity = Vector2.Zero;
                        movingDirection = Vector2.Zero;
                        unitState = UnitState.RangeAttacking;
                        overrideMovementAnimations = true;
                        currentAnimation = bowAttack;
                        currentAnimation.resetAnimation();

                        break;
                    case BossData.State.SuperMeleeSpin:
                        if (gamePlay.ActivePlayers.Count > 0)
                        {
                            target.targetUnit = gamePlay.ActivePlayers[gamePlay.random.Next(gamePlay.ActivePlayers.Count)];
                        }
                        meleeSpin.SetLength(bossData.bossStages[stage].time[evnt]);
                        gamePlay.PlaySoundAtLocRandomPitch(MeleeSuperSound, collisionCenter);
                        break;
                    case BossData.State.SuperMeleeCharge:
                        // The charge aims at the nearest active player, found by a linear scan
                        // starting from a very large distance. The target point is taken once,
                        // here.
                        moveSpeed = bossData.moveSpeed;
                        float closestPlayerDistance = 10000000;
                        int closestPlayerIndex = 0;
                        for (int i = 0; i < gamePlay.ActivePlayers.Count; i++)
                        {
                            float temp = Vector2.Distance(gamePlay.ActivePlayers[i].collisionCenter, collisionCenter);
                            if (closestPlayerDistance > temp)
                            {
                                closestPlayerDistance = temp;
                                closestPlayerIndex = i;
                            }
                        }
                        meleeCharge.setTarget(gamePlay.ActivePlayers[closestPlayerIndex].collisionCenter, 2f);
                        unitState = UnitState.Attacking;
                        gamePlay.PlaySoundAtLocRandomPitch(ThrustSound, collisionCenter);
                        break;
                    case BossData.State.SuperRangedCone:
                        // The cone fires along a direction built from the scripted rotation,
                        // turned by 1.57 radians and normalised. The bow animation takes that
                        // rotation.
                        rangedCone.SetLength(bossData.bossStages[stage].time[evnt]);
                        currentAnimation.Rotation = bossData.bossStages[stage].rotation[evnt];
                        AttackingDirection.X = -(float)(Math.Sin(currentAnimation.Rotation + 1.57f) / Math.Tan(currentAnimation.Rotation + 1.57f));
                        AttackingDirection.Y = -(float)(Math.Cos(currentAnimation.Rotation + 1.57f) * Math.Tan(currentAnimation.Rotation + 1.57f));
                        AttackingDirection.Normalize();
                        bowAttack.Rotation = currentAnimation.Rotation;
                        currentAnimation = bowAttack;
                        unitState = UnitState.Attacking;
                        break;
                    case BossData.State.SuperRangedSpin:
                        // The ranged spin starts with the bow unrotated, and the direction comes
                        // from the current animation rotation. Spin timing and arrow handling are
                        // left to rangedSpin.
                        rangedSpin.SetAtype();
                        AttackingDirection.X = -(float)(Math.Sin(currentAnimation.Rotation + 1.57f) / Math.Tan(currentAnimation.Rotation + 1.57f));
                        AttackingDirection.Y = -(float)(Math.Cos(currentAnimation.Rotation + 1.57f) * Math.Tan(currentAnimation.Rotation + 1.57f));
                        AttackingDirection.Normalize();
                        bowAttack.Rotation = 0;
                        currentAnimation = bowAttack;
                        unitState = UnitState.Attacking;
                        break;
                    case BossData.State.Wait:
                        unitState = UnitState.Waiting;
                        velocity = Vector2.Zero;
                        movingDirection = Vector2.Zero;
                        // Wait zeroes all motion. AI counts time down from this value, and Waiting
                        // blocks nextEvent until AI sets Moving again at zero.
                        time = bossData.bossStages[stage].time[evnt];

                        if (HoodedFiend)
                        {
                            defend.Rotation = bossData.bossStages[stage].rotation[evnt];
                            currentAnimation = defend;
                        }
                        else
                        {
                            idle.Rotation = bossData.bossStages[stage].rotation[evnt];
                            currentAnimation = idle;
                        }
                        break;
                }
                currentState = bossData.bossStages[stage].states[evnt];
            }
        }

        /// <summary>
        /// Runs status effects, then handles death, hit recovery and stun. It returns true only
        /// once HP has dropped below 1. AI then returns at once, so this owns the frame until the
        /// boss is removed.
        /// </summary>
        private bool hit(float elapsed)
        {
            checkPowerUpEffect(elapsed);
            if (unitState == UnitState.Hit || HP < 1)
            {
                if (currentAnimation == knockedDown)
                {
                    // The knockdown animation gets a per-frame draw depth from depthDelta, so the
                    // falling body can layer differently as it falls.
                    knockedDown.Depth = knockedDown.depthDelta[knockedDown.Frame];
                }
                if (HP < 1)
                {
                    // The boss is removed from gamePlay.bosses only when four things hold: it is
                    // dead, the knockdown has reached its last frame, deathTimer has run out, and
                    // no enemies remain.
                    if (unitState == UnitState.Dead && currentAnimation == knockedDown && currentAnimation.IsMaxFrame() && deathTimer < 0 && gamePlay.Enemies.Count == 0)
                    {
                        gamePlay.bosses.Remove(this);
                    }
                    else
                    {
                        // This runs once, on the first frame of death. It starts the knockdown,
                        // clears the boss from grid cells (using checkSize here), stops spawning,
                        // and removes every enemy whose box lies outside the camera view.
                        if (unitState != UnitState.Dead)
                        {
                            velocity = Vector2.Zero;
                            movingDirection = Vector2.Zero;
                            unitState = UnitState.Dead;
                            knockedDown.resetAnimation();
                            knockedDown.Rotation = currentAnimation.Rotation;
                            currentAnimation = knockedDown;

                            for (int x = collisionRectangle.Left / gamePlay.checkSize; x <= collisionRectangle.Right / gamePlay.checkSize; x++)
                                for (int y = collisionRectangle.Top / gamePlay.checkSize; y <= collisionRectangle.Bottom / gamePlay.checkSize; y++)
                                {
                                    if (x < gamePlay.levelColMap.GetLength(0) && y < gamePlay.levelColMap.GetLength(1))
                                        gamePlay.levelColMap[x, y].charOnNode.Remove(this);
                                }
                            gamePlay.eventHandler.enemySpawner.Clear();
                            for (int i = gamePlay.Enemies.Count - 1; i >= 0; i--)
                            {

                                if (!gamePlay.Enemies[i].collisionRectangle.Intersects(gamePlay.camera.view))
                                    gamePlay.Enemies.Remove(gamePlay.Enemies[i]);
                            }
                        }
                        deathTimer -= elapsed;
                    }
                    currentAnimation.UpdateFrame(elapsed);
                    return true;
                }
                else
                {
                    // When hit, the damage animation holds on its last frame while wasHitTimer
                    // counts down. The boss then becomes Stunned with stunTimer at zero, so the
                    // stun branch below resolves on the next frame.
                    if (currentAnimation.IsMaxFrame())
                    {
                        currentAnimation.Pause();
                    }
                    if (unitState != UnitState.Dead)
                    {
                        wasHitTimer -= elapsed;
                        if (wasHitTimer <= 0)
                        {
                            unitState = UnitState.Stunned;
                            movingDirection = Vector2.Zero;
                            if (currentAnimation == takingDamage)
                            {
                                stunTimer = 0;
                                currentAnimation = idle;
                            }
                            else
                            {
                                stunTimer = 0;
                            }
                            return false;
                        }
                    }                    
                }
            }
            else
            {
                if (unitState == UnitState.Stunned)
                {
                    // When the stun ends, a knockdown leads into getUp. Any other animation
                    // returns straight to idle with speed restored. The getUp case finishes in the
                    // IsMaxFrame check below once that animation completes.
                    stunTimer -= elapsed;
                    if (stunTimer <= 0)
                    {
                        if (currentAnimation != getUp)
                        {
                            currentAnimation.Play();
                            currentAnimation.resetAnimation();
                            movingDirection = Vector2.Zero;
                            velocity = Vector2.Zero;
                            if (currentAnimation == knockedDown)
                            {
                                currentAnimation = getUp;
                            }
                            else
                            {
                                currentAnimation = idle;
                                if (PowerUpEffect == Arrow.AType.Ice || AIState == AIStates.Frozen)
                                {
                                    // Ice slowing scales the event's speed by 0.75 minus a tenth
                                    // of the player's slowing enchantment. A rate of 2 gives 0.75
                                    // - 0.2 = 0.55. A frozen boss keeps its current unitState and
                                    // does not return to Moving.
                                    moveSpeed = bossData.bossStages[stage].moveSpeed[evnt] * (.75f - PowerUpPlayer.playerData.Enchancement_Ice_Effects_Slowing_Rate * .1f);
                                    if (AIState != AIStates.Frozen)
                                    {
                                        unitState = UnitState.Moving;
                                    }
                                }
                                else
                                {
                                    moveSpeed = bossData.bossStages[stage].moveSpeed[evnt];
                                    unitState = UnitState.Moving;
                                }
                                moveFriction = .8f;
                                currentAnimation.Play();
                                currentAnimation.resetAnimation();
                                overrideMovementAnimations = false;
                                currentAnimation = currentIdleAnimation;
                                return false;
                            }
                        }
                        if (currentAnimation.IsMaxFrame())
                        {
                            if (PowerUpEffect == Arrow.AType.Ice || AIState == AIStates.Frozen)
                            {
                                moveSpeed = bossData.bossStages[stage].moveSpeed[evnt] * (.75f - PowerUpPlayer.playerData.Enchancement_Ice_Effects_Slowing_Rate * .1f);
                                if (AIState != AIStates.Frozen)
                                {
                                    unitState = UnitState.Moving;
                                }
                            }
                            else
                            {
                                moveSpeed = bossData.bossStages[stage].moveSpeed[evnt];
                                unitState = UnitState.Moving;
                            }
                            moveFriction = .8f;
                            currentAnimation.Play();
                            currentAnimation.resetAnimation();
                            overrideMovementAnimations = false;
                            currentAnimation = currentIdleAnimation;
                        }
                    }
                    // While burning and not stunned, fire particles are added every frame in
                    // addition to the damage ticks.
                    if (AIState == AIStates.onFire)
                    {
                        AddFireParticle();
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// ringSize and ringRotation drive the pulsing ring drawn under the boss. AI updates both
        /// every frame, even after death.
        /// </summary>
        public bool swirlAtLoc = false;
        public float ringSize = .8f;

        /// <summary>
        /// Seconds the body stays after death starts. hit() counts it down, and the boss is removed
        /// after it goes below zero.
        /// </summary>
        float deathTimer = 5;

        private bool ringGrow;
        public Vector2 AttackingDirection = new Vector2();
        public float ringRotation = 0;

        public float BossSwirlRotation;

        public static Vector2 BossSwirlOrigin;
        public static Texture2D bossRing;
        public static Vector2 bossRingOrigin;
        public static Texture2D BossSwirl;
        public static Texture2D BossSwirlTex;
        public AnimatedTexture BossStars;

        public bool HoodedFiend = false;

        private SoundEffect HitSound1;
        private SoundEffect HitSound2;
        private SoundEffect DyingSound;
        private SoundEffect MeleeSuperSound;
        private SoundEffect ThrustSound;

        protected MeleeSpinAttack meleeSpin;
        protected RangedConeAttack rangedCone;
        protected RangedSpinAttack rangedSpin;
        protected MeleeChargeAttack meleeCharge;
        /// <summary>
        /// Index of the current state in the stage lists. Start sets it to the list length and
        /// nextEvent wraps it to 0. Arrays such as moveSpeed, time, rotation, Location and
        /// ImmuneToDamage are all read at this index.
        /// </summary>
        public int evnt = -1;
        /// <summary>
        /// Counts down the fire or ice effect and its damage ticks. When the effect ends, fire and
        /// freeze both turn the boss on the player who applied them. The switch runs after the
        /// expiry check, so nothing ticks on the frame the effect clears.
        /// </summary>
        private void checkPowerUpEffect(float elapsed)
        {
            
            if (PowerUpEffect != Arrow.AType.Normal)
            {
                PowerUpTimer -= elapsed;
                if (PowerUpTimer <= 0)
                {
                    if (PowerUpEffect == Arrow.AType.Fire)
                    {
                        target.targetUnit = PowerUpPlayer;
                        AIState = AIStates.AttackPlayer;
                    }
                    else if (PowerUpEffect == Arrow.AType.Ice)
                    {
                        moveSpeed = bossData.bossStages[stage].moveSpeed[evnt];
                        if (AIState == AIStates.Frozen)
                        {
                            target.targetUnit = PowerUpPlayer;
                            AIState = AIStates.AttackPlayer;
                        }
                    }
                    PowerUpEffect = Arrow.AType.Normal;
                }
                DOTTimer -= elapsed;
                switch (PowerUpEffect)
                {
                    case Arrow.AType.Fire:
                        if (DOTTimer <= 0)
                        {
                            // Each fire tick spawns five particles, removes exactly 1 HP, and
                            // credits the player with 1 corruption damage. It repeats every
                            // fireDotTimerMax seconds.
                            AddFireParticle();
                            AddFireParticle();
                            AddFireParticle();
                            AddFireParticle();
                            AddFireParticle();
                            DOTTimer = fireDotTimerMax;
                            HP--;
                            PowerUpPlayer.levelCorruptionDamage++;

                            gamePlay.damageDisplay.Add(new DamageDisplay(location + new Vector2(sizeX, sizeY) * .5f, 1, Color.Red, movingDirection * new Vector2(-1, -1)));
                        }
                        break;
                    case Arrow.AType.Ice:
                        AddIceParticle();
                        // Ice halves the current event's speed every frame while active. Frozen
                        // bosses also lose 1 HP per iceDotTimerMax. The damage number gets a
                        // random drift of -1.0 to 0.9 on each axis.
                        moveSpeed = bossData.bossStages[stage].moveSpeed[evnt] * .5f;
                        if (AIState == AIStates.Frozen && DOTTimer <= 0)
                        {
                            DOTTimer = iceDotTimerMax;
                            HP--;
                            PowerUpPlayer.levelCorruptionDamage++;
                            float x = gamePlay.random.Next(-10, 10) / 10f;
                            float y = gamePlay.random.Next(-10, 10) / 10f;
                            gamePlay.damageDisplay.Add(new DamageDisplay(location + new Vector2(sizeX, sizeY) * .5f, 1, Color.Red, new Vector2(x, y)));
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Pathfinding state. Line of sight and the path are recomputed every 0.1 s. path holds
        /// grid cells, and MovingToLocation is the pixel point the boss steers toward.
        /// </summary>
        private float PathFindingTimerMax = 0.1f;
        private float PathFindingTimer = 0;
        private float waitingTimer = 0;
        private List<Vector2> path = new List<Vector2>();
        private Vector2 MovingToLocation = new Vector2();
        private Rectangle pathLocation = new Rectangle();
        private bool LOS = false;
        /// <summary>
        /// Every 0.1 s, checks whether the target can be reached in a straight line. If it can, any
        /// path is dropped and the boss heads straight at the target. If not, it plans a grid path
        /// once and follows its cells. A stalled boss clears its path so it will be planned again.
        /// </summary>
        protected void pathFinding(float elapsed)
        {            
            PathFindingTimer -= elapsed;
            if (PathFindingTimer <= 0)
            {
                LOS = gamePlay.pathfinder.isPathClear(collisionRectangle, target.getTargetCollisionRect(), gamePlay, this);
                if (LOS && path.Count > 0)
                {
                    path.Clear();
                }
                if (!LOS)
                {

                    if (path.Count == 0)
                    {
                        if (gamePlay.pathfinder.start((int)collisionCenter.X, (int)collisionCenter.Y, (int)target.getTargetLocation().X, (int)target.getTargetLocation().Y, this))
                        {
                            path = gamePlay.pathfinder.Path;
                            if (path.Count > 1)
                            {
                                // Skips waypoints the boss can already reach directly. While a box
                                // the boss's size, centred on the second cell, is clear, the first
                                // cell is dropped. At least one cell always remains.
                                while (gamePlay.pathfinder.isPathClear(collisionRectangle, new Rectangle((int)(path[1].X * gamePlay.checkSize + gamePlay.checkSize * .5f - collisionRectangle.Width * .5f), (int)(path[1].Y * gamePlay.checkSize + gamePlay.checkSize * .5f - collisionRectangle.Height * .5f), collisionRectangle.Width, collisionRectangle.Height), gamePlay, this))
                                {
                                    if (path.Count > 1)
                                    {
                                        path.RemoveAt(0);
                                    }
                                    if (path.Count < 2)
                                    {
                                        break;
                                    }
                                }
                            }
                            // Grid cell to pixel point at the cell centre. With a checkSize of 32,
                            // cell (3, 5) becomes (3·32+16, 5·32+16) = (112, 176).
                            MovingToLocation = path[0] * gamePlay.checkSize + new Vector2(gamePlay.checkSize * .5f, gamePlay.checkSize * .5f);
                        }
                        
                    }
                    if (path.Count > 1)
                    {
                        Vector2 Distance = collisionCenter - MovingToLocation;
                        // Within 6 pixels of the current waypoint, the same shortcut pass picks
                        // the next reachable cell. The last remaining cell is dropped at 8 pixels.
                        if (Distance.Length() <= 6)
                        {
                            if (path.Count > 1)
                            {
                                while (gamePlay.pathfinder.isPathClear(collisionRectangle, new Rectangle((int)(path[1].X * gamePlay.checkSize + gamePlay.checkSize * .5f - collisionRectangle.Width * .5f), (int)(path[1].Y * gamePlay.checkSize + gamePlay.checkSize * .5f - collisionRectangle.Height * .5f), collisionRectangle.Width, collisionRectangle.Height), gamePlay, this))
                                {
                                    if (path.Count > 1)
                                    {
                                        path.RemoveAt(0);
                                    }
                                    if (path.Count < 2)
                                    {
                                        break;
                                    }
                                }
                            }
                            MovingToLocation = path[0] * gamePlay.checkSize + new Vector2(gamePlay.checkSize * .5f, gamePlay.checkSize * .5f);
                        }
                    }
                    else
                    {
                        if (path.Count == 1)
                        {
                            if ((collisionCenter - MovingToLocation).Length() <= 8)
                            {
                                path.RemoveAt(0);
                            }
                        }
                    }
                }
                PathFindingTimer = PathFindingTimerMax;
            }
            // A boss with a multi-cell path that is barely moving throws the path away.
            // waitingTimer starts at 0, so the first stalled update clears it at once. Later
            // stalls wait 0.5 s.
            if (path.Count > 1 && velocity.Length() < .1f)
            {
                waitingTimer -= elapsed;
                if (waitingTimer < 0)
                {
                    path.Clear();
                    waitingTimer = 0.5f;
                }
            }
            if (LOS)
            {
                MovingToLocation = target.getTargetLocation();
            }
        }

        /// <summary>
        /// Starts the melee swing for the current combo stage. It only acts when the cooldown is at
        /// zero and the boss is Moving or Defending. The swing is then ended by attackingStuff.
        /// </summary>
        public void attack()
        {
            if (attacktimer == 0)
            {
                if (unitState == UnitState.Moving || unitState == UnitState.Defending)
                {
                    isDefending = false;
                    overrideMovementAnimations = true;
                    // Combo stages 0 to 3 pick successive swing animations, each with its own
                    // vector argument to setAttackDirection. comboStage only exceeds 0 after a
                    // swing landed.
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
                        setAttackDirection(Attack3, AttackingDirection, new Vector2(.5f, .5f));
                    }
                    else if (comboStage == 3)
                    {
                        setAttackDirection(Attack4, AttackingDirection, new Vector2(.5f, .5f));
                    }
                    currentAnimation.resetAnimation();
                    unitState = UnitState.Attacking;
                }
            }
        }
        /// <summary>
        /// This will constantly update the boss with everything that needs to be done when they are in the attacking state
        /// </summary>
        /// <param name="elapsed"></param>
        protected void attackingStuff(float elapsed)
        {
            if (unitState != UnitState.Attacking)
            {
                // Outside an attack, the cooldown falls toward 0 and is clamped there. An
                // unfinished combo expires after comboTimer runs out, which resets the stage and
                // restarts the full cooldown.
                attacktimer -= elapsed;
                if (attacktimer < 0)
                {
                    attacktimer = 0;
                }
                if (comboStage > 0 && comboTimer > 0)
                {
                    comboTimer -= elapsed;
                }
                if (comboStage > 0 && comboTimer <= 0)
                {
                    comboStage = 0;
                    attacktimer = attacktimerMax;
                }
            }

            if (unitState == UnitState.Attacking)
            {
                // At the end of a swing, hit lists are cleared and the boss goes back to idle. A
                // landed swing moves the combo on with a 0.6 s window and no cooldown. The combo
                // ends in Backup once comboStage passes comboMax. A miss costs the full cooldown.
                if (currentAnimation.IsMaxFrame())
                {
                    unitState = UnitState.Moving;
                    overrideMovementAnimations = false;
                    currentAnimation.resetAnimation();
                    hitObjects.Clear();
                    hitUnits.Clear();
                    idle.Rotation = currentAnimation.Rotation;
                    currentAnimation = idle;
                    if (wasSomethingHit)
                    {
                        comboStage++;

                        if (comboStage > comboMax)
                        {
                            comboStage = 0;
                            attacktimer = attacktimerMax;
                            attackState = AttackState.Backup;
                        }
                        else
                        {
                            attacktimer = 0;
                            comboTimer = .6F;
                        }
                    }
                    else
                    {
                        attacktimer = attacktimerMax;
                    }
                    wasSomethingHit = false;
                }
                else
                {
                    Rectangle temp;
                    // Only the first seven swing frames have hit boxes. The box centre is rotated
                    // by the facing minus 1.57 radians, then shifted by the box's full width and
                    // height before checkAttackedArea offsets it from the boss centre.
                    if (currentAnimation.Frame < AttackingUpAreas.Length)
                    {
                        temp = AttackingUpAreas[currentAnimation.Frame];

                        temp.X = (int)RotateVector2(rotation - 1.57f, AttackingUpAreas[currentAnimation.Frame].Center).X - AttackingUpAreas[currentAnimation.Frame].Width;
                        temp.Y = (int)RotateVector2(rotation - 1.57f, AttackingUpAreas[currentAnimation.Frame].Center).Y - AttackingUpAreas[currentAnimation.Frame].Height;

                        checkAttackedArea(temp);
                    }
                }
            }
            if (unitState == UnitState.RangeAttacking)
            {
                // The arrows fire once, on frame 3 of the bow animation. arrowFired blocks repeats
                // until the animation ends. The hooded boss picks a random arrow type from the
                // values 1 and 2.
                if (currentAnimation.Frame == 3 & !arrowFired)
                {
                    Arrow.AType type = Arrow.AType.Normal;
                    if (HoodedFiend)
                    {
                        type = (Arrow.AType)gamePlay.random.Next(1,3);
                    }
                    // ArrowsFired sets the volley. 1 (and any value not listed) fires one aimed
                    // arrow. 2 fires a pair at ±0.05 radians with no centre arrow. 3 fires the
                    // centre plus ±0.09. 4 fires ±0.06 and ±0.12. 5 fires the centre plus ±0.07
                    // and ±0.14.
                    switch (bossData.ArrowsFired)
                    {
                        case 1:
                        default:
                            arrowFired = true;
                            gamePlay.arrows.AddArrow(this, collisionCenter, ArrowDirection, velocity, type, currentAnimation.Rotation);
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);
                            break;
                        case 2:
                            arrowFired = true;
                            float distance = 0.05f;
                            Vector2 ad = new Vector2();
                            float rot = currentAnimation.Rotation + distance;
                            ad.Y = -(float)(Math.Sin(rot) / Math.Tan(rot));
                            ad.X = (float)(Math.Cos(rot) * Math.Tan(rot));
                            ad.Normalize();

                            gamePlay.arrows.AddArrow(this, collisionCenter, ad, velocity, type, (float)rot);

                            rot = currentAnimation.Rotation - distance;
                            ad.Y = -(float)(Math.Sin(rot) / Math.Tan(rot));
                            ad.X = (float)(Math.Cos(rot) * Math.Tan(rot));
                            ad.Normalize();
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);
                            gamePlay.arrows.AddArrow(this, collisionCenter, ad, velocity, type, (float)rot);
                            break;
                        case 3:
                            arrowFired = true;
                            ArrowDirection.Normalize();
                            gamePlay.arrows.AddArrow(this, collisionCenter, ArrowDirection, velocity, type, currentAnimation.Rotation);
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);
                            
                            distance = 0.09f;
                            ad = new Vector2();
                            rot = currentAnimation.Rotation + distance;
                            ad.Y = -(float)(Math.Sin(rot) / Math.Tan(rot));
                            ad.X = (float)(Math.Cos(rot) * Math.Tan(rot));
                            ad.Normalize();
                            gamePlay.arrows.AddArrow(this, collisionCenter, ad, velocity, type, (float)rot);
                            rot = currentAnimation.Rotation - distance;
                            ad.Y = -(float)(Math.Sin(rot) / Math.Tan(rot));
                            ad.X = (float)(Math.Cos(rot) * Math.Tan(rot));
                            ad.Normalize();
                            gamePlay.arrows.AddArrow(this, collisionCenter, ad, velocity, type, (float)rot);
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);
                            break;
                        case 4:
                            arrowFired = true;
                            distance = 0.06f;
                            ad = new Vector2();
                            rot = currentAnimation.Rotation + distance;
                            ad.Y = -(float)(Math.Sin(rot) / Math.Tan(rot));
                            ad.X = (float)(Math.Cos(rot) * Math.Tan(rot));
                            ad.Normalize();
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);
                            gamePlay.arrows.AddArrow(this, collisionCenter, ad, velocity, type, (float)rot);

                            rot = currentAnimation.Rotation - distance;
                            ad.Y = -(float)(Math.Sin(rot) / Math.Tan(rot));
                            ad.X = (float)(Math.Cos(rot) * Math.Tan(rot));
                            ad.Normalize();
                            gamePlay.arrows.AddArrow(this, collisionCenter, ad, velocity, type, (float)rot);

                            distance += 0.06f;
                            rot = currentAnimation.Rotation + distance;
                            ad.Y = -(float)(Math.Sin(rot) / Math.Tan(rot));
                            ad.X = (float)(Math.Cos(rot) * Math.Tan(rot));
                            ad.Normalize();
                            gamePlay.arrows.AddArrow(this, collisionCenter, ad, velocity, type, (float)rot);

                            rot = currentAnimation.Rotation - distance;
                            ad.Y = -(float)(Math.Sin(rot) / Math.Tan(rot));
                            ad.X = (float)(Math.Cos(rot) * Math.Tan(rot));
                            ad.Normalize();
                            gamePlay.arrows.AddArrow(this, collisionCenter, ad, velocity, type, (float)rot);
                            break;
                        case 5:
                            arrowFired = true;
                            ArrowDirection.Normalize();
                            gamePlay.arrows.AddArrow(this, collisionCenter, ArrowDirection, velocity, type, currentAnimation.Rotation);
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);

                            distance = 0.07f;
                            ad = new Vector2();
                            rot = currentAnimation.Rotation + distance;
                            ad.Y = -(float)(Math.Sin(rot) / Math.Tan(rot));
                            ad.X = (float)(Math.Cos(rot) * Math.Tan(rot));
                            ad.Normalize();
                            gamePlay.arrows.AddArrow(this, collisionCenter, ad, velocity, type, (float)rot);
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);
                            rot = currentAnimation.Rotation - distance;
                            ad.Y = -(float)(Math.Sin(rot) / Math.Tan(rot));
                            ad.X = (float)(Math.Cos(rot) * Math.Tan(rot));
                            ad.Normalize();
                            gamePlay.arrows.AddArrow(this, collisionCenter, ad, velocity, type, (float)rot);
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);


                            distance += 0.07f;
                            rot = currentAnimation.Rotation + distance;
                            ad.Y = -(float)(Math.Sin(rot) / Math.Tan(rot));
                            ad.X = (float)(Math.Cos(rot) * Math.Tan(rot));
                            ad.Normalize();
                            gamePlay.arrows.AddArrow(this, collisionCenter, ad, velocity, type, (float)rot);
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);
                            rot = currentAnimation.Rotation - distance;
                            ad.Y = -(float)(Math.Sin(rot) / Math.Tan(rot));
                            ad.X = (float)(Math.Cos(rot) * Math.Tan(rot));
                            ad.Normalize();
                            gamePlay.arrows.AddArrow(this, collisionCenter, ad, velocity, type, (float)rot);
                            gamePlay.PlaySoundAtLoc(gamePlay.soundBow, collisionCenter);
                            break;
                    }
                }
                // At the end of the shot, the boss is reset to idle and Moving, and the speed is
                // taken again from the current event. The Backup roll may have halved it.
                if (currentAnimation.IsMaxFrame())
                {
                    currentAnimation.resetAnimation();
                    arrowFired = false;
                    unitState = UnitState.Moving;
                    overrideMovementAnimations = false;
                    idle.Rotation = currentAnimation.Rotation;
                    currentAnimation = idle;
                    moveSpeed = bossData.bossStages[stage].moveSpeed[evnt];
                }
            }

        }
        /// <summary>
        /// Tests one hit box against players and destructible objects. The box is given relative to
        /// the boss centre and made absolute here. hitUnits and hitObjects stop the same swing from
        /// hitting anything twice.
        /// </summary>
        public override void checkAttackedArea(Rectangle attackedArea)
        {
            attackedArea = new Rectangle(attackedArea.X + (int)collisionCenter.X, attackedArea.Y + (int)collisionCenter.Y, attackedArea.Width, attackedArea.Height);
            for (int i = 0; i < gamePlay.ActivePlayers.Count; i++)
            {
                if (attackedArea.Intersects(gamePlay.ActivePlayers[i].collisionRectangle) && !hitUnits.Contains(gamePlay.ActivePlayers[i]))
                {
                    hitUnits.Add(gamePlay.ActivePlayers[i]);
                    // Random.Next's upper bound is exclusive, so the +1 makes the max damage
                    // reachable. With min 10 and max 15, damage is 10 to 15.
                    gamePlay.ActivePlayers[i].takeDamage(movingDirection, gamePlay.random.Next(bossData.minMeleeDamage, bossData.maxMeleeDamage + 1), 0, this);
                    wasSomethingHit = true;
                }
            
            }
            for (int i = 0; i < gamePlay.DestructObjs.GetLength(0); i++)
            {
                for (int j = 0; j < gamePlay.DestructObjs.GetLength(1); j++)
                {
                    for (int k = gamePlay.DestructObjs[i, j].Count - 1; k >= 0; k--)
                    {
                        if (gamePlay.DestructObjs[i, j][k].objectData.objectType == ObjectData.ObjectType.Destruct || gamePlay.DestructObjs[i, j][k].objectData.objectType == ObjectData.ObjectType.Destruct)
                        {
                            if (attackedArea.Intersects(gamePlay.DestructObjs[i, j][k].collisionRect) && !hitObjects.Contains(gamePlay.DestructObjs[i, j][k]))
                            {
                                Vector2 collectVector = gamePlay.DestructObjs[i, j][k].CollisionCenter - collisionCenter;
                                collectVector.Normalize();
                                wasSomethingHit = true;  
                                hitObjects.Add(gamePlay.DestructObjs[i, j][k]);
                                // When takeDamage reports the object destroyed, the boss's current
                                // target object is removed from hitObjects and cleared.
                                if (gamePlay.DestructObjs[i, j][k].takeDamage(gamePlay.random.Next(bossData.minMeleeDamage, bossData.maxMeleeDamage + 1), collectVector))
                                {
                                    hitObjects.Remove(target.targetObject);
                                    target.targetObject = null;
                                }
                                    
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the boss burning for 5 seconds plus the player's fire enchantment, unless another
        /// effect is already active. attackBehaviorChange is zeroed so a new attack behaviour is
        /// rolled on the next melee or ranged update.
        /// </summary>
        public void SetOnFire(PlayerUnit player)
        {
            if (PowerUpEffect == Arrow.AType.Normal)
            {

                PowerUpPlayer = player;
                AIState = AIStates.onFire;
                attackBehaviorChange = 0;
                PowerUpEffect = Arrow.AType.Fire;
                PowerUpTimer = 5 + PowerUpPlayer.playerData.Enchancement_Fire;
                DOTTimer = fireDotTimerMax;
            }
        }

        public bool Iced(PlayerUnit player)
        {

            if (PowerUpEffect == Arrow.AType.Normal)
            {
                PowerUpPlayer = player;
                PowerUpTimer = 5 + PowerUpPlayer.playerData.Enchancement_Ice;
                PowerUpEffect = Arrow.AType.Ice;
                // Freezing needs a roll of 0 to 99 plus the freezing chance to exceed 75. With no
                // bonus that is rolls 76 to 99, a 24% chance. A bonus of 10 widens it to 66 to 99,
                // 34%. It returns true only when the boss froze.
                if ((gamePlay.random.Next(100) + PowerUpPlayer.playerData.Enchancement_Ice_Effects_Freezing_Chance) > 75 && unitState != UnitState.Dead)
                {
                    AIState = AIStates.Frozen;
                    movingDirection = Vector2.Zero;
                    velocity = Vector2.Zero;
                    DOTTimer = iceDotTimerMax;
                    overrideMovementAnimations = true;
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Returns 0 when nothing happened, 1 for a normal hit, and 2 for a killing blow. Dead
        /// bosses and events flagged immune take no damage. A defending boss loses DefendDamage
        /// instead of HP and stops defending once that reaches zero.
        /// </summary>
        public override int takeDamage(Vector2 direction, int damage, float hitTime, Unit attackingUnit, int comboStage)
        {
            if (unitState != UnitState.Dead && !bossData.bossStages[stage].ImmuneToDamage[evnt])
            {
                PlayerUnit playerUnit = (PlayerUnit)attackingUnit;
                int hit = 0;
                if (unitState != UnitState.Defending && unitState != UnitState.HitWhileDefending)
                {
                    HP -= damage;

                    if (HP <= 0)
                    {
                        gamePlay.PlaySoundAtLoc(DyingSound, collisionCenter);
                        hit = 2;
                    }
                    else
                    {
                        if (gamePlay.random.Next(101) < 50)
                        {
                            gamePlay.PlaySoundAtLocRandomPitch(HitSound1, collisionCenter);
                        }
                        else
                        {
                            gamePlay.PlaySoundAtLocRandomPitch(HitSound2, collisionCenter);
                        }
                        hit = 1;
                    }
                    // A boss hit while moving loses its velocity. The normalised direction gives
                    // the damage number's drift, with the vertical part flipped.
                    if (unitState == UnitState.Moving)
                    {
                        direction.Normalize();
                        velocity = Vector2.Zero;
                        }
                    gamePlay.damageDisplay.Add(new DamageDisplay(collisionCenter , damage, Color.Red, direction * new Vector2(1, -1)));
                    
                }
                else if (unitState == UnitState.Defending && unitState != UnitState.HitWhileDefending)
                {
                    DefendDamage -= damage;
                    wasHitTimer = hitTime;
                    gamePlay.damageDisplay.Add(new DamageDisplay(location + new Vector2(sizeX, sizeY) / 2, damage, Color.Gray, direction * new Vector2(1, -1)));
                    AIState = AIStates.AttackPlayer;
                    target.targetUnit = attackingUnit;
                    if (DefendDamage <= 0)
                    {
                        unitState = UnitState.Moving;
                    }
                }                
                else if (bossData.bossStages[stage].ImmuneToDamage[evnt])
                {
                    gamePlay.damageDisplay.Add(new DamageDisplay(collisionCenter, 0, Color.Gray, direction * new Vector2(1, -1)));
                }
                return hit;
            } return 0;
        }

        /// <summary>
        /// Melee chase used by the AttackPlayer state. It keeps a live player as target, rolls a
        /// new Attack, Wait or Backup behaviour when the timer runs out, and swings whenever the
        /// target is within attackRange.
        /// </summary>
        private void attackingPlayerStateMelee(float elapsed)
        {

            if (target.targetUnit != null)
            {
                target.targetType = Target.TargetType.Unit;
            }
            if ((target.targetType == Target.TargetType.Unit && !target.targetUnit.isActive) || target.targetUnit == null)
            {
                if (gamePlay.ActivePlayers.Count > 0)
                {
                    target.targetUnit = gamePlay.ActivePlayers[gamePlay.random.Next(gamePlay.ActivePlayers.Count)];
                }
            }

            if (attackBehaviorChange <= 0)
            {
                // Roll 0 to 99. Above 45 (54%), or whenever the target is over 400 pixels away,
                // the boss attacks for 2.0 to 5.9 s. A roll of 26 to 45 (20%) waits 0.5 to 1.9 s.
                // A roll of 0 to 25 (26%) backs up at half speed for 0.5 to 1.4 s.
                int randomNum = gamePlay.random.Next(0, 100);
                // Backing up halves moveSpeed. The speed is restored here, before the next
                // behaviour is chosen.
                if (attackState == AttackState.Backup)
                {
                    moveSpeed = bossData.bossStages[stage].moveSpeed[evnt];
                }
                if (randomNum > 45 || (target.targetUnit.collisionCenter - (collisionCenter)).Length() > 400)
                {
                    attackState = AttackState.Attack;
                    overRideMovementFacingDir = false;
                    attackBehaviorChange = gamePlay.random.Next(20, 60) / 10f;
                }
                else if (randomNum > 25)
                {
                    attackState = AttackState.Wait;
                    overRideMovementFacingDir = false;
                    attackBehaviorChange = gamePlay.random.Next(5, 20) / 10f;
                }
                else
                {
                    attackState = AttackState.Backup;
                    overRideMovementFacingDir = true;
                    attackBehaviorChange = gamePlay.random.Next(5, 15) / 10f;
                    moveSpeed = bossData.bossStages[stage].moveSpeed[evnt] / 2;
                }
            }
            attackBehaviorChange -= elapsed;

            if (attackState == AttackState.Attack)
            {
                if (unitState == UnitState.Moving || unitState == UnitState.Defending)
                {
                    // Attack follows the pathfinding point and swings along the movement direction
                    // once the target is in range.
                    movingDirection = MovingToLocation - collisionCenter;
                    movingDirection.Normalize();
                    distance = (target.getTargetLocation() - collisionCenter).Length();

                    if (distance <= attackRange && target.targetType == Target.TargetType.Unit)
                    {

                        AttackingDirection = movingDirection;
                        attack();
                        currentAnimation.Rotation = rotation - 1.57f;

                    }
                }
            }
            else if (attackState == AttackState.Wait)
            {
                if (unitState == UnitState.Moving)
                {
                    Vector2 direction = target.getTargetLocation() - (collisionCenter);
                    rotation = (float)(Math.Atan2(-direction.Y, -direction.X));
                    currentAnimation = idle;
                    currentAnimation.Rotation = rotation - 1.57f;
                    distance = (target.getTargetLocation() - collisionCenter).Length();

                    if (distance <= attackRange && target.targetType == Target.TargetType.Unit)
                    {
                        AttackingDirection = direction;
                        attack();
                        currentAnimation.Rotation = rotation - 1.57f;
                    }
                    movingDirection = Vector2.Zero;
                    return;
                }
            }
            else if (attackState == AttackState.Backup)
            {
                if (unitState == UnitState.Moving)
                {
                    Vector2 direction = target.getTargetLocation() - (collisionCenter);
                    rotation = (float)(Math.Atan2(-direction.Y, -direction.X));
                    currentAnimation.Rotation = rotation - 1.57f;
                    overRideMovementFacingDir = true;
                    // Backing up moves away from the path point while facing the target. If the
                    // retreat heading is within 0.08 radians of the facing, it advances toward the
                    // path point instead. A target in range still gets a swing, and the boss
                    // stops.
                    movingDirection = collisionCenter - MovingToLocation;
                    if (Math.Abs(rotation - (float)(Math.Atan2(-movingDirection.Y, -movingDirection.X))) > 0.08f)
                    {
                        movingDirection = collisionCenter - MovingToLocation;
                    }
                    else
                    {
                        movingDirection = MovingToLocation - collisionCenter;
                    }
                    movingDirection.Normalize();
                    distance = (target.getTargetLocation() - collisionCenter).Length();

                    if (distance <= attackRange && target.targetType == Target.TargetType.Unit)
                    {
                        AttackingDirection = direction;
                        attack();
                        movingDirection = Vector2.Zero;
                        currentAnimation.Rotation = rotation - 1.57f;
                    }
                }
            }
        }

        /// <summary>
        /// Ranged counterpart of the melee chase, used by AttackPlayerRanged. It shoots from range,
        /// backs away from close targets, and waits facing the target.
        /// </summary>
        private void attackingPlayerStateRanged(float elapsed)
        {
            if (target.targetUnit != null)
            {
                target.targetType = Target.TargetType.Unit;
            }
            if ((target.targetType == Target.TargetType.Unit && !target.targetUnit.isActive) || target.targetUnit == null)
            {
                if (gamePlay.ActivePlayers.Count > 0)
                {
                    target.targetUnit = gamePlay.ActivePlayers[gamePlay.random.Next(gamePlay.ActivePlayers.Count)];
                }
            }
            if (attackBehaviorChange <= 0)
            {
                int randomNum = gamePlay.random.Next(0, 100);
                overrideMovementAnimations = false;
                
                Vector2 tempDistance = target.targetUnit.collisionCenter - (collisionCenter);
                int temp = (int)tempDistance.Length();
                // Roll 0 to 99. Above 76, or a target nearer than 60 pixels, means backing up at
                // half speed. Above 45 with the target under 500 pixels means waiting. Otherwise
                // the boss attacks. Each behaviour lasts 0.5 to 1.4 s.
                if (randomNum > 76 || (temp < 60) && temp <= 200)
                {
                    attackState = AttackState.Backup;
                    overRideMovementFacingDir = true;
                    attackBehaviorChange = gamePlay.random.Next(5, 15) / 10f;
                    moveSpeed = bossData.bossStages[stage].moveSpeed[evnt] * .5f;
                }
                else if (randomNum > 45 && temp < 500)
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
            attackBehaviorChange -= elapsed;
            if (attackState == AttackState.Attack)
            {                
                if (unitState == UnitState.Moving)
                {
                    movingDirection = MovingToLocation - collisionCenter;
                    movingDirection.Normalize();
                        distance = (target.getTargetLocation() - collisionCenter).Length();
                        // A shot is only taken when the target is within rangedAttDistance and the
                        // boss's whole box is inside the camera view. The boss then stops and sets
                        // RangeAttacking, and attackingStuff releases the arrows.
                        if (distance <= rangedAttDistance && gamePlay.camera.view.Contains(collisionRectangle) && target.targetType == Target.TargetType.Unit)
                        {
                            Vector2 direction = target.getTargetLocation() - (collisionCenter);
                            direction.Normalize();
                            rotation = (float)(Math.Atan2(-direction.Y, -direction.X));
                            bowAttack.Rotation = rotation - 1.57f;
                            ArrowDirection = direction;
                            velocity = Vector2.Zero;
                            movingDirection = Vector2.Zero;

                            unitState = UnitState.RangeAttacking;
                            overrideMovementAnimations = true;
                            currentAnimation = bowAttack;
                            currentAnimation.resetAnimation();
                            return;
                        }
                }
            }
            else if (attackState == AttackState.Wait)
            {
                if (unitState == UnitState.Moving)
                {
                    Vector2 direction = target.getTargetLocation() - (collisionCenter);
                    rotation = (float)(Math.Atan2(-direction.Y, -direction.X));
                    currentAnimation = idle;
                    currentAnimation.Rotation = rotation - 1.57f;

                    distance = (target.getTargetLocation() - collisionCenter).Length();
                    // In Wait, a target in melee range only turns the boss to the bow pose. No
                    // shot is started, because unitState stays Moving.
                    if (distance <= attackRange && target.targetType == Target.TargetType.Unit)
                    {
                        AttackingDirection = direction;
                        currentAnimation = bowAttack;
                        currentAnimation.Rotation = rotation - 1.57f;
                    }
                    movingDirection = Vector2.Zero;
                    return;
                }
            }
            else if (attackState == AttackState.Backup)
            {
                if (unitState == UnitState.Moving)
                {
                    Vector2 direction = target.getTargetLocation() - (collisionCenter);
                    rotation = (float)(Math.Atan2(-direction.Y, -direction.X));
                    currentAnimation.Rotation = rotation - 1.57f;
                    overRideMovementFacingDir = true;
                    movingDirection = collisionCenter - MovingToLocation;
                    if (Math.Abs(rotation - (float)(Math.Atan2(-movingDirection.Y, -movingDirection.X))) > 0.08f)
                    {
                        movingDirection = collisionCenter - MovingToLocation;
                    }
                    else
                    {
                        movingDirection = MovingToLocation - collisionCenter;
                    }
                    movingDirection.Normalize();
                    distance = (target.getTargetLocation() - collisionCenter).Length();

                    if (distance <= attackRange && target.targetType == Target.TargetType.Unit)
                    {
                        AttackingDirection = direction;
                        attack();
                        movingDirection = Vector2.Zero;
                        currentAnimation.Rotation = rotation - 1.57f;
                    }
                }
            }
        }

        /// <summary>
        /// Chases and swings at the target object while it has HP. When it is gone, the boss picks
        /// the nearest Destruct object within 10000 pixels. If there are none, it goes back to
        /// attacking a random player.
        /// </summary>
        private void attackingObjectStateMelee(float elapsed)
        {

            if (target.targetObject.HP > 0)
            {
                target.targetType = Target.TargetType.Object;

                MovingToLocation = target.getTargetLocation();
                movingDirection = MovingToLocation - (collisionCenter);
                movingDirection.Normalize();

                Vector2 direction = target.getTargetLocation() - (collisionCenter);
                rotation = (float)(Math.Atan2(-direction.Y, -direction.X));
                currentAnimation.Rotation = rotation - 1.57f;
                distance = (target.getTargetLocation() - (collisionCenter)).Length();


                if (distance <= attackRange)
                {
                    attack();
                }
            }

            else
            {
                bool somethingMoreToAttack = false;
                float previousWinningDistnace = 10000;
                DestructObj attackTarget = null;
                for (int x = 0; x < gamePlay.DestructObjs.GetLength(0); x++)
                {
                    for (int y = 0; y < gamePlay.DestructObjs.GetLength(1); y++)
                    {
                        for (int z = 0; z < gamePlay.DestructObjs[x, y].Count; z++)
                        {
                            if (gamePlay.DestructObjs[x, y][z].objectData.objectType == ObjectData.ObjectType.Destruct)
                            {
                                somethingMoreToAttack = true;
                                float tempDist = (gamePlay.DestructObjs[x, y][z].CollisionCenter - (collisionCenter)).Length();
                                if (tempDist < previousWinningDistnace)
                                {
                                    attackTarget = gamePlay.DestructObjs[x, y][z];
                                    previousWinningDistnace = tempDist;

                                }
                            }
                        }
                    }
                }
                if (somethingMoreToAttack)
                {
                    target.targetObject = attackTarget;
                }
                else
                {
                    AIState = AIStates.AttackPlayer;
                    target.targetType = Target.TargetType.Unit;
                    target.targetUnit = gamePlay.ActivePlayers[gamePlay.random.Next(gamePlay.ActivePlayers.Count)];
                }
            }
        }

        /// <summary>
        /// Aims at the given object and swings when it is within attackRange. attack() still
        /// requires the cooldown to be at zero.
        /// </summary>
        public void attackObject(float elapsed, DestructObj obj)
        {

            AttackingDirection = obj.CollisionCenter - collisionCenter;
            distance = (obj.CollisionCenter - (collisionCenter)).Length();
            if (distance <= attackRange)
            {
                attack();
            }
        }


        /// <summary>
        /// Damages every player and destructible object within radius pixels of the boss centre,
        /// once each per attack through the hit lists. Objects are only searched inside the
        /// camera's draw bounds. Any hit sets a 0.4 s combo window.
        /// </summary>
        public void checkAttackedRadius(int radius)
        {

            foreach (PlayerUnit player in gamePlay.ActivePlayers)
            {
                Vector2 check = (player.collisionCenter - collisionCenter);
                if (check.Length() <= radius)
                {
                    if (!hitUnits.Contains(player))
                    {
                        hitUnits.Add(player);
                        Vector2 direction = (player.collisionCenter - collisionCenter);
                        direction.Normalize();
                        direction *= new Vector2(.5f, .5f);

                        int dmg = gamePlay.random.Next(bossData.minMeleeDamage, bossData.maxMeleeDamage + 1);


                        player.takeDamage(direction, dmg, 1, this);
                        wasSomethingHit = true;
                        comboTimer = .4f;
                    }
                }
            }

            for (int i = gamePlay.camera.DrawObjLeft; i <= gamePlay.camera.DrawObjRight; i++)
            {
                for (int j = gamePlay.camera.DrawObjTop; j <= gamePlay.camera.DrawObjBottom; j++)
                {
                    for (int k = gamePlay.DestructObjs[i, j].Count - 1; k >= 0; k--)
                    {
                        if (!hitObjects.Contains(gamePlay.DestructObjs[i, j][k]) && (gamePlay.DestructObjs[i, j][k].CollisionCenter - (collisionCenter)).Length() <= radius)
                        {
                            if (gamePlay.DestructObjs[i, j][k].objectData.objectType == ObjectData.ObjectType.Destruct || gamePlay.DestructObjs[i, j][k].objectData.objectType == ObjectData.ObjectType.Destruct)
                            {
                                Vector2 direction = (gamePlay.DestructObjs[i, j][k].CollisionCenter - collisionCenter);
                                direction.Normalize();
                                int dmg = gamePlay.random.Next(bossData.minMeleeDamage, bossData.maxMeleeDamage + 1);
                                hitObjects.Add(gamePlay.DestructObjs[i, j][k]);
                                gamePlay.DestructObjs[i, j][k].takeDamage(dmg, direction);
                                wasSomethingHit = true;
                                comboTimer = .4f;
                            }
                        }
                    }
                }
            }
        }
    }
}
