// The licence viewer's command line: options given as "/name value", as the library reads its own
// (LicenseCheck: /activationKey, /computerKey).
namespace MelreRen
{
    internal static class QlmCommandLineOptionHelper
    {
        /// <summary>
        /// The value after "/name" (any case), looked for from index on; index then points past the
        /// value. Empty, with index unchanged, when the option is not found.
        /// </summary>
        internal static string GetCommandLineOption(string[] args, string name, ref int index)
        {
            for (int i = index; i < args.Length - 1; i++)
            {
                if (string.Compare(args[i], "/" + name, true) == 0)
                {
                    index = i + 2;
                    return args[i + 1];
                }
            }
            return string.Empty;
        }
    }
}
