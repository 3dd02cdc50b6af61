using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Corrupted;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MyDataTypes;
using Xunit;

namespace Corrupted.Tests
{
    /// <summary>
    /// Arena (JOBS.md job 15): Survival and Rush from the arena menu, their high-score tables in
    /// OptionsData.xml, and the two high-score screens. Every test turns the trial off itself.
    /// </summary>
    public class ArenaTests
    {
        /// <summary>
        /// A data folder whose OptionsData.xml already holds the given tables, as a previous session leaves it.
        /// </summary>
        private static string SavedOptions(ArenaHighScore[] arena, ArenaHighScore[] rush)
        {
            string folder = Directory.CreateTempSubdirectory("corrupted-").FullName;
            string shared = Path.Combine(folder, "Corrupted", "AllPlayers");
            Directory.CreateDirectory(shared);
            GameData data = new GameData { MusicVolume = 0.3f, SFXVolume = 0.5f, arenaHighScores = arena, stopWavesHighScores = rush };
            using (FileStream stream = File.Create(Path.Combine(shared, "OptionsData.xml")))
                new XmlSerializer(typeof(GameData)).Serialize(stream, data);
            return folder;
        }

        private static GameData ReadOptions(GameRunner run)
        {
            using (FileStream stream = File.OpenRead(Path.Combine(run.dataFolder, "Corrupted", "AllPlayers", "OptionsData.xml")))
                return (GameData)new XmlSerializer(typeof(GameData)).Deserialize(stream);
        }

        private static ArenaHighScore Score(string name, int round, int wave, int kills, float time = 0)
        {
            return new ArenaHighScore { Names = new[] { name, "-----", "-----", "-----" }, round = round, wave = wave, kills = kills, time = time };
        }

        private static ArenaHighScore[] Table(params ArenaHighScore[] scores)
        {
            return scores.Concat(Enumerable.Range(0, 10 - scores.Length).Select(i => Score("-----", 0, 0, 0))).ToArray();
        }

        private static string Row(ArenaHighScore score)
        {
            return string.Join("/", score.Names) + " r" + score.round + " w" + score.wave + " k" + score.kills;
        }

        /// <summary>
        /// Main Menu -> Arena -> player select -> the arena menu.
        /// </summary>
        private static ArcadeModeSelect ToArenaMenu(GameRunner run)
        {
            run.ThroughPlayerSelect(1);
            run.Until(() => run.Top<ArcadeModeSelect>() != null);
            run.Frames(2);
            return run.Top<ArcadeModeSelect>();
        }

        /// <summary>
        /// Start on the highlighted arena entry, then wait for its level to run.
        /// </summary>
        private static GamePlay Play(GameRunner run)
        {
            run.Press(Keys.Enter);
            return run.LevelLoaded();
        }

        /// <summary>
        /// Steps frames until the condition holds; before each frame the hero is kept on his feet and the
        /// enemies that strike picks are struck down (as long play would).
        /// </summary>
        private static void PlayUntil(GameRunner run, GamePlay play, PlayerUnit hero, Func<Enemy, bool> strike, Func<bool> condition, int frames = 3000)
        {
            bool reached = condition();
            for (int i = 0; i < frames && !reached; i++)
            {
                hero.HP = hero.playerData.getMaxHP();
                foreach (Enemy enemy in play.Enemies.Where(strike))
                    enemy.HP = 0;
                run.Frames(1);
                reached = condition();
            }
            Assert.True(reached, "condition not reached in " + frames + " frames");
        }

        private static void Down(GameRunner run, PlayerUnit hero)
        {
            hero.HealthPotions = 0;
            // A blow as an enemy's: it is ignored while the hero attacks, so it comes again until it lands.
            run.Until(() =>
            {
                if (hero.HP > 0)
                    hero.takeDamage(Vector2.UnitX, hero.HP, 0, null);
                return run.Top<FailLevel>() != null;
            });
        }

