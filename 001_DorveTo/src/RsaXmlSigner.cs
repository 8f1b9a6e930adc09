using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;


/// <summary>
/// Class that signs XML fragments with an RSA key and verifies the
/// signatures of signed XML fragments.
/// </summary>
internal class RsaXmlSigner : IDisposable
{
    private const string ComponentName = "QlmRsaCrypt";
    private const int Version  = 1;

    // This is the product name of the signer.
    private const string ProductName = "QLM";

    private string m_Modulus = string.Empty;
    private string m_Exponent = string.Empty;
    private int m_KeySize = 1024;
    private RSA rsa = null;


    // Based on the length of the key, we will pick a key size. 
    public static int ResolveKeySize (string prk)
    {
        int keySize;

        // Thresholds are on the character length of the key's text form, not on bits: a
        // 500-character string gives 2048 and an 800-character string gives 4096; 400 or fewer,
        // including an empty string, gives 1024. A null string throws.
        if (prk.Length > 700)
        {
            keySize = 4096;
        } 
        else if (prk.Length > 400)
        {
            keySize = 2048;
        } 
        else
        {
            keySize = 1024;
        }

        return keySize;
    }


    public RsaXmlSigner ()
    {
        InitKey (1024);
    }


    public RsaXmlSigner (int keySize)
    {
        InitKey (keySize);
    }


    private void InitKey (int keySize)
    {
        // The size is kept in m_KeySize and also set on the RSA object, which makes a fresh key of
        // that size until a key is loaded through the setters.
        m_KeySize = keySize;

        // Create the RSA crypto provider.
        rsa = RSA.Create ();

        // Set the key size for our RSA crypto provider.
        rsa.KeySize = keySize;
    }


    public void Dispose ()
    {
        if (rsa != null)
        {
            // Clear releases the key material; Dispose leaves rsa set, so calling it again calls
            // Clear again.
            rsa.Clear ();
        }
    }


    /// <summary>
    /// Property to explicitly set the rsa key from its xml representation
    /// </summary>
    public string Modulus
    {
        set
        {
            m_Modulus = value;
            // Although named Modulus, the value must be a full RSA key in XML form; FromXmlString
            // replaces the whole key, so a later Exponent assignment overrides this one.
            rsa.FromXmlString (value);
        }
    }


    /// <summary>
    /// Property to explicitly set the rsa key from its xml representation
    /// </summary>
    public string Exponent
    {
        set
        {
            m_Exponent = value;
            // Like Modulus, this replaces the whole key, so whichever setter ran last decides the
            // key in use.
            rsa.FromXmlString (value);
        }
    }


    /// <summary>
    /// Verifies the signature of a signed xml fragment.
    /// </summary>
    /// <param name="xmlFragment">The signed xml fragment.</param>
    public bool VerifyXmlSignature (string xmlFragment)
    {
        XmlDocument doc = new XmlDocument ();
        doc.LoadXml (xmlFragment);

        // Find the Signature node and create a new SignedXml object.
        SignedXml signedXml = new SignedXml (doc);

        // This selects within the doc specified. Since the signature node
        // is not the root element, we must specify the name of the element.
        XmlNodeList nodeList = doc.GetElementsByTagName ("Signature");

        // GetElementsByTagName matches on the qualified name, so a prefixed signature such as
        // "ds:Signature" is not found and is reported as missing.
        if (nodeList.Count <= 0)
            throw new CryptographicException ("Verification failed: No Signature was found in the document.");

        // Exactly one Signature element is accepted; with two or more the check is never
        // attempted.
        if (nodeList.Count >= 2)
            throw new CryptographicException ("Verification failed: More that one signature was found for the document.");

        // Load the first <signature> node.  
        signedXml.LoadXml ((XmlElement)nodeList[0]);

        // Check the signature and return the result.
        bool verifiedOk = false;

        try
        {
            // A failure while checking, such as a bad key or a malformed signature, is logged and
            // reported as false, so callers only see true when the signature matched.
            verifiedOk = signedXml.CheckSignature (rsa);
        }
        catch (Exception e)
        {
            QlmLogging.QlmLogEvent.LogEvent (System.Diagnostics.EventLogEntryType.Error, 5, StringTable.GetErrorMessage (6766),
                               string.Format (StringTable.GetErrorMessage (6412), e.GetType ().FullName, e.Message));
        }
        return verifiedOk;
    }


