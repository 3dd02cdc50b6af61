using System;
using System.Collections.Generic;
using System.Linq;
using Corrupted;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using MyDataTypes;
using Xunit;

namespace Corrupted.Tests
{
    /// <summary>
    /// Level events, cutscenes and bosses (JOBS.md job 11). Where one update per frame matters
    /// (a state seen before the next update changes it), the game runs with IsFixedTimeStep off:
    /// with it on, one slow frame here runs several updates to catch up.
    /// </summary>
    public class EventTests
    {
        /// <summary>
        /// One frame with every player's HP topped up, so that the event under test, not a downed
        /// party, decides how the level goes.
        /// </summary>
        static void Frame(GameRunner run, GamePlay play, params Keys[] held)
        {
            foreach (PlayerUnit player in play.ActivePlayers)
                player.HP = player.playerData.getMaxHP();
            run.Frames(1, held);
        }

        static void Until(GameRunner run, GamePlay play, Func<bool> condition, int frames)
        {
            for (int i = 0; i < frames && !condition(); i++)
                Frame(run, play);
            Assert.True(condition(), "condition not reached in " + frames + " frames");
        }

        /// <summary>
        /// Level 8 to its boss: the guards fall, the cutscene before the fight is skipped, the boss comes.
        /// </summary>
        static Boss ToBoss(GameRunner run, GamePlay play)
        {
            foreach (Enemy guard in play.Enemies)
                guard.HP = 0;
            Until(run, play, () => play.eventHandler.currentEventType == EventData.KeyEvent.Cutscene, 600);
            run.Press(Keys.Escape);
            Until(run, play, () => play.eventHandler.currentEventType == EventData.KeyEvent.Boss, 300);
            return Assert.Single(play.bosses);
        }

        static void PlaceAt(Unit unit, Vector2 location)
        {
            unit.location = location;
            unit.UpdateCollisionLocation();
        }

        static Vector2 Center(Rectangle area)
        {
            return new Vector2(area.Center.X, area.Center.Y);
        }

        /// <summary>
        /// Level 1 opens with a cutscene (two villagers, a crystal, dialogs with portraits). Played
        /// through with A, the camera goes to each step's view, the actors walk to their marks and
        /// each dialog waits for A; skipped with Back, it ends in the same place: the actors stand
        /// at the last step's locations, the visible ones join the enemies, play resumes.
        /// </summary>
        [Fact]
        public void CutsceneRunsToItsLastStepWithAAndBackSkipsToTheSameEnd()
        {
            foreach (bool skip in new[] { false, true })
            {
                using (GameRunner run = new GameRunner())
                {
                    GamePlay play = run.StartLevel("Levels//level1//levelData");
                    run.game1.IsFixedTimeStep = false;
                    Corrupted.EventHandler events = play.eventHandler;
                    CutsceneData scene = events.eventData.gameEvents[0].cutsenceData;
                    List<Enemy> actors = play.Actors.ToList();
                    Assert.Equal(GamePlay.LevelState.Cutscene, play.levelState);
                    Assert.Equal(scene.actors.Count, actors.Count);
                    Assert.Equal(scene.Objects.Count, play.csObjects.Count);
                    if (skip)
                    {
                        run.Press(Keys.Escape);
                    }
                    else
                    {
                        int answered = 0;
                        bool walked = false, animated = false;
                        for (int i = 0; i < 1500 && events.currentEvent == 0; i++)
                        {
                            if (events.cutScene.stage != CutScene.Stage.Dialog)
                            {
                                walked |= actors.Any(a => a.currentAnimation == a.Moving);
                                animated |= events.cutScene.stage == CutScene.Stage.AnimateActors
                                    && actors.Any(a => a.currentAnimation != a.idle && a.currentAnimation != a.Moving);
                                run.Frames(1);
                                continue;
                            }
                            CutsceneEvent step = scene.events[events.CSIndex];
                            run.Frames(30);
                            Assert.Equal(CutScene.Stage.Dialog, events.cutScene.stage);
                            Assert.Equal(step.cameraData.Location, play.camera.offset);
                            foreach (Enemy actor in actors)
                                Assert.Equal(step.actorLocation[actor.Key], actor.location);
                            run.Press(Keys.A);
                            answered++;
                        }
                        Assert.Equal(scene.events.Count(s => !string.IsNullOrEmpty(s.dialog)), answered);
                        Assert.True(walked, "the actors walked to their marks");
                        Assert.True(animated, "an actor played its step's animation");
                    }
                    CutsceneEvent last = scene.events.Last();
                    Assert.Equal(1, events.currentEvent);
                    Assert.Equal(GamePlay.LevelState.Playing, play.levelState);
                    Assert.Equal(Camera.CameraMode.ViewPlayers, play.camera.cameraMode);
                    foreach (Enemy actor in actors)
                    {
                        Assert.Equal(last.actorLocation[actor.Key], actor.location);
                        Assert.Equal(!last.ActorHide[actor.Key], play.Enemies.Contains(actor));
                    }
                    Assert.Equal(last.playerLocation, play.ActivePlayers[0].location);
                    Assert.Empty(play.Actors);
                    Assert.Empty(play.csObjects);
                }
            }
        }

