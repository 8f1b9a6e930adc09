using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;

namespace DorveTo {
	/// <summary>
	/// This class represents the Common File Store.
	/// The complete licensing data is stored in a named file in a common folder
	/// and is shared by all products on the machine.
	/// </summary>
	public class IsCommonStore {
		private const string mFileName = "IsCommonStore";

		/// <summary>Reads a textual data structure from named file located on common path
		/// <para>File contents are in unicode</para></summary>
		/// <param name="folder">The name of the folder containing the file</param>
		/// <param name="filename">The name of the data file</param>
		/// <returns>File contents as string</returns>
		public static string ReadData(string folder, string filename) {
			string RetVal = string.Empty;
			string errorMessage = string.Empty;
			// create is false, so reading never creates a folder or changes its ACL. Any message
			// from getFolder is discarded here.
			string commonDir = getFolder(folder, false, ref errorMessage);
			string path = getPath(commonDir, filename);

			//Read from the text file.
			try {
				// A missing file and a read error both give an empty string. Callers cannot tell
				// either case apart from an empty file.
				if (File.Exists(path)) {
					string fileContents = File.ReadAllText(path, Encoding.Unicode);
					QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Information, 90, "IsCommonStore",
						string.Format("Read file {0}:{1}", path, fileContents.Length));
					RetVal = fileContents;
				} else {
					QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Warning, 95, "IsCommonStore",
						string.Format("File not found {0}", path));
				}
			} catch (Exception ex) {
				QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Error, 5, "IsCommonStore",
					ex.ToString());
				RetVal = string.Empty;
			}
			return RetVal;
		} //ReadData

		/// <summary>Writes a textual data structure to a named file located on common path
		/// <para>File contents are in unicode</para></summary>
		/// <param name="folder">The name of the folder containing the file</param>
		/// <param name="filename">The name of the data file</param>
		/// <param name="data">The data that must be written into the file</param>
		/// <param name="errorMessage">The description of the encountered error</param>
		/// <returns>True=data written</returns>
		public static bool WriteData(string folder, string filename, string data, out string errorMessage) {
			bool RetVal = false;

			errorMessage = string.Empty;
			try {
				errorMessage = string.Concat(errorMessage, String.Format("folderExpr: {0}, filename: {1}", folder, filename));
				string commonDir = string.Empty;
				// getFolder reports its problems through commonDir rather than errorMessage, so
				// they are appended to errorMessage on the next line. The returned folder may be
				// the user-profile fallback rather than the common folder.
				string folderPath = getFolder(folder, true, ref commonDir);
				errorMessage = string.Concat(errorMessage, commonDir);
				string path = getPath(folderPath, filename);
				string fileMessage = string.Format("Store licensing data in directory [{0}]", path);
				QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Information, 85, "IsCommonStore", fileMessage);
				errorMessage = string.Concat(errorMessage, fileMessage);

				try {
					// WriteAllText replaces any existing file and writes UTF-16 with a byte order
					// mark, matching the encoding used by ReadData.
					File.WriteAllText(path, data, Encoding.Unicode);
					fileMessage = string.Format("Store licensing data in directory [{0}]", path);
					QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Information, 86, "IsCommonStore", fileMessage);
					// On cloud machines the built-in users get access rights on the file
					errorMessage = string.Concat(errorMessage, fileMessage);
					// Only on cloud machines do the built-in users get rights on the file after it
					// is written.
					if (QlmProductInfo.IsOnRdpSession()) {
						try {
							SetFileSecurity(path, getEveryoneIdentity(), FileSystemRights.ListDirectory
																												 | FileSystemRights.CreateFiles
																												 | FileSystemRights.AppendData
																												 | FileSystemRights.ReadExtendedAttributes
																												 | FileSystemRights.WriteExtendedAttributes
																												 | FileSystemRights.ExecuteFile
																												 | FileSystemRights.WriteAttributes
																												 | FileSystemRights.ReadAttributes
																												 | FileSystemRights.Delete
																												 | FileSystemRights.ReadPermissions
																												 | FileSystemRights.ChangePermissions
																												 , AccessControlType.Allow, ref errorMessage);
						} catch (Exception ex) {
							QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Error, 11, "IsCommonStore", ex.ToString());
							errorMessage = string.Concat(errorMessage, ex.ToString());
							// This retry with the broader Modify right runs only when the
							// fine-grained call throws out to this handler. Failures inside
							// SetFileSecurity are logged and appended there instead.
							SetFileSecurity(path, getEveryoneIdentity(), FileSystemRights.Modify, AccessControlType.Allow, ref errorMessage);
						}
					}
					// true means the file was written. A failure to set the ACL does not make the
					// result false.
					RetVal = true;
				} catch (Exception ex) {
					errorMessage = string.Concat(errorMessage, ex.ToString());
					QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Error, 10, "IsCommonStore", ex.ToString());
				}
			} catch (Exception ex) {
				// The outer handler adds the exception only to errorMessage without logging it,
				// and the result stays false.
				errorMessage = string.Concat(errorMessage, ex.ToString());
			}

			return RetVal;
		} //WriteData

		/// <summary>Deletes data structure with named file located on common path</summary>
		/// <param name="folder">Name of the folder containing the file</param>
		/// <param name="filename">Name of the data file</param>
		/// <param name="errorMessage">Description of the encountered error</param>
		/// <returns>True=no error occurred</returns>
		public static bool ClearData(string folder, string filename, out string errorMessage) {
			var RetVal = false;
			errorMessage = string.Empty;
			// create is true, so clearing may create the folder and, on cloud machines, set its
			// ACL. File.Delete does not throw for a file that does not exist, so deleting a
			// missing file still returns true.
			string commonDir = getFolder(folder, true, ref errorMessage);
			string path = getPath(commonDir, filename);
			try {
				File.Delete(path);
				RetVal = true;
			} catch (Exception ex) {
				errorMessage = ex.ToString();
				QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Error, 25, "IsCommonStore",
					ex.ToString());
			}
			return RetVal;
		} //ClearData

		/// <summary>Inserts/adds an access control entry (ACE) for the directory security descriptor using the specified security
		/// identifier, access mask and access control type.
		/// </summary>
		/// <param name="dInfo">The DirectoryInfo object representing the directory</param>
		/// <param name="identity">The name of account associated to AccessRule</param>
		/// <param name="Rights">The FileSystemRights (access rights) for directory access control entry</param>
		/// <param name="ControlType">AccessControlType.Allow/AccessControlType.Deny</param>
		private static void SetFileSecurity(DirectoryInfo dInfo, IdentityReference identity,
												 FileSystemRights Rights, AccessControlType ControlType,
												 ref string errorMessage) {
			try {
				DirectorySecurity DirSec = dInfo.GetAccessControl();
				// AddAccessRule merges the entry into the existing DACL. Existing entries are kept
				// and the rights are added on top.
				DirSec.AddAccessRule(new FileSystemAccessRule(identity, Rights, ControlType));
				dInfo.SetAccessControl(DirSec);
			} catch (Exception ex) {
				errorMessage = string.Concat(errorMessage, ex.ToString());
				QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Error, 15, "IsCommonStore", ex.ToString());
			}
		}

		/// <summary>fine tuned security rights by adding current or other user.
		/// notice: required on cloud, because the license file on Cloud seems to be readable only by administrator.
		/// </summary>
		private static void SetFileSecurity(string FileName, IdentityReference identity,
												 FileSystemRights Rights, AccessControlType ControlType,
												 ref string errorMessage) {
			try {
				FileInfo fileInfo = new FileInfo(FileName);
				var fSecurity = fileInfo.GetAccessControl();

				// The rule is added to the file's current security descriptor, not written as a
				// replacement for it.
				fSecurity.AddAccessRule(new FileSystemAccessRule(identity, Rights, ControlType));

				fileInfo.SetAccessControl(fSecurity);
			} catch (Exception ex) {
				errorMessage = string.Concat(errorMessage, ex.ToString());
				QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Error, 20, "IsCommonStore", ex.ToString());
			}
		}

		/// <summary>Gets the account of the built-in users group.
		/// The well known SID is required for different language versions of windows.</summary>
		private static IdentityReference getEveryoneIdentity() {
			// The built-in users group is resolved from its well-known SID. Its name differs
			// between Windows languages, so it cannot be looked up by name.
			SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
			// Translate turns the SID into the localized account name used by the access rule.
			IdentityReference ir = sid.Translate(typeof(NTAccount));
			return ir;
		}

		/// <summary>Gets the common folder; blank spaces in a relative folder name are replaced by underscores.
		/// A missing folder is created or looked up in the user profile.
		/// </summary>
		/// <param name="folder">expression</param>
		/// <param name="create">true=create os folder</param>
		/// <param name="errorMessage">error return</param>
		/// <returns>Path of the folder</returns>
		static string getFolder(string folder, bool create, ref string errorMessage) {
			DirectoryInfo dInfo = null;
			string path = string.Empty;
			// A rooted folder is used exactly as given; underscores replace spaces only in
			// relative names. For example, "My Product" becomes CommonApplicationData\My_Product.
			if (Path.IsPathRooted(folder)) {
				path = folder;
			} else {
				string commonPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				if (Directory.Exists(commonPath)) {
					QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Information, 71, "IsCommonStore", string.Format("'{0}' is commonPath", commonPath));
				} else {
					QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Warning, 72, "IsCommonStore", string.Format("'{0}' will be created for commonPath", commonPath));
				}
				path = System.IO.Path.Combine(commonPath, folder.Replace(' ', '_'));
			}

			// For a missing folder, create decides the outcome. Writing or clearing creates the
			// folder, while reading only looks for the profile fallback.
			if (!Directory.Exists(path)) {
				QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Warning, 75, "IsCommonStore", string.Format("Won't set ACL for username '{0}'", path));
				dInfo = null;
				if (create) {
					try {
						dInfo = Directory.CreateDirectory(path);
					} catch {
						// When the common folder cannot be created, the user-profile folder is
						// used instead. dInfo stays null in that case, so the cloud ACL below is
						// never applied to the fallback folder.
						path = getFolderEnv(folder, create, ref errorMessage);
					}
					if (QlmProductInfo.IsOnRdpSession()) {
						if (dInfo != null) {
							SetFileSecurity(dInfo, getEveryoneIdentity(), FileSystemRights.ListDirectory
																														| FileSystemRights.CreateFiles
																														| FileSystemRights.AppendData
																														| FileSystemRights.ReadExtendedAttributes
																														| FileSystemRights.WriteExtendedAttributes
																														| FileSystemRights.ExecuteFile
																														| FileSystemRights.WriteAttributes
																														| FileSystemRights.ReadAttributes
																														| FileSystemRights.Delete
																														| FileSystemRights.ReadPermissions
																														| FileSystemRights.ChangePermissions
																														, AccessControlType.Allow, ref errorMessage);
						}
					}
				} else {
					// When reading, the profile folder replaces the common path only if it already
					// exists. Otherwise the missing common path is returned, and the caller then
					// finds no file there.
					string envPath = getFolderEnv(folder, create, ref errorMessage);
					if (Directory.Exists(envPath)) {
						path = envPath;
					}
				}
			} else {
				// Add entry to DACL which allows the user to read/write
				// http://msdn.microsoft.com/en-us/library/system.security.accesscontrol.filesystemaccessrule.aspx
				DirectoryInfo directoryInfo = new DirectoryInfo(path);
				QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Information, 80, "IsCommonStore", string.Format("Change the security settings on directory [{0}]", path));
				// On cloud machines the users group gets rights on an existing folder on every
				// call. This means reads also update the ACL.
				if (QlmProductInfo.IsOnRdpSession()) {
					if (directoryInfo != null) {
						QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Information, 82, "IsCommonStore", string.Format("On Cloud change security settings on directory [{0}]", path));
						SetFileSecurity(directoryInfo, getEveryoneIdentity(), FileSystemRights.ListDirectory
																													| FileSystemRights.CreateFiles
																													| FileSystemRights.AppendData
																													| FileSystemRights.ReadExtendedAttributes
																													| FileSystemRights.WriteExtendedAttributes
																													| FileSystemRights.ExecuteFile
																													| FileSystemRights.WriteAttributes
																													| FileSystemRights.ReadAttributes
																													| FileSystemRights.Delete
																													| FileSystemRights.ReadPermissions
																													| FileSystemRights.ChangePermissions
																													, AccessControlType.Allow, ref errorMessage);
					}
				}
			}
			return path;
		} //getFolder

		/// <summary>Method to check whether the system folder is writable or not</summary>
		/// <remarks>Creates a temporary file in the directory, which is deleted on close.</remarks>
		public bool IsDirectoryWritable(string dirPath, bool throwIfFails = false) {
			try {
				// A buffer size of 1 keeps the probe minimal. DeleteOnClose removes the random
				// file when the using block ends, so nothing is left in the folder.
				using (FileStream fs = File.Create(Path.Combine(dirPath, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose)) { }
				return true;
			} catch {
				// With throwIfFails the original exception and stack are rethrown; otherwise any
				// failure just means not writable.
				if (throwIfFails) {
					throw;
				} else {
					return false;
				}
			}
		} //

		/// <summary>Creates missing directory, fallback in the user profile</summary>
		/// <param name="folder">The subfolder inside the user profile directory</param>
		/// <param name="create">true = Missing  directory will be created</param>
		/// <param name="errorMessage">Contains error message when the directory cannot be created</param>
		/// <returns>Local subdirectory</returns>
		static string getFolderEnv(string folder, bool create, ref string errorMessage) {
			string path = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
			// A blank folder name leaves the profile root itself as the candidate folder.
			if (!string.IsNullOrWhiteSpace(folder)) {
				path = Path.Combine(path, folder.Replace(' ', '_'));
			}
			// A folder that already exists under the user profile wins. Otherwise the folder is
			// placed under LocalApplicationData, with spaces replaced by underscores.
			if (!Directory.Exists(path)) {
				QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Information, 40, "IsCommonStore",
					string.Format("Path.IsPathRooted({0})=false", path));
				//Check that the environment would get local or roaming data
				path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
				if (string.IsNullOrWhiteSpace(path)) {
					// On Windows an empty LocalApplicationData is left as is. Only on other
					// systems is it retried without verifying, then built from the temp path.
					if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) {
						path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify);
						if (string.IsNullOrWhiteSpace(path)) {
							path = string.Concat(Path.GetTempPath(), "Local Settings\\Application Data");
							QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Information, 43, "IsCommonStore",
								string.Format("[{0}] environment is digital", path));
						} else {
							QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Information, 44, "IsCommonStore",
								string.Format("[{0}] environment is just a string", path));
						}
					}
				}
				// When no base path could be found, path stays empty and is not combined with the
				// folder name.
				if (!string.IsNullOrWhiteSpace(path)) {
					QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Information, 41, "IsCommonStore",
						string.Format("[{0}] ends with 'AppData\\Local'", path));
					path = Path.Combine(path, folder.Replace(' ', '_'));
				} else {
					QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Information, 42, "IsCommonStore",
							string.Format("qSys in env is not digital; can IO happen in ancestor?"));
				}
			} else {
				QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Information, 35, "IsCommonStore",
					string.Format("[{0}] exists", path));
			}
			// Failure to create the folder is logged and appended to errorMessage, and the path is
			// still returned.
			if (create) {
				try {
					Directory.CreateDirectory(path);
				} catch (Exception ex) {
					QlmLogging.QlmLogEvent.LogEvent(EventLogEntryType.Error, 65, "IsCommonStore", string.Format("{0}, {1}", path, ex.ToString()));
					errorMessage = string.Concat(errorMessage, ex.ToString());
				}
			}
			return path;
		} //getFolderEnv

		/// <summary>Gets full path to file</summary>
		/// <param name="folder"></param>
		/// <param name="filename"></param>
		/// <returns>Full path to File name</returns>
		static string getPath(string folder, string filename) {
			// Spaces in the file name become underscores, matching the folder rule. For example,
			// "Lic Data" is stored as "Lic_Data".
			return Path.Combine(folder, filename.Replace(' ', '_'));
		} //getPath
	} //IsCommonStore
} //DorveTo
