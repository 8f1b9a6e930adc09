using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;
using DorveTo;
using EvmeVia;
using Microsoft.Win32;
using Xunit;

namespace Security.Tests
{
    public class QlmLicenseTests
    {
        static string SettingsFile => Path.Combine(ProgramTests.RepoRoot(), "002_BonusToolsLicenceManager", "support", "NORSAREL Bonus Tools 1.0.lw.xml");

        /// <summary>
        /// Each call makes a fresh key pair and a random GUID. A key from one product is therefore
        /// foreign to any other.
        /// </summary>
        static QlmLicense NewProduct()
        {
            new IsCrypto().GenerateKeyPair(out string privateKey, out string publicKey);
            var license = new QlmLicense(false);
            license.DefineProduct(7, "Demo", 1, 0, "encryption key", "{" + Guid.NewGuid() + "}");
            license.PrivateKey = privateKey;
            license.PublicKey = publicKey;
            return license;
        }

        [Fact]
        public void LoadSettingsDefinesTheProductOfTheShippedSettingsFile()
        {
            var license = new QlmLicense(false);
            license.LoadSettings(SettingsFile);

            Assert.Equal("NORSAREL Bonus Tools", license.ProductName);
            Assert.Equal(1, license.ProductID);
            Assert.Equal(1, license.MajorVersion);
            Assert.Equal(0, license.MinorVersion);
            Assert.Equal("{6A1C2F0E-3B7D-4E59-9C21-5D8E4F7A0B13}", license.GUID);
            Assert.Equal("http://127.0.0.1:8731/qlmservice.asmx", license.DefaultWebServiceUrl);
            Assert.Equal(EStoreKeysTo.EFileCommonData, license.StoreKeysLocation);
            Assert.False(string.IsNullOrEmpty(license.FloatingLicenseDbPath));
        }

        [Fact]
        public void SettingsWithoutAProductIDOrWithAPlainOneLeaveTheProductUndefined()
        {
            // Each pass reloads the shipped file. Removing ProductID or setting it to a plain "1"
            // must both give ProductID 0 and no GUID, while the unchanged file gives 1.
            foreach (string productID in new[] { null, "1" })
            {
                var doc = new XmlDocument();
                doc.Load(SettingsFile);
                XmlElement node = doc.DocumentElement["ProductID"];
                if (productID == null)
                    doc.DocumentElement.RemoveChild(node);
                else
                    node.InnerText = productID;

                var license = new QlmLicense(false);
                license.LoadSettings(doc);
                Assert.Equal(0, license.ProductID);
                Assert.Null(license.GUID);
            }
        }

        [Fact]
        public void KeysAreCreatedForTheDefinedProductAndForeignOrEmptyKeysAreInvalid()
        {
            QlmLicense license = NewProduct();
            // Creating a key sets the creating instance's status, so GetStatus reports Permanent
            // without a separate validation.
            string key = license.CreateLicenseKeyEx5(DateTime.MinValue, -1, 1, ELicenseType.PermanentActivation, null, "0:5");
            Assert.Equal('A', key[0]);
            Assert.Equal(ELicenseStatus.EKeyPermanent, license.GetStatus());

            QlmLicense other = NewProduct();
            // Another product with its own key pair must reject this key, and must also reject an
            // empty one.
            other.ValidateLicenseEx(key, string.Empty);
            Assert.False(other.IsValid());
            Assert.Equal(ELicenseStatus.EKeyInvalid, other.GetStatus());
            other.ValidateLicenseEx(string.Empty, string.Empty);
            Assert.Equal(ELicenseStatus.EKeyInvalid, other.GetStatus());

            // ComputerName binding gives the machine name, UserDefined gives ComputerIdentifier,
            // and None gives an empty string.
            Assert.Equal(Environment.MachineName, license.GetComputerID(ELicenseBinding.ComputerName));
            license.ComputerIdentifier = "PC-1";
            Assert.Equal("PC-1", license.GetComputerID(ELicenseBinding.UserDefined));
            Assert.Equal(string.Empty, license.GetComputerID(ELicenseBinding.None));
        }

        [Theory]
        [InlineData(EStoreKeysTo.EFile)]
        [InlineData(EStoreKeysTo.EFileCommonData)]
        public void StoredKeysAreReadBackAndGoneAfterDelete(EStoreKeysTo location)
        {
            QlmLicense license = NewProduct();
            license.StoreKeysLocation = location;
            license.StoreKeysOptions = EStoreKeysOptions.EStoreKeysPerUser;
            // A new folder per run keeps parallel runs and leftovers from sharing the keys file.
            license.StoreKeysCommonDataFolder = Path.Combine(Path.GetTempPath(), "qlmcore-" + Guid.NewGuid().ToString("N"));
            // As LoadSettings sets it: the common-data file is encrypted, the isolated store is not.
            license.EncryptionAlgorithm = QlmEncryptionAlgorigthm.Aes;

            Assert.True(license.StoreKeysEx2("AK-1", "CK-1", "user@example.com", out _, out _, out _));
            string ak = null, ck = null, email = null;
            Assert.True(license.ReadKeysEx(ref ak, ref ck, ref email));
            Assert.Equal(new[] { "AK-1", "CK-1", "user@example.com" }, new[] { ak, ck, email });

            // After the delete, ReadKeys returns false and neither ref holds any text.
            license.DeleteKeys();
            Assert.False(license.ReadKeys(ref ak, ref ck));
            Assert.Equal(string.Empty, ak + ck);
        }

