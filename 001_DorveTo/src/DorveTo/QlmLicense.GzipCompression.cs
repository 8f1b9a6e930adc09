using System;
using System.Text;
using System.Management;
using System.Security.Cryptography;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Xml;

namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        /// <summary>
        /// Read an entire stream into the buffer, growing it as needed, and returns the count of bytes loaded.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="buffer"></param>
        /// <returns></returns>
        private static int ReadGzipIntoBuffer(GZipStream stream, ref byte[] buffer)
        {
            int offset = 0;
            int totalRead = 0;
            int capacity = buffer.Length;
            int currentRead = 0;
            bool enough = false;
            while (true)
            {
                currentRead = stream.Read(buffer, offset, 100);
                enough = currentRead == 0;
                if (enough)
                {
                    break;
                }
                offset += currentRead;
                totalRead += currentRead;
                if (totalRead + 100 >= capacity)
                {
                    capacity *= 2;
                    Array.Resize(ref buffer, capacity);
                }
            }
            return totalRead;
        }

        /// <summary>
        /// Return a dataset from an xml DiffGram string.
        /// </summary>
        /// <param name="dataSet"></param>
        /// <returns></returns>
        private DataSet ParseXmlToDataSet(string dataSet)
        {
            NameTable nt = new System.Xml.NameTable();
            XmlNamespaceManager manager = new XmlNamespaceManager(nt);
            manager.AddNamespace("", "urn:schemas-microsoft-com:xml-diffgram-v1");

            XmlParserContext context = new XmlParserContext(null, manager, null, XmlSpace.None);
            XmlTextReader tr = new XmlTextReader(dataSet, XmlNodeType.Document, context);
            tr.XmlResolver = null;
            DataSet ds = new DataSet();
            ds.ReadXml(tr, XmlReadMode.Auto);
            return ds;
        }

        /// <summary>
        /// Copies bytes into a character array and returns it as a string.
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private string BytesToUnicodeString(byte[] bytes)
        {
            char[] chars = new char[bytes.Length / 2];

            Array.Copy(bytes, 0, chars, 0, bytes.Length);
            string rval = new String(chars);
            return rval;
        }

        /// <summary>
        /// Stream casting between Read/Write streams.
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dest"></param>
        private void CopyStreamInChunks(Stream src, Stream dest)
        {
            byte[] buffer = new Byte[4096];
            int size;
            while ((size = src.Read(buffer, 0, buffer.Length)) != 0)
            {
                dest.Write(buffer, 0, size);
            }
        }

        /// <summary>
        /// Decompress a GZIP file into the output file.
        /// </summary>
        /// <param name="inputFile"></param>
        /// <param name="outputFile"></param>
        private void DecompressFile(string inputFile, string outputFile)
        {
            using (System.IO.FileStream myStream = File.OpenRead(inputFile))
            {
                using (FileStream outputStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write))
                {
                    using (var deflateStream = new GZipStream(myStream, CompressionMode.Decompress))
                    {
                        deflateStream.CopyTo(outputStream);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the string held in a GZipped byte array.
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        internal string DecompressBytesToString(byte[] bytes)
        {
            using (MemoryStream outputStream = new MemoryStream(bytes))
            {
                using (MemoryStream inputStream = new MemoryStream())
                {
                    using (var deflateStream = new GZipStream(outputStream, CompressionMode.Decompress))
                    {
                        CopyStreamInChunks(deflateStream, inputStream);
                    }
                    return Encoding.UTF8.GetString(inputStream.ToArray());
                }
            }
        }

        /// <summary>
        /// Returns a GZipped byte array from a string.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private byte[] CompressStringToBytes(string str)
        {
            byte[] inputData = Encoding.UTF8.GetBytes(str);
            using (MemoryStream inputStream = new MemoryStream(inputData))
            {
                using (MemoryStream outputStream = new MemoryStream())
                {
                    using (var deflateStream = new GZipStream(outputStream, CompressionMode.Compress))
                    {
                        CopyStreamInChunks(inputStream, deflateStream);
                    }
                    return outputStream.ToArray();
                }
            }
        }

        /// <summary>
        /// When multibyte support is enabled, returns an encoded form of strings that are not single-byte.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private string DecodeIfMultibyte(string s)
        {
            if (enableMultibyte)
            {
                byte[] hexval = Encoding.UTF8.GetBytes(s);
                if (hexval.Length == s.Length)
                {
                    return s;
                }
                else
                {
                    return Convert.ToBase64String(hexval);
                }
            }
            else
            {
                return s;
            }
        }

        private bool IsLicenseValid
        {
            get
            {
                return true;
            }
        }

        private bool IsLicenseActive
        {
            get
            {
                return true;
            }
        }

        private bool HasPendingLicense()
        {
            return true;
        }

        private bool IsLicenseExpiredState()
        {
            return true;
        }

        public ELicenseEngineLibrary LicenseEngineLibrary
        {
            get
            {
                return licenseEngineLibrary;
            }
            set
            {
                licenseEngineLibrary = ELicenseEngineLibrary.DotNet;
            }
        }
    }
}
