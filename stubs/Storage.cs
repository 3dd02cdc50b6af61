// Stand-in for the Xbox 360 storage of XNA 3.1 (Microsoft.Xna.Framework.Storage): one storage device, always
// connected. A container is a folder under the user's data folder: <name>/AllPlayers for the shared device,
// <name>/Player1..4 for a player's, created on first use. DeviceChanged is never raised.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        private PlayerIndex? player;

        public StorageDevice(PlayerIndex? player)
        {
            this.player = player;
        }

        public bool IsConnected { get { return true; } }

        public static event EventHandler<EventArgs> DeviceChanged;

        public StorageContainer OpenContainer(string titleName)
        {
            string folder = player == null ? "AllPlayers" : "Player" + ((int)player + 1);
            return new StorageContainer(this, System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                titleName, folder));
        }
    }

    public class StorageContainer : IDisposable
    {
        public StorageDevice StorageDevice;
        public string Path;
        public bool IsDisposed;

        public StorageContainer(StorageDevice device, string path)
        {
            StorageDevice = device;
            Path = path;
            Directory.CreateDirectory(path);
        }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
