using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Corrupted;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MyDataTypes;
using Xunit;

namespace Corrupted.Tests
{
    /// <summary>
    /// The campaign (JOBS.md jobs 8, 9, 10, 13, 14): the map, LevelDetails, a level, winning, failing and the shop,
    /// then the combat rules they rest on.
    /// </summary>
    public class CampaignTests
    {
        private static T Field<T>(object screen, string name)
        {
            return (T)screen.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
        }

        /// <summary>
        /// Saves, for Player One's gamertag, a hero as PlayerUnit.CreateNew makes one, who has reached maxLevel.
        /// </summary>
        private static string SaveHero(string dataFolder, int maxLevel, int potions = 1)
        {
            PlayerData hero = new PlayerData();
            hero.name = "Ayla";
            hero.maxLevel = maxLevel;
            hero.HPmax = 30;
            hero.gold = 200;
            hero.potionHealth = potions;
            hero.potionsMax = 1;
            hero.comboMax = 2;
            hero.comboDamage = new int[] { 3, 3, 4, 4, 6 };
            hero.Enchancement_Fire_CanCarry = 1;
            hero.Enchancement_Ice_CanCarry = 1;
            string folder = Path.Combine(dataFolder, "Corrupted", "Player1");
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "Player1.xml");
            using (FileStream stream = File.Create(file))
                new XmlSerializer(typeof(List<PlayerData>)).Serialize(stream, new List<PlayerData> { hero });
            return file;
        }

        private static PlayerData ReadHero(string file)
        {
            using (FileStream stream = File.OpenRead(file))
                return ((List<PlayerData>)new XmlSerializer(typeof(List<PlayerData>)).Deserialize(stream)).Single();
        }

        /// <summary>
        /// Main Menu -> Campaign -> player select -> the map.
        /// </summary>
        private static SelectLevel ToMap(GameRunner run)
        {
            run.ThroughPlayerSelect(0);
            run.Until(() => run.Top<SelectLevel>() != null && run.Top<SelectLevel>().enableUpdateState);
            run.Frames(2);
            return run.Top<SelectLevel>();
        }

        /// <summary>
        /// On the map: A on the highlighted level, Start on its LevelDetails; steps until the level runs
        /// (opening cutscene skipped with Back) and returns it.
        /// </summary>
        private static GamePlay EnterLevel(GameRunner run)
        {
            run.Press(Keys.A);
            run.Until(() => run.Top<LevelDetails>() != null);
            run.Frames(2);
            run.Press(Keys.Enter);
            return Playing(run, run.LevelLoaded(frames: 1800));
        }

        /// <summary>
        /// Skips a cutscene with Back and steps until the players move and the camera is still.
        /// </summary>
        private static GamePlay Playing(GameRunner run, GamePlay play)
        {
            for (int i = 0; i < 20 && play.levelState == GamePlay.LevelState.Cutscene; i++)
            {
                run.Press(Keys.Escape);
                Play(run, 30);
            }
            run.Until(() => play.levelState == GamePlay.LevelState.Playing && play.camera.cameraMode == Camera.CameraMode.ViewPlayers
                && !play.camera.isMoving);
            return play;
        }

        /// <summary>
        /// Level 1 with Game1.NoEvents (the development switch): no cutscene, spawns or goals, so a rule can be
        /// watched alone. Player One (and Two) stand at the level's start.
        /// </summary>
        private static GamePlay QuietLevel(GameRunner run, int players = 1)
        {
            run.ToMainMenu();
            run.game1.NoEvents = true;
            return Playing(run, run.StartLevel("Levels//level1//levelData", players));
        }

        /// <summary>
        /// Frames as Frames does, drawing one in ten (a drawn level frame costs about 0.1 s here).
        /// </summary>
        private static void Play(GameRunner run, int frames, params Keys[] held)
        {
            for (int i = 0; i < frames; i++)
            {
                if (i % 10 != 9)
                    run.game1.SuppressDraw();
                run.Frames(1, held);
            }
        }

        private static void PlayUntil(GameRunner run, Func<bool> condition, int frames, params Keys[] held)
        {
            for (int i = 0; i < frames && !condition(); i++)
                Play(run, 1, held);
            Assert.True(condition(), "condition not reached in " + frames + " frames");
        }

