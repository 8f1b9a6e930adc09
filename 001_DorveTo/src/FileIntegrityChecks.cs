using System;
using System.Security.Cryptography.X509Certificates;
using DorveTo;
using Security.WinTrust;

internal class FileIntegrityChecks
{
  // Check the PEs signature
  public static bool CheckSignature(String filename, bool verifyTrust, ref String errorMsg)
  {
    bool result = false;
    bool trust = false;

    // No need to verify trust because we already done that for our running process or assembly so no gains but takes extra time
    if (verifyTrust)
    {
      WinVerifyTrustResult ret = IsWinVerifyTrust.VerifyFile(filename);
      // Any result other than WINTRUST_OK counts as untrusted, including revoked, unsigned or an
      // unreadable file.
      trust = ret == WinVerifyTrustResult.Success;

      if (!trust)
      {
        errorMsg = !trust ? $"Or, WinVerifyTrust not trusting {filename} {ret}" : string.Empty;
        return false;
      }     
    }

    // The certificate is read even when trust was skipped, so the name and issuer checks always
    // run.
    var cert = new X509Certificate2(X509Certificate.CreateFromSignedFile(filename));

    // Without verifyTrust, signing is taken as given and only the name and issuer checks decide.
    result = true;
    if (verifyTrust)
    {
      result = cert.Verify();
    }

    // The name and issuer checks run one after the other, so when both fail, errorMsg holds the
    // issuer message.
    if (result)
    {
      // Get the name of the subject from the certificate
      string name = cert.Subject;

      // Ensure the certificate belongs to the publisher
      if (!name.Contains("Quantum Lattice Multimedia Pty Ltd") && !name.Contains("QLM Internal"))
      {
        errorMsg = $"Or, Certificate404 does not contain QLMsys. {filename}";
        result = false;
      }

      // Contains matching means a listed CA name found anywhere in the issuer string is accepted.
      string issuer = cert.Issuer;

      // Ensure the certificate is issued by a trusted Certificate Authority
      if (!(issuer.Contains("Thawte Primary Root CA") ||
          issuer.Contains("GlobalSign Root CA") ||
              issuer.Contains("GlobalSign Extended Validation CA - SHA256 - G2") ||
                  issuer.Contains("USERTrust RSA Certification Authority") ||
                      issuer.Contains("Sectigo (formerly Comodo CA Limited) RSA Code Signing CA") ||
                          issuer.Contains("Sectigo Public Code Signing Root R45") ||
                              issuer.Contains("GlobalSign GCC R45 AATL 2020") ||
                                  issuer.Contains("GlobalSign GCC R6 AATL 2020") ||
                                      issuer.Contains("GlobalSign Code Signing Root R45") ||
                                          issuer.Contains("GlobalSign Root R45") ||
                                              issuer.Contains("GlobalSign Code Signing Root R45 2020 CA 1") ||
                                                  issuer.Contains("GlobalSign RSA4096 SHA256 2022 r3")))
      {
        errorMsg = $"Not a Code Signing certificate issued by certified Certificate Authority. {filename}";
        result = false;
      }
    }
    else
    {
      errorMsg = $"Or, Certificate has not been signed. {filename}";
      result = false;
    }

    return result;
  }
}