    /// <summary>
    /// Signs an xml fragment and returns the signed xml.
    /// </summary>
    /// <param name="xmlFragment">The xml fragment to sign.</param>
    /// <param name="writeBOM">Whether the output encoding emits a BOM.</param>
    public string SignXml (string xmlFragment, bool writeBOM)
    {
        XmlDocument doc = new XmlDocument ();

        byte[] fragmentBytes = Encoding.UTF8.GetBytes (xmlFragment);
        MemoryStream inStream = new MemoryStream (fragmentBytes);
        inStream.Flush ();
        inStream.Position = 0L;
        // The stream is rewound to 0 before loading, so the whole UTF-8 byte copy of the fragment
        // is parsed; Load needs a single root element or it throws.
        doc.Load (inStream);

        SignedXml signature = GetSignedXml (doc);

        // Append the signature element to the XML document.
        XmlElement signatureElement = signature.GetXml ();
        // The signature was computed over the document before this append; the enveloped transform
        // drops this Signature element again when checking, so the digest still matches.
        doc.DocumentElement.AppendChild (doc.ImportNode (signatureElement, true));

        // Now we want to write the resultant string, using the correct 
        // encoding based on whether or not we want the BOM.
        MemoryStream memStream = new MemoryStream ();
        // A UTF8Encoding built with true writes the three-byte preamble at the start of the
        // stream; with false the output has none.
        Encoding encoding = new UTF8Encoding (writeBOM);
        XmlTextWriter xtw = new XmlTextWriter (memStream, encoding);
        // No indentation is added, so the whitespace of the saved output is the whitespace the
        // signature was computed over.
        xtw.Formatting = Formatting.None;
        doc.Save (xtw);

        byte[] xmlBytes = memStream.ToArray ();
        // The bytes are decoded as UTF-8 whatever writeBOM was, so with writeBOM true the returned
        // string begins with the U+FEFF character that the preamble decodes to.
        string resultString = Encoding.UTF8.GetString (xmlBytes);

        return resultString;
    }


    /// <summary>
    /// Creates a SignedXml object from an XmlDocument with an applied
    /// Signature.
    /// </summary>
    /// <param name="doc">The document.</param>
    /// <returns>A SignedXml object.</returns>
    private SignedXml GetSignedXml (XmlDocument doc)
    {
        // Create a SignedXml object.
        SignedXml signedXml = new SignedXml (doc);

        // Create a reference to be signed.
        signedXml.AddReference (CreateReference ());

        // Add the key to the SignedXml document.
        signedXml.SigningKey = rsa;

        // Make the digital signature.
        signedXml.ComputeSignature ();

        return signedXml;
    }


    /// <summary>
    /// Creates a reference to be signed.
    /// </summary>
    /// <returns>A Reference object.</returns>
    private static Reference CreateReference()
    {
        // Create a reference to be signed.
        Reference reference = new Reference();

        // The URI needs to go explicitly to "" or the validation
        // will not work!
        reference.Uri = "";

        // Add an enveloped transformation to the reference.
        XmlDsigEnvelopedSignatureTransform env = new XmlDsigEnvelopedSignatureTransform();
        // Without this transform the digest would include the Signature element itself and could
        // never be matched when checking.
        reference.AddTransform(env);

        return reference;
    }