        // Reading the registry back and deleting it rest on hidden key-path suffixes and on
        // advapi32 (Windows only); what the store writes does not.
        [Fact]
        public void RegistryStoreWritesTheKeysAsReadKeysExSplitsThem()
        {
            QlmLicense license = NewProduct();
            license.StoreKeysLocation = EStoreKeysTo.ERegistry;
            license.StoreKeysOptions = EStoreKeysOptions.EStoreKeysPerUser;
            // A unique root per run. The trailing backslash makes it a prefix that the store
            // extends with its own subkey.
            string root = @"Software\SecurityTests-" + Guid.NewGuid().ToString("N");
            license.OverrideKeyStoreRegistry = root + @"\";

            Assert.True(license.StoreKeysEx2("AK-1", "CK-1", "user@example.com", out bool user, out _, out _));
            Assert.True(user);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(root))
                Assert.Equal("AK-1;CK-1;user@example.com", IsRegistryKey.GetStringValue(key, key.GetSubKeyNames().Single(), ""));
            Registry.CurrentUser.DeleteSubKeyTree(root);
        }

        [Fact]
        public void ParseResultsReadsTheKeysOfASuccessAndTheErrorAndCodeOfARefusal()
        {
            var license = new QlmLicense(false);
            string message = null;
            ILicenseInfo info = new LicenseInfo();
            // A success has result OK, with the keys in avkey and pckey.
            Assert.True(license.ParseResults("<QuickLicenseManager><result>OK</result><avkey>AK-1</avkey><pckey>CK-1</pckey></QuickLicenseManager>", ref info, ref message));
            Assert.Equal(ReturnStatus.Success, info.Status);
            Assert.Equal("AK-1", info.ActivationKey);
            Assert.Equal("CK-1", info.ComputerKey);

            // A refusal has error and errorCode. The code is cast straight to EServerErrorCode,
            // and the message carries the error text.
            Assert.False(license.ParseResults("<QuickLicenseManager><error>Refused</error><errorCode>3</errorCode></QuickLicenseManager>", ref info, ref message));
            Assert.Equal(ReturnStatus.Error, info.Status);
            Assert.Equal("Refused", info.ErrorMessage);
            Assert.Equal((EServerErrorCode)3, info.ServerErrorCode);
            Assert.Contains("Refused", message);

            bool hasErrors = false;
            // ParseAllResults reads other element names (QlmLicenseResults, LicenseKey, Error)
            // than ParseResults.
            QlmLicense.ParseAllResults("<QlmLicenseResults><LicenseKey>AK-2</LicenseKey></QlmLicenseResults>", null, null, out string keys, ref hasErrors);
            Assert.Equal("AK-2", keys);
            Assert.False(hasErrors);
            ResultDataMgr refusal = QlmLicense.ParseAllResults("<QlmLicenseResults><Error>Refused</Error></QlmLicenseResults>", null, null, out keys, ref hasErrors);
            Assert.True(hasErrors);
            Assert.Equal("Refused", refusal.ListItems[0].ItemValue);
        }

        [Fact]
        public void SignedLicenseFileIsReadAndAChangedOneFails()
        {
            string privateKey, publicKey;
            using (var rsa = new RSACryptoServiceProvider(1024))
            {
                // ToXmlString(true) includes the private parameters; ToXmlString(false) gives only
                // the public ones.
                privateKey = rsa.ToXmlString(true);
                publicKey = rsa.ToXmlString(false);
            }
            // The type is looked up by name with no namespace. If the name changes, GetType
            // returns null and CreateInstance throws.
            Type signerType = typeof(QlmLicense).Assembly.GetType("RsaXmlSigner");
            string signed;
            using (var signer = (IDisposable)Activator.CreateInstance(signerType))
            {
                // The property named Modulus is given the whole private-key XML.
                signerType.GetProperty("Modulus").SetValue(signer, privateKey);
                signed = (string)signerType.GetMethod("SignXml").Invoke(signer, new object[] { "<QuickLicenseManager><avkey>AK-1</avkey><pckey>CK-1</pckey></QuickLicenseManager>", false });
            }
            var license = new QlmLicense(false) { RsaPublicKey = publicKey };
            string file = Path.GetTempFileName();
            try
            {
                Assert.True(license.ValidateSignature(signed, publicKey, out _));
                File.WriteAllText(file, signed);
                ILicenseInfo info = license.ReadLicenseFile(file, "PC-1", out string error);
                Assert.NotEqual(ReturnStatus.Error, info.Status);
                Assert.Equal("AK-1", info.ActivationKey);

                // Changing one value inside the signed text must fail verification, giving status
                // Error and a message.
                File.WriteAllText(file, signed.Replace("AK-1", "AK-2"));
                info = license.ReadLicenseFile(file, "PC-1", out error);
                Assert.Equal(ReturnStatus.Error, info.Status);
                Assert.NotEmpty(error);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
