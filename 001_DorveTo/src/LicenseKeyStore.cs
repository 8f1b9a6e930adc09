using System;
using DorveTo;
using System.Security;

/// <summary>
/// Builds and caches the license key, and turns protected text back into plain text.
/// </summary>
class LicenseKeyStore
{

    private static System.Security.SecureString _productId;

    internal static System.Security.SecureString GetLicenseKey()
    {
        // Built once on first use and reused after, so the clock value is read only at that first
        // call.
        if (_productId == null)
        {
            _productId = SelfHolder562.jxb(StringTable.GetErrorMessage(12965),
                ComputerKeyFormatter.hzs(SelfHolder592.jzj(MachineKeyPart.nry()), SelfHolder592.jzj(ProductKeyPart.nsa()), SelfHolder592.jzj(UserKeyPart.nsc())),
                ClockProvider.ics());
        }
        return _productId;
    }

    internal static string ToPlainText(SecureString value)
    {
        IntPtr valuePtr = IntPtr.Zero;
        // The finally block runs even when reading fails, so the pointer from the first call is
        // always handed to the release call.
        try
        {
            valuePtr = SelfHolder563.jxd(value);
            return SelfHolder564.jxf(valuePtr);
        }
        finally
        {
            SelfHolder565.jxh(valuePtr);
        }
    }
}