        /// <summary>
        /// A step has one mark for the players. Two players put on the same spot block each
        /// other's every move once play resumes; each gets a place of its own and can walk off it.
        /// </summary>
        [Fact]
        public void AfterACutsceneTwoPlayersStandApartAndCanWalk()
        {
            using (GameRunner run = new GameRunner())
            {
                GamePlay play = run.StartLevel("Levels//level1//levelData", 2);
                run.Press(Keys.Escape);
                run.Until(() => play.levelState == GamePlay.LevelState.Playing && !play.camera.isMoving);
                PlayerUnit one = play.ActivePlayers[0];
                Assert.False(one.collisionRectangle.Intersects(play.ActivePlayers[1].collisionRectangle));
                // The villagers and guards are taken away so that no hit holds player one still.
                play.Enemies.Clear();
                float startY = one.location.Y;
                run.Frames(10, Keys.Down);
                Assert.True(one.location.Y > startY + 20, "player one walked down from " + startY + " to " + one.location.Y);
            }
        }

        static SpawnPointData Spawn(SpawnPointData.EnemySetting setting, Rectangle goal)
        {
            return new SpawnPointData
            {
                spawnLocation = new Rectangle(950, 180, 200, 160), goalLocation = goal, enemySetting = setting, enemyType = 1,
                minSpawnTime = 1, maxSpawnTime = 2, spawnPointType = SpawnPointData.SpawnPointType.SpawnedNumber, numberToSpawn = 1
            };
        }

        /// <summary>
        /// A portal to destroy, made from the level's crate (the only object level 8 loads).
        /// </summary>
        static List<ObjectData> Portal(LevelData level, float x, float y)
        {
            DestructObjectData crate = (DestructObjectData)level.levelObjs.First(o => o.name == "Crate");
            return new List<ObjectData> { new DestructObjectData { objectType = ObjectData.ObjectType.PlayerDestruct, location = new Vector2(x, y),
                name = crate.name, texture = crate.texture, foreTexture = null, collisionMap = crate.collisionMap,
                collisionRectangle = crate.collisionRectangle, HP = 3 } };
        }

