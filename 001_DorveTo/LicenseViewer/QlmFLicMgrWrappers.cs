// The managers that the licence viewer opens for each store type: the library's floating licence
// managers, for the viewer's own node. The library's managers know no network instance, window or
// database name, so those arguments are not used.
using System;
using DorveTo;

namespace MelreRen
{
    /// <summary>
    /// The XML seat file's manager, for this computer's node; the file is given to
    /// QlmFloatingLicenseMgrHelper.OpenLicenseDatabase.
    /// </summary>
    public class QlmFLicMgrCLWrapper : QlmFloatingLicenseMgr
    {
        public QlmFLicMgrCLWrapper(string connectionString, string netInstance)
        {
        }
    }

    /// <summary>
    /// The database's manager (OLE DB, Windows only), for the node of the computer named.
    /// </summary>
    public class QlmFLicMgrDBWrapper : QlmFloatingLicenseMgrDb
    {
        public QlmFLicMgrDBWrapper(string connectionString, IntPtr owner, string dbName, string netInstance, string machineName)
            : base(new QlmLicense(true, false), machineName)
        {
        }
    }
}
