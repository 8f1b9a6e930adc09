using System;
using System.Globalization;
using Microsoft.Win32;
using System.Runtime.Versioning;

namespace DorveTo
{
	/// <summary>
	/// "IsRegistryKey" provides a class 
	/// to get and set values in the Registry.
	/// </summary>
	public class IsRegistryKey
	{
        private const string ClassName = "IsRegistryKey";

        private const string TagPrefix = "&#";

        public IsRegistryKey()
		{
		}

        /// <summary>
        /// Set a value in the registry
        /// </summary>
        /// <param name="topkey">Registry top key</param>
        /// <param name="subkey">Registry subkey</param>
        /// <param name="name">Name</param>
        /// <param name="keyValue">Value</param>
        /// <returns>success or failure</returns>
        [SupportedOSPlatform("windows")]
        public static bool SetValue(RegistryKey topkey, string subkey, string name, object keyValue)
		{
			try
			{
				// Opens the subkey, or creates it when it is missing, with write access to the
				// whole subtree.
				RegistryKey key = topkey.CreateSubKey(subkey, RegistryKeyPermissionCheck.ReadWriteSubTree);
				if (key != null)
				{
					return SetValue(key, name, keyValue);
				}
			}
			catch (System.Security.SecurityException)
			{
				return false;
			}
			catch (System.UnauthorizedAccessException)
			{
				return false;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Set a value in the registry
		/// </summary>
		/// <param name="key">Key</param>
		/// <param name="name">Name</param>
		/// <param name="keyValue">Value</param>
		/// <returns>success or failure</returns>
		[SupportedOSPlatform("windows")]
		public static bool SetValue(RegistryKey key, string name, object keyValue)
		{
			// Returns false for a null value or when the write throws; nothing is written then.
			bool bSuccess = false;

			if (keyValue != null)
			{
				try
				{
					// A boolean is stored as an int, so true becomes 1 and false becomes 0;
					// GetBoolValue reads it back through Convert.ToBoolean.
					if (keyValue.GetType().ToString() == "System.Boolean")
					{
						int iValue = Convert.ToInt32(keyValue);

						key.SetValue(name, iValue);

						bSuccess = true;
					}
					else
					{
						key.SetValue(name, keyValue);

						bSuccess = true;
					}
				}
				catch (System.Security.SecurityException)
				{
				}
				catch (System.UnauthorizedAccessException)
				{
				}
				catch
				{
				}
			}

			return bSuccess;

		}

		/// <summary>
		/// Get a value from the registry
		/// </summary>
		/// <param name="topkey">Registry top key</param>
		/// <param name="subkey">Registry subkey</param>
		/// <param name="name">Registry name</param>
		/// <returns>The value</returns>
		[SupportedOSPlatform("windows")]
		public static object GetValue(RegistryKey topkey, string subkey, string name)
		{
			// Read-only open. A missing subkey gives null rather than an exception.
			RegistryKey key = topkey.OpenSubKey(subkey, false);

			if (key != null)
			{
				return GetValue(key, name);
			}

			return null;
		}

		/// <summary>
		/// Get a value from the registry
		/// </summary>
		/// <param name="key">Key</param>
		/// <param name="name">Registry name</param>
		/// <returns>The value</returns>
		[SupportedOSPlatform("windows")]
		public static object GetValue(RegistryKey key, string name)
		{
			return key.GetValue(name);
		}

		/// <summary>
		/// Get a string value from the registry.
		/// </summary>
		/// <param name="rkey">Registry top key</param>
		/// <param name="regKey">Registry subkey</param>
		/// <param name="valueName">Registry name</param>
		/// <returns>The string value</returns>
		[SupportedOSPlatform("windows")]
		public static string GetStringValue(RegistryKey rkey, string regKey, string valueName)
		{
			try
			{
				RegistryKey key = rkey.OpenSubKey(regKey);

				if (key != null)
				{
					return GetStringValue(key, valueName);
				}
			}
			catch
			{
			}

			// A missing subkey or any exception gives an empty string, never null.
			return string.Empty;
		}

		/// <summary>
		/// Get a string value from the registry.
		/// </summary>
		/// <param name="key">Key</param>
		/// <param name="name">Registry name</param>
		/// <returns>The value</returns>
		[SupportedOSPlatform("windows")]
		public static string GetStringValue(RegistryKey key, string name)
		{
			string strRetVal = string.Empty;

			strRetVal = (string)GetValue(key, name);

			// A missing value becomes an empty string, so callers need no null check.
			if (strRetVal == null)
			{
				strRetVal = string.Empty;
			}

			return strRetVal;
		}

		/// <summary>
		/// Get a string value under a key of the current user's hive (off Windows, the registry
		/// the runtime keeps for the user). Empty when absent.
		/// </summary>
		public static string GetStringValue(string regKey, string valueName)
		{
			return GetStringValue(Registry.CurrentUser, regKey, valueName);
		}

		/// <summary>
		/// Store a string value under a key of the current user's hive, creating the key. On
		/// failure the reason is put in errorMessage and false is returned.
		/// </summary>
		public static bool StoreData(string regKey, string valueName, string data, ref string errorMessage)
		{
			try
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regKey))
				{
					key.SetValue(valueName, data);
				}
				return true;
			}
			catch (Exception ex)
			{
				errorMessage = ex.Message;
				return false;
			}
		}

