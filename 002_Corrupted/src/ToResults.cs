using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO;
using System.Xml.Serialization;
using MyDataTypes;
using Microsoft.Xna.Framework.Storage;

namespace Corrupted
{
    /// <summary>
    /// Hidden screen: loads saved progress from the chosen storage device into both players, then
    /// opens the level 4 success screen.
    /// </summary>
    class ToResults : GameScreen
    {
        public ToResults(Game1 g1) : base(g1)
        {
                string savedGame = null;
                List<PlayerData> gameLoaded = new List<PlayerData>();

                // Get the name of the file to load
                Microsoft.Xna.Framework.PlayerIndex Player = new Microsoft.Xna.Framework.PlayerIndex();
                Player = PlayerIndex.One;
                // Player One's storage choice is used for both players.
                savedGame = getSavedGameFile(Player);


                if (savedGame != null)  //if there is a saved file
                {
                    // read the saved game file and all values
                    gameLoaded = getSaveData(savedGame, Player);  //get the player's data

                    if (gameLoaded.Count > 0)
                    {
                        // Both player units load the first saved entry.
                        game1.playerUnits[0].Load(gameLoaded[0]);
                        game1.playerUnits[1].Load(gameLoaded[0]);

                        // The screen stays in the list but is hidden and not updated, so the
                        // results screen shows on its own.
                        enableDrawState = false; //so that the user cannot see it
                        enableUpdateState = false; //so that the updates won't be called

                        //add the succeeded level 4 screen
                        game1.AddState(new SucceedLevel(game1, 500, 4));
                        game1.LastLevelName = @"Levels//level0//levelData";
                    }
                }
        }

        /// <summary>
        /// This method is used to read the saved file, if there is one
        /// </summary>
        /// <param name="playerIndex"> </param>
        /// <returns></returns>
        public string getSavedGameFile(PlayerIndex playerIndex)
        {
            // Set a default return value for the file name
            string savedGame = null;

            // create a result object and reference it locally
            IAsyncResult result = null;

            // get the gamer info
            game1.inputOne[(int)playerIndex].getGamerInfo();

            // Name of the save file
            string fileName = "OnlyLuck";

            // Create a bool that we can use to tell If we have shown the device sleector
            // so that we only do it once
            bool deviceSelectorShown = false;

            // Blocks until the device selector finishes; the selector opens only once, even if the
            // guide was visible at first.
            while (result == null || !result.IsCompleted)
            {
                // If the guide is not visible and the selector has not been shown yet
                if (!Guide.IsVisible && !deviceSelectorShown)
                {
                    result = Guide.BeginShowStorageDeviceSelector(playerIndex, null, null);
                    deviceSelectorShown = true;
                }

                // wait until the guide is hide, i.e. the user is selected
                // a storage device
                do { } while (Guide.IsVisible);
            }

            // get our device
            if (result.IsCompleted)
            {
                // Device is null if the selector was cancelled; a missing file gives null, so the
                // caller skips loading.
                StorageDevice device = Guide.EndShowStorageDeviceSelector(result);

                // make sure the device is not null
                if (device != null && device.IsConnected)
                {
                    // open up a container and check for a file
                    StorageContainer container = device.OpenContainer("Corrupted");

                    // assemble the full filepath
                    string filepath = Path.Combine(container.Path, fileName + ".xml");
                    // The full path is returned only if the file exists.
                    if (File.Exists(filepath))
                    {
                        // set the file name as the return value
                        savedGame = filepath;
                    }

                    // close the container
                    container.Dispose();
                }
            }
            return savedGame;
        }

        /// <summary>
        /// This method is used to open and read the information from the saved file
        /// </summary>
        /// <param name="savedGame"> </param>
        /// <param name="Player"> </param>
        /// <returns></returns>
        public List<PlayerData> getSaveData(string savedGame, PlayerIndex Player)
        {
            // Create a storage device object
            StorageDevice device = null;

            // create a result and reference it locally
            IAsyncResult result = null;

            // Stays empty when no device or file is found, and the caller then loads nothing.
            List<PlayerData> SavedPlayer = new List<PlayerData>();

            // check to see that the device selector is visible, if not
            // start the device selector
            if (!Guide.IsVisible)
                result = Guide.BeginShowStorageDeviceSelector(Player, null, null);

            // wait until the user choose the device
            do { } while (result == null || (!result.IsCompleted) || Guide.IsVisible);

            // get the result of the operation
            device = Guide.EndShowStorageDeviceSelector(result);

            // open a container
            StorageContainer container = null;
            if (device != null)
                container = device.OpenContainer("Corrupted");

            // check to be sure that there is a connected device
            // and we found the file
            if (device != null && device.IsConnected && File.Exists(savedGame))
            {
                // open the file
                FileStream fileStream = File.Open(savedGame, FileMode.Open, FileAccess.Read);

                // if the filestream is not null
                if (fileStream != null)
                {
                    // The file must hold an XML list of PlayerData; bad content makes Deserialize
                    // throw.
                    XmlSerializer serializer = new XmlSerializer(typeof(List<PlayerData>));

                    SavedPlayer = (List<PlayerData>)serializer.Deserialize(fileStream);
                }
                // close the fileStream
                fileStream.Close();
                
            }
            if (container != null)
                container.Dispose();

            // return the values from the file
            return SavedPlayer;

        }

        /// <summary>
        /// Removes itself on its first update.
        /// </summary>
        public override void update(GameTime gametime)
        {
            game1.RemoveState(this);
            base.update(gametime);
        }
    }
}
