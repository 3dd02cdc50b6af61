/*
 * Builds and runs one enemy: the constructor copies data and textures from a template enemy and
 * builds its animations, and AI is the per-frame update. Each frame AI advances the current
 * animation and ticks any fire or ice effect. It then branches on state: hit or dead, stunned, or
 * normal behaviour through CheckEnemyStates and pathFinding. Finally it takes the enemy out of the
 * collision grid cells, runs attacks and movement, and adds it back under its new rectangle.
 * PlayerSuperAttacking replaces AI while a player's super attack runs. The parts share state
 * through unitState, AIState, currentAnimation, movingDirection, MovingToLocation and path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Corrupted
{
    public partial class Enemy : Unit
    {
        /// <summary>
        /// New Enemy to Load Assets.
        /// </summary>
        /// <param name="enemy"> Enemy to Copy</param>
        /// <param name="loc">The location of the Enemy in the world</param>
        /// <param name="_target">Object the has the vector for the target</param>
        public Enemy(Enemy enemy, Vector2 loc, Target _target, GamePlay _gamePlay, AIStates _state, MyDataTypes.DropType dropItem)
        {
            attacktimerMax = 2;
            gamePlay = _gamePlay;
            comboMax = 0;
            // The stats and textures come from the template enemy. LoadAnimations below also reads
            // the template's origin and frame arrays, so the template must already have them
            // filled.
            enemyData = enemy.enemyData;
            textures = enemy.getTextureData();

            // HP must be set before DefendDamage, which is derived from it.
            HP = enemyData.health; ;
            this.moveSpeed = enemyData.moveRate;
            collisionRadius = 35;
            location = loc;
            sizeX = 72;
            sizeY = 72;
            // This must come after location and the 72-pixel size are set, because the Princess
            // branch of LoadAnimations rebuilds the collision rectangle from both.
            LoadAnimations(enemy);
            // The path starts empty, so the first pathFinding pass without line of sight asks the
            // pathfinder for a route.
            path = new List<Vector2>();
            target = _target;
            // A new enemy starts Moving, so its first AI call goes to the normal-behaviour branch
            // rather than the hit or stunned branches.
            unitState = UnitState.Moving;
            AIState = _state;
            attacktimerMax = 0.8f;
            // Half the starting HP, truncated by the cast: health 10 gives 5, and health 5 gives
            // 2. With health 1 the result is 0, and attackingPlayerStateMelee never lets such a
            // knight defend, because it needs DefendDamage above zero.
            DefendDamage = (int)(HP * 0.5f);
            drop = dropItem;
            // The hit sounds are chosen from the animation enum's name. Any value whose name
            // contains "Knight", such as KnightSwordShield, gets the knight sounds, and every
            // other value gets the villager sounds.
            if (this.enemyData.animation.ToString().Contains("Knight"))
            {
                HitSound1 = ComContent.KnightHit1;
                HitSound2 = ComContent.KnightHit2;
            }
            else
            {
                HitSound1 = ComContent.VillagerHit1;
                HitSound2 = ComContent.VillagerHit2;
            }
            // The rectangle is centred on location. With the 72-pixel size and location (100,
            // 100), it spans 64 to 136 on each axis; a slime keeps the 40 set by LoadAnimations.
            collisionRectangle = new Rectangle(Convert.ToInt32(location.X) - sizeX / 2, Convert.ToInt32(location.Y) - sizeY / 2, sizeX, sizeY);
            // This is a fresh vector, so any centre written by LoadAnimations is replaced by the
            // centre of the rectangle built on the line above.
            collisionCenter = new Vector2();
            collisionCenter.X = collisionRectangle.Center.X;
            collisionCenter.Y = collisionRectangle.Center.Y;
            // The melee combo limit is read from the enemy data last, replacing the zero set at
            // the top of the constructor.
            comboMax = enemyData.MeleeComboLevel;
        }

        /// <summary>
        /// Get Texture Variables
        /// </summary>
        public Textures getTextureData()
        {
            return textures;
        }

        /// <summary>
        /// Load the textures needed for the Enemy Animations.
        /// </summary>
        /// <param name="eType">Enemy Texture Variables</param>
        public void LoadAnimations(Enemy eType)
        {
            // The shadow texture is static on Unit, so every enemy load copies GamePlay's shadow
            // into it again.
            Unit.shadow = GamePlay.shadow;
            #region Load All Animations
            if (enemyData.animation == MyDataTypes.EnemyData.Animations.Princess)
            {
                // Slimes use a 40-pixel box instead of the 72 set in the constructor before this
                // call, so the rectangle and centre must be rebuilt here from the new size.
                sizeX = 40;
                sizeY = 40;
                collisionRectangle = new Rectangle(Convert.ToInt32(location.X) - sizeX / 2, Convert.ToInt32(location.Y) - sizeY / 2, sizeX, sizeY);
                collisionCenter.X = collisionRectangle.Center.X;
                collisionCenter.Y = collisionRectangle.Center.Y;
                // Idle animations run at a fixed rate of 10, whatever the other rates are.
                idle = new AnimatedTexture(ref eType.IdleanimationOrigin, ref eType.IdleanimationFrame, ref GamePlay.LayerEnemy);
                idle.Load(textures.idle, eType.IdleanimationOrigin.Length, 10);
                float movingFrameRate = Enemy.MovingFPS;
                Moving = new AnimatedTexture(ref eType.WalkanimationOrigin, ref eType.WalkanimationFrame, ref GamePlay.LayerEnemy);
                Moving.Load(textures.moving, eType.WalkanimationOrigin.Length, movingFrameRate);
                // Slimes have no hit animation: takingDamage is the idle animation, so code that
                // compares or plays it has a loaded animation to use.
                takingDamage = idle;
            }
            else
            {
                idle = new AnimatedTexture(ref eType.IdleanimationOrigin, ref eType.IdleanimationFrame, ref GamePlay.LayerEnemy);
                idle.Load(textures.idle, eType.IdleanimationOrigin.Length, 10);

                // The block animation is built only when a defend texture exists. Enemies without
                // one leave defend unset.
                if (textures.defend != null)
                {
                    defend = new AnimatedTexture(ref eType.BlockanimationOrigin, ref eType.BlockanimationFrame, ref GamePlay.LayerEnemy);
                    defend.Load(textures.defend, eType.BlockanimationOrigin.Length, defendFPS);
                }
                float movingFrameRate = Enemy.MovingFPS;
                Moving = new AnimatedTexture(ref eType.WalkanimationOrigin, ref eType.WalkanimationFrame, ref GamePlay.LayerEnemy);
                Moving.Load(textures.moving, eType.WalkanimationOrigin.Length, movingFrameRate);
                // The two slash animations, the bow, hit, knock-down and get-up animations are all
                // flagged isOneCycle. Idle and walk are not.
                Attack1 = new AnimatedTexture(ref eType.LeftSlashanimationOrigin, ref eType.LeftSlashanimationFrame, ref GamePlay.LayerEnemy);
                Attack1.lockFrameRate = true;
                float attackingFR = Enemy.AttackingFPS;
                Attack1.Load(textures.attacking, eType.LeftSlashanimationOrigin.Length, attackingFR);
                Attack1.isOneCycle = true;
                Attack2 = new AnimatedTexture(ref eType.RightSlashanimationOrigin, ref eType.RightSlashanimationFrame, ref GamePlay.LayerEnemy);
                Attack2.lockFrameRate = true;
                Attack2.Load(textures.attacking2, eType.RightSlashanimationOrigin.Length, attackingFR);
                Attack2.isOneCycle = true;
                // The bow animation exists only for enemy types that have a ranged-attack texture.
                if (textures.rAttack != null)
                {
                    bowAttack = new AnimatedTexture(ref eType.BowanimationOrigin, ref eType.BowanimationFrame, ref GamePlay.LayerEnemy);
                    bowAttack.lockFrameRate = true;
                    bowAttack.Load(textures.rAttack, eType.BowanimationOrigin.Length, Enemy.RAttackingFPS);
                    bowAttack.isOneCycle = true;
                }

                // AI compares currentAnimation against this animation once the hit timer runs out.
                // Being on it gives a 0.8 second stun, while any other animation gives a full
                // second.
                takingDamage = new AnimatedTexture(ref eType.TakeDamageanimationOrigin, ref eType.TakeDamageanimationFrame, ref GamePlay.LayerEnemy);
                takingDamage.Load(textures.hit, eType.TakeDamageanimationOrigin.Length, Enemy.hitFPS);
                takingDamage.lockFrameRate = true;
                takingDamage.isOneCycle = true;

                // Only the knock-down animation uses the constructor that takes textures.KDDepths.
                // AI later copies per-frame depths from its depthDelta array.
                knockedDown = new AnimatedTexture(ref eType.KnockDownanimationOrigin, ref eType.KnockDownanimationFrame, GamePlay.LayerEnemy, ref textures.KDDepths);
                knockedDown.Load(textures.knockdown, eType.KnockDownanimationOrigin.Length, knockFPS);
                knockedDown.lockFrameRate = true;
                knockedDown.isOneCycle = true;

                getUp = new AnimatedTexture(ref eType.GetUpanimationOrigin, ref eType.GetUpanimationFrame, ref GamePlay.LayerEnemy);
                getUp.Load(textures.getup, eType.GetUpanimationOrigin.Length, getupFPS);
                getUp.lockFrameRate = true;
                getUp.isOneCycle = true;
            }
            #endregion
            // Both the current animation and the fallback idle start as idle. Stun recovery, the
            // Wait state and super-attack recovery all return to currentIdleAnimation.
            this.currentAnimation = idle;
            currentIdleAnimation = idle;
            // There are seven 36-by-36 offsets stepping 26 units leftward along x. Their y offsets
            // rise to -100 at the middle entry and fall back to -50 at both ends.
            AttackingUpAreas = new Rectangle[7] { new Rectangle(65, -50, 36, 36),
            new Rectangle(39, -65, 36, 36),
            new Rectangle(13, -80, 36, 36),
            new Rectangle(-13, -100, 36, 36),
            new Rectangle(-39, -80, 36, 36),
            new Rectangle(-65, -65, 36, 36),
            new Rectangle(-91, -50, 36, 36)};
        }

        /// <summary>
        /// The AI for the Enemy.
        /// </summary>
        /// <param name="elapsed"> Amount of time elapsed since last update.</param>
        public void AI(float elapsed)
        {
            // The animation advances before anything else, dead enemies included, so a knock-down
            // keeps playing until its last frame.
            currentAnimation.UpdateFrame(elapsed);
            if (currentAnimation == knockedDown)
            {
                // While knocked down, the draw depth follows the current frame, taken from the
                // per-frame table supplied at construction.
                knockedDown.Depth = knockedDown.depthDelta[knockedDown.Frame];
            }

            // Fire and ice damage is applied here first. A tick that drops HP below 1 sends the
            // enemy into the dead branch in this same call.
            checkPowerUpEffect(elapsed);
            #region is Hit
            // HP is tested together with the Hit state, so an enemy whose HP reaches zero in any
            // state, even from damage over time while moving, ends up here and dies.
            if (unitState == UnitState.Hit || HP < 1)
            {
                if (HP < 1)
                {
                    #region Dead
                    // The hit branch below can pause the animation on its last frame, so it is
                    // resumed here for the knock-down.
                    currentAnimation.Play();
                    //if this just came out of a hitting state
                    if (unitState != UnitState.Dead)
                    {
                        unitState = UnitState.Dead;
                        //should not move
                        overrideMovementAnimations = true;
                        // The knock-down animation copies the current rotation so the body falls
                        // facing the way the enemy was facing. Slimes have none.
                        if (knockedDown != null)
                        {
                            knockedDown.Rotation = currentAnimation.Rotation;
                            knockedDown.Reset();
                            currentAnimation = knockedDown;
                        }
                        // Death only begins on this frame. Removal waits until the knock-down
                        // reaches its last frame on a later call.
                        return;
                    }
                    else if (knockedDown == null || (currentAnimation == knockedDown && currentAnimation.IsMaxFrame()))
                    {

                        // Every grid cell overlapped by the body's rectangle releases the enemy,
                        // edges included. For example, with a checkSize of 50, Left 64 and Right
                        // 136 give columns 1 through 2.
                        for (int i = collisionRectangle.Left / gamePlay.checkSize; i <= collisionRectangle.Right / gamePlay.checkSize; ++i)
                            for (int t = collisionRectangle.Top / gamePlay.checkSize; t <= collisionRectangle.Bottom / gamePlay.checkSize; ++t)
                            {
                                if (i < gamePlay.levelColMap.GetLength(0) && t < gamePlay.levelColMap.GetLength(1))
                                    gamePlay.levelColMap[i, t].charOnNode.Remove(this);
                            }
                        if (SpawnPoint != null)
                        {
                            // Flagging the spawn point lets it create a replacement enemy.
                            SpawnPoint.SpawnAgain = true;
                        }
                        // The enemy leaves the active list here and won't be updated again.
                        gamePlay.Enemies.Remove(this);
                        if (drop == MyDataTypes.DropType.Random)
                        {
                            // A Random drop becomes one of the first six DropType values. If the
                            // roll lands on Nothing, no item is placed, and the switch ignores
                            // Random.
                            drop = (MyDataTypes.DropType)gamePlay.random.Next(0, 6);
                        }
                        if (target.targetUnit != null)
                            gamePlay.SoulEffect[((PlayerUnit)target.targetUnit).activePlayerNumber].addSoul(this.collisionCenter);
                        if (drop != MyDataTypes.DropType.Nothing)
                        {
                            Vector2 dropLocation = collisionCenter;
                            // The inset grows as the camera zooms out: zoom 2 gives 40 and zoom
                            // 0.5 gives 160. Clamping to the locked area minus this inset keeps
                            // the drop away from the area's edges.
                            int radius = (int)(80 / gamePlay.camera.zoom);
                            dropLocation.X = MathHelper.Clamp(dropLocation.X, gamePlay.eventHandler.lockedtoArea.Left + radius, gamePlay.eventHandler.lockedtoArea.Right - radius);
                            dropLocation.Y = MathHelper.Clamp(dropLocation.Y, gamePlay.eventHandler.lockedtoArea.Top + radius, gamePlay.eventHandler.lockedtoArea.Bottom - radius);
                            // This is the grid cell under the clamped drop point. The item is
                            // placed only if that cell is walkable and holds no objects.
                            collisionNodes col = gamePlay.levelColMap[(int)(dropLocation.X / gamePlay.checkSize), 
                                (int)(dropLocation.Y / gamePlay.checkSize)];
                            if (!col.isCollision && col.ObjOnNode.Count < 1)
                            {
                                switch (drop)
                                {
                                    case MyDataTypes.DropType.Random:
                                        break;
                                    case MyDataTypes.DropType.Health:
                                        gamePlay.droppedPowerUps.Add(new Powerup(gamePlay, MyDataTypes.PowerupObjectData.PowerupType.Health, dropLocation));
                                        break;
                                    case MyDataTypes.DropType.Coin:
                                        gamePlay.droppedCash.Add(new Cash(gamePlay, Cash.CashType.Coin, dropLocation));
                                        break;
                                    case MyDataTypes.DropType.Bar:
                                        gamePlay.droppedCash.Add(new Cash(gamePlay, Cash.CashType.Bag, dropLocation));
                                        break;
                                    case MyDataTypes.DropType.Chest:
                                        gamePlay.droppedCash.Add(new Cash(gamePlay, Cash.CashType.Chest, dropLocation));
                                        break;
                                }
                            }
                            else
                            {
                                // If the cell is blocked, the drop is handed to the first enemy
                                // spawner's list, if any spawner exists. With no spawner, the drop
                                // is lost.
                                if (gamePlay.eventHandler.enemySpawner.Count > 0)
                                    gamePlay.eventHandler.enemySpawner[0].drops.Add(drop);
                            }
                        }
                        #endregion
                    }
                    // Once an enemy is dead it always returns here, so it never moves or re-enters
                    // the grid.
                    return;
                }
                else
                {
                    // The hit reaction is held on its last frame until the hit timer runs out.
                    if (this.currentAnimation.IsMaxFrame())
                    {
                        currentAnimation.Pause();
                    }
                    wasHitTimer -= elapsed;
                    #region onFire
                    if (AIState == AIStates.onFire)
                    {
                        // A burning enemy goes straight to Stunned with no stun time left, so the
                        // stunned branch ends the stun on the very next call.
                        wasHitTimer = 0;
                        stunTimer = 0;
                        unitState = UnitState.Stunned;
                        movingDirection = Vector2.Zero;
                    }
                    #endregion
                    else if (wasHitTimer <= 0)
                    {
                        // When the hit timer runs out, the enemy stands still stunned. A plain hit
                        // reaction switches to idle with 0.8 seconds of stun. Any other animation,
                        // such as a knock-down, stays with 1.0 second of stun. While the timer is
                        // still positive, control falls through to the movement section below.
                        unitState = UnitState.Stunned;
                        movingDirection = Vector2.Zero;
                        if (currentAnimation == takingDamage)
                        {
                            stunTimer = 0.8f;
                            currentAnimation = idle;
                            return;
                        }
                        else
                        {
                            stunTimer = 1.0f;
                            return;
                        }
                    }
                }
            }
            #endregion
            #region is Stunned
            else if (unitState == UnitState.Stunned)
            {
                // The stun counts down once per call. Nothing happens until it reaches zero.
                stunTimer -= elapsed;
                if (stunTimer <= 0)
                {
                    // The get-up animation is excluded because it must finish first. Its end is
                    // handled by the last-frame check further down.
                    if (currentAnimation != getUp)
                    {
                        currentAnimation.Play();
                        currentAnimation.resetAnimation();
                        movingDirection = Vector2.Zero;
                        velocity = Vector2.Zero;
                        if (currentAnimation == knockedDown)
                        {
                            // A knocked-down enemy stays Stunned and plays the get-up animation.
                            // Because the stun timer is already spent, later calls go straight to
                            // the last-frame check.
                            currentAnimation = getUp;
                        }
                        else
                        {
                            currentAnimation = idle;
                            if (PowerUpEffect == Arrow.AType.Ice || AIState == AIStates.Frozen)
                            {
                                // Ice slows recovery speed by a fraction set by the player's
                                // enchantment. A slowing rate of 2 gives 0.75 minus 0.2, which is
                                // 0.55 of the base move rate. A Frozen enemy keeps the slow but
                                // stays Stunned.
                                moveSpeed = enemyData.moveRate * (0.75f -
                                    PowerUpPlayer.playerData.Enchancement_Ice_Effects_Slowing_Rate * 0.1f);
                                if (AIState != AIStates.Frozen)
                                    unitState = UnitState.Moving;
                            }
                            else if (PowerUpEffect == Arrow.AType.Fire)
                            {
                                // A burning enemy recovers at double its base move rate.
                                moveSpeed = enemyData.moveRate * 2;
                                unitState = UnitState.Moving;
                            }
                            else
                            {
                                moveSpeed = enemyData.moveRate;
                                unitState = UnitState.Moving;
                            }
                            // Friction is reset on every recovery path, so each one hands movement
                            // back in the same state.
                            moveFriction = 0.8f;
                            currentAnimation.Play();
                            currentAnimation.resetAnimation();
                            overrideMovementAnimations = false;
                            return;
                        }
                    }
                    // Recovery from the get-up animation, or from any other animation that reaches
                    // its last frame while the stun is spent, uses the same speed rules but has no
                    // fire case.
                    if (currentAnimation.IsMaxFrame())
                    {
                        if (PowerUpEffect == Arrow.AType.Ice || AIState == AIStates.Frozen)
                        {
                            moveSpeed = enemyData.moveRate * (0.75f -
                                    PowerUpPlayer.playerData.Enchancement_Ice_Effects_Slowing_Rate * 0.1f);
                            if (AIState != AIStates.Frozen)
                                unitState = UnitState.Moving;
                        }
                        else
                        {
                            moveSpeed = enemyData.moveRate;
                            unitState = UnitState.Moving;
                        }
                        moveFriction = 0.8f;
                        currentAnimation.Play();
                        currentAnimation.resetAnimation();
                        overrideMovementAnimations = false;
                        currentAnimation = currentIdleAnimation;
                    }
                }

                #region onFire
                // A burning enemy keeps emitting fire particles while it is stunned.
                if (AIState == AIStates.onFire)
                    AddFireParticle();
                #endregion
            }
            #endregion
            #region Not Hit Or Stunned
            else
            {
                // CheckEnemyStates sets movingDirection and may change AIState. Paths are only
                // updated for enemies that are moving or defending and not waiting.
                CheckEnemyStates(elapsed);
                if (AIState != AIStates.Wait)
                {
                    if (unitState == UnitState.Moving || unitState == UnitState.Defending)
                        pathFinding(elapsed);
                }
            }
            #endregion
            #region Attacking & Moving
            // The enemy is taken out of its current cells before attacking and moving, then added
            // back afterwards, so the grid lists it only under its new position. Cell indices here
            // come from multiplying by 0.013333334 (about 1/75). For example, Left 64 and Right
            // 136 give columns 0 and 1.
            for (int i = (int)(collisionRectangle.Left * 0.013333334f); 
                i <= (int)(collisionRectangle.Right * 0.013333334f); ++i)
                for (int t = (int)(collisionRectangle.Top * 0.013333334f); 
                    t <= (int)(collisionRectangle.Bottom * 0.013333334f); ++t)
                {
                    if (i < gamePlay.levelColMap.GetLength(0) && t < gamePlay.levelColMap.GetLength(1))
                        gamePlay.levelColMap[i, t].charOnNode.Remove(this);
                }

            // The attack logic runs before movement, on every call that is not dead, including hit
            // and stunned frames that reach this point.
            attackingStuff(elapsed);
            // An anchored enemy never moves, though it still attacks and re-registers in the grid.
            if (!Anchored)
            {
                move(gamePlay, movingDirection);
            }


            // Here the enemy is registered under whatever rectangle it has after move.
            for (int i = (int)(collisionRectangle.Left * 0.013333334f); 
                i <= (int)(collisionRectangle.Right * 0.013333334f); ++i)
                for (int t = (int)(collisionRectangle.Top * 0.013333334f); 
                    t <= (int)(collisionRectangle.Bottom * 0.013333334f); ++t)
                {
                    if (i < gamePlay.levelColMap.GetLength(0) && t < gamePlay.levelColMap.GetLength(1))
                        gamePlay.levelColMap[i, t].charOnNode.Add(this);
                }

            #endregion
        }

        /// <summary>
        /// Applies fire or ice while the effect lasts: damage ticks on DOTTimer, and ice also
        /// slows. When PowerUpTimer runs out or the enemy is dead, it switches the enemy to attack
        /// the player who applied the effect and returns the effect to Normal.
        /// </summary>
        private void checkPowerUpEffect(float elapsed)
        {
            #region Power Up Effect 
            if (PowerUpEffect != Arrow.AType.Normal)
            {
                PowerUpTimer -= elapsed;
                // Expiry makes a burning enemy hunt the player who applied the effect at normal
                // speed. Expired ice restores speed, but only a Frozen enemy switches to
                // attacking.
                if (PowerUpTimer <= 0 || unitState == UnitState.Dead)
                {
                    switch (PowerUpEffect)
                    {
                        case Arrow.AType.Fire:
                            target.targetUnit = PowerUpPlayer;
                            AIState = AIStates.AttackPlayer;
                            moveSpeed = enemyData.moveRate;
                            break;
                        case Arrow.AType.Ice:
                            moveSpeed = enemyData.moveRate;
                            if (AIState == AIStates.Frozen)
                            {
                                target.targetUnit = PowerUpPlayer;
                                AIState = AIStates.AttackPlayer;
                            }
                            break;
                    }
                    // Returning the effect to Normal stops this method from doing anything until a
                    // new effect is applied.
                    PowerUpEffect = Arrow.AType.Normal;
                }
                else
                {
                    // Fire and ice share one damage-over-time timer, which is reloaded from that
                    // effect's own maximum after each tick.
                    DOTTimer -= elapsed;
                    switch (PowerUpEffect)
                    {
                        case Arrow.AType.Fire:
                            if (DOTTimer <= 0)
                            {
                                DOTTimer = fireDotTimerMax;
                                // Each tick takes one HP and credits the applying player with
                                // damage. It also credits a kill on the tick that drops HP below
                                // 1. For example, 3 HP burns out after three ticks.
                                HP--;
                                PowerUpPlayer.levelCorruptionDamage++;
                                // The red number appears at location plus half the size, 36 units
                                // on each axis for a 72-pixel enemy. It drifts opposite to the
                                // enemy's movement.
                                gamePlay.damageDisplay.Add(new DamageDisplay(location +
                                    new Vector2(sizeX, sizeY) / 2 + new Vector2(0, 0), 1, Color.Red, movingDirection * new Vector2(-1, -1)));
                                if (HP < 1)
                                    PowerUpPlayer.levelKills++;
                            }
                            break;
                        case Arrow.AType.Ice:
                            AddIceParticle();
                            // Ice halves speed on every call while it lasts, but it only causes
                            // damage when the AI state is Frozen.
                            moveSpeed = enemyData.moveRate / 2;
                            if (AIState == AIStates.Frozen && DOTTimer <= 0)
                            {
                                DOTTimer = iceDotTimerMax;
                                HP--;
                                PowerUpPlayer.levelCorruptionDamage++;
                                // Each drift component is between -1.0 and 0.9, because Next(-10,
                                // 10) returns -10 to 9.
                                float x = gamePlay.random.Next(-10, 10) / 10.0f;
                                float y = gamePlay.random.Next(-10, 10) / 10.0f;
                                gamePlay.damageDisplay.Add(new DamageDisplay(location +
                                    new Vector2(sizeX, sizeY) / 2 + new Vector2(0, 0), 1, Color.Red, new Vector2(x, y)));
                                if (HP < 1)
                                    PowerUpPlayer.levelKills++;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Update for the Enemy while a player is super attacking.
        /// </summary>
        public void PlayerSuperAttacking(Game1 game1, GamePlay gamePlay, float elapsed)
        {
            // Only hit enemies get special handling during a super attack. All others just animate
            // and keep moving along their current direction.
            if (unitState == UnitState.Hit)
            {
                if (HP < 1)
                {
                    // During a super attack, a dead enemy is removed at once, with no knock-down,
                    // drop or soul effect. It still leaves its collision cells, and its spawn
                    // point is flagged to create a replacement.
                    for (int i = collisionRectangle.Left / gamePlay.checkSize; i <= collisionRectangle.Right / gamePlay.checkSize; ++i)
                        for (int t = collisionRectangle.Top / gamePlay.checkSize; t <= collisionRectangle.Bottom / gamePlay.checkSize; ++t)
                        {
                            if (i < gamePlay.levelColMap.GetLength(0) && t < gamePlay.levelColMap.GetLength(1))
                                gamePlay.levelColMap[i, t].charOnNode.Remove(this);
                        }
                    if (SpawnPoint != null)
                    {
                        SpawnPoint.SpawnAgain = true;
                    }
                    gamePlay.Enemies.Remove(this);
                    return;
                }
                else
                {
                    wasHitTimer -= elapsed;
                    // When the hit timer runs out, the enemy goes straight back to Moving with its
                    // speed, friction and velocity reset. It skips the stun that AI would apply.
                    if (wasHitTimer <= 0)
                    {
                        this.unitState = UnitState.Moving;
                        this.overrideMovementAnimations = false;
                        movingDirection = Vector2.Zero;
                        velocity = Vector2.Zero;
                        moveSpeed = enemyData.moveRate;
                        moveFriction = 0.8f;
                        currentAnimation = currentIdleAnimation;
                        return;
                    }
                }
            }
            // This path skips AI, pathfinding and the grid cell updates that AI performs.
            currentAnimation.UpdateFrame(elapsed);
            move(gamePlay, movingDirection);
        }

        /// <summary>
        /// On each PathFindingTimer expiry, this method checks line of sight to the target. With
        /// line of sight it steers straight at the target. Without it, it follows a pathfinder
        /// route of grid cells, dropping waypoints that can be reached directly and advancing when
        /// within 20 units of the current one.
        /// </summary>
        protected void pathFinding(float elapsed)
        {
            PathFindingTimer -= elapsed;
            #region path finding
            if (PathFindingTimer <= 0)
            {
                #region LOS
                // The clear-path test sweeps the enemy's rectangle toward the target's rectangle.
                LOS = gamePlay.pathfinder.isPathClear((collisionRectangle), target.getTargetCollisionRect(), gamePlay, this);
                if (LOS && path.Count > 0)
                {
                    // The old route is discarded once the target is visible, so losing sight later
                    // triggers a fresh pathfinder request.
                    path.Clear();
                }
                #endregion
                #region is LOS?
                if (!LOS)
                {
                    //////////path finding////////////
                    if (path.Count == 0)
                    {
                        if (gamePlay.pathfinder.start(collisionRectangle.Center.X,
                            collisionRectangle.Center.Y, (int)target.getTargetLocation().X, (int)target.getTargetLocation().Y,
                            this))
                        {
                            // The pathfinder's Path is copied into a new list, so removing
                            // waypoints here leaves the pathfinder's own list unchanged.
                            path = new List<Vector2>(gamePlay.pathfinder.Path);
                            if (path.Count > 1)
                            {
                                // This shortcuts the route: while an enemy-sized rectangle centred
                                // on waypoint path[1] can be reached directly, the first waypoint
                                // is dropped. For example, with checkSize 50 and width 72, cell
                                // (3, 4) is tested at rectangle origin (139, 189).
                                while (gamePlay.pathfinder.isPathClear((collisionRectangle),
                                    new Rectangle((int)(path[1].X * (gamePlay.checkSize) +
                                        (gamePlay.checkSize * 0.5f) - (collisionRectangle.Width * 0.5f))
                                        , ((int)(path[1].Y * (gamePlay.checkSize) + (gamePlay.checkSize * 0.5f) -
                                        (collisionRectangle.Height * 0.5f))),
                                        collisionRectangle.Width, collisionRectangle.Height),
                                        gamePlay, this))
                                {
                                    if (path.Count > 1 && path.Count != 1)
                                        path.RemoveAt(0);
                                    if (path.Count < 2)
                                        break;
                                }
                            }
                            // Waypoints are stored as cell indices, so this converts one to the
                            // world centre of its cell. Cell (3, 4) with checkSize 50 becomes
                            // (175, 225).
                            MovingToLocation = path[0] * (gamePlay.checkSize) + new Vector2(gamePlay.checkSize * 0.5f, gamePlay.checkSize * 0.5f);
                        }
                        else
                        {
                            // If no route is found, the enemy aims at its own centre, which leaves
                            // it in place until the next attempt.
                            velocity = Vector2.Zero;
                            MovingToLocation = collisionCenter;
                        }
                    }
                    if (path.Count > 1)
                    {
                        // Within 20 units of the current waypoint, the shortcut pass runs again
                        // and the enemy aims at whichever waypoint is then first.
                        if ((((collisionCenter) - MovingToLocation).Length() <= (20)))
                        {
                            if (path.Count > 1)
                            {
                                while (gamePlay.pathfinder.isPathClear((collisionRectangle),
                                    new Rectangle((int)(path[1].X * (gamePlay.checkSize) +
                                        (gamePlay.checkSize * 0.5f) - (collisionRectangle.Width * 0.5f))
                                        , ((int)(path[1].Y * (gamePlay.checkSize) + (gamePlay.checkSize * 0.5f) -
                                        (collisionRectangle.Height * 0.5f))),
                                        collisionRectangle.Width, collisionRectangle.Height),
                                        gamePlay, this))
                                {
                                    if (path.Count > 1)
                                        path.RemoveAt(0);
                                    if (path.Count < 2)
                                        break;
                                }
                            }

                            MovingToLocation = path[0] * (gamePlay.checkSize) +
                                new Vector2(gamePlay.checkSize * 0.5f, gamePlay.checkSize * 0.5f);
                        }
                    }
                    else if (path.Count == 1)
                    {
                        if (((collisionCenter) - MovingToLocation).Length() <= (20))
                        {
                            // With one waypoint left, reaching the current target moves the aim to
                            // that last cell's centre and empties the list. The next timed pass
                            // then requests a new route if there is still no line of sight.
                            MovingToLocation = path[0] * (gamePlay.checkSize) + new Vector2(gamePlay.checkSize * 0.5f, gamePlay.checkSize * 0.5f);
                            path.RemoveAt(0);
                        }
                    }
                }

                #endregion
                // The timer throttles the line-of-sight test and the pathfinder searches to one
                // pass per PathFindingTimerMax.
                PathFindingTimer = PathFindingTimerMax;
            }
            if (LOS)
            {
                // While in line of sight, the aim point follows the target on every call, not only
                // on timed passes.
                MovingToLocation = target.getTargetLocation();
            }
            #endregion
        }

        /// <summary>
        /// Dispatches on AIState. Each branch sets movingDirection and MovingToLocation for the
        /// movement code in AI, and most branches also call checkAggro so the enemy can switch to
        /// attacking.
        /// </summary>
        protected void CheckEnemyStates(float elapsed)
        {
            #region attackObject
            if (AIState == AIStates.AttackObject)
            {
                attackingObjectStateMelee(elapsed);
            }
            #endregion
            #region attackPlayer
            else if (AIState == AIStates.AttackPlayer)
            {
                // Ranger and Princess types skip melee. Only Rangers use the ranged routine, so
                // Princess enemies run neither attack routine here.
                if (enemyData.animation != MyDataTypes.EnemyData.Animations.Ranger
                    && enemyData.animation != MyDataTypes.EnemyData.Animations.Princess
                    && enemyData.animation != MyDataTypes.EnemyData.Animations.Princess)
                    attackingPlayerStateMelee(elapsed);
                if (enemyData.animation == MyDataTypes.EnemyData.Animations.Ranger)
                    attackingPlayerStateRanged(elapsed);
            }
            #endregion
            #region AIStates
            else if (AIState == AIStates.MoveToGoal)
            {
                // Location targets are copied into MovingToLocation only when a non-zero location
                // is set.
                if (target.TargetLocation != Vector2.Zero)
                {
                    target.targetType = Target.TargetType.Location;
                    MovingToLocation = target.getTargetLocation();
                }
                // The direction is refreshed while the enemy is at least one frame's velocity away
                // from the target.
                if ((target.TargetVector - collisionCenter).Length() >= velocity.Length())
                {
                    movingDirection = (MovingToLocation - collisionCenter);
                    movingDirection.Normalize();
                }
                // Reaching the level goal stops the enemy. With RemoveAtGoal it is counted and
                // removed, and the return also skips checkAggro.
                if (this.collisionRectangle.Intersects(LevelGoal))
                {
                    AIState = AIStates.Wait;
                    movingDirection = Vector2.Zero;
                    if (RemoveAtGoal)
                    {
                        gamePlay.eventHandler.enemyThatReachedGoal++;
                        gamePlay.Enemies.Remove(this);
                        return;
                    }
                }

                checkAggro();
            }
            else if (AIState == AIStates.MoveToAnchor)
            {
                if (target.TargetLocation != Vector2.Zero)
                {
                    target.targetType = Target.TargetType.Location;
                    MovingToLocation = target.getTargetLocation();
                }
                if ((target.TargetVector - collisionCenter).Length() >= velocity.Length())
                {
                    movingDirection = (MovingToLocation - collisionCenter);
                    movingDirection.Normalize();
                }
                else
                {
                    // Within one frame's velocity of the anchor, the enemy waits and becomes
                    // Anchored, which stops AI from calling move on it.
                    AIState = AIStates.Wait;
                    movingDirection = Vector2.Zero;
                    this.Anchored = true;
                }
            }
            else if (AIState == AIStates.Patrol)
            {
                // Patrolling runs at half the base move rate.
                this.moveSpeed = enemyData.moveRate * 0.5f;
                if (target.TargetLocation != Vector2.Zero)
                {
                    target.targetType = Target.TargetType.Location;
                    MovingToLocation = target.getTargetLocation();
                }
                if ((MovingToLocation - collisionCenter).Length() >= velocity.Length())
                {
                    // Coming within attackRange of the current patrol point, or within one frame's
                    // velocity of the aim point, advances to the next point.
                    if ((target.TargetVector - collisionCenter).Length() > attackRange)
                    {
                        movingDirection = (MovingToLocation - collisionCenter);
                        movingDirection.Normalize();
                    }
                    else
                    {
                        PatrolPathSection += 1;
                        // The patrol index wraps around: with three points, section 2 advances to
                        // 3, which resets to 0.
                        if (PatrolPathSection == PatrolPath.Count)
                            PatrolPathSection = 0;
                        // A new Target object replaces the current one, dropping any unit target
                        // held before.
                        target = new Target(PatrolPath[PatrolPathSection]);
                    }
                }
                else
                {
                    PatrolPathSection += 1;
                    if (PatrolPathSection == PatrolPath.Count)
                        PatrolPathSection = 0;
                    target = new Target(PatrolPath[PatrolPathSection]);
                }
                checkAggro();
            }
            #region Wait
            else if (AIState == AIStates.Wait)
            {
                // A waiting enemy stands still in its idle animation until checkAggro changes its
                // state.
                movingDirection = Vector2.Zero;
                currentAnimation = currentIdleAnimation;
                checkAggro();
            }
            #endregion
            #region onFire
            else if (AIState == AIStates.onFire)
            {
                overrideMovementAnimations = false;
                overRideMovementFacingDir = false;
                // A burning enemy runs at double speed in a random direction, re-rolled every 1 or
                // 2 seconds because Next(1, 3) returns 1 or 2. Each component starts between -1.0
                // and 0.9 before normalising.
                moveSpeed = enemyData.moveRate * 2;
                attackBehaviorChange -= elapsed;
                if (attackBehaviorChange <= 0)
                {
                    attackBehaviorChange = (float)gamePlay.random.Next(1, 3);
                    movingDirection = new Vector2(gamePlay.random.Next(-10, 10) / 10.0f, gamePlay.random.Next(-10, 10) / 10.0f);
                    // A roll of zero on both axes leaves the enemy standing, as a zero vector
                    // cannot be normalised.
                    if (movingDirection != Vector2.Zero)
                        movingDirection.Normalize();
                }
                AddFireParticle();
                // The state returns to AttackPlayer once the fire effect has been cleared by
                // checkPowerUpEffect.
                if (PowerUpEffect != Arrow.AType.Fire)
                    AIState = AIStates.AttackPlayer;
            }
            #endregion
            #endregion
        }

        /// <summary>
        /// Chooses a target player, periodically re-rolls between attacking, waiting and backing
        /// off, and then moves and attacks according to that choice.
        /// </summary>
        private void attackingPlayerStateMelee(float elapsed)
        {
            #region Update who I'm targeting
            if (target.targetUnit != null)
            {
                target.targetType = Target.TargetType.Unit;
            }
            // A missing or inactive target is replaced by a random active player. If there are no
            // active players, the target is left unchanged.
            if ((target.targetType == Target.TargetType.Unit && !target.targetUnit.isActive) || target.targetUnit == null)
            {
                if (gamePlay.ActivePlayers.Count > 0)
                {
                    target.targetUnit = gamePlay.ActivePlayers[gamePlay.random.Next(gamePlay.ActivePlayers.Count)];
                }
            }
            #endregion
            #region Timer Check for Changing Behavior
            // When the behaviour timer runs out, a roll from 0 to 99 picks the next behaviour: 41
            // to 99 means attack, 26 to 40 means wait, and 0 to 25 means back up. A target more
            // than 300 units away (90000 squared) always means attack.
            if (attackBehaviorChange <= 0)
            {
                int random = gamePlay.random.Next(0, 100);
                // Leaving Backup restores the full move rate that backing up had halved.
                if (attackState == AttackState.Backup)
                    moveSpeed = enemyData.moveRate;
                if (random > 40 || (target.targetUnit.collisionCenter - collisionCenter).LengthSquared() > (300 * 300))
                {
                    attackState = AttackState.Attack;
                    overRideMovementFacingDir = false;
                    attackBehaviorChange = (gamePlay.random.Next(20, 60) * 0.1f); // 2 - 6 seconds
                }
                else if (random > 25)
                {
                    attackState = AttackState.Wait;
                    overRideMovementFacingDir = false;
                    attackBehaviorChange = (gamePlay.random.Next(5, 20) * 0.1f); // 0.5 - 2.0 seconds
                }
                else
                {
                    attackState = AttackState.Backup;
                    overRideMovementFacingDir = true;
                    attackBehaviorChange = (gamePlay.random.Next(5, 15) * 0.1f); // 0.5 - 1.5 seconds
                    moveSpeed = enemyData.moveRate * 0.5f;
                }
            }
            // The timer is only decremented after the check, so a newly chosen behaviour lasts at
            // least one frame.
            attackBehaviorChange -= elapsed;
            #endregion
            #region Attack Behavior

            if (attackState == AttackState.Attack)
            {
                // A sword-and-shield knight that is not mid-attack blocks while it has line of
                // sight, DefendDamage above zero and no active power-up effect. Otherwise it
                // moves.
                if (unitState != UnitState.Attacking && enemyData.animation == MyDataTypes.EnemyData.Animations.KnightSwordShield)
                {
                    if (LOS && DefendDamage > 0 && PowerUpEffect == Arrow.AType.Normal)
                    {
                        unitState = UnitState.Defending;
                    }
                    else
                        unitState = UnitState.Moving;
                }
                if (unitState == UnitState.Moving || unitState == UnitState.Defending)
                {
                    // The enemy heads toward MovingToLocation, which pathFinding sets to the
                    // target or to the next waypoint.
                    Vector2.Subtract(ref MovingToLocation, ref collisionCenter, out movingDirection);

                    movingDirection.Normalize();
                    // Squared distances are compared to avoid a square root. An attackRange of 60
                    // means attacking within 3600.
                    Vector2.DistanceSquared(ref target.targetUnit.collisionCenter, ref collisionCenter,out distance);
                    if (distance <= attackRange * attackRange)
                    {
                        AttackingDirection = movingDirection; //attack in the one direction
                        attack();
                        // The sprite's rotation is rotation minus about a quarter turn (1.57
                        // radians).
                        currentAnimation.Rotation = rotation - 1.57f;
                    }
                }
            }
            else if (attackState == AttackState.Wait)
            {
                if (unitState == UnitState.Moving)
                {
                    Vector2 temp = target.getTargetLocation();
                    Vector2.Subtract(ref temp, ref collisionCenter, out temp);
                    // Atan2 of the negated offset gives the angle pointing from the target back to
                    // the enemy. It turns the enemy to face the target without moving.
                    rotation = (float)Math.Atan2(-(temp.Y), -(temp.X));
                    currentAnimation.Rotation = rotation - 1.57f;
                    // Idle is rotated too, so falling back to idle keeps the enemy facing the same
                    // way.
                    idle.Rotation = currentAnimation.Rotation;
                    temp = target.getTargetLocation();
                    Vector2.DistanceSquared(ref temp, ref collisionCenter, out distance);
                    if (distance <= attackRange * attackRange)
                    {
                        AttackingDirection = temp - collisionCenter; //attack in the one direction
                        attack();
                        currentAnimation.Rotation = rotation - 1.57f;
                    }
                    // Waiting always ends the call with no movement, whether or not an attack was
                    // started.
                    movingDirection = Vector2.Zero;
                }
            }
            else if (attackState == AttackState.Backup)
            {
                if (unitState == UnitState.Moving)
                {
                    Vector2 temp = target.getTargetLocation() - collisionCenter;
                    // Backing up keeps the enemy facing the target while it moves.
                    rotation = (float)Math.Atan2(-(temp.Y), -(temp.X));
                    currentAnimation.Rotation = rotation - 1.57f;
                    overRideMovementFacingDir = true;
                    movingDirection = collisionCenter - MovingToLocation;
                    // The facing angle is compared with the angle toward MovingToLocation. If they
                    // differ by more than 0.08 radians, the enemy retreats away from that point.
                    // Otherwise it walks toward it.
                    if (Math.Abs(rotation - (float)Math.Atan2(-(movingDirection.Y), -(movingDirection.X))) > 0.08f)
                    {
                        movingDirection = collisionCenter - MovingToLocation;
                    }
                    else
                    {
                        movingDirection = MovingToLocation - collisionCenter;
                    }
                    
                    movingDirection.Normalize();
                    Vector2.DistanceSquared(ref target.targetUnit.collisionCenter, ref collisionCenter, out distance);
                    if (distance <= attackRange * attackRange)
                    {
                        // The attack is aimed at the raw offset to the target, not normalised, and
                        // movement stops for the attack.
                        AttackingDirection = temp;
                        attack();
                        movingDirection = Vector2.Zero;
                        currentAnimation.Rotation = rotation - 1.57f;
                    }
                }
            }
            #endregion
        }

    }
}
