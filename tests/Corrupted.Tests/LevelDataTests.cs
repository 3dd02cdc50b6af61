using System;
using System.Collections.Generic;
using System.Linq;
using Corrupted;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MyDataTypes;
using Xunit;

namespace Corrupted.Tests
{
    /// <summary>
    /// The level data (issue 8): tiles, the twelve campaign levels and the two arenas, started from the
    /// level select map and the arena menu.
    /// </summary>
    public class LevelDataTests
    {
        /// <summary>
        /// The keys that push a stick from one point toward another (arrows: left stick, IJKL: right stick).
        /// </summary>
        private static Keys[] Toward(Vector2 from, Vector2 to, bool rightStick)
        {
            List<Keys> keys = new List<Keys>();
            Vector2 d = to - from;
            if (Math.Abs(d.X) > 30 || Math.Abs(d.X) >= Math.Abs(d.Y))
                keys.Add(d.X > 0 ? (rightStick ? Keys.L : Keys.Right) : (rightStick ? Keys.J : Keys.Left));
            if (Math.Abs(d.Y) > 30 || Math.Abs(d.Y) > Math.Abs(d.X))
                keys.Add(d.Y > 0 ? (rightStick ? Keys.K : Keys.Down) : (rightStick ? Keys.I : Keys.Up));
            return keys.ToArray();
        }

        [Fact]
        public void EveryShippedLevelLoadsAndRuns()
        {
            using (GameRunner run = new GameRunner(trial: false))
            {
                foreach (string asset in Enumerable.Range(0, 12).Select(n => "Levels//level" + n + "//levelData")
                    .Concat(new[] { "Levels//Arena1//levelData", "Levels//Arena2//levelData" }))
                {
                    GamePlay play = run.StartLevel(asset, 2);
                    LevelData data = play.levelData;
                    Assert.Equal(new[] { data.tilesWide, data.tilesHigh }, new[] { play.LevelTiles.GetLength(0), play.LevelTiles.GetLength(1) });
                    Assert.True(play.levelColMap[0, 0].isCollision, asset + ": walled at the edge");
                    Assert.All(play.ActivePlayers, p => Assert.False(play.levelColMap[(int)p.location.X / 75, (int)p.location.Y / 75].isCollision));
                    Assert.Equal(data.enemyTypes.Count, play.EnemiesTypes.Count);
                    // MonoGame sets up each type reader once, from the first file that names it. Every level
                    // names CSObjectData (through CutsceneData), so each must also carry a DynamicObjectData
                    // (an object type), or a level loaded first would leave cutscene objects unreadable.
                    Assert.NotEmpty(play.ObjectTexs);
                    if (data.levelMode == LevelData.LevelMode.Survive)
                        Assert.False(play.levelColMap[2200 / 75, 2200 / 75].isCollision, "the round's health gems lie on the floor");
                    run.Frames(60);
                    Assert.Same(play, run.Top<GamePlay>());
                }
            }
        }