        /// <summary>
        /// The level's goals met: the event list is run out, so the game's own next update declares success.
        /// </summary>
        private static void RunOutEvents(GameRunner run, GamePlay play)
        {
            play.eventHandler.currentEvent = play.eventHandler.eventData.gameEvents.Count;
            PlayUntil(run, () => play.levelState == GamePlay.LevelState.Success, 60);
        }

        [Fact]
        public void MapOpensOnTheHighestLevelReachedAndTheDPadFollowsTheRoute()
        {
            using (GameRunner run = new GameRunner(trial: false))
            {
                SaveHero(run.dataFolder, 3);
                SelectLevel map = ToMap(run);
                Assert.Equal(3, Field<int>(map, "selectedLevel"));

                // Right from 3 would be level 4, still locked; left, left, up walk the route back to 0, down to 1.
                run.Press(Keys.Right);
                Assert.Equal(3, Field<int>(map, "selectedLevel"));
                run.Press(Keys.Left);
                run.Press(Keys.Left);
                Assert.Equal(1, Field<int>(map, "selectedLevel"));
                run.Press(Keys.Up);
                Assert.Equal(0, Field<int>(map, "selectedLevel"));
                run.Press(Keys.Down);
                Assert.Equal(1, Field<int>(map, "selectedLevel"));

                run.Press(Keys.A);
                run.Frames(2);
                LevelDetails details = run.Top<LevelDetails>();
                LevelData shown = Field<LevelData>(details, "levelData");
                Assert.Equal(1, shown.levelNumber);
                Assert.False(string.IsNullOrEmpty(shown.name));
                Assert.Equal(shown.levelDescription, string.Join(" ", Field<List<string>>(details, "dialogsLines")));
                Assert.False(map.enableUpdateState);

                run.Press(Keys.Escape);
                run.Frames(2);
                Assert.Null(run.Top<LevelDetails>());
                Assert.True(map.enableUpdateState);

                run.Press(Keys.B);
                run.Frames(2);
                Assert.Null(run.Top<SelectLevel>());
                Assert.True(run.Top<SelectPlayer>().enableUpdateState);
                Assert.Equal("Ayla", run.game1.playerUnits[0].playerData.name);
            }
        }