        [Fact]
        public void SurvivalLoopsStrongerRoundsAndItsEndIsRankedSavedAndLeadsBackToTheArenaMenu()
        {
            ArenaHighScore[] saved = Table(Score("Ana", 3, 1, 0), Score("Bo", 2, 2, 0), Score("Cy", 2, 1, 9), Score("Di", 2, 1, 6),
                Score("Ed", 2, 1, 5), Score("Fay", 1, 3, 50), Score("Gus", 1, 2, 0), Score("Hal", 1, 1, 4), Score("Ivy", 1, 1, 3),
                Score("Jo", 1, 1, 2));
            using (GameRunner run = new GameRunner(trial: false, guideAnswers: "Ayla\n", dataFolder: SavedOptions(saved, Table())))
            {
                ToArenaMenu(run);
                GamePlay play = Play(run);                      // "Play Survival!"
                Assert.Equal(LevelData.LevelMode.Survive, play.levelData.levelMode);
                PlayerUnit hero = play.ActivePlayers[0];
                int villagerHealth = play.EnemiesTypes[0].enemyData.health;
                int spawned = play.levelData.levelEvents.gameEvents[1].spawnPoints[0].numberToSpawn;
                int gems = play.droppedPowerUps.Count(p => p.powerupType == PowerupObjectData.PowerupType.Health);

                // Round 1 cleared: round 2 begins at wave 1 with stronger and more enemies and a health gem per player.
                PlayUntil(run, play, hero, enemy => true, () => play.eventHandler.ArenaRoundNumber == 2);
                Assert.Equal(1, play.eventHandler.currentEvent);
                Assert.Equal(villagerHealth + 25, play.EnemiesTypes[0].enemyData.health);
                Assert.Equal(spawned + 3, play.levelData.levelEvents.gameEvents[1].spawnPoints[0].numberToSpawn);
                Assert.Equal(gems + 1, play.droppedPowerUps.Count(p => p.powerupType == PowerupObjectData.PowerupType.Health));

                // Down in round 2 wave 1 with 6 kills: behind the equal score, ahead of fewer kills; the tenth falls off.
                hero.levelKills = 6;
                Down(run, hero);
                string[] expected = saved.Take(4).Select(Row).Concat(new[] { "Ayla/-----/-----/----- r2 w1 k6" })
                    .Concat(saved.Skip(4).Take(5).Select(Row)).ToArray();
                Assert.Equal(expected, Game1.gameData.arenaHighScores.Select(Row));
                Assert.Equal(expected, ReadOptions(run).arenaHighScores.Select(Row));
                Assert.All(ReadOptions(run).stopWavesHighScores, score => Assert.Equal(0, score.kills));

                // B on the result returns to the arena menu, and Survival starts over from round 1.
                run.Press(Keys.X);
                run.Press(Keys.B);
                run.Until(() => run.Top<ArcadeModeSelect>() != null);
                Assert.Null(run.Top<FailLevel>());
                play = Play(run);
                Assert.Equal(LevelData.LevelMode.Survive, play.levelData.levelMode);
                Assert.Equal(1, play.eventHandler.ArenaRoundNumber);
                Assert.Equal(villagerHealth, play.EnemiesTypes[0].enemyData.health);
            }
        }

        [Fact]
        public void RushLoopsFasterWavesAndFailsWhenTheGoalLimitIsReachedRankedByTimeAndSaved()
        {
            ArenaHighScore[] saved = Table(Score("Ana", 1, 1, 0, 5000), Score("Bo", 1, 1, 99, 1), Score("Cy", 1, 1, 0, 0.5f),
                Score("Di", 1, 1, 0, 0.4f), Score("Ed", 1, 1, 0, 0.3f), Score("Fay", 1, 1, 0, 0.2f), Score("Gus", 1, 1, 0, 0.1f),
                Score("Hal", 1, 1, 0, 0.05f), Score("Ivy", 1, 1, 0, 0.02f), Score("Jo", 1, 1, 0, 0.01f));
            using (GameRunner run = new GameRunner(trial: false, guideAnswers: "Ayla\n", dataFolder: SavedOptions(Table(), saved)))
            {
                ToArenaMenu(run);
                run.Press(Keys.Down);
                run.Press(Keys.Down);
                GamePlay play = Play(run);                      // "Play Rush!"
                Assert.Equal(LevelData.LevelMode.StopWaves, play.levelData.levelMode);
                PlayerUnit hero = play.ActivePlayers[0];
                float moveRate = play.EnemiesTypes[0].enemyData.moveRate;
                int maxSpawnTime = play.levelData.levelEvents.gameEvents[1].spawnPoints[0].maxSpawnTime;

                // While every enemy is stopped the waves run out and loop back to wave 1, faster.
                int lastWave = 0;
                PlayUntil(run, play, hero, enemy => true, () =>
                {
                    bool looped = play.eventHandler.currentEvent < lastWave;
                    lastWave = play.eventHandler.currentEvent;
                    return looped;
                });
                Assert.Equal(1, play.eventHandler.currentEvent);
                Assert.Equal(moveRate + 0.02f, play.EnemiesTypes[0].enemyData.moveRate, 4);
                Assert.Equal(maxSpawnTime - 1, play.levelData.levelEvents.gameEvents[1].spawnPoints[0].maxSpawnTime);
                Assert.Equal(0, play.eventHandler.enemyThatReachedGoal);

                // Then they get through (only those that turn on the hero are stopped): the run ends, hero standing,
                // when maxEnemiesToReachGoal have reached the goal.
                hero.levelKills = 4;
                PlayUntil(run, play, hero, enemy => enemy.AIState == Unit.AIStates.AttackPlayer, () => run.Top<FailLevel>() != null);
                Assert.Equal(play.levelData.levelEvents.gameEvents[1].maxEnemiesToReachGoal, play.eventHandler.enemyThatReachedGoal);
                Assert.Contains(hero, play.ActivePlayers);

                // Ranked by time: behind the 5000 s run, ahead of the 1 s run with more kills; the tenth falls off.
                ArenaHighScore[] table = ReadOptions(run).stopWavesHighScores;
                Assert.Equal(new[] { "Ana", "Ayla", "Bo", "Cy", "Di", "Ed", "Fay", "Gus", "Hal", "Ivy" }, table.Select(score => score.Names[0]));
                Assert.Equal(play.eventHandler.ArenaTimer, table[1].time);
                Assert.Equal(4, table[1].kills);
                Assert.Equal(Game1.gameData.stopWavesHighScores.Select(Row), table.Select(Row));
            }
        }

