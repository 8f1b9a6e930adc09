/*
 * Holds DLL-loading options in static fields shared by every instance, and finds, writes and
 * removes a DLL file on disk. The constructor overwrites those fields and then calls Initialize,
 * so the last instance built sets the options for all of them. ExtractDll copies a stream into a
 * file under a given folder, and falls back to a root folder when the first folder cannot be
 * created. BuildPlatformDllPath and ReadInstallFolder work out folder paths, the latter from
 * LocalMachine registry values.
 */
using System;
using System.Runtime.Versioning;
using System.IO;
using System.Reflection;
using DorveTo;
using Microsoft.Win32;

internal partial class DllLoader
{
    const string DynamicLoaderName = "QlmDynamicLoader";
    private static string dllFolder = string.Empty;
    /// <summary>
    /// Set only after ExtractDll has copied a whole stream into a new file; a file that already
    /// exists leaves it unchanged.
    /// </summary>
    private static bool dllExtracted = false;
    private static string loadedDllPath;
    private static bool loadDllFromMemory;
    private static bool registrationFreeAssembly = false;
    private static bool favorLoadDllFromMemory = false;
    private static bool disableExtractDllToDisk = false;

    /// <summary>
    /// Assigns the static options before Initialize runs, so Initialize sees this instance's
    /// values; loadedDllPath is reset to empty on every construction.
    /// </summary>
    [SupportedOSPlatform("windows")]
    public DllLoader(bool _loadDllFromMemory, bool _registrationFreeAssembly, bool _favorLoadDllFromMemory, bool _disableExtractDllToDisk)
    {
        registrationFreeAssembly = _registrationFreeAssembly;

        loadedDllPath = string.Empty;
        loadDllFromMemory = _loadDllFromMemory;
        favorLoadDllFromMemory = _favorLoadDllFromMemory;
        disableExtractDllToDisk = _disableExtractDllToDisk;

        Initialize();
    }

    /// <summary>
    /// Backed by a static field, so every instance reports the same path.
    /// </summary>
    public string DllPath
    {
        get
        {
            return loadedDllPath;
        }
    }

    private static string BuildPlatformDllPath(string dllPath)
    {
        int emptyFlag;
        bool isEmpty = StringEmptyChecker.IsNullOrWhiteSpace(dllPath);
        string result;
        if (isEmpty)
        {
            emptyFlag = 0;
        }
        else
        {
            emptyFlag = 1;
        }
        // Null or whitespace input gives an empty string rather than a combined path.
        if (emptyFlag == 0)
        {
            result = string.Empty;
        }
        else
        {
            // For example, lei() returning 8 gives 64 and selects the first name; any other
            // result, such as 4 giving 32, selects the second.
            int bits = SingletonHolder392.lei() * 8;
            if (bits == 64)
            {
                result = SelfHolder477.jqn(dllPath, StringTable.GetErrorMessage(11926));
            }
            else
            {
                result = SelfHolder477.jqn(dllPath, StringTable.GetErrorMessage(11786));
            }
        }
        return result;
    }

    [SupportedOSPlatform("windows")]
    private static string ReadInstallFolder()
    {
        string text = SlotHolder423.qmk(SlotHolder420.qme());
        Version version = SelfHolder350.jgt(SelfHolder348.jgp(Assembly.GetExecutingAssembly()));
        // majorMinor is formatted from two parts of the executing assembly's version and is used
        // only if the first lookup finds nothing.
        string majorMinor = MessageFormatter2.hzk(StringTable.GetErrorMessage(11467), (object)cez.nra(version), (object)cfa.nrc(version));
        string text2 = SelfHolder478.jqp(Registry.LocalMachine, MessageAppender.iec(StringTable.GetErrorMessage(11689), text), StringTable.GetErrorMessage(11539));
        // Each later lookup runs only when the previous one returned null or whitespace, and each
        // reads the same value name under a different LocalMachine key.
        if (StringEmptyChecker.IsNullOrWhiteSpace(text2))
        {
            text2 = SelfHolder478.jqp(Registry.LocalMachine, MessageAppender.iec(StringTable.GetErrorMessage(11689), majorMinor), StringTable.GetErrorMessage(11539));
            if (StringEmptyChecker.IsNullOrWhiteSpace(text2))
            {
                text2 = SelfHolder478.jqp(Registry.LocalMachine, StringTable.GetErrorMessage(11512), StringTable.GetErrorMessage(11539));
            }
        }
        // Returns whatever the last lookup gave, which can be null or whitespace when all three
        // fail.
        return text2;
    }

    [SupportedOSPlatform("windows")]
    private static bool TryLoadDll(out string errorMessage)
    {
        // Always reports failure with an empty message, whatever the static options are.
        errorMessage = string.Empty;
        bool result = false;
        return result;
    }

