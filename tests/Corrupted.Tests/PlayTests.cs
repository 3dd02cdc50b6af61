/*
 * Starts levels through the GameRunner and moves units by hand to set up each scene, then checks
 * gold and soul rewards, enemy routing round a wall, the A_Star pathfinder on an edited collision
 * map, and the pause menu. Positions follow the 75-pixel grid of levelColMap: pixel (x, y) lies in
 * cell (x/75, y/75), so (1050, 300) is cell (14, 4) east of level 5's wall and (300, 300) is cell
 * (4, 4) west of it. Units are moved only with Place, which clears old cell entries before the new
 * location is registered. Escape skips each opening cutscene, and the tests wait for the Playing
 * state before touching the level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Corrupted;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Corrupted.Tests
{
    /// <summary>
    /// In a running level (JOBS.md jobs 10 and 12): the particle effects that carry gold and souls, the
    /// enemies' path finding, and the pause menu.
    /// </summary>
    public class PlayTests
    {
        /// <summary>
        /// Level 5 ("The Crossing"): a wall at grid columns 10-11 from row 2 to row 7 splits the field; rows 8-9
        /// are open beneath it. Back skips the opening cutscene.
        /// </summary>
        private static GamePlay StartCrossing(GameRunner run)
        {
            GamePlay play = run.StartLevel("Levels//level5//levelData");
            run.Press(Keys.Escape);
            run.Until(() => play.levelState == GamePlay.LevelState.Playing);
            // Cells (10,4) and (11,7) are closed and (10,8) is open, so the wall-and-gap layout
            // the later tests use is confirmed.
            Assert.True(play.levelColMap[10, 4].isCollision && play.levelColMap[11, 7].isCollision && !play.levelColMap[10, 8].isCollision,
                "level 5 has its wall with the gap beneath");
            return play;
        }

        private static void Place(GamePlay play, Unit unit, Vector2 location)
        {
            // A unit can be listed on several cells it overlaps; clearing it from all of them
            // before UpdateCollisionLocation adds it again leaves no stale entry, which the
            // pathfinder would treat as a blocker.
            foreach (collisionNodes node in play.levelColMap)
                node.charOnNode.Remove(unit);
            unit.location = location;
            unit.UpdateCollisionLocation();
        }

        private static Rectangle Box(int column, int row)
        {
            // A 66 by 66 box inset 4 pixels inside its cell; Box(5, 4) is (379, 304, 66, 66), so
            // it never spills into a neighbouring cell.
            return new Rectangle(column * 75 + 4, row * 75 + 4, 66, 66);
        }

        [Fact]
        public void GoldAndSoulsCountOnlyWhenTheirEffectArrives()
        {
            using (GameRunner run = new GameRunner())
            {
                GamePlay play = StartCrossing(run);
                PlayerUnit player = play.ActivePlayers[0];
                // Far from the HUD's gold counter (top left), so the coin's flight takes many updates.
                Place(play, player, new Vector2(1050, 300));
                int gold = player.gold;
                // The coin lies 70 pixels right of the player; holding Right for up to 120 frames
                // walks onto it.
                play.droppedCash.Add(new Cash(play, Cash.CashType.Coin, player.collisionCenter + new Vector2(70, 0)));
                for (int i = 0; i < 120 && play.droppedCash.Count > 0; i++)
                    run.Frames(1, Keys.Right);
                Assert.Empty(play.droppedCash);
                // After pickup, the coin's value waits in goldToAdd[0], player 0's slot, while the
                // effect flies, and player.gold stays unchanged until it lands.
                Assert.Equal(play.coinValue, play.goldToAdd[0]);
                Assert.Equal(gold, player.gold);
                run.Until(() => play.goldToAdd[0] == 0);
                Assert.Equal(gold + play.coinValue, player.gold);

                // A kill across the field sends a soul to the player it was fighting.
                run.Until(() => play.Enemies.Any(e => e.target.targetUnit == player));
                Enemy enemy = play.Enemies.First(e => e.target.targetUnit == player);
                // Enemy and player are 750 pixels apart on opposite sides of the wall, so the soul
                // takes many updates to arrive.
                Place(play, enemy, new Vector2(300, 300));
                Place(play, player, new Vector2(1050, 300));
                int corruption = player.Corruption;
                // With HP at 0, the level removes the enemy on a later update, and that starts the
                // soul's flight.
                enemy.HP = 0;
                run.Until(() => !play.Enemies.Contains(enemy));
                Assert.Equal(corruption, player.Corruption);
                run.Until(() => player.Corruption > corruption);
                // Corruption did not change when the enemy was removed; it rises only when the
                // soul lands, by exactly 22 here.
                Assert.Equal(corruption + 22, player.Corruption);
            }
        }

        [Fact]
        public void EnemyWalksAroundTheWallToThePlayer()
        {
            using (GameRunner run = new GameRunner())
            {
                GamePlay play = StartCrossing(run);
                run.Until(() => play.Enemies.Count == 3);
                PlayerUnit player = play.ActivePlayers[0];
                Enemy enemy = play.Enemies[0];
                // An archer already shooting from its spawn would count as arrived before it moves.
                run.Until(() => enemy.unitState != Unit.UnitState.RangeAttacking);
                // The others are held in the bottom left corner, out of the way.
                for (int i = 1; i < play.Enemies.Count; i++)
                {
                    // Anchored keeps these enemies still, spaced 90 pixels apart on y = 690 so
                    // they do not block the route under the wall.
                    play.Enemies[i].Anchored = true;
                    Place(play, play.Enemies[i], new Vector2(200 + 90 * i, 690));
                }
                Place(play, player, new Vector2(300, 300));
                Place(play, enemy, new Vector2(1050, 300));
                // Drops any path planned from the enemy's old position, so it has to plan again
                // from cell (14, 4).
                enemy.path.Clear();

                // A swordsman comes to blows; an archer stops to shoot once it sees the player.
                Func<bool> reached = () => enemy.enemyData.animation == MyDataTypes.EnemyData.Animations.Ranger
                    ? enemy.unitState == Unit.UnitState.RangeAttacking
                    : Vector2.Distance(enemy.collisionCenter, player.collisionCenter) <= 110;
                // lowest keeps the largest y reached; row 8 starts at y = 600, so a value above
                // 600 means the enemy went under the wall.
                float lowest = 0;
                for (int i = 0; i < 900 && !reached(); i++)
                {
                    run.Frames(1);
                    lowest = Math.Max(lowest, enemy.collisionCenter.Y);
                }
                Assert.True(reached(), "the enemy reached the player");
                Assert.True(lowest > 600, "the enemy went through the gap beneath the wall");
            }
        }

        [Fact]
        public void PathGoesAroundAWallThroughOpenCellsAndNoneLeadsIntoAClosedRoom()
        {
            using (GameRunner run = new GameRunner())
            {
                GamePlay play = run.StartLevel("Levels//level0//levelData");
                collisionNodes[,] map = play.levelColMap;
                // Opens cells x 2-15, y 2-9, then closes column 8 from row 2 to row 8, leaving (8,
                // 9) as the only way across the opened area.
                for (int x = 2; x < 16; x++)
                    for (int y = 2; y < 10; y++)
                        map[x, y].isCollision = x == 8 && y < 9;
                A_Star pathfinder = play.pathfinder;

                // From (5,4) to (11,4), with the wall in column 8 open only at row 9.
                Assert.True(pathfinder.start(5 * 75 + 37, 4 * 75 + 37, 11 * 75 + 37, 4 * 75 + 37, null));
                List<Vector2> path = pathfinder.Path;
                Assert.Equal(new Vector2(5, 4), path[0]);
                Assert.Equal(new Vector2(11, 4), path[path.Count - 1]);
                Assert.Contains(new Vector2(8, 9), path);
                for (int i = 0; i < path.Count; i++)
                {
                    Assert.False(map[(int)path[i].X, (int)path[i].Y].isCollision, "cell " + path[i] + " is open");
                    if (i > 0)
                        Assert.True(Math.Abs(path[i].X - path[i - 1].X) <= 1 && Math.Abs(path[i].Y - path[i - 1].Y) <= 1, "steps are to neighbours");
                }
                // isPathClear tests the straight run between the two boxes: row 4 meets the wall
                // in column 8, while row 9 runs through the gap.
                Assert.False(pathfinder.isPathClear(Box(5, 4), Box(11, 4), play, null));
                Assert.True(pathfinder.isPathClear(Box(5, 9), Box(11, 9), play, null));

                // Another unit or an object in the gap closes it; the unit asking does not, nor anything on the goal.
                PlayerUnit unit = play.ActivePlayers[0];
                map[8, 9].charOnNode.Add(unit);
                map[11, 4].ObjOnNode.Add(new Cash(play, Cash.CashType.Coin, Vector2.Zero));
                // With no unit asking, the unit standing in the gap blocks the path; the coin on
                // the goal cell does not, since the next call succeeds with it still there.
                Assert.False(pathfinder.start(5 * 75 + 37, 4 * 75 + 37, 11 * 75 + 37, 4 * 75 + 37, null));
                Assert.True(pathfinder.start(5 * 75 + 37, 4 * 75 + 37, 11 * 75 + 37, 4 * 75 + 37, unit));
                map[8, 9].charOnNode.Clear();
                map[8, 9].ObjOnNode.Add(new Cash(play, Cash.CashType.Coin, Vector2.Zero));
                // An object in the gap blocks even for the unit that asks.
                Assert.False(pathfinder.start(5 * 75 + 37, 4 * 75 + 37, 11 * 75 + 37, 4 * 75 + 37, unit));
                map[8, 9].ObjOnNode.Clear();

                // A room closed on every side, corners too, cannot be reached.
                for (int x = 10; x <= 12; x++)
                    for (int y = 3; y <= 5; y++)
                        map[x, y].isCollision = x != 11 || y != 4;
                Assert.False(pathfinder.start(5 * 75 + 37, 4 * 75 + 37, 11 * 75 + 37, 4 * 75 + 37, null));
            }
        }

        [Fact]
        public void PauseFreezesTheLevelAndOptionsHelpAndResumeReturnWhereItStopped()
        {
            using (GameRunner run = new GameRunner())
            {
                GamePlay play = StartCrossing(run);
                run.Until(() => play.Enemies.Count > 0);
                run.Press(Keys.Enter);
                Pause pause = run.Top<Pause>();
                Assert.NotNull(pause);
                Assert.Equal(GamePlay.LevelState.Pause, play.levelState);
                Vector2[] enemiesAt = play.Enemies.Select(e => e.location).ToArray();
                // 30 paused frames, after which enemy positions must be unchanged.
                run.Frames(30);

                run.Press(Keys.Down);
                run.Press(Keys.Enter);
                Assert.IsType<Options>(run.States.Last());
                run.Press(Keys.B);
                Assert.Same(pause, run.States.Last());
                Assert.True(pause.enableUpdateState);
                // After Options closes, the cursor is still on that row, so one more Down reaches
                // Help.
                run.Press(Keys.Down);
                run.Press(Keys.Enter);
                Assert.IsType<HelpScreen>(run.States.Last());
                run.Press(Keys.B);
                Assert.Same(pause, run.States.Last());
                Assert.Equal(enemiesAt, play.Enemies.Select(e => e.location));

                // Two Ups go back from Help to the first row, Resume.
                run.Press(Keys.Up);
                run.Press(Keys.Up);
                run.Press(Keys.Enter);
                Assert.Same(play, run.States.Last());
                Assert.Equal(GamePlay.LevelState.Playing, play.levelState);
                run.Until(() => !enemiesAt.SequenceEqual(play.Enemies.Select(e => e.location)));
            }
        }

        [Fact]
        public void BResumesAndLeaveLevelEndsTheLevelForTheMapOrTheArenaMenu()
        {
            // Each level gets its own runner; leaving level0 must return to the level map, and
            // leaving Arena1 to the arena menu.
            foreach (string level in new[] { "level0", "Arena1" })
            {
                using (GameRunner run = new GameRunner())
                {
                    GamePlay play = run.StartLevel("Levels//" + level + "//levelData");
                    run.Press(Keys.Escape);
                    run.Until(() => play.levelState == GamePlay.LevelState.Playing);
                    run.Press(Keys.Enter);
                    // B on the Pause menu resumes, the same as Resume.
                    run.Press(Keys.B);
                    Assert.Same(play, run.States.Last());
                    Assert.Equal(GamePlay.LevelState.Playing, play.levelState);

                    run.Press(Keys.Enter);
                    run.Press(Keys.Down);
                    run.Press(Keys.Down);
                    run.Press(Keys.Down);
                    // Leave Level is the fourth Pause row, three Downs from Resume; the next two
                    // frames let the screen change take effect.
                    run.Press(Keys.Enter);
                    run.Frames(2);
                    Assert.DoesNotContain(play, run.States);
                    Assert.IsType(level == "level0" ? typeof(SelectLevel) : typeof(ArcadeModeSelect), run.States.Last());
                }
            }
        }
    }
}
