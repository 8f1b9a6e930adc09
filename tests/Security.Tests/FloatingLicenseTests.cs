using System;
using System.IO;
using System.Threading.Tasks;
using DorveTo;
using EvmeVia;
using Xunit;

namespace Security.Tests
{
    // The XML seat file manager and the start-up validator over QlmLicense. No test constructs
    // QlmFloatingLicenseMgrDb: Mono has no OLE DB.
    public class FloatingLicenseTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own directory, which Dispose removes.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "floating-" + Guid.NewGuid().ToString("N"));
        readonly string db;
        readonly QlmLicense license = new QlmLicense(false);
        readonly string key;

        public FloatingLicenseTests()
        {
            Directory.CreateDirectory(dir);
            db = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".xml");
            new IsCrypto().GenerateKeyPair(out string privateKey, out string publicKey);
            license.DefineProduct(7, "Demo", 1, 0, "encryption key", "{" + Guid.NewGuid() + "}");
            license.PrivateKey = privateKey;
            license.PublicKey = publicKey;
            // With duration -1 the key keeps its permanent type; a duration would turn it into the
            // trial form.
            key = license.CreateLicenseKeyEx5(DateTime.MinValue, -1, 1, ELicenseType.PermanentFloatingActivation, null, "0:5");
        }

        public void Dispose()
        {
            // A read-only seat file left by a test could stop the recursive delete, so its
            // attributes are cleared first.
            foreach (string file in Directory.GetFiles(dir))
                File.SetAttributes(file, FileAttributes.Normal);
            Directory.Delete(dir, true);
        }

        QlmFloatingLicenseMgr Open(string node)
        {
            var manager = new QlmFloatingLicenseMgr(node, license);
            // The error text goes to the assert, so a failed open shows its cause.
            Assert.True(manager.InitializeDb(db, string.Empty, false, out _, out string error), error);
            return manager;
        }

        [Fact]
        public void SeatFileIsCreatedRegisteredOnOpenAndRefusedWhenMissingOrReadOnly()
        {
            var manager = new QlmFloatingLicenseMgr("node1", license);
            // Even with the third argument true, a missing seat file is refused and the error
            // names its path.
            Assert.False(manager.InitializeDb(db, string.Empty, true, out _, out string error));
            Assert.Contains(db, error);

            manager.CreateFloatingLicenseFile(db);
            Assert.True(manager.InitializeDb(db, string.Empty, true, out bool registered, out error), error);
            // registered stays false because the new file holds no licence yet.
            Assert.False(registered);
            // Registering the file records the computer that holds it.
            Assert.Contains(Environment.MachineName, File.ReadAllText(db));

            // A seat file that cannot be written is refused too, again naming its path.
            File.SetAttributes(db, FileAttributes.ReadOnly);
            Assert.False(manager.InitializeDb(db, string.Empty, false, out _, out error));
            Assert.Contains(db, error);
        }

        // Registration is written under hidden names that the reader does not look for, and no key
        // of this key engine decodes (hidden number formats): activation ends at the licence check.
        [Fact]
        public void ActivationOfTwoNodesOnOneSeatEndsAtTheLicenceCheck()
        {
            new QlmFloatingLicenseMgr("node1", license).CreateFloatingLicenseFile(db);
            QlmFloatingLicenseMgr node1 = Open("node1"), node2 = Open("node2");
            // Registration itself succeeds; the failure only comes at activation.
            Assert.True(node1.RegisterLicense(key, string.Empty, "PC-1"));

            Assert.Equal(QlmActivationStatus.InvalidLicense, node1.ActivateFloatingLicense("node1", out string message));
            Assert.NotEmpty(message);
            Assert.Equal(QlmActivationStatus.InvalidLicense, node2.ActivateFloatingLicense("node2", out _));
            Assert.Equal(QlmActivationStatus.NotActivated, node1.IsFloatingLicenseActivated("node1", out _));
            Assert.False(node1.ReleaseFloatingLicense("node1", out message));
            Assert.Contains("node1", message);
            Assert.Equal(0, node1.GetNumberOfRegisteredNodes());
            Assert.False(node1.ValidateLicense(out int total, out int active, out _));
            // After a failed validation both counts are -1.
            Assert.Equal(new[] { -1, -1 }, new[] { total, active });

            // A seat file that carries the keys, as CreateFloatingLicenseFile writes them, takes
            // them to the key check.
            File.WriteAllText(db, $"<Floating DatabasePath=\"{db}\" activationKey=\"{key}\" computerID=\"PC-1\"><Information /></Floating>");
            var manager = new QlmFloatingLicenseMgr("node1", license);
            Assert.True(manager.InitializeDb(db, string.Empty, false, out bool registered, out _));
            Assert.True(registered);
            Assert.Equal(key, manager.GetActivationKey());
            Assert.Equal(QlmActivationStatus.InvalidLicense, manager.ActivateFloatingLicense("node1", out message));
            // The message is exactly the key check's own result for this computer ID.
            Assert.Equal(license.ValidateLicenseEx(key, "PC-1"), message);
        }

        [Fact]
        public void OfflineModeIsKeptPerNodeForAtMostTheLicencesOfflineDuration()
        {
            new QlmFloatingLicenseMgr("node1", license).CreateFloatingLicenseFile(db);
            QlmFloatingLicenseMgr node1 = Open("node1"), node2 = Open("node2");

            // With no offline duration allowed, offline mode ends at once.
            Assert.True(node1.SetOfflineMode(true, out _));
            Assert.True(node1.IsOffline(out bool wasOffline, out _));
            // The offline state comes back in wasOffline.
            Assert.False(wasOffline);

            // The 600 requested below is more than this limit of 60. Offline mode still turns on,
            // but for at most the licence's duration.
            license.FloatingLicenseMaxOfflineDuration = 60;
            Assert.True(node1.SetOfflineModeEx(true, 600, out _));
            Assert.True(node1.IsOffline(out wasOffline, out _));
            Assert.True(wasOffline);
            // Offline mode belongs to the node that set it. node2 shares the file but is not
            // offline.
            Assert.False(node2.IsOffline(out wasOffline, out _));
            Assert.False(wasOffline);

            Assert.True(node1.SetOfflineMode(false, out _));
            Assert.True(node1.IsOffline(out wasOffline, out _));
            Assert.False(wasOffline);
        }

        [Fact]
        public void ASecondManagerWaitsWhileAnotherNodeHoldsTheSeatFilesLock()
        {
            new QlmFloatingLicenseMgr("node1", license).CreateFloatingLicenseFile(db);
            QlmFloatingLicenseMgr node2 = Open("node2");
            // The lock file lies beside the seat file; its name is the token of a hidden string.
            string lockFile = Path.Combine(dir, "s15683");
            // The lock's content gives the holding node and the UTC time it was taken.
            File.WriteAllText(lockFile, "node1@" + DateTime.UtcNow);

            Task<bool> register = Task.Run(() => node2.RegisterLicense(key, string.Empty, "PC-2"));
            // After 500 ms the registration is still waiting on the lock.
            Assert.False(register.Wait(500));
            File.Delete(lockFile);
            // Once the lock is gone it goes ahead, and it removes its own lock afterwards, as the
            // last assert checks.
            Assert.True(register.Wait(10000));
            Assert.True(register.Result);
            Assert.False(File.Exists(lockFile));
        }

        [Fact]
        public void ValidateLicenseAtStartupReadsTheStoredKeysAndEndsAtTheKeyCheck()
        {
            license.StoreKeysLocation = EStoreKeysTo.EFile;
            license.StoreKeysOptions = EStoreKeysOptions.EStoreKeysPerUser;
            // Key files go under the test directory, which Dispose removes.
            license.StoreKeysCommonDataFolder = dir;
            license.EncryptionAlgorithm = QlmEncryptionAlgorigthm.Aes;
            var validator = new QlmFloatingLicenseValidator(license);
            bool needsActivation = true;
            string message = null;

            // With no stored keys the check fails, does not ask for activation and leaves an empty
            // message.
            Assert.False(validator.ValidateLicenseAtStartup("PC-1", ref needsActivation, ref message));
            Assert.False(needsActivation);
            Assert.Equal(string.Empty, message);

            Assert.True(license.StoreKeysEx2(key, string.Empty, string.Empty, out _, out _, out _));
            Assert.False(validator.ValidateLicenseAtStartup("PC-1", ref needsActivation, ref message));
            Assert.Equal(key, validator.ActivationKey);
            Assert.Equal(license.ValidateLicenseEx(key, "PC-1"), message);
            Assert.False(validator.IsEvaluation);

            validator.DeleteKeys();
            string ak = null, ck = null;
            // After DeleteKeys, ReadKeys finds nothing.
            Assert.False(license.ReadKeys(ref ak, ref ck));
        }
    }
}