        /// <summary>
        /// Level 8 keeps its cutscene, area and boss, with an event of every other kind put
        /// between them. Each starts, shows what the code shows for it, ends when its condition
        /// is met (the test stands in for the fighting: it sets HP to 0 and moves the player) and
        /// hands on to the next; after the last the level succeeds.
        /// </summary>
        /// <summary>
        /// A cutscene takes the coins in flight off the screen, yet their gold is banked, or the level's
        /// success would wait for it forever. Here the coin and the area that starts the cutscene lie together.
        /// </summary>
        [Fact]
        public void GoldInFlightWhenACutsceneStartsIsStillBanked()
        {
            using (GameRunner run = new GameRunner())
            {
                run.ToMainMenu();
                LevelData level = run.game1.Content.Load<LevelData>("Levels//level8//levelData");
                Vector2 start = level.playerStartLocation[0];
                level.levelEvents.gameEvents = new List<EventData.GameEvent>
                {
                    new EventData.GameEvent { keyEvent = EventData.KeyEvent.Location, location = new Rectangle((int)start.X + 40, (int)start.Y - 100, 200, 200) },
                    level.levelEvents.gameEvents.First(e => e.keyEvent == EventData.KeyEvent.Cutscene),
                };
                GamePlay play = run.StartLevel("Levels//level8//levelData");
                PlayerUnit player = play.ActivePlayers[0];
                int gold = player.gold, inFlight = 0;
                play.droppedCash.Add(new Cash(play, Cash.CashType.Coin, player.collisionCenter + new Vector2(70, 0)));
                for (int i = 0; i < 120 && play.eventHandler.currentEventType != EventData.KeyEvent.Cutscene; i++)
                {
                    inFlight = play.goldToAdd[0];
                    Frame(run, play, Keys.Right);
                }
                Assert.Equal(play.coinValue, inFlight);
                Assert.Equal(0, play.goldToAdd[0]);
                Assert.Equal(gold + play.coinValue, player.gold);
            }
        }

