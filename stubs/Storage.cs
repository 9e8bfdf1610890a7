// Stand-in for XNA's storage device and containers (Microsoft.Xna.Framework.Storage), which MonoGame lacks:
// one device, picked at once, and each container a real folder:
// $BUREAU_SAVE_DIR/<container> if that variable is set, else <LocalApplicationData>/Bureau/<container>.
using System;
using System.IO;
using Bureau.Stubs;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return Completed(new StorageDevice(), callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((StandInAsyncResult)result).value;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string root = Environment.GetEnvironmentVariable("BUREAU_SAVE_DIR");
            if (string.IsNullOrEmpty(root))
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Bureau");
            return Completed(new StorageContainer(Path.Combine(root, displayName)), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((StandInAsyncResult)result).value;
        }

        static IAsyncResult Completed(object value, AsyncCallback callback, object state)
        {
            StandInAsyncResult result = new StandInAsyncResult(value, callback, state);
            result.Complete();
            // The callback runs inside the Begin call, before it returns, and no picker is ever
            // shown. In XNA the device selector can show a picker, and the result comes later.
            if (callback != null) callback(result);
            return result;
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        readonly string folder;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(folder, file));
        }

        public Stream OpenFile(string file, FileMode fileMode)
        {
            return File.Open(Path.Combine(folder, file), fileMode);
        }

        public Stream CreateFile(string file)
        {
            return File.Create(Path.Combine(folder, file));
        }

        public void DeleteFile(string file)
        {
            File.Delete(Path.Combine(folder, file));
        }

        /// <summary>
        /// An empty body: every file is written straight into the folder, so disposing has nothing
        /// to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
