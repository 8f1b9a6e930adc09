using System;
using System.Reflection;
using DorveTo;
using EvmeVia;
using IsLicenseNet;
using Microsoft.Win32;
using Xunit;

namespace Security.Tests
{
    public class KeyEngineTests
    {
        static LicenceManager DefineProduct(out string publicKey, string guid = "{00000000-0000-0000-0000-000000000001}")
        {
            new IsCrypto().GenerateKeyPair(out string privateKey, out publicKey);
            var lm = new LicenceManager();
            lm.DefineProduct(7, "Demo", 1, 0, "encryption key", guid);
            lm.PrivateKey = privateKey;
            lm.PublicKey = publicKey;
            return lm;
        }

        [Fact]
        public void SignatureVerifiesOnlyForItsMessageAndKey()
        {
            var crypto = new IsCrypto();
            crypto.GenerateKeyPair(out string privateKey, out string publicKey);
            // The second pair gives a public key that must not verify the first pair's signatures.
            crypto.GenerateKeyPair(out _, out string otherPublicKey);

            string signature = crypto.SignMessage("message", privateKey);

            Assert.True(crypto.VerifyMessage(signature, "message", publicKey));
            // Changing the case of one letter is enough to make verification fail.
            Assert.False(crypto.VerifyMessage(signature, "messagE", publicKey));
            Assert.False(crypto.VerifyMessage(signature, "message", otherPublicKey));
        }

        [Fact]
        public void CreatedKeyStartsWithItsTypeAndEndsWithACheckValueOfTheProductKey()
        {
            LicenceManager lm = DefineProduct(out string publicKey);
            new IsCrypto().GenerateKeyPair(out _, out string otherPublicKey);

            string key = lm.CreateLicenseKeyEx5(DateTime.MinValue, -1, 1, IsLicenseNet.ELicenseType.PermanentActivation, null, "0:5");
            // GetStatus reports the result of the last operation, here the permanent-key flag.
            Assert.Equal((int)ELicenseStatus.EKeyPermanent, lm.GetStatus());
            Assert.Equal('A', key[0]);
            // The last 16 characters sign the data before them with the product's private key.
            string data = key.Substring(0, key.Length - 16), check = key.Substring(key.Length - 16);
            Assert.True(new IsCrypto().VerifyMessage(check, data, publicKey));
            Assert.False(new IsCrypto().VerifyMessage(check, data, otherPublicKey));

            // A duration makes the activation type its trial form.
            Assert.Equal('B', lm.CreateLicenseKeyEx5(DateTime.MinValue, 30, 1, IsLicenseNet.ELicenseType.PermanentActivation, null, "")[0]);

            // Generic keys are refused unless allowed, and nothing is made without a private key.
            Assert.Equal(string.Empty, lm.CreateLicenseKeyEx3(DateTime.MinValue, -1, 1, IsLicenseNet.ELicenseType.PermanentGeneric, null, 0));
            // Status 8 follows each refused creation.
            Assert.Equal(8, lm.GetStatus());
            lm.PrivateKey = string.Empty;
            Assert.Equal(string.Empty, lm.CreateLicenseKeyEx(IsLicenseNet.ELicenseType.PermanentActivation, null));
            Assert.Equal(8, lm.GetStatus());
        }

        [Fact]
        public void EmptyGenericAndForeignKeysAreInvalid()
        {
            LicenceManager lm = DefineProduct(out _);
            string key = lm.CreateLicenseKeyEx5(DateTime.MinValue, -1, 1, IsLicenseNet.ELicenseType.PermanentActivation, null, "0:5");
            // Same default GUID but a new key pair, so only the signature check tells the two
            // products apart.
            LicenceManager other = DefineProduct(out _);

            // A feature is set first to show that a failed validation clears it back to 0.
            other.SetFeature(0, 5);
            Assert.False(other.ValidateLicenseEx(key, string.Empty, out string error));
            Assert.NotEmpty(error);
            Assert.Equal(8, other.GetStatus());
            Assert.False(other.IsValid());
            Assert.Equal(0, other.GetFeatures(0));
            // DaysLeft is -1 when no valid key is loaded.
            Assert.Equal(-1, other.DaysLeft);

            Assert.False(lm.ValidateLicense(string.Empty, out _));
            Assert.Equal(8, lm.GetStatus());
            // Changing only the type letter breaks the check value.
            Assert.False(lm.ValidateLicense("G" + key.Substring(1), out error));
            Assert.NotEmpty(error);
            Assert.False(lm.IsValid());
        }

