/*
 * Drives the game through GameRunner in xUnit tests. The first test starts fresh and checks the
 * default options XML written under the data folder. It then edits that file and starts a second
 * runner on the same folder, to show the saved volume reaches both the game instance and the
 * static Game1.gameData. The second test holds Enter until the main menu appears and checks that
 * releasing it then does not open a Loading screen before storage is ready.
 */
using System.IO;
using System.Xml.Serialization;
using Corrupted;
using Microsoft.Xna.Framework.Input;
using MyDataTypes;
using Xunit;

namespace Corrupted.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartReachesMainMenuAndWritesDefaultOptions()
        {
            // Declared outside the first runner so the second start can reuse the same file after
            // the first runner is disposed.
            string options;
            using (GameRunner run = new GameRunner())
            {
                run.ToMainMenu();
                // The last element of States is checked as the screen now on top.
                Assert.IsType<MainMenu>(run.States[run.States.Count - 1]);
                options = Path.Combine(run.dataFolder, "Corrupted", "AllPlayers", "OptionsData.xml");
                Assert.True(File.Exists(options));
                GameData saved;
                using (FileStream stream = File.OpenRead(options))
                    saved = (GameData)new XmlSerializer(typeof(GameData)).Deserialize(stream);
                Assert.Equal(0.3f, saved.MusicVolume);
                Assert.Equal(0.5f, saved.SFXVolume);
                Assert.Equal(10, saved.arenaHighScores.Length);
                Assert.All(saved.stopWavesHighScores, s => Assert.Equal("-----", s.Names[0]));
            }

            // A second start reads the file back instead of writing the defaults again.
            GameData changed;
            using (FileStream stream = File.OpenRead(options))
                changed = (GameData)new XmlSerializer(typeof(GameData)).Deserialize(stream);
            changed.MusicVolume = 0.8f;
            using (FileStream stream = File.Create(options))
                new XmlSerializer(typeof(GameData)).Serialize(stream, changed);
            // Three GetDirectoryName calls strip OptionsData.xml, AllPlayers and Corrupted, giving
            // back the first runner's data folder.
            using (GameRunner run = new GameRunner(dataFolder: Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(options)))))
            {
                run.ToMainMenu();
                Assert.Equal(0.8f, run.game1.MusicVolume);
                Assert.Equal(0.8f, Game1.gameData.MusicVolume);
            }
        }

        /// <summary>
        /// Start held through the title and let go as the Main Menu first shows, before its storage is open:
        /// Campaign waits for the storage; Start once it is open goes on to player select.
        /// </summary>
        [Fact]
        public void StartLetGoAsTheMenuAppearsWaitsForTheStorage()
        {
            using (GameRunner run = new GameRunner())
            {
                run.Press(Keys.A);
                // Enter is held one frame at a time, for at most 600 frames, until a MainMenu is
                // on top.
                for (int i = 0; i < 600 && run.Top<MainMenu>() == null; i++)
                    run.Frames(1, Keys.Enter);
                // One frame with no keys releases Enter as the menu first shows.
                run.Frames(1);
                Assert.Null(run.Top<Loading>());
                // Start is pressed again only once Game1.gameData is set, that is, once storage is
                // open.
                run.Until(() => Game1.gameData != null);
                run.Press(Keys.Enter);
                run.Until(() => run.Top<SelectPlayer>() != null);
            }
        }
    }
}
