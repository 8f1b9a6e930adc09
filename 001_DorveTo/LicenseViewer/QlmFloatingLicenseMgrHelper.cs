// What the licence viewer screen asks of the store it shows, done with the calls of the library's
// floating licence managers (QlmFloatingLicenseMgr for the XML seat file, QlmFloatingLicenseMgrDb
// for a database).
using System;
using DorveTo;

namespace MelreRen
{
    internal static class QlmFloatingLicenseMgrHelper
    {
        /// <summary>
        /// Opens the store at the connection string (for the XML store, the seat file's path);
        /// selected tells whether a licence is registered in it. The library asks no questions, so
        /// the window is not used.
        /// </summary>
        internal static bool OpenLicenseDatabase(IQlmFloatingLicenseMgr manager, string connectionString, IntPtr owner, bool registerDb, ref bool selected, ref string errorMessage)
        {
            return ((QlmFloatingBase)manager).InitializeDb(connectionString, string.Empty, registerDb, out selected, out errorMessage);
        }

        /// <summary>
        /// The stores keep no update sequence, so it stays as given; the count is the store's
        /// registered nodes.
        /// </summary>
        internal static void GetUpdateSequence(IQlmFloatingLicenseMgr manager, ref int updateSequence, ref int licenseCount, ref string updateInfo)
        {
            licenseCount = ((QlmFloatingBase)manager).GetNumberOfRegisteredNodes();
        }

        /// <summary>
        /// The activated licences, one row a seat in the first table. The XML store gives the seats'
        /// elements without their parent: they are put back under one.
        /// </summary>
        internal static string LoadLicenses(IQlmFloatingLicenseMgr manager, ref string errorMessage)
        {
            string licenses = manager.GetActivatedLicenses(out errorMessage);
            return manager is QlmFloatingLicenseMgr && licenses.Length > 0 ? "<Licenses>" + licenses + "</Licenses>" : licenses;
        }

        /// <summary>
        /// Takes the node out of offline mode, as the node itself does (SetOfflineMode).
        /// </summary>
        internal static void ResetLicense(IQlmFloatingLicenseMgr manager, string id)
        {
            QlmFloatingBase store = (QlmFloatingBase)manager;
            string nodeName = store.NodeName;
            store.NodeName = id;
            store.SetOfflineModeEx(false, -1, out _);
            store.NodeName = nodeName;
        }

        internal static bool KillLicense(IQlmFloatingLicenseMgr manager, string id, ref string errorMessage)
        {
            return manager.ReleaseFloatingLicense(id, out errorMessage);
        }

        /// <summary>
        /// The store's word on the node's licence.
        /// </summary>
        internal static void PrintLicenseLog(IQlmFloatingLicenseMgr manager, string nodeName, ref string content)
        {
            manager.IsFloatingLicenseActivated(nodeName, out content);
        }
    }
}