        [Fact]
        public void FeatureIsEnabledOnlyWhenAllItsBitsAreSet()
        {
            var lm = new LicenceManager();
            // 6 has the bits 2 and 4 set.
            lm.SetFeature(0, 6);

            Assert.True(lm.IsFeatureEnabled(0, 2));
            Assert.True(lm.IsFeatureEnabled(0, 6));
            // 8 is not set. 3 needs bit 1, which is missing. Feature set 4 was never set.
            Assert.False(lm.IsFeatureEnabled(0, 8));
            Assert.False(lm.IsFeatureEnabled(0, 3));
            Assert.False(lm.IsFeatureEnabled(4, 2));
        }

        // Under the hidden number formats no key decodes, so the trial bookkeeping that follows
        // a decoded trial key is run directly.
        static bool RunTrial(LicenceManager lm, DateTime now, bool skipWrites = false)
        {
            lm.SimulatedDateTime = now;
            object[] args = { null, "BKEY", skipWrites, null };
            // The private method is looked up by name, so renaming it breaks this helper at run
            // time, not at compile time.
            return (bool)typeof(LicenceManager).GetMethod("ProcessDemoLicense", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lm, args);
        }

        [Fact]
        public void TrialDatesAreKeptInTheUserRegistry()
        {
            // The GUID is new on every run, so the registry key is unique, and finally deletes it.
            string guid = "{" + Guid.NewGuid() + "}";
            LicenceManager lm = DefineProduct(out _, guid);
            lm.Duration = 30;
            var first = new DateTime(2030, 1, 10, 12, 0, 0);
            try
            {
                Assert.True(RunTrial(lm, first, skipWrites: true));
                // With writes skipped, nothing is stored under the product GUID.
                Assert.Null(Registry.CurrentUser.OpenSubKey(guid));

                Assert.True(RunTrial(lm, first));
                // On the first run all 30 days of the 30-day duration are left.
                Assert.Equal(30, lm.DaysLeft);
                Assert.Equal(first, lm.InstallationDate);
                Assert.NotEmpty(IsRegistryKey.GetStringValue(guid, "InstalledDate1"));
                Assert.NotEmpty(IsRegistryKey.GetStringValue(guid, "LastDateRan"));

                // Past the size limit of the key list only the date is kept, under InstalledDate.
                string error = string.Empty;
                // 5000 characters push the key list past its size limit.
                Assert.True(IsRegistryKey.StoreData(guid, "InstalledDate1", new string('x', 5000), ref error));
                Assert.True(RunTrial(lm, first.AddDays(1)));
                Assert.True(RunTrial(lm, first.AddDays(4)));
                Assert.Equal(first.AddDays(1), lm.InstallationDate);
                // The date stored at day 1 becomes the installation date, so at day 4 there are 30
                // - 3 = 27 days left.
                Assert.Equal(27, lm.DaysLeft);

                // A clock set back beyond the grace day, and a run past the duration, both fail.
                Assert.False(RunTrial(lm, first.AddDays(2)));
                // The status is a set of flags, so only the tampered bit is checked.
                Assert.Equal((int)ELicenseStatus.EKeyTampered, lm.GetStatus() & (int)ELicenseStatus.EKeyTampered);
                // Day 31 is refused as expired.
                Assert.False(RunTrial(lm, first.AddDays(31)));
                Assert.Equal((int)ELicenseStatus.EKeyExpired, lm.GetStatus() & (int)ELicenseStatus.EKeyExpired);
            }
            finally
            {
                IsRegistryKey.DeleteKey(Registry.CurrentUser, guid);
            }
        }
    }
}