        /// <summary>
        /// A trial player from the map through the whole tutorial: each move unlocks at its event
        /// (Cyclone after 8, arrows after 11, Barrage after 14, Inferno after 18) and the win unlocks level 1.
        /// </summary>
        [Fact]
        public void TutorialFromTheMapUnlocksEachMoveAtItsEventAndEndsInSuccess()
        {
            using (GameRunner run = new GameRunner(guideAnswers: "Ayla\n"))
            {
                run.ThroughPlayerSelect(0);
                run.Until(() => run.Top<SelectLevel>() != null);
                run.Press(Keys.A);
                run.Press(Keys.Enter);
                GamePlay play = run.LevelLoaded();
                PlayerUnit me = play.ActivePlayers[0];
                Assert.Equal(0, play.levelData.levelNumber);

                // The moves the hero has going, each recorded with the event in which it started.
                Func<IEnumerable<string>> going = () => new[] {
                    play.levelState == GamePlay.LevelState.SuperAttacking ? me.unitState.ToString() : null,
                    me.unitState == Unit.UnitState.RangeAttacking ? "arrows" : null,
                    me.playerPower == Arrow.AType.Fire ? "inferno" : null }.Where(m => m != null);
                HashSet<string> used = new HashSet<string>();
                for (int f = 0; f < 12000 && play.levelState != GamePlay.LevelState.Success; f++)
                {
                    EventHandler events = play.eventHandler;
                    EventData.GameEvent ev = events.eventData.gameEvents[events.currentEvent];
                    Enemy enemy = play.Enemies.OrderBy(e => (e.location - me.location).Length()).FirstOrDefault();
                    DestructObj portal = play.DestructObjs.Cast<List<DestructObj>>().SelectMany(c => c).FirstOrDefault();
                    Vector2? target = enemy != null ? enemy.location : portal != null ? portal.CollisionCenter : (Vector2?)null;
                    Keys[] keys = new Keys[0];
                    if (ev.keyEvent == EventData.KeyEvent.Cutscene)
                        keys = f % 2 == 0 ? new[] { Keys.Escape } : keys;
                    else if (ev.keyEvent == EventData.KeyEvent.Location)
                        keys = Toward(me.location, new Vector2(ev.location.Center.X, ev.location.Center.Y), false);
                    else if (me.HP < 12 && me.HealthPotions > 0)
                        keys = f % 2 == 0 ? new[] { Keys.A } : keys;
                    else if (events.currentEvent == 10 && me.superAttackCounter == PlayerUnit.superAttackCounterMax)
                        keys = new[] { Keys.E };
                    else if (events.currentEvent == 16 && me.superAttackCounter == PlayerUnit.superAttackCounterMax)
                        keys = new[] { Keys.Q, Keys.E };
                    else if (events.currentEvent == 19 && (!used.Contains("inferno in 19") || me.playerPower == Arrow.AType.Fire))
                        keys = f % 2 == 0 ? new[] { Keys.B } : keys; // on, then off again: burning foes run wild
                    else if (target != null && (target.Value - me.location).Length() > 90)
                        keys = Toward(me.location, target.Value, false);
                    else if (target != null && (target.Value - me.location).Length() < 45)
                        keys = Toward(target.Value, me.location, false); // too close to swing at: step back
                    else if (target != null && f % 4 < 2)
                        keys = Toward(me.location, target.Value, true).Concat(events.currentEvent == 12 || events.currentEvent == 2 ? new[] { Keys.Z } : new Keys[0]).ToArray();
                    List<string> before = going().ToList();
                    int during = events.currentEvent;
                    run.Frames(1, keys);
                    used.UnionWith(going().Except(before).Select(m => m + " in " + during));
                }
                Assert.True(play.levelState == GamePlay.LevelState.Success, "stopped in event " + play.eventHandler.currentEvent
                    + " (" + play.levelState + ", HP " + me.HP + ", " + play.Enemies.Count + " enemies, moves " + string.Join(", ", used) + ")");
                Assert.Equal(new[] { "MeleeSuperAttack in 10", "RangedSuperAttack in 16", "arrows in 12", "inferno in 19" }, used.OrderBy(s => s, StringComparer.Ordinal));
                run.Until(() => { run.Press(Keys.Enter); return run.Top<SucceedLevel>() != null; });
                Assert.Equal(1, me.playerData.maxLevel);
            }
        }

        /// <summary>
        /// From the Main Menu, a saved hero in slot 0 who has reached <paramref name="maxLevel"/> is put on the given screen.
        /// </summary>
        private static void SavedHeroOn(GameRunner run, int maxLevel, Func<Game1, GameState> screen)
        {
            run.ToMainMenu();
            run.game1.playerUnits[0].CreateNew("Ayla", 0);
            run.game1.playerUnits[0].playerData.maxLevel = maxLevel;
            run.game1.playerUnits[0].Load(run.game1.playerUnits[0].playerData);
            run.game1.RemoveAllStates();
            run.game1.AddState(screen(run.game1));
            run.Frames(2);
        }

        [Fact]
        public void MapOfAHeroAtTheLastLevelListsAllTwelveAndStartsTheFinalLevel()
        {
            using (GameRunner run = new GameRunner(trial: false))
            {
                // As SelectPlayer's StartGame does with a saved hero who has reached level 11.
                SavedHeroOn(run, 11, game => new SelectLevel(game));
                run.Press(Keys.A);
                run.Press(Keys.Enter);
                GamePlay play = run.LevelLoaded();
                Assert.Equal(11, play.levelData.levelNumber);
                Assert.Equal(EventData.KeyEvent.Cutscene, play.eventHandler.currentEventType);
            }
        }

        /// <summary>
        /// Rush from the arena menu: the waves loop back to wave 1 and the run fails once ten enemies
        /// reach the west gate (the player stands aside).
        /// </summary>
        [Fact]
        public void RushFromTheArenaMenuLoopsItsWavesAndFailsAtTheGoal()
        {
            using (GameRunner run = new GameRunner(trial: false))
            {
                SavedHeroOn(run, 0, game => new ArcadeModeSelect(game));
                run.Press(Keys.Down);
                run.Press(Keys.Down);
                run.Press(Keys.Enter);
                GamePlay play = run.LevelLoaded();
                Assert.Equal(LevelData.LevelMode.StopWaves, play.levelMode);
                int waves = 0, last = 0;
                run.Until(() =>
                {
                    // Kept standing, or a party downed by the enemies it stands among would end the run first.
                    play.ActivePlayers[0].HP = play.ActivePlayers[0].playerData.getMaxHP();
                    if (play.eventHandler.currentEvent != last)
                    {
                        last = play.eventHandler.currentEvent;
                        waves++;
                    }
                    return run.Top<FailLevel>() != null;
                }, 5000);
                Assert.True(waves > 3, "the waves looped");
                Assert.True(play.eventHandler.enemyThatReachedGoal >= 10);
            }
        }
    }
}
