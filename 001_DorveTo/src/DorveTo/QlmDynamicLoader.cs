/*
 * Finds a native protection library that matches the process architecture and makes its folder
 * visible to the DLL loader. When no copy exists on disk, it extracts the library from an embedded
 * resource instead. The constructor stores its flags in static fields, so all instances share
 * them. It then calls QlmLicense.initActctx and initTempPath, which gathers any failure text for
 * GetResolvedPath. initTempPath picks a base folder from the registry or from the assembly
 * location, and the two-argument system_QueryValueEnv checks the architecture subfolder, the
 * embedded resource and the base folder in turn. Extraction runs through the four- and
 * five-argument overloads, which write the file and register its folder.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Security.Permissions;
using Microsoft.Win32;

namespace DorveTo
{
    class QlmDynamicLoader
    {
        private static string _tempDirectory = string.Empty;
        /// <summary>
        /// Set when the extraction overloads either write the library or find it already present;
        /// the finalizer tries cleanup only when this is true.
        /// </summary>
        private static bool _createdTempDir = false;
        /// <summary>
        /// Collects failure text from initTempPath; it stays empty when the library was found
        /// without error.
        /// </summary>
        private static string _errorMessage = String.Empty;
        private static bool enableWin64 = true;
        private static bool enableWin32 = false;
        private static bool syncActivationKeyWithDll = false;
        /// <summary>
        /// When true, the four-argument system_QueryValueEnv returns false at once, so nothing is
        /// extracted.
        /// </summary>
        private static bool ignoreHasp32inWin64 = false;

        /// <summary>
        /// Overwrites the shared static flags, so the latest instance's arguments apply to every
        /// later lookup; the library search runs right away.
        /// </summary>
        public QlmDynamicLoader(bool enableWin64, bool enableWin32, bool UseActivationKeyInArchTempDir, bool ignoreKeyInWin32OnWin64)
        {
            QlmDynamicLoader.ignoreHasp32inWin64 = ignoreKeyInWin32OnWin64;
            QlmDynamicLoader.enableWin64 = enableWin64;
            QlmDynamicLoader.enableWin32 = enableWin32;
            QlmDynamicLoader.syncActivationKeyWithDll = UseActivationKeyInArchTempDir;
            QlmLicense.initActctx();
            initTempPath(out _errorMessage);
        }

        #region Cleanup

        /// <summary>
        /// Get the messages collected while the Protection API was loaded.
        /// </summary>
        /// <returns></returns>
        public String GetResolvedPath()
        {
            return _errorMessage;
        }

        /// <summary>
        /// Delete all files created by the dynamic loading
        /// </summary>
        ~QlmDynamicLoader()
        {
            // Cleanup is skipped unless the flag was set; any delete error is swallowed so the
            // finalizer does not throw.
            if (_createdTempDir)
            {
                try
                {
                    string path = _tempDirectory;
                    if (File.Exists(path))
                    {
                        File.Delete(_tempDirectory);
                    }
                }
                catch { }
            }
        }
        #endregion

        /// <summary>
        /// What is the registry path to resolve the active librairies.
        /// </summary>
        /// <returns>registry path</returns>
        private static string getRegistrySuffix()
        {
            Assembly fileAssembly = Assembly.GetExecutingAssembly();
            AssemblyName _name = fileAssembly.GetName();
            Version fileVersion = _name.Version;
            int major = fileVersion.Major;
            int minor = fileVersion.Minor;
            string regSuffix = string.Format("V{0}.{1}", major, minor);

            string processName = Process.GetCurrentProcess().ProcessName;
            // Lookup goes from most specific to least: a key named after the process, then the
            // versioned key, then the base PROTECTION key. The first non-empty filepath wins, and
            // null or empty is returned when none is set.
            string filePath = RegistryReader.getRegistryValue(Registry.LocalMachine, "SOFTWARE\\LorlaRia\\PROTECTION\\" + processName, "filepath");
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = RegistryReader.getRegistryValue(Registry.LocalMachine, "SOFTWARE\\LorlaRia\\PROTECTION\\" + regSuffix, "filepath");
                if (null == filePath || filePath.Length == 0)
                {
                    filePath = RegistryReader.getRegistryValue(Registry.LocalMachine, "SOFTWARE\\LorlaRia\\PROTECTION", "filepath");
                }
            }
            return filePath;
        }
        #region Utilities

        private static bool initTempPath(out String errorMsg)
        {
            bool ok = false;
            errorMsg = String.Empty;
            string defaultPath = getRegistrySuffix();
            if (string.IsNullOrEmpty(defaultPath))
            {
                // With no registry value, the folder of the executing assembly is used as the
                // base.
                defaultPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
            ok = system_QueryValueEnv(defaultPath, ref errorMsg);
            if (!ok)
            {
                try
                {
                    // Second attempt uses the CodeBase location, turned from a URI into an
                    // unescaped local path, which can differ from Location.
                    ok = system_QueryValueEnv(System.Uri.UnescapeDataString(new System.UriBuilder(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase)).Path), ref errorMsg);
                }
                catch (Exception ex)
                {
                    // An exception here replaces, rather than appends to, the text gathered by the
                    // first attempt.
                    errorMsg = String.Format("Unable to load the protection library: {0}", ex.Message);
                }
            }
            return ok;
        }

        private static void system_SetValueEnv(string path)
        {
            string value = Environment.GetEnvironmentVariable("QlmWorks");
            // Joins with a semicolon; if the variable was unset, the result starts with a leading
            // semicolon, so an unset value plus C:\lib gives ;C:\lib.
            value = value + ";" + path;
            Environment.SetEnvironmentVariable("QlmWorks", value);
            QlmLicense.WriteEntryLogIfDebug(EventLogEntryType.Information, 25, "QLMVIEWER", String.Format("Env QlmWorks : {0}", value));
        }

        private static bool system_QueryValueEnv(String i, ref String errorMsg)
        {
            bool ok = false;
            try
            {
                // Pointer size gives process bitness: 8 bytes yields 64 and selects
                // QlmLicense.x64Path, while 4 bytes yields 32 and selects the x86 subfolder.
                int bits = IntPtr.Size * 8;
                string resourceName = string.Empty;
                string libraryDir = string.Empty;
                if (bits == 64)
                {
                    resourceName = "";
                    libraryDir = Path.Combine(i, QlmLicense.x64Path);
                    QlmLicense.WriteEntryLogIfDebug(EventLogEntryType.Information, 5, "QLMVIEWER", QlmLicense.QLMLOG_WIN64_ENABLED);
                }
                else
                {
                    resourceName = "";
                    libraryDir = Path.Combine(i, "x86");
                    QlmLicense.WriteEntryLogIfDebug(EventLogEntryType.Information, 10, "QLMVIEWER", QlmLicense.QLMLOG_WIN64_DISABLED);
                }
                string fileName = Path.Combine(libraryDir, Constants.PROTECTEDFILENAME);
                // An existing copy in the architecture folder ends the search with true. If
                // SetDefaultDllDirectories returns IntPtr.Zero, the folder is added to QlmWorks
                // instead, and true is still returned.
                if (File.Exists(fileName))
                {
                    if (QlmLicense.SetDefaultDllDirectories(_tempDirectory) == IntPtr.Zero)
                    {
                        QlmLicense.WriteEntryLogIfDebug(EventLogEntryType.Error, 65, "QLMVIEWER", String.Format(QlmLicense.QLMLOG_CANNOT_SET_DLL_DIR, fileName));
                        system_SetValueEnv(libraryDir);
                    }
                    QlmLicense.WriteEntryLogIfDebug(EventLogEntryType.Information, 20, "QLMVIEWER", String.Format(QlmLicense.QLMLOG_LIBRARIE_FOUND, fileName));
                    return true;
                }

                Assembly ourAttachedLibraries = Assembly.GetExecutingAssembly();
                Stream DynamicLibrary = null;
                if (ourAttachedLibraries != null)
                {
                    // A null stream means no such resource, which leads to the base-folder check
                    // further down.
                    DynamicLibrary = ourAttachedLibraries.GetManifestResourceStream(resourceName);
                }
                else
                {
                    errorMsg += QlmLicense.QLMLOG_CANNOT_GET_EXECUTING;
                }

                if (null != DynamicLibrary)
                {
                    string defaultError = string.Empty;
                    string subDefaultError = string.Empty;
                    // Both branches make the same extraction call; its failure text is appended to
                    // errorMsg only when extraction did not succeed.
                    if (QlmDynamicLoader.syncActivationKeyWithDll)
                    {
                        if (!ok)
                        {
                            ok = system_QueryValueEnv(i, libraryDir, DynamicLibrary, ref defaultError);
                        }
                    }
                    else
                    {
                        ok = system_QueryValueEnv(i, libraryDir, DynamicLibrary, ref defaultError);
                    }
                    if (!ok)
                    {
                        errorMsg += defaultError + subDefaultError;
                    }
                    // The resource stream is closed here whether or not extraction succeeded.
                    DynamicLibrary.Close();
                }
                else
                {
                    // Without a resource, a copy directly in the base folder, not in the
                    // architecture subfolder, is accepted and added to QlmWorks.
                    fileName = Path.Combine(i, Constants.PROTECTEDFILENAME);

                    if (File.Exists(fileName))
                    {
                        system_SetValueEnv(i);
                        QlmLicense.WriteEntryLogIfDebug(EventLogEntryType.Information, 20, "QLMVIEWER", String.Format(QlmLicense.QLMLOG_LIBRARIE_FOUND, fileName));
                        return true;
                    }
                    errorMsg += QlmLicense.QLMLOG_DLL_NOT_FOUND;
                }
            }
            catch (Exception ex)
            {
                // Any exception is appended to the message, and the method returns false.
                errorMsg += ex.Message;
            }

            return ok;
        }
        /// <summary>
        /// Delete file
        /// </summary>
        /// <param name="file"></param>
        private static void tfile_DeleteIfExists(String file)
        {
            // Checks that the file exists first and ignores delete failures, such as a locked
            // file, so callers can go on.
            if (File.Exists(file))
            {
                try
                {
                    File.Delete(file);
                }
                catch { }
            }
        }

        private static bool system_QueryValueEnv(string directory, string libraryDir, Stream stream, ref string errorMsg)
        {
            bool ok = false;
            if (ignoreHasp32inWin64)
            {
                return false;
            }
            // Removes any copy in the base folder before extracting into the architecture folder.
            tfile_DeleteIfExists(Path.Combine(directory, Constants.PROTECTEDFILENAME));
            try
            {
                string filePath;
                // The arguments swap roles here: the architecture folder is the write target and
                // the base folder is the fallback. The result is also true when the file already
                // existed, so the flag does not prove a file was written.
                _createdTempDir = system_QueryValueEnv(libraryDir, directory, stream, out filePath, ref errorMsg);
                if (_createdTempDir)
                {
                    // Success needs both a written or existing file and a non-zero result from
                    // SetDefaultDllDirectories; a zero result replaces errorMsg with a formatted
                    // message.
                    if (QlmLicense.SetDefaultDllDirectories(filePath) == IntPtr.Zero)
                    {
                        errorMsg = String.Format(QlmLicense.QLMLOG_CANNOT_SET_DLL_DIR, libraryDir);
                    }
                    else
                    {
                        ok = true;
                    }
                }
            }
            catch (Exception ex)
            {
                errorMsg += ex.Message;
            }
            return ok;
        }

        private static bool system_QueryValueEnv(string directory, string fallbackDirectory, Stream stream, out string filePath, ref string errorMsg)
        {
            byte[] array = null;
            filePath = String.Empty;
            try
            {
                filePath = Path.Combine(directory, Constants.PROTECTEDFILENAME);
                // An existing file is reused without being overwritten, and true is returned with
                // filePath set.
                if (File.Exists(filePath))
                {
                    QlmLicense.WriteEntryLogIfDebug(EventLogEntryType.Information, 20, "QLMVIEWER", String.Format(QlmLicense.QLMLOG_LIBRARIE_FOUND, filePath));
                    return true;
                }
                if (!Directory.Exists(directory))
                {
                    try
                    {
                        // If the target folder cannot be created, the file goes into the fallback
                        // folder, and filePath is updated to match.
                        Directory.CreateDirectory(directory);
                    }
                    catch
                    {
                        directory = fallbackDirectory;
                        filePath = Path.Combine(directory, Constants.PROTECTEDFILENAME);
                    }
                }
                QlmLicense.WriteEntryLogIfDebug(EventLogEntryType.Information, 30, "QLMVIEWER", String.Format(QlmLicense.QLMLOG_DYNAMIC_CREATE, filePath));
                // File.Create truncates any existing file. The loop copies in 4096-byte chunks
                // until Read returns 0; for example, a 10,000-byte resource could arrive as 4096,
                // 4096 and 1808.
                using (Stream fileStream = File.Create(filePath))
                {
                    array = new byte[4096];
                    int readFromResourceDllSize;
                    while ((readFromResourceDllSize = stream.Read(array, 0, 4096)) >= 1)
                    {
                        fileStream.Write(array, 0, readFromResourceDllSize);
                    }
                }
                _createdTempDir = true;
                return true;
            }
            catch (Exception ex)
            {
                // Any IO or stream error is appended and false is returned; filePath still names
                // the target, which may hold a partly written file.
                errorMsg += ex.Message;
            }

            return false;
        }

        #endregion
    }
}