    private static void UpdateSearchPath(string isLicensePath)
    {
        // Reads a value by name, passes it through hzs together with isLicensePath, stores the
        // result back under the same name and then passes it to jxx.
        String text = SelfHolder338.jfv(StringTable.GetErrorMessage(9080));
        text = ComputerKeyFormatter.hzs(text, StringTable.GetErrorMessage(9077), isLicensePath);
        duz.qwy(StringTable.GetErrorMessage(9080), text);
        SelfHolder573.jxx(4, 25, StringTable.GetErrorMessage(9075), MessageFormatter.hyi(StringTable.GetErrorMessage(8976), text));
    }

    private static void DeleteDll(string dllPath)
    {
        bool exists = SelfHolder518.jtr(dllPath);
        int existsFlag;
        if (exists)
        {
            existsFlag = 0;
        }
        else
        {
            existsFlag = 1;
        }
        // existsFlag 0 means the file exists, and deletion is tried only then; any exception from
        // juf is swallowed, so a failed delete is silent.
        if (existsFlag == 0)
        {
            try
            {
                SelfHolder525.juf(dllPath);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// errorMessage is ref, so failures add to what the caller already collected; dllPath is set
    /// even when false is returned.
    /// </summary>
    [SupportedOSPlatform("windows")]
    private static bool ExtractDll(string isLicensePath, string rootFolder, Stream stm, out string dllPath, ref string errorMessage)
    {
        bool written;
        bool result = written = false;
        dllPath = string.Empty;
        try
        {
            dllPath = SelfHolder477.jqn(isLicensePath, StringTable.GetErrorMessage(8799));
            bool exists = SelfHolder518.jtr(dllPath);
            int existsFlag;
            if (exists)
            {
                existsFlag = 0;
            }
            else
            {
                existsFlag = 1;
            }
            // A file that already exists is logged and counted as written, without being
            // overwritten or compared with stm.
            if (existsFlag == 0)
            {
                SelfHolder573.jxx(4, 20, StringTable.GetErrorMessage(8729), MessageFormatter.hyi(StringTable.GetErrorMessage(8644), dllPath));
                written = true;
            }
            else
            {
                bool folderMissing = !SelfHolder332.jfj(isLicensePath);
                int missingFlag;
                if (folderMissing)
                {
                    missingFlag = 0;
                }
                else
                {
                    missingFlag = 1;
                }
                if (missingFlag == 0)
                {
                    bool createFailed = false;
                    try
                    {
                        Directory.CreateDirectory(isLicensePath);
                    }
                    catch (Exception)
                    {
                        createFailed = true;
                    }
                    // Only a folder that is missing and cannot be created causes the switch to
                    // rootFolder; the file name stays the same and only its folder changes.
                    if (createFailed)
                    {
                        isLicensePath = rootFolder;
                        dllPath = SelfHolder477.jqn(isLicensePath, StringTable.GetErrorMessage(8799));
                    }
                }
                SelfHolder573.jxx(4, 30, StringTable.GetErrorMessage(8729), MessageFormatter.hyi(StringTable.GetErrorMessage(8546), dllPath));
                Stream stream = SelfHolder312.jdv(dllPath);
                try
                {
                    // Copies in 4096-byte chunks until iwb returns less than 1; a 10000-byte
                    // stream takes reads of 4096, 4096 and 1808, then one returning 0.
                    byte[] array = new byte[4096];
                    for (; ; )
                    {
                        int bytesRead = SelfHolder211.iwb(stm, array, 0, 4096);
                        if (bytesRead < 1)
                        {
                            break;
                        }
                        SelfHolder511.jtd(stream, array, 0, bytesRead);
                    }
                }
                finally
                {
                    if (stream != null)
                    {
                        ((IDisposable)stream).Dispose();
                    }
                }
                // Reached only when the loop ends without an exception, so a partial copy leaves
                // both dllExtracted and the result false.
                dllExtracted = true;
                written = true;
            }
            result = written;
        }
        catch (System.Exception ex)
        {
            // Any exception, including one from opening the output file, makes the method return
            // false with the formatted exception text appended.
            errorMessage = MessageAppender.iec(errorMessage, ExceptionFormatter.ibq(ex));
        }
        return result;
    }

    /// <summary>
    /// Runs once before first use and sets loadDllFromMemory to true, unlike its field default;
    /// every constructor call then overwrites all of these values.
    /// </summary>
    static DllLoader()
    {
        loadDllFromMemory = true;
        loadedDllPath = string.Empty;
        registrationFreeAssembly = false;
        dllExtracted = false;
        favorLoadDllFromMemory = false;
        disableExtractDllToDisk = false;
    }
}