        [Fact]
        public void ALevelWithEveryKindOfEventRunsThroughThemAll()
        {
            using (GameRunner run = new GameRunner())
            {
                run.ToMainMenu();
                LevelData level = run.game1.Content.Load<LevelData>("Levels//level8//levelData");
                List<EventData.GameEvent> shipped = level.levelEvents.gameEvents;
                EventData.GameEvent area = shipped.First(e => e.keyEvent == EventData.KeyEvent.Location);
                area.isLockedtoArea = true;
                area.lockedtoArea = new Rectangle(0, 0, 1300, 900);
                area.showHand = true;
                area.HandLocation = new Vector2(640, 360);
                level.levelEvents.gameEvents = new List<EventData.GameEvent>
                {
                    shipped.First(e => e.keyEvent == EventData.KeyEvent.Cutscene),
                    area,
                    new EventData.GameEvent { keyEvent = EventData.KeyEvent.Time, eventTimer = 1 },
                    shipped.First(e => e.keyEvent == EventData.KeyEvent.StaticEnemys),
                    new EventData.GameEvent { keyEvent = EventData.KeyEvent.EnemySpawns,
                        spawnPoints = new List<SpawnPointData> { Spawn(SpawnPointData.EnemySetting.Attack, Rectangle.Empty) } },
                    new EventData.GameEvent { keyEvent = EventData.KeyEvent.PlayerObject, eventObjects = Portal(level, 950, 200) },
                    new EventData.GameEvent { keyEvent = EventData.KeyEvent.FillCorruption },
                    new EventData.GameEvent { keyEvent = EventData.KeyEvent.FillSuper },
                    new EventData.GameEvent { keyEvent = EventData.KeyEvent.StopRush, maxEnemiesToReachGoal = 3,
                        spawnPoints = new List<SpawnPointData> { Spawn(SpawnPointData.EnemySetting.MoveToRemove, new Rectangle(160, 150, 150, 150)) } },
                    new EventData.GameEvent { keyEvent = EventData.KeyEvent.TimeFail, timeFail = EventData.TimeFail.StaticEnemys, eventTimer = 60,
                        staticEnemies = new List<StaticEnemyData> { new StaticEnemyData { enemyType = 1, location = new Vector2(800, 450) } } },
                    new EventData.GameEvent { keyEvent = EventData.KeyEvent.TimeFail, timeFail = EventData.TimeFail.Location, eventTimer = 60,
                        location = new Rectangle(900, 550, 200, 200) },
                    new EventData.GameEvent { keyEvent = EventData.KeyEvent.TimeFail, timeFail = EventData.TimeFail.PlayerObject, eventTimer = 60,
                        eventObjects = Portal(level, 950, 620) },
                    shipped.First(e => e.keyEvent == EventData.KeyEvent.Boss),
                };
                GamePlay play = run.StartLevel("Levels//level8//levelData");
                Assert.Same(level, play.levelData);
                run.game1.IsFixedTimeStep = false;
                Corrupted.EventHandler events = play.eventHandler;
                PlayerUnit player = play.ActivePlayers[0];
                List<EventData.GameEvent> list = events.eventData.gameEvents;

                var seen = new List<int>();
                bool locked = false, hand = false, pointers = false, timerFail = false;
                for (int i = 0; i < 3000 && play.levelState != GamePlay.LevelState.Success; i++)
                {
                    int at = events.currentEvent;
                    if (seen.LastOrDefault(-1) != at)
                    {
                        seen.Add(at);
                        if (list[at].keyEvent == EventData.KeyEvent.Time)
                            hand = events.showHand;
                        if (list[at].keyEvent == EventData.KeyEvent.FillSuper)
                            Assert.Equal(player.CorruptionMax, player.Corruption);
                        if (list[at].keyEvent == EventData.KeyEvent.StopRush)
                            Assert.Equal(PlayerUnit.superAttackCounterMax, player.superAttackCounter);
                    }
                    EventData.GameEvent current = list[at];
                    locked |= current.isLockedtoArea && events.lockedtoArea == current.lockedtoArea;
                    pointers |= current.keyEvent == EventData.KeyEvent.StaticEnemys && events.showEnemyPointers;
                    timerFail |= events.currentEventType == EventData.KeyEvent.TimeFail && events.eventTimer < 60;
                    string goal = current.keyEvent == EventData.KeyEvent.TimeFail ? current.timeFail.ToString() : current.keyEvent.ToString();
                    if (current.keyEvent == EventData.KeyEvent.Cutscene && events.cutScene.stage == CutScene.Stage.Dialog)
                    {
                        run.Press(Keys.A);
                        continue;
                    }
                    if (goal == "Location")
                        PlaceAt(player, Center(current.location));
                    if (goal == "PlayerObject")
                        foreach (List<DestructObj> cell in play.DestructObjs)
                            foreach (DestructObj obj in cell.Where(o => o.objectData.objectType == ObjectData.ObjectType.PlayerDestruct))
                                obj.HP = 0;
                    if (goal == "StaticEnemys" || goal == "EnemySpawns" || goal == "StopRush" || goal == "Boss")
                    {
                        foreach (Enemy enemy in play.Enemies)
                            enemy.HP = 0;
                        foreach (Boss boss in play.bosses)
                            boss.HP = 0;
                    }
                    Frame(run, play);
                }
                Assert.Equal(Enumerable.Range(0, list.Count), seen);
                Assert.Equal(GamePlay.LevelState.Success, play.levelState);
                Assert.True(locked, "the camera was locked to the area of the event that asks for it");
                Assert.True(hand, "the hand of the area event showed after it");
                Assert.True(pointers, "enemy pointers showed with fewer than 6 enemies left");
                Assert.True(timerFail, "the timed events counted down");
                Assert.Equal(level.CameraArea, events.lockedtoArea);
            }
        }

        /// <summary>
        /// A level in Corrupt mode: its heroes start full of Corruption, and its last event ends it in success
        /// like any level that does not loop.
        /// </summary>
        [Fact]
        public void ACorruptLevelStartsFullOfCorruptionAndEndsInSuccessAfterItsLastEvent()
        {
            using (GameRunner run = new GameRunner())
            {
                run.ToMainMenu();
                LevelData level = run.game1.Content.Load<LevelData>("Levels//level1//levelData");
                level.levelMode = LevelData.LevelMode.Corrupt;
                level.levelEvents.gameEvents = new List<EventData.GameEvent>
                {
                    new EventData.GameEvent { keyEvent = EventData.KeyEvent.Time, eventTimer = 1 }
                };
                GamePlay play = run.StartLevel("Levels//level1//levelData");
                Assert.Equal(play.ActivePlayers[0].CorruptionMax, play.ActivePlayers[0].Corruption);
                Until(run, play, () => play.levelState == GamePlay.LevelState.Success, 300);
            }
        }

