using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DorveTo;
using Microsoft.Win32;
using Xunit;

namespace Security.Tests
{
    public class StoresTests
    {
        /// <summary>
        /// Both types are looked up by name with no namespace and used through reflection.
        /// </summary>
        static readonly Type RegistryStore = typeof(IsStore).Assembly.GetType("LicenseRegistryStore");
        static readonly Type FileLockType = typeof(IsStore).Assembly.GetType("FileLock");

        static string NewTempFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "stores-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void IsolatedStorageStoresReadsBackAndClearsAKey()
        {
            // A unique name keeps entries from other runs in the same isolated store apart.
            string name = "tests-" + Guid.NewGuid().ToString("N") + ".lic";

            Assert.True(IsStore.WriteData(name, "AK;CK", EStoreKeysOptions.EStoreKeysPerUser, out bool user, out _, out _));
            Assert.True(user);
            Assert.Equal("AK;CK", IsStore.ReadData(name));

            Assert.True(IsStore.ClearData(name, EStoreKeysOptions.EStoreKeysPerUser, out _));
            Assert.Equal(string.Empty, IsStore.ReadData(name, false, false));
        }

        [Fact]
        public void CommonDataFileStoresReadsBackAndClearsAKey()
        {
            // Only the parent folder exists. The write has to create "My Product" itself.
            string folder = Path.Combine(NewTempFolder(), "My Product");

            Assert.True(IsCommonStore.WriteData(folder, "keys file", "AK;CK", out _));
            // Spaces in the file name become underscores; the text is UTF-16.
            Assert.Equal("AK;CK", File.ReadAllText(Path.Combine(folder, "keys_file"), System.Text.Encoding.Unicode));
            Assert.Equal("AK;CK", IsCommonStore.ReadData(folder, "keys file"));

            Assert.True(IsCommonStore.ClearData(folder, "keys file", out _));
            Assert.Equal(string.Empty, IsCommonStore.ReadData(folder, "keys file"));

            // Deleting the activation key alone keeps the computer key in the same file.
            var license = new QlmLicense(false) { GUID = Guid.NewGuid().ToString("B"), StoreKeysLocation = EStoreKeysTo.EFileCommonData, StoreKeysCommonDataFolder = folder };
            Assert.True(license.StoreKeysEx("AKA-4444", "CKA-4444", out _, out _, out _));
            Assert.True(license.DeleteKeysEx(true, false, false, false, out _));
            string activationKey = null, computerKey = null;
            Assert.True(license.ReadKeys(ref activationKey, ref computerKey));
            Assert.Equal(string.Empty, activationKey);
            Assert.Equal("CKA-4444", computerKey);
        }

        [Fact]
        public void RegistryStoreWritesTheKeyInTheUserHiveUnderTheOverridePath()
        {
            string root = @"Software\SecurityTests-" + Guid.NewGuid().ToString("N") + @"\";
            // The out values of SaveLicenseKey come back in args. Slot 5 must be true and slot 6
            // false after the call.
            object[] args = { "Product1", "AK;CK", EStoreKeysOptions.EStoreKeysPerUser, false, root, false, false, null };

            Assert.True((bool)RegistryStore.GetMethod("SaveLicenseKey").Invoke(null, args));
            Assert.True((bool)args[5]);
            Assert.False((bool)args[6]);

            // The key path is the override, the key name and the store's own suffix.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(root))
            {
                string sub = key.GetSubKeyNames().Single(n => n.StartsWith("Product1", StringComparison.OrdinalIgnoreCase));
                Assert.Equal("AK;CK", IsRegistryKey.GetStringValue(key, sub, ""));
            }
            // The cleanup goes through the library's own delete, and the test checks that the key
            // is gone.
            IsRegistryKey.DeleteKey(Registry.CurrentUser, root);
            Assert.Null(Registry.CurrentUser.OpenSubKey(root));
        }

        [Fact]
        public void FileLockKeepsASecondNodeOutUntilDisposed()
        {
            string lockFile = Path.Combine(NewTempFolder(), "floating.lock");
            // The FileLock constructor blocks while another node holds the lock. The first lock is
            // taken on this thread.
            var first = (IDisposable)Activator.CreateInstance(FileLockType, lockFile, "NODE1");

            // The second lock is taken on another task so the test can watch it wait. It must not
            // finish within 500 ms.
            Task<IDisposable> second = Task.Run(() => (IDisposable)Activator.CreateInstance(FileLockType, lockFile, "NODE2"));
            Assert.False(second.Wait(500));
            // The lock file names its holder, followed by '@'.
            Assert.StartsWith("NODE1@", File.ReadAllText(lockFile));

            first.Dispose();
            Assert.True(second.Wait(5000));
            Assert.StartsWith("NODE2@", File.ReadAllText(lockFile));
            second.Result.Dispose();
            // Disposing the last holder deletes the lock file.
            Assert.False(File.Exists(lockFile));
        }
    }
}