		/// <summary>
		/// Get an int value from the registry.
		/// </summary>
		/// <param name="topkey">Registry top key</param>
		/// <param name="subkey">Registry subkey</param>
		/// <param name="name">Registry name</param>
		/// <param name="nDefault">Default value</param>
		/// <returns>The value</returns>
		[SupportedOSPlatform("windows")]
		public static int GetIntValue(RegistryKey topkey, string subkey, string name, int nDefault)
		{
			RegistryKey key = topkey.OpenSubKey(subkey);

			if (key != null)
			{
				return GetIntValue(key, name, nDefault);
			}

			return nDefault;
		}

		/// <summary>
		/// Get an int value from the registry.
		/// </summary>
		/// <param name="key">Key</param>
		/// <param name="name">Registry name</param>
		/// <param name="nDefault">Default value</param>
		/// <returns>The value</returns>
		[SupportedOSPlatform("windows")]
		public static int GetIntValue(RegistryKey key, string name, int nDefault)
		{
			int nRetVal = nDefault;

			object objValue = GetValue(key, name);
			if (objValue != null)
			{
				// Only a value stored as an int passes this cast.
				nRetVal = (int)objValue;
			}
			else
			{
				nRetVal = nDefault;
			}

			return nRetVal;
		}

		/// <summary>
		/// Get an int value from the registry.
		/// </summary>
		/// <param name="key">Key</param>
		/// <param name="name">Registry name</param>
		/// <returns>The value</returns>
		[SupportedOSPlatform("windows")]
		public static int GetIntValue(RegistryKey key, string name)
		{
			return GetIntValue(key, name, 0);
		}

		/// <summary>
		/// Get a boolean value from the registry.
		/// </summary>
		/// <param name="topkey">Registry top key</param>
		/// <param name="subkey">Registry subkey</param>
		/// <param name="name">Registry name</param>
		/// <param name="bDefault">Default value</param>
		/// <returns>The value</returns>
		[SupportedOSPlatform("windows")]
		public static bool GetBoolValue(RegistryKey topkey, string subkey, string name, bool bDefault)
		{
			RegistryKey key = topkey.OpenSubKey(subkey);

			if (key != null)
			{
				return GetBoolValue(key, name, bDefault);
			}

			return bDefault;
		}

		/// <summary>
		/// Get a boolean value from the registry.
		/// </summary>
		/// <param name="key">Key</param>
		/// <param name="name">Registry name</param>
		/// <param name="bDefault">Default value</param>
		/// <returns>The value</returns>
		[SupportedOSPlatform("windows")]
		public static bool GetBoolValue(RegistryKey key, string name, bool bDefault)
		{
			bool bRetVal = bDefault;

			object objValue = GetValue(key, name);
			if (objValue != null)
			{
				bRetVal = Convert.ToBoolean(objValue);
			}

			return bRetVal;
		}

		/// <summary>
		/// Delete a value from the registry.
		/// </summary>
		/// <param name="topkey">Registry top key</param>
		/// <param name="subkey">Registry subkey</param>
		/// <param name="name">Registry Name</param>
		[SupportedOSPlatform("windows")]
		public static void Delete(RegistryKey topkey, string subkey, string name)
		{
			RegistryKey key = topkey.OpenSubKey(subkey, true);

			if (key != null)
			{
				// The subkey is opened writable because the delete needs write access.
				key.DeleteValue(name);
			}
		}

