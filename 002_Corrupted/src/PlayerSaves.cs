/*
 * Handles save storage. It opens the storage device selector asynchronously and keeps one shared
 * container for options plus four per-player containers, indexed by PlayerIndex, in static fields
 * on Game1. game.asyncWait is set before a selector is shown and cleared by the completion
 * callback or on failure, so other code can poll it to know when storage is ready. Options live as
 * a serialized GameData in OptionsData.xml in the shared container. Each player's saves are a
 * serialized List<PlayerData> in a file named after the gamer tag inside that player's container.
 * Exceptions are caught and dropped, leaving stored state unchanged and giving null, false or an
 * empty list as the result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using MyDataTypes;

namespace Corrupted
{
    class PlayerSaves
    {
        /// <summary>
        /// Used for asyncWait, audio settings, pad input and player units. The storage handles
        /// themselves are static on Game1.
        /// </summary>
        Game1 game;

        public PlayerSaves(Game1 g1)
        {
            game = g1;
        }

        /// <summary>
        /// Opens the selector for the shared device. Removed set to true skips the Guide visibility
        /// check, so the selector is requested even while the Guide is open.
        /// </summary>
        public void StartGetStorageDevice(Boolean Removed)
        {
            try
            {
                game.asyncWait = true;
                if (!Guide.IsVisible || Removed)
                {
                    Guide.BeginShowStorageDeviceSelector(EndGetStorageDevice, null);
                }
            }
            catch (Exception exc)
            {
                // Clears the wait flag because no callback will arrive after a failed start.
                game.asyncWait = false;
            }
        }

        /// <summary>
        /// Per-player variant. It returns true only when a selector was started. When the Guide is
        /// busy and Removed is false, or when starting throws, it returns false and clears
        /// asyncWait on both paths. Each PlayerIndex has its own callback so that the chosen device
        /// lands in that player's slot.
        /// </summary>
        public bool StartGetStorageDevice(Boolean Removed, PlayerIndex pindex)
        {
            try
            {
                game.asyncWait = true;
                if (!Guide.IsVisible || Removed)
                {
                    // PlayerIndex One to Four map to slots 0 to 3 through the four callbacks
                    // below.
                    switch (pindex)
                    {
                        case PlayerIndex.One:
                            Guide.BeginShowStorageDeviceSelector(pindex, EndGetStorageDevicePlayerOne, null);
                            break;
                        case PlayerIndex.Two:
                            Guide.BeginShowStorageDeviceSelector(pindex, EndGetStorageDevicePlayerTwo, null);
                            break;
                        case PlayerIndex.Three:
                            Guide.BeginShowStorageDeviceSelector(pindex, EndGetStorageDevicePlayerThree, null);
                            break;
                        case PlayerIndex.Four:
                            Guide.BeginShowStorageDeviceSelector(pindex, EndGetStorageDevicePlayerFour, null);
                            break;
                    }
                    return true;
                }
                else
                {
                    game.asyncWait = false;
                    return false;
                }                
            }
            catch (Exception exc)
            {
                game.asyncWait = false;
                return false;
            }
        }

        /// <summary>
        /// Completion callback for the shared selector. It stores the chosen device, disposes any
        /// previous container and waits until it reports disposed, then opens the "Corrupted"
        /// container on the new device. The old container is released before the new one is opened.
        /// </summary>
        private void EndGetStorageDevice(IAsyncResult result)
        {
            try
            {
                Game1.storageDevice = Guide.EndShowStorageDeviceSelector(result);

                if (Game1.storageContainer != null)
                {
                    Game1.storageContainer.Dispose();
                    // The empty loop holds the callback here until IsDisposed turns true, so the
                    // slot is only cleared after disposal has taken effect.
                    while (!Game1.storageContainer.IsDisposed)
                    {

                    }
                    Game1.storageContainer = null;
                }

                // With no device, the container stays null, and LoadOptionsData and
                // SaveOptionsData then do nothing.
                if (Game1.storageDevice != null)
                {
                    Game1.storageContainer = Game1.storageDevice.OpenContainer("Corrupted");
                }
            }
            catch (Exception exc)
            {
            }
            // Placed after the try/catch so the wait flag is cleared whether or not opening the
            // container succeeded.
            game.asyncWait = false;
        }

        /// <summary>
        /// Same steps as the shared callback, using slot 0 of the per-player arrays. It also clears
        /// SelectPlayer.GetStorage, a static flag on another class, once the attempt finishes.
        /// </summary>
        private void EndGetStorageDevicePlayerOne(IAsyncResult result)
        {
            try
            {
                Game1.PlayerStorageDevice[0] = Guide.EndShowStorageDeviceSelector(result);

                if (Game1.PlayerStorageContainers[0] != null)
                {
                    Game1.PlayerStorageContainers[0].Dispose();
                    while (!Game1.PlayerStorageContainers[0].IsDisposed)
                    {

                    }
                    Game1.PlayerStorageContainers[0] = null;
                }

                if (Game1.PlayerStorageDevice[0] != null)
                {
                    Game1.PlayerStorageContainers[0] = Game1.PlayerStorageDevice[0].OpenContainer("Corrupted");
                }
            }
            catch (Exception exc)
            {
            }

            // Cleared regardless of outcome, so a cancelled or failed selection still ends the
            // request.
            SelectPlayer.GetStorage = false;

            game.asyncWait = false;
        }

        /// <summary>
        /// Same steps as the PlayerOne callback, for slot 1 (PlayerIndex.Two).
        /// </summary>
        private void EndGetStorageDevicePlayerTwo(IAsyncResult result)
        {
            try
            {
                Game1.PlayerStorageDevice[1] = Guide.EndShowStorageDeviceSelector(result);

                if (Game1.PlayerStorageContainers[1] != null)
                {
                    Game1.PlayerStorageContainers[1].Dispose();
                    while (!Game1.PlayerStorageContainers[1].IsDisposed)
                    {

                    }
                    Game1.PlayerStorageContainers[1] = null;
                }

                if (Game1.PlayerStorageDevice[1] != null)
                {
                    Game1.PlayerStorageContainers[1] = Game1.PlayerStorageDevice[1].OpenContainer("Corrupted");
                }
            }
            catch (Exception exc)
            {
            }
            SelectPlayer.GetStorage = false;
            game.asyncWait = false;
        }

        /// <summary>
        /// Same steps as the PlayerOne callback, for slot 2 (PlayerIndex.Three).
        /// </summary>
        private void EndGetStorageDevicePlayerThree(IAsyncResult result)
        {
            try
            {
                Game1.PlayerStorageDevice[2] = Guide.EndShowStorageDeviceSelector(result);

                if (Game1.PlayerStorageContainers[2] != null)
                {
                    Game1.PlayerStorageContainers[2].Dispose();
                    while (!Game1.PlayerStorageContainers[2].IsDisposed)
                    {

                    }
                    Game1.PlayerStorageContainers[2] = null;
                }

                if (Game1.PlayerStorageDevice[2] != null)
                {
                    Game1.PlayerStorageContainers[2] = Game1.PlayerStorageDevice[2].OpenContainer("Corrupted");
                }
            }
            catch (Exception exc)
            {
            }
            SelectPlayer.GetStorage = false;
            game.asyncWait = false;
        }

        /// <summary>
        /// Same steps as the PlayerOne callback, for slot 3 (PlayerIndex.Four).
        /// </summary>
        private void EndGetStorageDevicePlayerFour(IAsyncResult result)
        {
            try
            {
                Game1.PlayerStorageDevice[3] = Guide.EndShowStorageDeviceSelector(result);

                if (Game1.PlayerStorageContainers[3] != null)
                {
                    Game1.PlayerStorageContainers[3].Dispose();
                    while (!Game1.PlayerStorageContainers[3].IsDisposed)
                    {

                    }
                    Game1.PlayerStorageContainers[3] = null;
                }

                if (Game1.PlayerStorageDevice[3] != null)
                {
                    Game1.PlayerStorageContainers[3] = Game1.PlayerStorageDevice[3].OpenContainer("Corrupted");
                }
            }
            catch (Exception exc)
            {
            }
            SelectPlayer.GetStorage = false;
            game.asyncWait = false;
        }

        /// <summary>
        /// Needs both the shared device and container; without them it returns with no change. If
        /// OptionsData.xml exists, it is deserialized into Game1.gameData and its difficulty and
        /// volumes are applied. Otherwise a default GameData is built, written to that file and
        /// applied, so the next call finds the file.
        /// </summary>
        public void LoadOptionsData()
        {
            try
            {
                if (Game1.storageDevice != null)
                {
                    if (Game1.storageContainer != null)
                    {
                        string filename = Path.Combine(Game1.storageContainer.Path, "OptionsData.xml");
                        if (File.Exists(filename))
                        {
                            FileStream stream = File.Open(filename, FileMode.Open, FileAccess.Read);
                            if (stream != null)
                            {
                                XmlSerializer xml = new XmlSerializer(typeof(GameData));
                                Game1.gameData = (GameData)xml.Deserialize(stream);
                            }
                            else
                            {
                                Game1.gameData = new GameData { difficulty = 0, MusicVolume = 0.3f, SFXVolume = 0.5f };
                            }

                            // Difficulty is stored as an int and cast to the Game1.Difficulty
                            // enum, so a stored 0 maps to the enum member with value 0.
                            Game1.gameDifficulty = (Game1.Difficulty)Game1.gameData.difficulty;
                            game.SFXVolume = Game1.gameData.SFXVolume;
                            game.MusicVolume = Game1.gameData.MusicVolume;
                            // MediaPlayer.Volume is changed only while the game, not another music
                            // source, controls playback.
                            if (MediaPlayer.GameHasControl)
                            {
                                MediaPlayer.Volume = game.MusicVolume;
                            }
                            // Close the file
                            stream.Close();
                        }
                        else
                        {
                            // Defaults: difficulty 0, music 0.3, sound effects 0.5, and two
                            // high-score tables of ten entries each.
                            GameData newGameData = new GameData
                            {
                                difficulty = 0,
                                MusicVolume = 0.3f,
                                SFXVolume = 0.5f,
                                arenaHighScores = new ArenaHighScore[10],
                                stopWavesHighScores = new ArenaHighScore[10]
                            };

                            // Every one of the ten entries gets four "-----" names and zero round,
                            // wave, time and kills, so no slot in the table is left null.
                            for (int i = 0; i < 10; i++)
                            {
                                newGameData.arenaHighScores[i] = new ArenaHighScore();
                                newGameData.arenaHighScores[i].Names = new string[4];
                                newGameData.arenaHighScores[i].Names[0] = "-----";
                                newGameData.arenaHighScores[i].Names[1] = "-----";
                                newGameData.arenaHighScores[i].Names[2] = "-----";
                                newGameData.arenaHighScores[i].Names[3] = "-----";
                                newGameData.arenaHighScores[i].round = 0;
                                newGameData.arenaHighScores[i].wave = 0;
                                newGameData.arenaHighScores[i].time = 0.0f;
                                newGameData.arenaHighScores[i].kills = 0;
                            }

                            // Same filling for the stop-waves table, which uses the same
                            // ArenaHighScore type.
                            for (int i = 0; i < 10; i++)
                            {
                                newGameData.stopWavesHighScores[i] = new ArenaHighScore();
                                newGameData.stopWavesHighScores[i].Names = new string[4];
                                newGameData.stopWavesHighScores[i].Names[0] = "-----";
                                newGameData.stopWavesHighScores[i].Names[1] = "-----";
                                newGameData.stopWavesHighScores[i].Names[2] = "-----";
                                newGameData.stopWavesHighScores[i].Names[3] = "-----";
                                newGameData.stopWavesHighScores[i].round = 0;
                                newGameData.stopWavesHighScores[i].wave = 0;
                                newGameData.stopWavesHighScores[i].time = 0.0f;
                                newGameData.stopWavesHighScores[i].kills = 0;
                            }

                            // Open the file, creating it if necessary
                            FileStream stream = File.Open(filename, FileMode.Create, FileAccess.ReadWrite);
                            if (stream != null)
                            {
                                XmlSerializer xml = new XmlSerializer(typeof(GameData));
                                xml.Serialize(stream, newGameData);
                            }

                            // Close the file
                            stream.Close();
                            // The defaults are applied like loaded data, though this path does not
                            // set MediaPlayer.Volume.
                            Game1.gameData = newGameData;
                            Game1.gameDifficulty = (Game1.Difficulty)Game1.gameData.difficulty;
                            game.SFXVolume = Game1.gameData.SFXVolume;
                            game.MusicVolume = Game1.gameData.MusicVolume;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// Writes Game1.gameData to OptionsData.xml in the shared container, deleting any old file
        /// first. It does nothing if the device or container is missing. A failed write is caught
        /// and dropped.
        /// </summary>
        public void SaveOptionsData()
        {
            try
            {
                if (Game1.storageDevice != null)
                {
                    if (Game1.storageContainer != null)
                    {
                        string filename = Path.Combine(Game1.storageContainer.Path, "OptionsData.xml");
                        if (File.Exists(filename))
                        {
                            File.Delete(filename);
                        }

                        // Open the file, creating it if necessary
                        FileStream stream = File.Open(filename, FileMode.Create, FileAccess.ReadWrite);
                        XmlSerializer xml = new XmlSerializer(typeof(GameData));
                        xml.Serialize(stream, Game1.gameData);

                        // Close the file
                        stream.Close();
                    }
                }
            }
            catch (Exception exc)
            {
                //failed to save
            }
        }

        /// <summary>
        /// Returns the full path of this player's gamer-tag file only when the device, container
        /// and file all exist. It returns null otherwise, or when any step throws, such as reading
        /// the tag with no signed-in gamer.
        /// </summary>
        public string getSavedGameFileName(PlayerIndex playerIndex)
        {
            //string for file name
            string result = null;

            try
            {
                // Refreshes the pad's gamer info before reading the tag, so the file name matches
                // the profile signed in at that moment.
                game.inputOne[(int)playerIndex].getGamerInfo();
                string GamerTag = game.inputOne[(int)playerIndex].gamer.Gamertag;

                if (Game1.PlayerStorageDevice[(int)playerIndex] != null)
                {
                    if (Game1.PlayerStorageContainers[(int)playerIndex] != null)
                    {
                        string filename = Path.Combine(Game1.PlayerStorageContainers[(int)playerIndex].Path, GamerTag + ".xml");
                        if (File.Exists(filename))
                        {
                            result = filename;
                            return result;
                        }
                    }
                }
                return null;
            }
            catch (Exception exc)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the deserialized list, or an empty list when the file is missing or cannot be
        /// read, so callers can count entries without checking for null.
        /// </summary>
        public List<PlayerData> getSaveGameData(string savedGame, PlayerIndex Player)
        {
            List<PlayerData> result = new List<PlayerData>();

            if (File.Exists(savedGame))
            {
                try
                {
                    FileStream stream = File.Open(savedGame, FileMode.Open, FileAccess.Read);
                    XmlSerializer xml = new XmlSerializer(typeof(List<PlayerData>));
                    result = (List<PlayerData>)xml.Deserialize(stream);

                    // Close the file
                    stream.Close();
                }
                catch (Exception exc)
                {
                }
            }
            return result;
        }

        /// <summary>
        /// Loads the player's existing list, puts this unit's PlayerData at its saveIndex or
        /// appends it, then rewrites the whole file. Trial mode, a missing gamer, device or
        /// container, or any outer exception returns false. Once the container exists it returns
        /// true even if the inner write was caught as failed.
        /// </summary>
        public bool saveGame(PlayerIndex playerIndex, int playerNumber)
        {
            //no saving for trial mode game
            if (Guide.IsTrialMode)
            {
                return false;
            }
            
            try
            {

                game.inputOne[(int)playerIndex].getGamerInfo();

                if (game.inputOne[(int)playerIndex].gamer != null)
                {
                    string GamerTag = game.inputOne[(int)playerIndex].gamer.Gamertag;

                    if (Game1.PlayerStorageDevice[(int)playerIndex] != null)
                    {
                        if (Game1.PlayerStorageContainers[(int)playerIndex] != null)
                        {
                            string filename = Path.Combine(Game1.PlayerStorageContainers[(int)playerIndex].Path, GamerTag + ".xml");

                            List<PlayerData> allPlayerData = new List<PlayerData>();
                            if (File.Exists(filename))
                            {

                                try
                                {
                                    FileStream stream = File.Open(filename, FileMode.Open, FileAccess.Read);
                                    XmlSerializer xml = new XmlSerializer(typeof(List<PlayerData>));
                                    allPlayerData = (List<PlayerData>)xml.Deserialize(stream);

                                    // Close the file
                                    stream.Close();
                                }
                                catch (Exception exc)
                                {
                                }
                            }

                            // Example: with 2 stored entries, saveIndex 1 replaces entry 1, while
                            // saveIndex 2 or more appends and gives 3 entries. An empty list
                            // always appends.
                            if (allPlayerData.Count == 0 || game.playerUnits[playerNumber].playerData.saveIndex >= allPlayerData.Count)
                            {
                                allPlayerData.Add(game.playerUnits[playerNumber].playerData);
                            }
                            else
                            {
                                allPlayerData[game.playerUnits[playerNumber].playerData.saveIndex] = game.playerUnits[playerNumber].playerData;
                            }

                            if (game.playerUnits[playerNumber].playerData != null)
                            {
                                try
                                {
                                    if (File.Exists(filename))
                                    {
                                        File.Delete(filename);
                                    }
                                    // Open the file, creating it if necessary
                                    FileStream newstream = File.Open(filename, FileMode.Create, FileAccess.ReadWrite);
                                    XmlSerializer newxml = new XmlSerializer(typeof(List<PlayerData>));
                                    newxml.Serialize(newstream, allPlayerData);

                                    // Close the file
                                    newstream.Close();
                                    
                                }
                                catch (Exception exc)
                                {

                                }
                            }
                            // asyncWait is cleared only on this path, after the file work is done.
                            game.asyncWait = false;
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception exc)
            {
                //failed to save
                return false;
            }
        }

        /// <summary>
        /// Shows the selector for this pad, blocks until it completes, then deletes the gamer-tag
        /// file from the chosen device. result is never assigned, so every path returns null. With
        /// no signed-in gamer, or while the Guide is visible, nothing is deleted.
        /// </summary>
        public string deleteSavedGames(PlayerIndex playerIndex)
        {
            string result = null;

            IAsyncResult asyncResult = null;

            game.inputOne[(int)playerIndex].getGamerInfo();
            // Without a signed-in profile on this pad there is no save to delete.
            if (game.inputOne[(int)playerIndex].gamer == null)
                return result;
            string GamerTag = game.inputOne[(int)playerIndex].gamer.Gamertag;

            if (!Guide.IsVisible)
            {
                // No callback is passed; the result is collected by polling the returned
                // IAsyncResult below.
                asyncResult = Guide.BeginShowStorageDeviceSelector(playerIndex, null, null);
            }
            // The empty loop blocks the caller until the selector finishes; it is skipped when no
            // selector was started.
            while (asyncResult != null && !asyncResult.IsCompleted)
            {
            }

            if (asyncResult != null && asyncResult.IsCompleted)
            {
                StorageDevice device = Guide.EndShowStorageDeviceSelector(asyncResult);

                // Deletion is attempted only on a device that was chosen and is still connected.
                if ((device != null) && (device.IsConnected))
                {
                    // This container is opened just for the delete and is separate from the Game1
                    // slots, so the stored per-player containers are not touched.
                    StorageContainer container = device.OpenContainer("Corrupted");

                    string filename = Path.Combine(container.Path, GamerTag + ".xml");

                    if (File.Exists(filename))
                    {
                        File.Delete(filename);
                    }

                    // Disposed here because nothing else keeps a reference to this container.
                    container.Dispose();
                }
            }

            return result;
        }
    }
}
