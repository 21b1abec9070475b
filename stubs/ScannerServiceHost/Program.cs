// Stand-in for the ticketing system's ScannerService SOAP server and the Tornerel HTTP service:
// an HttpListener on 127.0.0.1 that answers SOAP 1.1 (document/literal wrapped, namespace
// http://tempuri.org/) on any path ending in ScannerService.asmx, GET /tornerel/{barcode} and
// GET /update (the update package that CheckForUpdates announces).
// Usage: mono ScannerServiceHost.exe [port] [data file]   (defaults: 18080, data.xml beside the exe)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using P = LorleTec.Obnevio.AccessControl.Scanner.ScannerService;

namespace ScannerServiceHost
{
    public static class Program
    {
        const string Tempuri = "http://tempuri.org/";
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";

        static Service service;
        static readonly object gate = new object();

        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18080;
            string dataPath = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.xml");
            service = new Service(DataFile.Load(dataPath), DateTime.Now, port);

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();

            Console.WriteLine("ScannerService stand-in listening on http://127.0.0.1:" + port + "/ (data: " + dataPath + ")");
            Console.WriteLine("  SOAP:     http://127.0.0.1:" + port + "/test/ScannerService.asmx  (any path ending in ScannerService.asmx)");
            Console.WriteLine("  Tornerel: http://127.0.0.1:" + port + "/tornerel/{0}");
            Console.WriteLine("Sample barcodes:");
            foreach (var line in service.SampleBarcodes())
                Console.WriteLine("  " + line);
            Console.Out.Flush();

            while (true)
            {
                var context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        static void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            byte[] package;
            try
            {
                string path = request.Url.AbsolutePath;
                if (request.HttpMethod == "POST" && path.EndsWith("ScannerService.asmx", StringComparison.OrdinalIgnoreCase))
                    Soap(request, response);
                else if (request.HttpMethod == "GET" && path.StartsWith("/tornerel/", StringComparison.OrdinalIgnoreCase))
                {
                    string barcode = Uri.UnescapeDataString(path.Substring("/tornerel/".Length));
                    string json;
                    lock (gate) json = service.TornerelJson(barcode);
                    Log("Tornerel " + barcode + " -> " + json);
                    Write(response, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(json));
                }
                else if (request.HttpMethod == "GET" && path == "/update" && (package = service.UpdatePackage()) != null)
                {
                    Log("Update package sent, " + package.Length + " bytes");
                    Write(response, 200, "application/octet-stream", package);
                }
                else
                    Write(response, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("Not found\n"));
            }
            catch (Exception ex)
            {
                Log("Error: " + ex);
                try { Write(response, 500, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(ex.Message)); } catch { }
            }
        }

        static void Soap(HttpListenerRequest request, HttpListenerResponse response)
        {
            var doc = new XmlDocument();
            doc.Load(request.InputStream);
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("soap", SoapNs);
            var wrapper = doc.SelectSingleNode("/soap:Envelope/soap:Body/*", ns) as XmlElement;
            string op = wrapper != null && wrapper.NamespaceURI == Tempuri ? wrapper.LocalName : null;

            object result;
            bool known = true;
            lock (gate)
            {
                switch (op)
                {
                    case "Ping":
                        result = null;
                        break;
                    case "GetSystemUIDByPassword":
                        result = service.GetSystemUIDByPassword(Arg<byte[]>(wrapper, "password"));
                        break;
                    case "Pair":
                        result = service.Pair(Arg<Guid>(wrapper, "scannerUid"), Arg<byte[]>(wrapper, "password"), Arg<string>(wrapper, "scannerName"));
                        break;
                    case "Sync":
                    case "Sync_ByVersion":
                        result = service.Sync(Arg<Guid>(wrapper, "scannerUid"), Arg<P.SyncScannerData>(wrapper, "data"));
                        break;
                    case "Validate":
                        // The short form carries no mode: an entry.
                        result = service.Validate(Arg<Guid>(wrapper, "scannerUid"), Arg<string>(wrapper, "barcode"), Service.Entry);
                        break;
                    case "ValidateWithScannerMode":
                        result = service.Validate(Arg<Guid>(wrapper, "scannerUid"), Arg<string>(wrapper, "barcode"), Arg<int>(wrapper, "scannerMode"));
                        break;
                    case "CheckForUpdates":
                        result = service.CheckForUpdates(Arg<Guid>(wrapper, "scannerUid"), Arg<string>(wrapper, "version"));
                        break;
                    default:
                        result = null;
                        known = false;
                        break;
                }
            }
            if (op != "Ping") Log((op ?? "?") + " -> " + Describe(result));
            if (!known)
            {
                Write(response, 500, "text/xml; charset=utf-8", Envelope(w =>
                {
                    w.WriteStartElement("soap", "Fault", SoapNs);
                    w.WriteElementString("faultcode", "soap:Client");
                    w.WriteElementString("faultstring", "Unknown operation: " + (op ?? "(none)"));
                    w.WriteEndElement();
                }));
                return;
            }
            Write(response, 200, "text/xml; charset=utf-8", Envelope(w =>
            {
                w.WriteStartElement(op + "Response", Tempuri);
                if (result != null)
                    Serializer(result.GetType(), op + "Result").Serialize(w, result);
                w.WriteEndElement();
            }));
        }

        /// <summary>One parameter of the wrapper element, read by XmlSerializer; default when absent.</summary>
        static T Arg<T>(XmlElement wrapper, string name)
        {
            var element = wrapper.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == name && e.NamespaceURI == Tempuri);
            if (element == null) return default(T);
            using (var reader = new XmlNodeReader(element))
                return (T)Serializer(typeof(T), name).Deserialize(reader);
        }

        static readonly Dictionary<string, XmlSerializer> serializers = new Dictionary<string, XmlSerializer>();

        static XmlSerializer Serializer(Type type, string elementName)
        {
            string key = type.FullName + "|" + elementName;
            lock (serializers)
            {
                XmlSerializer s;
                if (!serializers.TryGetValue(key, out s))
                    serializers[key] = s = new XmlSerializer(type, new XmlRootAttribute(elementName) { Namespace = Tempuri });
                return s;
            }
        }

        static byte[] Envelope(Action<XmlWriter> body)
        {
            var stream = new MemoryStream();
            using (var w = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                w.WriteStartDocument();
                w.WriteStartElement("soap", "Envelope", SoapNs);
                w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                w.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
                w.WriteStartElement("soap", "Body", SoapNs);
                body(w);
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndDocument();
            }
            return stream.ToArray();
        }

        static void Write(HttpListenerResponse response, int status, string contentType, byte[] body)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.OutputStream.Close();
        }

        static string Describe(object result)
        {
            var v = result as P.ValidateResult;
            if (v != null) return "Successful=" + v.Successful + " ScanType=" + v.ScanType + " IsError=" + v.IsError + " \"" + v.Message + "\"";
            var p = result as P.PairResult;
            if (p != null) return "Successful=" + p.Successful + " Id=" + p.AccessControlScannerId + " \"" + p.Message + "\"";
            var s = result as P.SyncResult;
            if (s != null) return "Successful=" + s.Successful + (s.Successful ? " scanner " + s.Scanner.AccessControlScannerId : " \"" + s.Message + "\"");
            var u = result as P.UpdateResult;
            if (u != null) return "RequiresUpdate=" + u.RequiresUpdate + " " + u.UpdateUrl;
            return Convert.ToString(result);
        }

        static void Log(string line)
        {
            lock (Console.Out) Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + line);
        }
    }
}