        /// <summary>
        /// Events that fail the level: level 3's TimeFail running out with its guards standing, and
        /// level 4's StopRush once as many enemies as it allows have reached their goal (here one).
        /// Either way the level fails and FailLevel follows.
        /// </summary>
        [Fact]
        public void ATimedFailureAndARushFailTheLevel()
        {
            using (GameRunner run = new GameRunner())
            {
                GamePlay play = run.StartLevel("Levels//level3//levelData");
                Assert.Equal(EventData.KeyEvent.TimeFail, play.eventHandler.currentEventType);
                // The countdown's last second.
                play.eventHandler.eventTimer = 1;
                Until(run, play, () => run.Top<FailLevel>() != null, 600);
                Assert.Equal(GamePlay.LevelState.Failed, play.levelState);
                Assert.Equal(0, play.eventHandler.currentEvent);
            }
            using (GameRunner run = new GameRunner())
            {
                run.ToMainMenu();
                LevelData level = run.game1.Content.Load<LevelData>("Levels//level4//levelData");
                int rush = level.levelEvents.gameEvents.FindIndex(e => e.keyEvent == EventData.KeyEvent.StopRush);
                EventData.GameEvent changed = level.levelEvents.gameEvents[rush];
                changed.maxEnemiesToReachGoal = 1;
                level.levelEvents.gameEvents[rush] = changed;
                GamePlay play = run.StartLevel("Levels//level4//levelData");
                Assert.Same(level, play.levelData);
                run.Press(Keys.Escape);
                Until(run, play, () => play.eventHandler.currentEvent == rush && play.Enemies.Any(e => e.RemoveAtGoal), 900);
                Enemy runner = play.Enemies.First(e => e.RemoveAtGoal);
                PlaceAt(runner, Center(runner.LevelGoal));
                Until(run, play, () => run.Top<FailLevel>() != null, 300);
                Assert.Equal(GamePlay.LevelState.Failed, play.levelState);
                Assert.Equal(1, play.eventHandler.enemyThatReachedGoal);
            }
        }

        /// <summary>
        /// Level 8's Black Knight: stage 0 runs each of its states; set under the stage's end share
        /// of its HP it moves to stage 1, whose spawn point brings an enemy; at 0 HP it goes down
        /// and, once it and the spawned enemies are gone, its event ends and the level's last
        /// event (an area) finishes the level.
        /// </summary>
        [Fact]
        public void ABossBroughtToZeroOverItsStagesEndsItsEvent()
        {
            using (GameRunner run = new GameRunner())
            {
                GamePlay play = run.StartLevel("Levels//level8//levelData");
                Corrupted.EventHandler events = play.eventHandler;
                Boss boss = ToBoss(run, play);
                // The cutscene before the fight changed the song to the boss song.
                Assert.Same(ComContent.BossSong, MediaPlayer.Queue.ActiveSong);
                int maxHP = boss.HP;
                BossData.BossStage first = boss.bossData.bossStages[0];
                var states = new HashSet<BossData.State>();
                Until(run, play, () =>
                {
                    states.Add(boss.currentState);
                    return states.SetEquals(first.states);
                }, 900);
                Assert.Equal(0, boss.stage);

                boss.HP = maxHP * first.StageEndHP / 100 - 1;
                Until(run, play, () => boss.stage == 1, 600);
                Until(run, play, () => play.Enemies.Count > 0, 600);

                boss.HP = 0;
                Until(run, play, () =>
                {
                    foreach (Enemy enemy in play.Enemies)
                        enemy.HP = 0;
                    return events.currentEventType != EventData.KeyEvent.Boss;
                }, 1200);
                Assert.Empty(play.bosses);
                Assert.Equal(EventData.KeyEvent.Location, events.currentEventType);
                PlaceAt(play.ActivePlayers[0], Center(events.eventData.gameEvents[events.currentEvent].location));
                Until(run, play, () => play.levelState == GamePlay.LevelState.Success, 300);
            }
        }

