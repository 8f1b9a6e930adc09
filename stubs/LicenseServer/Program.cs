// Stand-in for the licence server, the web service that the library's activation and other
// server calls reach; the server itself cannot be had. It listens on 127.0.0.1 at the port given
// as its first argument and refuses every request with one refusal document:
// - a SOAP 1.1 request <Operation xmlns=NS> gets a normal reply (not a fault, which callers take
//   for an older server) <OperationResponse xmlns=NS> whose return elements result, response and
//   results each hold the refusal as escaped XML;
// - any other (REST) request gets HTTP 200 with the refusal itself.
// The refusal has the root that QlmLicense.ParseResults reads, with an error and the error code
// RequestBlocked_Error; ParseAllResults, which expects another root, reports it as an error too.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace LicenseServer
{
    static class Program
    {
        const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        const int RequestBlockedError = 1;
        static readonly string Refusal =
            "<QuickLicenseManager><error>The licence server refuses this request.</error><errorCode>" +
            RequestBlockedError + "</errorCode></QuickLicenseManager>";

        static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: LicenseServer <port>");
                return 2;
            }
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Licence server stand-in listening on http://127.0.0.1:" + port + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                }
            }
        }

        static void Answer(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            XmlElement operation = SoapOperation(body);
            Console.WriteLine("{0} {1} {2}: refused", context.Request.HttpMethod, context.Request.Url.AbsolutePath,
                operation == null ? "(REST)" : operation.LocalName);

            var output = new MemoryStream();
            if (operation == null)
            {
                byte[] refusal = Encoding.UTF8.GetBytes(Refusal);
                output.Write(refusal, 0, refusal.Length);
            }
            else
            {
                using (XmlWriter writer = XmlWriter.Create(output, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                {
                    writer.WriteStartElement("soap", "Envelope", SoapNamespace);
                    writer.WriteStartElement("soap", "Body", SoapNamespace);
                    writer.WriteStartElement(operation.LocalName + "Response", operation.NamespaceURI);
                    foreach (string element in new[] { "result", "response", "results" })
                    {
                        writer.WriteElementString(element, operation.NamespaceURI, Refusal);
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
            }
            context.Response.StatusCode = 200;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = output.Length;
            output.WriteTo(context.Response.OutputStream);
            context.Response.Close();
        }

        /// <summary>The operation element of a SOAP 1.1 envelope, or null for any other request.</summary>
        static XmlElement SoapOperation(string body)
        {
            var document = new XmlDocument { XmlResolver = null };
            try
            {
                document.LoadXml(body);
            }
            catch (XmlException)
            {
                return null;
            }
            XmlElement envelope = document.DocumentElement;
            if (envelope.LocalName != "Envelope" || envelope.NamespaceURI != SoapNamespace)
            {
                return null;
            }
            foreach (XmlNode part in envelope.ChildNodes)
            {
                if (part.LocalName == "Body" && part.NamespaceURI == SoapNamespace)
                {
                    foreach (XmlNode child in part.ChildNodes)
                    {
                        if (child is XmlElement element)
                        {
                            return element;
                        }
                    }
                }
            }
            return null;
        }
    }
}
