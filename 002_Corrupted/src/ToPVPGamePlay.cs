#region File Description
/*
 * Nov 23, 2011
 *
 * This was used for PVP Splitscreen testing.  It is no longer hooked up to the game.
 * 
 * Load PVP data, start new instance of gameplay.
 */
#endregion

#region Using Statements

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

using MyDataTypes;
using System.IO;
using System.Xml.Serialization;
#endregion

namespace Corrupted
{
    /// <summary>
    /// Runs in the constructor: it loads two players from player one's save and swaps in a PVP
    /// GamePlay. The first update then removes this screen.
    /// </summary>
    class ToPVPGamePlay : GameScreen
    {
        public ToPVPGamePlay(Game1 g1)
            : base(g1)
        {
            //Load the Saved Game data from the connected storage device.
            string savedGame = null;
            List<PlayerData> savedPlayers = new List<PlayerData>();

            savedGame = getSavedGameFile(0);
            if (savedGame != null)
            {
                // The save must hold at least two PlayerData entries; with fewer this screen
                // stays as it is with no save.
                savedPlayers = getSaveData(savedGame, 0);
                if (savedPlayers.Count < 2)
                    return;

                // Load the first playerData into our playerUnit array.
                game1.playerUnits[0].Load(savedPlayers[0]);
                game1.playerUnits[1].Load(savedPlayers[1]);

                //Set the PVP player the same as the first player loaded.
                //This is not correct, but since no shop or upgrades work for PVP it should be fine.
                game1.playerUnits[2].Load(savedPlayers[0]);

                // Grab the information for the level to be loaded.
                LevelData Ldata = game1.Content.Load<LevelData>("Levels\\PVPLevel1\\levelData");

                //Close current instance.
                enableDrawState = false;
                // This screen is turned off before GamePlay is added, so it neither updates nor
                // draws in the frame before update removes it.
                enableUpdateState = false;

                //Create new GamePlay Screen
                game1.AddState(new GamePlay(game1, Ldata));
                game1.MusicVolume = 0.0f;
            }
        }// End constructor.

        /// <summary>
        /// Gets the gamer saved game info
        /// </summary>
        public string getSavedGameFile(PlayerIndex playerIndex)
        {
            string savedGamePath = null;

            IAsyncResult result = null;
            game1.inputOne[(int)playerIndex].getGamerInfo();
            
            string filename = "OnlyLuck";

            // Wait for the user to choose a storage device, and retrieve it.
            bool BeginShow = false;
            // Busy-waits on the game thread until the storage selector finishes. The inner loop
            // spins while the Guide is open, so nothing else in the game runs until it closes.
            while (result == null || result.IsCompleted == false)
            {
                if (!Guide.IsVisible && !BeginShow)
                {
                    result = Guide.BeginShowStorageDeviceSelector(playerIndex, null, null);
                    BeginShow = true;
                }
                while (Guide.IsVisible) //Ignores input to game while guide is active.
                {
                }
            }
            if (result.IsCompleted)
            {
                
                // If storageDevice is null, then the user chose to cancel.
                StorageDevice storageDevice = Guide.EndShowStorageDeviceSelector(result);
                // A null device means the player cancelled. The method then returns null and the
                // constructor loads nothing.
                if (storageDevice != null && storageDevice.IsConnected)
                {
                    // Open a storage container.
                    StorageContainer container = storageDevice.OpenContainer("Corrupted");

                    // Get the path of the save game.
                    string savedGame = Path.Combine(container.Path, filename + ".xml");

                    // Check to see whether the save exists.
                    if (File.Exists(savedGame))
                    {
                        savedGamePath = savedGame;
                    }

                    container.Dispose();
                }

            }
            return savedGamePath;
        }//end getSavedGameFile()

        /// <summary>
        /// Shows the device selector a second time and blocks the same way. The path argument comes
        /// from the first call and is only read if it still exists.
        /// </summary>
        public List<PlayerData> getSaveData(string savedGame, PlayerIndex Player)
        {
            StorageDevice device = null;
            IAsyncResult result = null;
            List<PlayerData> playerInfoList = new List<PlayerData>();

            // Wait for the user to choose a storage device, and retrieve it.
            if (!Guide.IsVisible)
            {
                result = Guide.BeginShowStorageDeviceSelector(Player, null, null);
            }

            // If the Guide was already visible, result stays null and this loop never exits.
            while (result == null || !result.IsCompleted || Guide.IsVisible)
            {
            }

            device = Guide.EndShowStorageDeviceSelector(result);

            // Check to see whether the save exists.
            if (device != null && device.IsConnected)
            {
                // Open a storage container.
                StorageContainer container = device.OpenContainer("Corrupted");

                if (File.Exists(savedGame))
                {
                    FileStream fileStream = File.Open(savedGame, FileMode.Open, FileAccess.Read);
                    // File.Open either returns a stream or throws, so this check never fails. An
                    // exception from Deserialize skips Close and leaves the file open.
                    if (fileStream != null)
                    {
                        XmlSerializer serializer = new XmlSerializer(playerInfoList.GetType());
                        playerInfoList = (List<PlayerData>)serializer.Deserialize(fileStream);
                    }
                    fileStream.Close();
                }

                container.Dispose();
            }

            return playerInfoList;
        }

        public override void update(GameTime gametime)
        {
            game1.RemoveState(this);
            base.update(gametime);
        }

        
    }
}