    /// <summary>
    /// Extracts the RSAParameters from a RSAKeyValue xml element
    /// </summary>
    /// <param name="xmlString">The RSAKeyValue.</param>
    private void RsaKeyValueToRsaParameters (string xmlString)
    {
        RSAParameters rsaParms = new RSAParameters ();

        XmlDocument doc = new XmlDocument ();

        // Load the XML into our doc.
        doc.LoadXml (xmlString);

        // Only an element whose name matches this table entry is read; any other root element
        // throws before the key is touched.
        if (doc.DocumentElement.Name == StringTable.GetErrorMessage (6284))
        {
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                switch (node.Name)
                {
                    case "Modulus" :
                        // Blank elements leave the parameter null rather than failing in base64
                        // decoding, so a key with only Modulus and Exponent imports as
                        // public-only.
                        rsaParms.Modulus = string.IsNullOrWhiteSpace (node.InnerText) ? null : Convert.FromBase64String (node.InnerText);
                        break;
                    case "Exponent" :
                        rsaParms.Exponent = string.IsNullOrWhiteSpace (node.InnerText) ? null : Convert.FromBase64String (node.InnerText);
                        break;
                    case "P" :
                        rsaParms.P = string.IsNullOrWhiteSpace (node.InnerText) ? null : Convert.FromBase64String (node.InnerText);
                        break;
                    case "Q" :
                        rsaParms.Q = string.IsNullOrWhiteSpace (node.InnerText) ? null : Convert.FromBase64String (node.InnerText);
                        break;
                    case "DP" :
                        rsaParms.DP = string.IsNullOrWhiteSpace (node.InnerText) ? null : Convert.FromBase64String (node.InnerText);
                        break;
                    case "DQ" :
                        rsaParms.DQ = string.IsNullOrWhiteSpace (node.InnerText) ? null : Convert.FromBase64String (node.InnerText);
                        break;
                    case "InverseQ" :
                        rsaParms.InverseQ = string.IsNullOrWhiteSpace (node.InnerText) ? null : Convert.FromBase64String (node.InnerText);
                        break;
                    case "D" :
                        rsaParms.D = string.IsNullOrWhiteSpace (node.InnerText) ? null : Convert.FromBase64String (node.InnerText);
                        break;
                }
            }
        }
        else
        {
            throw new CryptographicException (StringTable.GetErrorMessage (5377));
        }

        // Child elements with other names are ignored; whatever parameters were gathered are
        // imported in one call, replacing the current key.
        rsa.ImportParameters (rsaParms);
    }


    /// <summary>
    /// Converts the RSA parameters to their string representation.
    /// </summary>
    /// <param name="includePrivateParameters">
    ///		Bool.  pass true to include private encryption parameters
    /// </param>
    /// <returns>Returns an xml string</returns>
    private string RsaParamsToString(bool includePrivateParameters)
    {
        // Passing false exports only Modulus and Exponent, so the private fields come through as
        // null.
        RSAParameters rsaParms = rsa.ExportParameters (includePrivateParameters);
        string format = StringTable.GetErrorMessage (2815);

        // Null parameters are passed to the format as null and so appear as empty text in the
        // output.
        string xmlString = string.Format (format,
                                          rsaParms.Modulus == null ? null : Convert.ToBase64String (rsaParms.Modulus),
                                          rsaParms.Exponent == null ? null : Convert.ToBase64String (rsaParms.Exponent),
                                          rsaParms.P == null ? null : Convert.ToBase64String (rsaParms.P),
                                          rsaParms.Q == null ? null : Convert.ToBase64String (rsaParms.Q),
                                          rsaParms.DP == null ? null : Convert.ToBase64String (rsaParms.DP),
                                          rsaParms.DQ == null ? null : Convert.ToBase64String (rsaParms.DQ),
                                          rsaParms.InverseQ == null ? null : Convert.ToBase64String (rsaParms.InverseQ),
                                          rsaParms.D == null ? null : Convert.ToBase64String (rsaParms.D));

        return xmlString;
    }
}