        /// <summary>
        /// The shipped bosses use some of the states only. A stage holding every state runs each in
        /// its turn (its ranged attacks loose arrows), and its immunity holds: a player's Might super
        /// spun next to the boss in its immune Wait leaves its HP as it was, while the same super in
        /// the AttackPlayer state that follows takes HP off.
        /// </summary>
        [Fact]
        public void ABossStageRunsEveryStateAndItsImmunityHolds()
        {
            using (GameRunner run = new GameRunner())
            {
                run.ToMainMenu();
                LevelData level = run.game1.Content.Load<LevelData>("Levels//level8//levelData");
                var order = new List<BossData.State> { BossData.State.MoveToLocation, BossData.State.BlinkToLocation, BossData.State.MeleeAttack,
                    BossData.State.RangedAttack, BossData.State.SuperMeleeSpin, BossData.State.SuperMeleeCharge, BossData.State.SuperRangedCone,
                    BossData.State.SuperRangedSpin, BossData.State.Wait, BossData.State.AttackPlayer, BossData.State.AttackPlayerRanged };
                BossData.BossStage every = new BossData.BossStage
                {
                    states = order,
                    StageEndHP = 0,
                    Location = order.Select(s => s == BossData.State.BlinkToLocation ? new Vector2(700, 300) : new Vector2(900, 450)).ToList(),
                    rotation = order.Select(s => s == BossData.State.MeleeAttack ? 0f : 1f).ToList(),
                    ImmuneToDamage = order.Select(s => s == BossData.State.Wait).ToList(),
                    moveSpeed = order.Select(s => 1.2f).ToList(),
                    time = order.Select(s => s == BossData.State.Wait ? 4f : s == BossData.State.AttackPlayer ? 3f : 0.5f).ToList()
                };
                level.levelEvents.gameEvents.First(e => e.keyEvent == EventData.KeyEvent.Boss).bossData[0].bossStages =
                    new List<BossData.BossStage> { every };
                GamePlay play = run.StartLevel("Levels//level8//levelData");
                Assert.Same(level, play.levelData);
                run.game1.IsFixedTimeStep = false;
                Boss boss = ToBoss(run, play);
                PlayerUnit player = play.ActivePlayers[0];

                var seen = new List<BossData.State> { boss.currentState };
                bool arrows = false;
                Vector2 swing = Vector2.Zero;
                Until(run, play, () =>
                {
                    if (seen.Last() != boss.currentState)
                        seen.Add(boss.currentState);
                    arrows |= play.arrows.ArrowList.Any(a => a.boss == boss);
                    if (boss.currentState == BossData.State.MeleeAttack)
                        swing = boss.AttackingDirection;
                    return boss.currentState == BossData.State.Wait;
                }, 1500);
                Assert.Equal(order.TakeWhile(s => s != BossData.State.Wait).Append(BossData.State.Wait), seen.SkipWhile(s => s != order[0]));
                Assert.True(arrows, "the ranged states loosed arrows");
                // The melee swing at rotation 0 points along -X.
                Assert.Equal(new Vector2(-1, 0), swing);

                foreach (bool immune in new[] { true, false })
                {
                    int hp = boss.HP;
                    PlaceAt(player, boss.location + new Vector2(boss.location.X > 675 ? -90 : 90, 0));
                    player.superAttackCounter = PlayerUnit.superAttackCounterMax;
                    for (int i = 0; i < 60 && player.unitState != Unit.UnitState.MeleeSuperAttack; i++)
                        Frame(run, play, Keys.E);
                    Assert.Equal(Unit.UnitState.MeleeSuperAttack, player.unitState);
                    Assert.Equal(immune, boss.bossData.bossStages[0].ImmuneToDamage[boss.evnt]);
                    Until(run, play, () => player.unitState != Unit.UnitState.MeleeSuperAttack, 600);
                    if (immune)
                    {
                        Assert.Equal(hp, boss.HP);
                        Until(run, play, () => boss.currentState == BossData.State.AttackPlayer, 600);
                    }
                    else
                    {
                        Assert.True(boss.HP < hp, "the super hurt the boss out of its immune state");
                    }
                }
            }
        }
    }
}
