/*
 * Walks the player select screen with the keyboard for the first player and a scripted second
 * gamepad, answering name prompts from guideAnswers and reading box text from console output.
 * Saved heroes are checked by deserializing the slot's XML file with the same List<PlayerData>
 * type; the first test writes the file in one runner and opens the same folder in a second runner.
 * In trial, only OptionsData.xml may be written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Corrupted;
using Microsoft.Xna.Framework.Input;
using MyDataTypes;
using Xunit;

namespace Corrupted.Tests
{
    /// <summary>
    /// Player select (JOBS.md job 7): join, sign-in, the pad's storage, hero creation and choice, ready and start.
    /// </summary>
    public class PlayerSelectTests
    {
        /// <summary>
        /// Holds the button for one frame and then releases it for one frame, so the screen sees a
        /// single press rather than a held button.
        /// </summary>
        private static void PressTwo(GameRunner run, Buttons button)
        {
            run.PadTwo(button);
            run.Frames(1);
            run.PadTwo();
            run.Frames(1);
        }

        private static List<PlayerData> ReadSave(string file)
        {
            using (FileStream stream = File.OpenRead(file))
                return (List<PlayerData>)new XmlSerializer(typeof(List<PlayerData>)).Deserialize(stream);
        }

        [Fact]
        public void FullGameHeroIsSavedOnCreationAndListedOnTheNextVisit()
        {
            string folder;
            string save;
            // trial: false, because a trial run writes no hero file, as the last test checks.
            using (GameRunner run = new GameRunner(trial: false, guideAnswers: "Ayla\n"))
            {
                folder = run.dataFolder;
                save = Path.Combine(folder, "Corrupted", "Player1", "Player1.xml");
                run.ToSelectPlayer(0);
                run.JoinAndSignIn();
                run.Press(Keys.Enter);
                // The file exists once the name prompt has closed, so the hero is saved on
                // creation and not at the start of a level.
                run.WaitForGuide();
                Assert.True(File.Exists(save));
            }
            PlayerData ayla = Assert.Single(ReadSave(save));
            Assert.Equal("Ayla", ayla.name);
            Assert.Equal(0, ayla.saveIndex);
            // A new hero starts with 200 gold, and the first entry gets saveIndex 0.
            Assert.Equal(200, ayla.gold);

            // Next start, through the Arena: the saved hero is listed (X shows its stats), a second one is added
            // after it, and the one chosen is the one that plays.
            using (GameRunner run = new GameRunner(trial: false, guideAnswers: "Bren\n", dataFolder: folder))
            {
                run.ToSelectPlayer(1);
                run.JoinAndSignIn();
                // X is held for two frames to show the listed hero's stats, then released for a
                // frame before moving on.
                run.Frames(2, Keys.X);
                run.Frames(1);
                run.Press(Keys.Down);
                run.Press(Keys.Enter);
                run.WaitForGuide();
                Assert.Equal(new[] { "Ayla", "Bren" }, ReadSave(save).Select(p => p.name));
                // The second hero is added after the first, with saveIndex 1.
                Assert.Equal(1, ReadSave(save)[1].saveIndex);

                run.Press(Keys.Down);
                run.Press(Keys.Enter);
                run.Press(Keys.Enter);
                run.Until(() => run.Top<ArcadeModeSelect>() != null);
                // Player 0's data must be the hero chosen here, not the first one in the file.
                Assert.Equal("Bren", run.game1.playerUnits[0].playerData.name);
                Assert.True(run.game1.playerUnits[0].Playing);
            }
        }

        [Fact]
        public void BadNamesShowInvalidNameAnEmptyNameUnjoinsAndBGoesBack()
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                // Answers in order: a name with a character the font lacks, "0" for its box, a
                // 13-character name, "0" for its box, an empty name, then a 12-character name.
                using (GameRunner run = new GameRunner(guideAnswers: "Zo\u00eb\n0\nAbcdefghijklm\n0\n\nAbcdefghijkl\n"))
                {
                    run.ToSelectPlayer(0);
                    run.JoinAndSignIn();

                    // A character the font lacks, then 13 characters: the box each time, no hero, "New" stays.
                    run.Press(Keys.Enter);
                    run.WaitForGuide();
                    run.Press(Keys.Enter);
                    run.WaitForGuide();
                    Assert.Null(run.game1.playerUnits[0].playerData.name);
                    // Skip(1) keeps the text after each title, so boxes[0] holds the first box's
                    // message.
                    string[] boxes = Regex.Split(output.ToString(), "Invalid Name").Skip(1).ToArray();
                    Assert.Equal(2, boxes.Length);
                    Assert.Contains("invalid for use in a name", boxes[0]);
                    Assert.Contains("\u00eb", boxes[0]);
                    Assert.Contains("shorter than 12 characters", boxes[1]);

                    // An empty name un-joins: the next Start is "Join" and asks nothing; the one after asks again.
                    run.Press(Keys.Enter);
                    run.WaitForGuide();
                    run.Press(Keys.Enter);
                    run.Frames(2);
                    // The prompt title is counted in the output: the third prompt took the empty
                    // name, and the Enter that joins again adds none.
                    Assert.Equal(3, Regex.Matches(output.ToString(), "Character's Name").Count);
                    run.Press(Keys.Enter);
                    run.WaitForGuide();
                    Assert.Equal(4, Regex.Matches(output.ToString(), "Character's Name").Count);
                    // A 12-character name is accepted, so the 13-character one was just over the
                    // limit.
                    Assert.Equal("Abcdefghijkl", run.game1.playerUnits[0].playerData.name);

                    // Start readies the hero, B un-readies it, B again leaves for the Main Menu.
                    run.Press(Keys.Enter);
                    run.Press(Keys.B);
                    run.Frames(2);
                    Assert.NotNull(run.Top<SelectPlayer>());
                    run.Press(Keys.B);
                    run.Frames(2);
                    Assert.Null(run.Top<SelectPlayer>());
                    Assert.True(run.Top<MainMenu>().enableUpdateState);
                    Assert.Null(run.Top<SelectLevel>());
                }
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        [Fact]
        public void TwoPadsReadyLeadToTheMapWithBothPlayingAndTrialWritesNoHero()
        {
            using (GameRunner run = new GameRunner(guideAnswers: "Ayla\nBren\n"))
            {
                run.PadTwo();
                run.ToSelectPlayer(0);
                run.JoinAndSignIn();
                run.Press(Keys.Enter);
                run.WaitForGuide();

                PressTwo(run, Buttons.Start);
                // Pad two's first Start opens its storage asynchronously, so the test waits until
                // the container exists and asyncWait has cleared before pressing Start again for
                // the name prompt.
                run.Until(() => Game1.PlayerStorageContainers[1] != null && !run.game1.asyncWait);
                run.Frames(2);
                PressTwo(run, Buttons.Start);
                run.WaitForGuide();

                // Enter readies the first hero, pad two's Start readies the second, and a final
                // Enter starts the game.
                run.Press(Keys.Enter);
                PressTwo(run, Buttons.Start);
                run.Press(Keys.Enter);
                run.Until(() => run.Top<SelectLevel>() != null);

                PlayerUnit[] units = run.game1.playerUnits;
                Assert.Equal(new[] { "Ayla", "Bren" }, units.Take(2).Select(u => u.playerData.name));
                Assert.Equal(new[] { true, true, false, false }, units.Select(u => u.Playing));
                // Colours follow the slot: Green for slot 0, Blue for slot 1.
                Assert.Equal(new[] { "Green", "Blue" }, units.Take(2).Select(u => u.playerColor));
                // The trial run saved both heroes nowhere; only the options file may exist in the
                // data folder.
                Assert.Empty(Directory.GetFiles(Path.Combine(run.dataFolder, "Corrupted"), "*", SearchOption.AllDirectories)
                    .Where(f => Path.GetFileName(f) != "OptionsData.xml"));
            }
        }
    }
}
