/*
 * Spawns enemies of one type from a level spawn point, at most one per update, until the spawn
 * point's count or timer runs out, then removes itself from the event handler's spawner list. The
 * constructor scales the count and most drop counts by the number of active players, fills a pool
 * of drops and sets the global enemy cap. Each update advances a timer faster for more players,
 * tries a random 80×80 spot inside the spawn area, and if it is free creates an Enemy whose target
 * and AI state follow spawnData.enemySetting. A drop drawn from the pool rides on some spawned
 * enemies.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using MyDataTypes;

namespace Corrupted
{
    public class EnemySpawner
    {
        GamePlay gamePlay;
        /// <summary>
        /// When false, update creates no enemies but still checks whether the spawner has finished.
        /// </summary>
        public bool SpawnAgain = true;
        public SpawnPointData spawnData;
        float spawnTimer;
        /// <summary>
        /// Seconds, in player-scaled time, that spawnTimer must pass before the next spawn; drawn
        /// again after every spawn.
        /// </summary>
        float NextSpawnTime;
        Unit.AIStates enemeyState;

        /// <summary>
        /// Pool of drops still to hand out; an entry is removed when it is assigned to a spawned
        /// enemy.
        /// </summary>
        public List<DropType> drops = new List<DropType>();
        public int numberToSpawn;
        Rectangle spawnArea;
        /// <summary>
        /// Multiplied by the player count in the constructor and capped at 32; it is compared with
        /// the count of every enemy in gamePlay.Enemies, not only this spawner's.
        /// </summary>
        int maxEnemysPerPlayer = 12;

        SpawnPointData.SpawnPointType SpawnType;
        float SpawnTimeLeft;
        
        public EnemySpawner(GamePlay _gamePlay, SpawnPointData _spawnData)
        {
            gamePlay = _gamePlay;
            spawnData = _spawnData;

            NextSpawnTime = getNextSpawnTime();
            SpawnType = spawnData.spawnPointType;

            int pNum = gamePlay.ActivePlayers.Count;
            // The data count is per player: 5 with 3 active players gives 15.
            numberToSpawn = spawnData.numberToSpawn * pNum;

            // The left and top edges move inward by the enemy's collision radius while the right
            // and bottom edges stay put: a location of (100, 100, 400, 300) with radius 20 becomes
            // (120, 120, 380, 280), still ending at x 500 and y 400.
            spawnArea = new Rectangle(spawnData.spawnLocation.X + gamePlay.EnemiesTypes[spawnData.enemyType].collisionRadius,
                spawnData.spawnLocation.Y + gamePlay.EnemiesTypes[spawnData.enemyType].collisionRadius,
                spawnData.spawnLocation.Width - gamePlay.EnemiesTypes[spawnData.enemyType].collisionRadius,
                spawnData.spawnLocation.Height - gamePlay.EnemiesTypes[spawnData.enemyType].collisionRadius);

            if (SpawnType == SpawnPointData.SpawnPointType.TimeBased)
            {
                SpawnTimeLeft = spawnData.TimerInSeconds;
            }

            // Coin, bar and health drops scale with the player count; chest, fire and ice drops do
            // not.
            for (int i = 0; i < spawnData.coinDrops * pNum; i++)
            {
                drops.Add(DropType.Coin);
            }
            for (int i = 0; i < spawnData.barDrops * pNum; i++)
            {
                drops.Add(DropType.Bar);
            }
            for (int i = 0; i < spawnData.chestDrops; i++)
            {
                drops.Add(DropType.Chest);
            }
            for (int i = 0; i < spawnData.fireDrops; i++)
            {
                drops.Add(DropType.Fire);
            }
            for (int i = 0; i < spawnData.iceDrops; i++)
            {
                drops.Add(DropType.Ice);
            }
            for (int i = 0; i < spawnData.HealthDrops * pNum; i++)
            {
                drops.Add(DropType.Health);
            }
            maxEnemysPerPlayer *= gamePlay.ActivePlayers.Count;
            if (maxEnemysPerPlayer > 32)
            {
                maxEnemysPerPlayer = 32;
            }

        }

        public void update(float elapsed)
        {
            // Scaling by the player count makes spawns come faster with more players: with two
            // players a 1.5 second delay is reached after 0.75 real seconds. SpawnTimeLeft, by
            // contrast, counts real time.
            spawnTimer += elapsed * gamePlay.ActivePlayers.Count;
            if (SpawnType == SpawnPointData.SpawnPointType.TimeBased)
            {
                SpawnTimeLeft -= elapsed;
            }
            if (SpawnAgain)
            {
                if (SpawnType == SpawnPointData.SpawnPointType.SpawnedNumber && numberToSpawn > 0 ||
                    SpawnType == SpawnPointData.SpawnPointType.TimeBased)
                {
                    if (spawnTimer > NextSpawnTime && gamePlay.Enemies.Count < maxEnemysPerPlayer)
                    {
                        // Random.Next excludes its upper bound, so the center is picked from the
                        // spawn area's left and top edges up to one pixel short of its right and
                        // bottom edges; the 80×80 candidate box is then centered on that point.
                        Rectangle spawnArea = new Rectangle(
                            gamePlay.random.Next(this.spawnArea.X, this.spawnArea.X + this.spawnArea.Width) - 40,
                            gamePlay.random.Next(this.spawnArea.Y, this.spawnArea.Y + this.spawnArea.Height) - 40,
                            80, 80);
                        // An occupied spot returns before the timer is reset, so the spawner
                        // retries with a new random spot on the next update; the removal check
                        // below is also skipped for this frame.
                        if (objectColDetection(spawnArea))
                        {
                            return;
                        }

                        DropType dropType = DropType.Nothing;
                        // The chance of a drop is (drops.Count + 1) / numberToSpawn, at most
                        // certain: with 10 left to spawn and 3 drops, a roll of 0 to 9 gives a
                        // drop on 0 to 3, 4 in 10. Once drops reach the remaining spawns minus
                        // one, every spawn carries one.
                        if (drops.Count > 0 && numberToSpawn > 0 &&
                            gamePlay.random.Next(0, numberToSpawn) <= drops.Count)
                        {
                            int dropRan = gamePlay.random.Next(0, drops.Count);
                            dropType = drops[dropRan];
                            drops.RemoveAt(dropRan);
                        }

                        if (spawnData.enemySetting == SpawnPointData.EnemySetting.MoveTo)
                        {
                            enemeyState = Unit.AIStates.MoveToGoal;

                            gamePlay.Enemies.Add(new Enemy(gamePlay.EnemiesTypes[spawnData.enemyType],
                                new Vector2(spawnArea.Center.X, spawnArea.Center.Y),
                                new Enemy.Target(new Vector2(
                                    gamePlay.random.Next(spawnData.goalLocation.X, spawnData.goalLocation.X + spawnData.goalLocation.Width),
                                    gamePlay.random.Next(spawnData.goalLocation.Y, spawnData.goalLocation.Y + spawnData.goalLocation.Height))),
                                gamePlay, enemeyState, dropType));
                            gamePlay.Enemies.Last().LevelGoal = spawnData.goalLocation;
                            gamePlay.Enemies.Last().AIState = Unit.AIStates.MoveToGoal;
                        }
                        else if (spawnData.enemySetting == SpawnPointData.EnemySetting.Object)
                        {
                            // Looks through every cell of the DestructObjs grid for the
                            // EnemyDestruct object nearest the center of the spawn location,
                            // keeping only objects closer than 10000 units as the target.
                            bool foundObj = false;
                            float maxDist = 10000;
                            DestructObj obj = null;
                            for (int i = 0; i < gamePlay.DestructObjs.GetLength(0); i++)
                            {
                                for (int j = 0; j < gamePlay.DestructObjs.GetLength(1); j++)
                                {
                                    for (int a = 0; a < gamePlay.DestructObjs[i, j].Count; a++)
                                    {
                                        if (gamePlay.DestructObjs[i, j][a].objectData.objectType ==
                                            ObjectData.ObjectType.EnemyDestruct)
                                        {
                                            foundObj = true;
                                            float objdist =
                                                (gamePlay.DestructObjs[i, j][a].CollisionCenter -
                                                new Vector2(spawnData.spawnLocation.Center.X, spawnData.spawnLocation.Center.Y)).
                                                Length();

                                            if (objdist < maxDist)
                                            {
                                                obj = gamePlay.DestructObjs[i, j][a];
                                                maxDist = objdist;
                                            }
                                        }
                                    }
                                }
                            }
                            if (foundObj)
                            {
                                enemeyState = Unit.AIStates.AttackObject;

                                gamePlay.Enemies.Add(new Enemy(gamePlay.EnemiesTypes[spawnData.enemyType],
                                    new Vector2(spawnArea.Center.X, spawnArea.Center.Y),
                                    new Enemy.Target(obj), gamePlay, enemeyState, dropType));
                            }
                            else
                            {
                                // With no EnemyDestruct object found, the spawner switches
                                // permanently to Attack, so later spawns target players.
                                spawnData.enemySetting = SpawnPointData.EnemySetting.Attack;
                            }
                        }
                        else if (spawnData.enemySetting == SpawnPointData.EnemySetting.Attack)
                        {
                            // Attack targets one active player chosen at random.
                            int targetIndex = gamePlay.random.Next(gamePlay.ActivePlayers.Count);
                            enemeyState = Unit.AIStates.AttackPlayer;
                            gamePlay.Enemies.Add(new Enemy(gamePlay.EnemiesTypes[spawnData.enemyType], new Vector2(spawnArea.Center.X, spawnArea.Center.Y),
                                                           new Enemy.Target((Unit)gamePlay.ActivePlayers[targetIndex]), gamePlay, enemeyState, dropType));
                            gamePlay.Enemies.Last().LevelGoal = spawnData.goalLocation;
                            gamePlay.Enemies.Last().AIState = Unit.AIStates.AttackPlayer;
                        }
                        else if (spawnData.enemySetting == SpawnPointData.EnemySetting.MoveToRemove)
                        {
                            enemeyState = Unit.AIStates.MoveToGoal;

                            gamePlay.Enemies.Add(new Enemy(gamePlay.EnemiesTypes[spawnData.enemyType],
                                new Vector2(spawnArea.Center.X, spawnArea.Center.Y),
                                new Enemy.Target(new Vector2(
                                    gamePlay.random.Next(spawnData.goalLocation.X + 10, spawnData.goalLocation.X + spawnData.goalLocation.Width - 10),
                                    gamePlay.random.Next(spawnData.goalLocation.Y + 10, spawnData.goalLocation.Y + spawnData.goalLocation.Height - 10))),
                                gamePlay, enemeyState, dropType));
                            gamePlay.Enemies.Last().LevelGoal = spawnData.goalLocation;
                            gamePlay.Enemies.Last().AIState = Unit.AIStates.MoveToGoal;
                            gamePlay.Enemies.Last().RemoveAtGoal = true;
                        }
                        else if (spawnData.enemySetting == SpawnPointData.EnemySetting.MoveToAnchored)
                        {
                            enemeyState = Unit.AIStates.MoveToGoal;

                            gamePlay.Enemies.Add(new Enemy(gamePlay.EnemiesTypes[spawnData.enemyType],
                                new Vector2(spawnArea.Center.X, spawnArea.Center.Y),
                                new Enemy.Target(new Vector2(
                                    gamePlay.random.Next(spawnData.goalLocation.X + 10, spawnData.goalLocation.X + spawnData.goalLocation.Width - 10),
                                    gamePlay.random.Next(spawnData.goalLocation.Y + 10, spawnData.goalLocation.Y + spawnData.goalLocation.Height - 10))),
                                gamePlay, enemeyState, dropType));
                            gamePlay.Enemies.Last().LevelGoal = spawnData.goalLocation;
                            gamePlay.Enemies.Last().AIState = Unit.AIStates.MoveToAnchor;
                            // The anchored enemy keeps a reference back to this spawner, and
                            // switching off SpawnAgain stops further spawns until other code sets
                            // it back.
                            gamePlay.Enemies.Last().SpawnPoint = this;
                            SpawnAgain = false;
                        }
                           
                        // After a spawn the method returns, so the removal check runs on a later
                        // update; numberToSpawn also falls for TimeBased spawners, where it only
                        // affects the drop roll.
                        spawnTimer = 0;
                        NextSpawnTime = getNextSpawnTime();
                        numberToSpawn--;
                        return;
                    }
                }
            }
            // SpawnedNumber spawners finish when their count reaches zero, TimeBased ones when
            // their real-time timer runs out, whether or not SpawnAgain is set.
            if (SpawnType == SpawnPointData.SpawnPointType.SpawnedNumber && numberToSpawn <= 0 ||
                SpawnType == SpawnPointData.SpawnPointType.TimeBased && SpawnTimeLeft <= 0)
            {              
                gamePlay.eventHandler.enemySpawner.Remove(this);
            }
        }
        /// <summary>
        /// Returns false as soon as any enemy's collision rectangle, a dead one's included,
        /// overlaps the stored spawn area.
        /// </summary>
        bool SpawnAreaClear()
        {
            for (int i = 0; i < gamePlay.Enemies.Count; i++)
            {
                if (spawnArea.Intersects(gamePlay.Enemies[i].collisionRectangle))
                {
                    return false;
                }
            }
            return true;
        }
        float getNextSpawnTime()
        {
            // Spawn times in the data are in tenths of a second and the upper bound is exclusive:
            // min 10 and max 30 give 1.0 to 2.9 seconds.
            return ((float)gamePlay.random.Next(spawnData.minSpawnTime, spawnData.maxSpawnTime)) / 10;
        }

        #region Collision

        /// <summary>
        /// Reports whether a rectangle is blocked by any active player, any boss, any enemy not
        /// Dead, or any level grid cell that is a collision or holds an object.
        /// </summary>
        public bool objectColDetection(Rectangle rect_Movingto)
        {
            for (int i = 0; i < gamePlay.ActivePlayers.Count; i++)
            {
                if (gamePlay.ActivePlayers[i].collisionRectangle.Intersects(rect_Movingto))
                {
                    return true;
                }
            }
            for (int i = 0; i < gamePlay.bosses.Count; i++)
            {
                if (gamePlay.bosses[i].collisionRectangle.Intersects(rect_Movingto))
                {
                    return true;
                }
            }
            int len = gamePlay.Enemies.Count;
            for (int i = 0; i < len; i++)
            {
                if (gamePlay.Enemies[i].unitState != Unit.UnitState.Dead)
                {
                    if (gamePlay.Enemies[i].collisionRectangle.Intersects(rect_Movingto))
                    {
                        return true;
                    }
                }
            }
            // Grid indices come from dividing by checkSize, and the end index is exclusive: with
            // checkSize 50 and a rectangle spanning x 100 to 180, only column 2 is tested.
            int startX = rect_Movingto.Left / gamePlay.checkSize,
                startY = rect_Movingto.Top / gamePlay.checkSize,
                endX = rect_Movingto.Right / gamePlay.checkSize,
                endY = rect_Movingto.Bottom / gamePlay.checkSize;

            for (int i = startX; i < endX; i++)
            {
                for (int j = startY; j < endY; j++)
                {
                    if (gamePlay.levelColMap[i, j].isCollision ||
                        gamePlay.levelColMap[i, j].ObjOnNode.Count > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion
    }
}