        [Fact]
        public void RushAlsoEndsWhenAllPlayersAreDown()
        {
            using (GameRunner run = new GameRunner(trial: false, guideAnswers: "Ayla\n"))
            {
                ToArenaMenu(run);
                run.Press(Keys.Down);
                run.Press(Keys.Down);
                GamePlay play = Play(run);
                Down(run, play.ActivePlayers[0]);
                Assert.True(play.eventHandler.enemyThatReachedGoal < play.levelData.levelEvents.gameEvents[1].maxEnemiesToReachGoal);
                ArenaHighScore first = ReadOptions(run).stopWavesHighScores[0];
                Assert.Equal("Ayla", first.Names[0]);
                Assert.Equal(play.eventHandler.ArenaTimer, first.time);
                Assert.True(first.time > 0);
            }
        }

        /// <summary>
        /// Start on the highlighted high-score entry: its screen covers the arena menu, and B returns to it.
        /// </summary>
        private static void ViewAndGoBack<T>(GameRunner run, ArcadeModeSelect menu) where T : GameState
        {
            run.Press(Keys.Enter);
            Assert.NotNull(run.Top<T>());
            Assert.False(menu.enableDrawState || menu.enableUpdateState);
            run.Frames(3);
            run.Press(Keys.B);
            run.Frames(2);
            Assert.Null(run.Top<T>());
            Assert.Same(menu, run.States.Last());
            Assert.True(menu.enableDrawState && menu.enableUpdateState);
        }

        [Fact]
        public void HighScoreScreensListTheSavedTablesAndBReturnsToTheArenaMenu()
        {
            ArenaHighScore team = new ArenaHighScore { Names = new[] { "Ayla", "Bren", "Cass", "Dov" }, round = 4, wave = 2, kills = 31 };
            ArenaHighScore fast = new ArenaHighScore { Names = new[] { "Ayla", "-----", "-----", "-----" }, round = 1, wave = 3, kills = 12, time = 125.7f };
            using (GameRunner run = new GameRunner(trial: false, guideAnswers: "Ayla\n", dataFolder: SavedOptions(Table(team), Table(fast))))
            {
                ArcadeModeSelect menu = ToArenaMenu(run);
                Assert.Equal(Row(team), Row(Game1.gameData.arenaHighScores[0]));
                Assert.Equal(Row(fast), Row(Game1.gameData.stopWavesHighScores[0]));

                run.Press(Keys.Down);
                ViewAndGoBack<ArenaHiScore>(run, menu);         // "View Survival High Scores"
                run.Press(Keys.Down);
                run.Press(Keys.Down);
                ViewAndGoBack<StopWavesHiScore>(run, menu);     // "View Rush High Scores"
                Assert.False(run.Top<SelectPlayer>().enableUpdateState);
            }
        }
    }
}