		/// <summary>
		/// Delete a key from the registry.
		/// </summary>
		/// <param name="topkey">Registry top key</param>
		/// <param name="subkey">Registry subkey</param>
		[SupportedOSPlatform("windows")]
		public static void DeleteKey(RegistryKey topkey, string subkey)
		{
			// Deletes the subkey and everything below it only when it exists, so a missing key is
			// not an error.
			if ((topkey != null) && (topkey.OpenSubKey(subkey, false) != null))
			{
				topkey.DeleteSubKeyTree(subkey);
			}
		}

		/// <summary>
		/// Turns a registry value into text by its runtime type. An int gets the "&amp;#" prefix,
		/// so 42 becomes "&amp;#42". Bytes become hex and a string array becomes newline-ended
		/// lines. Null or any other type gives an empty string.
		/// </summary>
		public static string ConvertToString(object oValue)
		{
			string strRetVal = string.Empty;

			string valueKind = "System.String";

			if (oValue != null)
			{
				valueKind = oValue.GetType().ToString();
			}

			if (valueKind == "System.Int32")
			{
				valueKind = "REG_SZ";

				if (oValue != null)
				{
					strRetVal = "&#" + oValue;
				}
			}
			else if (valueKind == "System.String")
			{
				valueKind = "REG_SZ";

				if (oValue != null)
				{
					strRetVal = oValue.ToString();
				}
			}
			else if (valueKind == "System.Byte[]")
			{
				valueKind = "REG_BINARY";

				strRetVal = ConvertBinaryToString(oValue);
			}
			else if (valueKind == "System.String[]")
			{
				valueKind = "REG_SZ";

				strRetVal = ConvertMultiStringToString(oValue);
			}

			return strRetVal;
		}

		/// <summary>
		/// Two uppercase hex digits per byte, for example {0x0A, 0xFF} gives "0AFF"; an empty array
		/// gives an empty string.
		/// </summary>
		public static string ConvertBinaryToString(object oValue)
		{
			string strRetVal = string.Empty;

			byte[] bData;
			int nSize; 
			int i;
			string s;

			bData = (byte[])oValue;
			nSize = bData.Length;

			for (i = 0; i < nSize; i++)
			{
				s = bData[i].ToString("X2");
				strRetVal += s;
			}

			return strRetVal;
		}

		/// <summary>
		/// Reverses ConvertBinaryToString by reading two hex digits per byte, so "0AFF" gives
		/// {0x0A, 0xFF}. Text shorter than two characters gives null.
		/// </summary>
		public static byte[] ConvertStringToBinary(string strValue)
		{
			int i, x;
			string s;
			int nSize = strValue.Length;

			if (nSize < 2)
			{
				return null;
			}

			byte[] bData= new byte[nSize / 2];

			x = 0;
			for (i = 0; i < nSize; i+=2)
			{
				s = strValue.Substring(i, 2);

				int d = int.Parse(s, NumberStyles.AllowHexSpecifier);

				bData[x] = Convert.ToByte(d);

				x = x + 1;
			}

			return bData;
		}

		/// <summary>
		/// Every element ends with "\n", including the last, so {"a","b"} gives "a\nb\n".
		/// </summary>
		public static string ConvertMultiStringToString(object oValue)
		{
			string strRetVal = string.Empty;

			Array values;
			int i;

			values = (Array)oValue;

			for (i = 0; i < values.Length; i++)
			{
				strRetVal = strRetVal + values.GetValue(i) + "\n";
			}

			return strRetVal;
		}

		/// <summary>
		/// Only text ended by "\n" is kept, so "a\nb" gives {"a"}. An empty line such as the middle
		/// of "a\n\nb\n" leaves a null entry in that slot.
		/// </summary>
		public static object ConvertStringToMultiString(string strValue)
		{
			int nCount = 0;
			int nPos = 0;
			int nCur = 0;
			string sCur;

			// The first pass counts the newlines to size the array before the second pass fills
			// it.
			while ((nPos = strValue.IndexOf("\n", nPos)) != -1)
			{
				nCount++;
				nPos++;
			}

			Array values = Array.CreateInstance(typeof(string), nCount);

			nCount = 0;
			nPos = 0;
			nCur = 0;

			while ((nPos = strValue.IndexOf("\n", nPos)) != -1)
			{
				sCur = strValue.Substring(nCur, nPos - nCur);

				nPos = nPos + "\n".Length;

				nCur = nPos;

				if (sCur.Length > 0)
				{
					values.SetValue(sCur, nCount);
				}

				nCount++;
			}

			return values;
		}
	}
}