        /// <summary>
        /// A new hero (CreateNew: maxLevel 0) plays alone; the empty slots' default PlayerData (maxLevel 1) must
        /// not open level 1 for them. The trial win saves nothing and opens level 1, where the trial ends.
        /// </summary>
        [Fact]
        public void NewTrialHeroEntersLevelZeroFromItsDetailsAndItsWinOpensLevelOneBehindTheTrialWall()
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                using (GameRunner run = new GameRunner(guideAnswers: "Ayla\n0\n"))
                {
                    SelectLevel map = ToMap(run);
                    Assert.Equal(0, Field<int>(map, "maxLevel"));
                    run.Press(Keys.Down);
                    run.Press(Keys.Y);
                    run.Frames(2);
                    Assert.Equal(0, Field<int>(map, "selectedLevel"));
                    Assert.Null(run.Top<Levelup>());

                    GamePlay play = EnterLevel(run);
                    Assert.Equal(0, play.levelData.levelNumber);
                    Assert.Single(run.States);
                    PlayerUnit hero = play.ActivePlayers.Single();
                    Assert.Same(run.game1.playerUnits[0], hero);
                    Vector2 start = hero.location;
                    Play(run, 20, Keys.Right);
                    Assert.True(hero.location.X > start.X);

                    RunOutEvents(run, play);
                    run.Press(Keys.Enter);
                    run.Until(() => run.Top<SucceedLevel>() != null);
                    Assert.Equal(1, hero.playerData.maxLevel);
                    run.Press(Keys.X);
                    run.Press(Keys.A);
                    run.Until(() => run.Top<SelectLevel>() != null);
                    Assert.Equal(1, Field<int>(run.Top<SelectLevel>(), "selectedLevel"));
                    Assert.False(Directory.Exists(Path.Combine(run.dataFolder, "Corrupted", "Player1"))
                        && Directory.GetFiles(Path.Combine(run.dataFolder, "Corrupted", "Player1")).Length > 0);

                    run.Frames(2);
                    run.Press(Keys.A);
                    run.Frames(2);
                    run.Press(Keys.Enter);
                    run.Until(() => run.Top<MainMenu>() != null && !run.game1.asyncWait);
                    Assert.Contains("Continue?", output.ToString());
                    Assert.Null(run.Top<GamePlay>());
                    Assert.Null(run.Top<Loading>());
                }
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        [Fact]
        public void WinningALevelBanksItsGoldSavesTheHeroAndOpensTheNextLevel()
        {
            using (GameRunner run = new GameRunner(trial: false))
            {
                string save = SaveHero(run.dataFolder, 2);
                ToMap(run);
                GamePlay play = EnterLevel(run);
                Assert.Equal(2, play.levelData.levelNumber);
                PlayerUnit hero = play.ActivePlayers[0];

                // A coin in the hero's path: picked up, it flies to the HUD and only then counts.
                play.droppedCash.Add(new Cash(play, Cash.CashType.Coin, hero.collisionCenter + new Vector2(10, 0)));
                Play(run, 15, Keys.Right);
                Assert.Empty(play.droppedCash);
                PlayUntil(run, () => hero.gold > 0, 300);
                Assert.Equal(play.coinValue, hero.gold);

                hero.levelCorruptionDamage = 3;
                RunOutEvents(run, play);
                Play(run, 30);
                Assert.Same(play, run.Top<GamePlay>());
                run.Press(Keys.Enter);
                run.Until(() => run.Top<SucceedLevel>() != null);
                // The results count every stat up, corruption damage too, before they offer to go on.
                SucceedLevel results = run.Top<SucceedLevel>();
                run.Until(() => Field<bool>(results, "doneCounting"));
                Assert.Equal(3, ((int[])typeof(LevelResults).GetField("corruptionDamage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(results))[0]);
                PlayerData saved = ReadHero(save);
                Assert.Equal(200 + play.coinValue, saved.gold);
                Assert.Equal(3, saved.maxLevel);

                run.Press(Keys.X);
                run.Press(Keys.A);
                run.Until(() => run.Top<SelectLevel>() != null);
                Assert.Equal(3, Field<int>(run.Top<SelectLevel>(), "selectedLevel"));
            }
        }

        [Fact]
        public void WinningTheLastLevelRollsTheCreditsAndReturnsToTheTitle()
        {
            using (GameRunner run = new GameRunner(trial: false))
            {
                GamePlay play = Playing(run, run.StartLevel("Levels//level11//levelData"));
                RunOutEvents(run, play);
                run.Press(Keys.Enter);
                run.Until(() => run.Top<SucceedLevel>() != null);
                run.Press(Keys.X);
                run.Press(Keys.A);
                run.Until(() => run.Top<Credits>() != null);
                Assert.Null(run.Top<SelectLevel>());
                run.Frames(2);
                run.Press(Keys.A);
                run.Until(() => run.Top<Title>() != null);
                Assert.Single(run.States);
            }
        }

        /// <summary>
        /// A hero without a health stone, alone: one fatal blow downs them, nobody is left and the level fails.
        /// Start retries it, B returns to the map.
        /// </summary>
        [Fact]
        public void FailingALevelOffersARetryOfTheSameLevelOrTheMap()
        {
            using (GameRunner run = new GameRunner(trial: false))
            {
                string save = SaveHero(run.dataFolder, 1, potions: 0);
                ToMap(run);
                GamePlay play = EnterLevel(run);
                Assert.Equal(1, play.levelData.levelNumber);
                PlayerUnit hero = play.ActivePlayers[0];
                Assert.Equal(0, hero.HealthPotions);

                hero.takeDamage(Vector2.UnitX, hero.HP, 0, null);
                run.Until(() => run.Top<FailLevel>() != null, 120);
                Assert.Single(run.States);
                run.Frames(2);
                run.Press(Keys.X);
                run.Press(Keys.Enter);
                GamePlay retry = Playing(run, run.LevelLoaded(play, 1800));
                Assert.Equal(1, retry.levelData.levelNumber);
                Assert.Same(hero, retry.ActivePlayers.Single());
                Assert.Equal(hero.playerData.getMaxHP(), hero.HP);
                Assert.Equal(Unit.UnitState.Moving, hero.unitState);

                hero.takeDamage(Vector2.UnitX, hero.HP, 0, null);
                run.Until(() => run.Top<FailLevel>() != null, 120);
                run.Frames(2);
                run.Press(Keys.X);
                run.Press(Keys.B);
                run.Until(() => run.Top<SelectLevel>() != null);
                Assert.Single(run.States);
                Assert.Equal(1, Field<int>(run.Top<SelectLevel>(), "selectedLevel"));

                // The hero who fell is still the one playing: what they buy in the shop is saved.
                run.Frames(2);
                run.Press(Keys.Y);
                run.Until(() => run.Top<Levelup>() != null);
                run.Frames(2);
                run.Press(Keys.A);
                run.Press(Keys.Enter);
                run.Until(() => run.Top<Levelup>() == null);
                Assert.Equal(1, ReadHero(save).Might_Damage);
            }
        }

        /// <summary>
        /// Smitty's shop from the map (Y): A buys the first Might rank (Power) with gold, Back takes this visit's
        /// purchases back, each row's rank takes its own effect, Start ends the visit, saves the hero and returns to the map.
        /// </summary>
        [Fact]
        public void ShopBuysARankWithGoldBackUndoesItAndStartSavesAndReturnsToTheMap()
        {
            using (GameRunner run = new GameRunner(trial: false))
            {
                string save = SaveHero(run.dataFolder, 1);
                SelectLevel map = ToMap(run);
                run.Press(Keys.Y);
                run.Until(() => run.Top<Levelup>() != null);
                run.Frames(2);
                Assert.False(map.enableDrawState);
                PlayerData hero = run.game1.playerUnits[0].playerData;
                PlayerStats stats = run.game1.Content.Load<PlayerStats>(@"Player\Stats\playerstats");

                run.Press(Keys.A);
                hero = run.game1.playerUnits[0].playerData;
                Assert.Equal(1, hero.Might_Damage);
                Assert.Equal(200 - stats.Might_Damage_Costs[0], hero.gold);
                Assert.Equal(1, hero.Might_TotalPoints);
                Assert.Equal(31, hero.HPmax);

                run.Press(Keys.Escape);
                hero = run.game1.playerUnits[0].playerData;
                Assert.Equal(0, hero.Might_Damage);
                Assert.Equal(200, hero.gold);
                Assert.Equal(30, hero.HPmax);

                // Helpful Boost, the third row of the Enchantment tab (RB twice), twice: its second rank's radius.
                run.Press(Keys.E);
                run.Press(Keys.E);
                run.Press(Keys.Down);
                run.Press(Keys.Down);
                run.Press(Keys.A);
                run.Press(Keys.A);
                Assert.Equal(340, run.game1.playerUnits[0].playerData.Enchantment_Leadership_Radius);
                run.Press(Keys.Escape);
                run.Press(Keys.Q);
                run.Press(Keys.Q);

                // Striking Distance, the fourth row, twice: its second rank takes that row's own effect.
                for (int row = 0; row < 3; row++)
                    run.Press(Keys.Down);
                run.Press(Keys.A);
                run.Press(Keys.A);
                Assert.Equal(stats.Might_AttackRange_Effect[1], run.game1.playerUnits[0].playerData.Might_AttackRange_Effect);
                run.Press(Keys.Escape);
                for (int row = 0; row < 3; row++)
                    run.Press(Keys.Up);

                run.Press(Keys.A);
                run.Press(Keys.Enter);
                run.Frames(2);
                Assert.Null(run.Top<Levelup>());
                Assert.True(map.enableDrawState && map.enableUpdateState);
                PlayerData saved = ReadHero(save);
                Assert.Equal(1, saved.Might_Damage);
                Assert.Equal(200 - stats.Might_Damage_Costs[0], saved.gold);
            }
        }

        /// <summary>
        /// The right stick's key that swings at the enemy from where the hero stands.
        /// </summary>
        private static Keys Toward(PlayerUnit hero, Enemy enemy)
        {
            Vector2 d = enemy.collisionCenter - hero.collisionCenter;
            if (Math.Abs(d.X) > Math.Abs(d.Y))
                return d.X > 0 ? Keys.L : Keys.J;
            return d.Y > 0 ? Keys.K : Keys.I;
        }

        /// <summary>
        /// A melee swing deals its combo stage's damage plus the Might bonus; an enemy's blow costs a moving hero
        /// its full damage and a blocking one (RT) 60% of it (the Infernal Shield, no Defense ranks); the
        /// killing blow counts as a kill.
        /// </summary>
        [Fact]
        public void MeleeDamageAddsMightAndTheShieldCutsEnemyBlows()
        {
            using (GameRunner run = new GameRunner(trial: false))
            {
                GamePlay play = QuietLevel(run);
                PlayerUnit hero = play.ActivePlayers[0];
                hero.playerData.Might_Damage_Effect = 2;
                Enemy villager = new Enemy(play.EnemiesTypes[0], hero.location + new Vector2(70, 0), new Enemy.Target(hero), play,
                    Unit.AIStates.AttackPlayer, DropType.Nothing);
                villager.enemyData.minMeleeDamage = villager.enemyData.maxMeleeDamage = 5;
                play.Enemies.Add(villager);
                int enemyHP = villager.HP;

                PlayUntil(run, () => villager.HP < enemyHP, 300, Keys.L);
                Assert.Equal(enemyHP - (3 + 2), villager.HP);
                Assert.Equal(5, hero.levelMeleeDamage);

                PlayUntil(run, () => hero.unitState == Unit.UnitState.Moving, 120);
                int heroHP = hero.HP;
                int received = hero.LevelDamageReceived;
                PlayUntil(run, () => hero.HP < heroHP, 600);
                Assert.Equal(heroHP - 5, hero.HP);
                Assert.Equal(received + 5, hero.LevelDamageReceived);

                PlayUntil(run, () => hero.unitState == Unit.UnitState.Moving, 120);
                heroHP = hero.HP;
                PlayUntil(run, () => hero.HP < heroHP, 600, Keys.C);
                Assert.Equal(heroHP - 3, hero.HP);
                Assert.Equal(Unit.UnitState.HitWhileDefending, hero.unitState);
                Play(run, 30);

                villager.HP = 1;
                for (int i = 0; i < 300 && villager.HP > 0; i++)
                    Play(run, 1, Toward(hero, villager));
                Assert.True(villager.HP <= 0);
                Assert.Equal(1, hero.levelKills);
            }
        }

        /// <summary>
        /// Hits inside the combo window chain the stages up to comboMax (2 for a new hero, one more per Might
        /// Combo rank), then the chain starts again from 0.
        /// </summary>
        [Fact]
        public void TheMeleeComboChainsUpToItsMaximumThenStartsAgain()
        {
            using (GameRunner run = new GameRunner(trial: false))
            {
                GamePlay play = QuietLevel(run);
                PlayerUnit hero = play.ActivePlayers[0];
                DestructObjectData crateData = play.levelData.levelObjs.OfType<DestructObjectData>().First(o => o.name == "Crate");
                crateData.location = hero.location + new Vector2(40, -30);
                DestructObj crate = new DestructObj(play, crateData);
                crate.HP = 10000;
                play.DestructObjs[(int)(crateData.location.X / GamePlay.objGridSize), (int)(crateData.location.Y / GamePlay.objGridSize)].Add(crate);

                List<int> stages = new List<int>();
                for (int i = 0; i < 240; i++)
                {
                    Play(run, 1, Keys.L);
                    if (hero.unitState == Unit.UnitState.Attacking && (stages.Count == 0 || stages.Last() != hero.comboStage))
                        stages.Add(hero.comboStage);
                }
                Assert.True(crate.HP < 10000);
                Assert.Equal(2, stages.Max());
                Assert.Equal(new[] { 0, 1, 2, 0, 1, 2 }, stages.Take(6));

                hero.playerData.Might_Combo = 1;
                hero.setBaseVariables();
                Play(run, 30);
                stages.Clear();
                for (int i = 0; i < 240; i++)
                {
                    Play(run, 1, Keys.L);
                    if (hero.unitState == Unit.UnitState.Attacking && (stages.Count == 0 || stages.Last() != hero.comboStage))
                        stages.Add(hero.comboStage);
                }
                Assert.Equal(new[] { 0, 1, 2, 3, 0 }, stages.Take(5));
            }
        }

        /// <summary>
        /// Health stones: A heals a hurt hero to full for one stone; a downed hero with a stone gets up by
        /// themself at full health for it; Y revives a downed teammate without one, for one of the reviver's.
        /// </summary>
        [Fact]
        public void HealthStonesHealRaiseTheirOwnerAndReviveATeammate()
        {
            using (GameRunner run = new GameRunner(trial: false))
            {
                run.PadTwo();
                GamePlay play = QuietLevel(run, 2);
                PlayerUnit one = play.ActivePlayers[0];
                PlayerUnit two = play.ActivePlayers[1];
                int max = one.playerData.getMaxHP();
                Assert.Equal(new[] { 1, 1 }, new[] { one.HealthPotions, two.HealthPotions });

                one.takeDamage(Vector2.UnitX, 10, 0, null);
                PlayUntil(run, () => one.unitState == Unit.UnitState.Moving, 120);
                run.Press(Keys.A);
                Assert.Equal(max, one.HP);
                Assert.Equal(0, one.HealthPotions);
                run.Press(Keys.A);
                Assert.Equal(0, one.HealthPotions);

                two.takeDamage(Vector2.UnitX, max, 0, null);
                PlayUntil(run, () => two.unitState == Unit.UnitState.Dead, 30);
                PlayUntil(run, () => two.HP == max, 400);
                Assert.Equal(0, two.HealthPotions);
                PlayUntil(run, () => two.unitState == Unit.UnitState.Moving, 300);

                two.takeDamage(Vector2.UnitX, max, 0, null);
                PlayUntil(run, () => two.unitState == Unit.UnitState.Dead, 30);
                Play(run, 200);
                Assert.Equal(Unit.UnitState.Dead, two.unitState);
                run.Press(Keys.Y);
                Assert.Equal(Unit.UnitState.Dead, two.unitState);
                one.HealthPotions = 1;
                one.location = two.location + new Vector2(60, 0);
                one.UpdateCollisionLocation();
                run.Press(Keys.Y);
                Assert.Equal(max, two.HP);
                Assert.Equal(0, one.HealthPotions);
                PlayUntil(run, () => two.unitState == Unit.UnitState.Moving, 300);
                Assert.Equal(2, play.ActivePlayers.Count);
                Assert.Equal(GamePlay.LevelState.Playing, play.levelState);
            }
        }

        /// <summary>
        /// B starts Inferno only with a second's worth of Corruption (100 - fire drop rate); it drains that much
        /// once each second of play and goes out when Corruption is spent.
        /// </summary>
        [Fact]
        public void InfernoDrainsCorruptionEachSecondAndGoesOutWhenItIsSpent()
        {
            using (GameRunner run = new GameRunner(trial: false))
            {
                GamePlay play = QuietLevel(run);
                PlayerUnit hero = play.ActivePlayers[0];
                hero.Corruption = 99;
                run.Press(Keys.B);
                Assert.Equal(Arrow.AType.Normal, hero.playerPower);

                hero.Corruption = 250;
                run.Press(Keys.B);
                Assert.Equal(Arrow.AType.Fire, hero.playerPower);
                List<int> levels = new List<int> { hero.Corruption };
                List<double> times = new List<double> { run.game1.time.TotalGameTime.TotalSeconds };
                for (int i = 0; i < 400 && hero.playerPower == Arrow.AType.Fire; i++)
                {
                    Play(run, 1);
                    if (hero.Corruption != levels.Last())
                    {
                        levels.Add(hero.Corruption);
                        times.Add(run.game1.time.TotalGameTime.TotalSeconds);
                    }
                }
                Assert.Equal(new[] { 250, 150, 50, 0 }, levels);
                Assert.InRange(times[1] - times[0], 0.5, 1.1);
                Assert.All(times.Skip(2).Zip(times.Skip(1), (later, earlier) => later - earlier), gap => Assert.InRange(gap, 0.99, 1.1));
                Assert.Equal(Arrow.AType.Normal, hero.playerPower);
            }
        }

        /// <summary>
        /// A slime (level 11's enemy type with the Princess sheets) keeps its 40-pixel box, takes blows
        /// without a hit animation of its own, and having no knock-down, is gone on the update after the last.
        /// </summary>
        [Fact]
        public void ASlimeHasItsSmallBoxAndFallsToBlowsWithoutAKnockDown()
        {
            using (GameRunner run = new GameRunner(trial: false))
            {
                run.ToMainMenu();
                run.game1.NoEvents = true;
                GamePlay play = Playing(run, run.StartLevel("Levels//level11//levelData"));
                PlayerUnit hero = play.ActivePlayers[0];
                Enemy slime = new Enemy(play.EnemiesTypes.First(e => e.enemyData.animation == EnemyData.Animations.Princess),
                    hero.location + new Vector2(60, 0), new Enemy.Target(hero), play, Unit.AIStates.AttackPlayer, DropType.Nothing);
                Assert.Equal(new Rectangle((int)slime.location.X - 20, (int)slime.location.Y - 20, 40, 40), slime.collisionRectangle);
                play.Enemies.Add(slime);
                for (int i = 0; i < 600 && play.Enemies.Contains(slime); i++)
                    Play(run, 1, Toward(hero, slime));
                Assert.DoesNotContain(slime, play.Enemies);
                Assert.Equal(1, hero.levelKills);
            }
        }

        /// <summary>
        /// An enemy that waits beside the hero (its Wait behaviour) still swings at him when he is in reach.
        /// </summary>
        [Fact]
        public void AnEnemyWaitingBesideTheHeroSwingsAtHim()
        {
            using (GameRunner run = new GameRunner(trial: false))
            {
                GamePlay play = QuietLevel(run);
                PlayerUnit hero = play.ActivePlayers[0];
                Enemy villager = new Enemy(play.EnemiesTypes[0], hero.location + new Vector2(60, 0), new Enemy.Target(hero), play,
                    Unit.AIStates.AttackPlayer, DropType.Nothing);
                FieldInfo attackState = typeof(Enemy).GetField("attackState", BindingFlags.NonPublic | BindingFlags.Instance);
                attackState.SetValue(villager, Enum.Parse(attackState.FieldType, "Wait"));
                typeof(Unit).GetField("attackBehaviorChange", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(villager, 1000f);
                play.Enemies.Add(villager);
                int heroHP = hero.HP;
                PlayUntil(run, () => hero.HP < heroHP, 600);
                Assert.Equal("Wait", attackState.GetValue(villager).ToString());
            }
        }

        /// <summary>
        /// An enemy sent at a burnable object (a barricade of level 6) breaks it, then goes for the next one.
        /// </summary>
        [Fact]
        public void AnEnemyThatBreaksABurnableObjectGoesForTheNext()
        {
            using (GameRunner run = new GameRunner(trial: false))
            {
                run.ToMainMenu();
                run.game1.NoEvents = true;
                GamePlay play = Playing(run, run.StartLevel("Levels//level6//levelData"));
                PlayerUnit hero = play.ActivePlayers[0];
                DestructObjectData barricade = play.levelData.levelObjs.OfType<DestructObjectData>().First(o => o.objectType == ObjectData.ObjectType.EnemyDestruct);
                barricade.location = hero.location + new Vector2(400, 0);
                DestructObj first = new DestructObj(play, barricade);
                play.DestructObjs[(int)(barricade.location.X / GamePlay.objGridSize), (int)(barricade.location.Y / GamePlay.objGridSize)].Add(first);
                first.HP = 1;
                Enemy villager = new Enemy(play.EnemiesTypes[0], first.CollisionCenter + new Vector2(0, -70), new Enemy.Target(first), play,
                    Unit.AIStates.AttackObject, DropType.Nothing);
                play.Enemies.Add(villager);
                PlayUntil(run, () => first.HP <= 0, 600);
                PlayUntil(run, () => villager.target.targetObject != null && villager.target.targetObject != first
                    && villager.target.targetObject.HP < barricade.HP, 1200);
                Assert.Equal(ObjectData.ObjectType.EnemyDestruct, villager.target.targetObject.objectData.objectType);
            }
        }
    }
}
