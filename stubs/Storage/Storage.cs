// Stand-in for XNA 4.0's Microsoft.Xna.Framework.Storage, which MonoGame does not serve.
// The selector always chooses one device at once, and each container is a folder
// under the user's local application data, so saves outlive the program.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            IAsyncResult result = Task.FromResult(new StorageDevice());
            if (callback != null)
            {
                callback(result);
            }
            return result;
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }

        public bool IsConnected
        {
            get { return true; }
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                Environment.SpecialFolderOption.DoNotVerify), displayName);
            IAsyncResult result = Task.FromResult(new StorageContainer(folder));
            if (callback != null)
            {
                callback(result);
            }
            return result;
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return ((Task<StorageContainer>)result).Result;
        }
    }

    public class StorageContainer : IDisposable
    {
        #region Attributes
        private string m_folder;
        #endregion

        public StorageContainer(string folder)
        {
            m_folder = folder;
            Directory.CreateDirectory(m_folder);
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(m_folder, file));
        }

        public Stream OpenFile(string file, FileMode fileMode)
        {
            return File.Open(Path.Combine(m_folder, file), fileMode);
        }

        public Stream CreateFile(string file)
        {
            return File.Create(Path.Combine(m_folder, file));
        }

        public void Dispose()
        {
        }
    }
}
