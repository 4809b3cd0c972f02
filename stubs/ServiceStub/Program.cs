// Stand-in for the remote services that the program posts to: the QuickVIN plate/VIN decoder
// (/1), the vehicle-history service (/data/1) and the myCarfax account service (/account/pitch,
// /account/state, /account/enroll). It answers from its own data file, ServiceData.json, and
// keeps the accounts it enrolls in memory. Start it with the port as its first argument and point
// the program at it with QUICKVIN_SERVICE_URL=http://127.0.0.1:PORT.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Script.Serialization;
using System.Xml;
using System.Xml.Linq;

namespace ServiceStub
{
    public class Trim
    {
        public string year { get; set; }
        public string make { get; set; }
        public string series { get; set; }
        public string engine { get; set; }
    }

    public class Vehicle
    {
        public string plate { get; set; }
        public string state { get; set; }
        public string vin { get; set; }
        public List<Trim> trims { get; set; }
        public int serviceRecords { get; set; }
        public int recallRecords { get; set; }
    }

    public class Pitch
    {
        public string intro { get; set; }
        public string[] bullets { get; set; }
        public string outro { get; set; }
    }

    public class ServiceData
    {
        public List<Vehicle> vehicles { get; set; }
        public Pitch pitch { get; set; }
    }

    public class Program
    {
        private static readonly string[] StateCodes = ("AL AK AZ AR CA CO CT DE DC FL GA HI ID IL IN IA KS KY LA ME MD MA MI MN MS MO MT NE NV NH NJ NM NY NC ND OH OK OR PA RI SC SD TN TX UT VT VA WA WV WI WY").Split(' ');

        private readonly JavaScriptSerializer json = new JavaScriptSerializer();
        private readonly ServiceData data;
        private readonly Dictionary<string, HashSet<string>> accounts = new Dictionary<string, HashSet<string>>();

        public Program(ServiceData data)
        {
            this.data = data;
        }

        public static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            Start(port);
            Console.WriteLine("ServiceStub listening on http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Loads ServiceData.json from beside the assembly and answers on 127.0.0.1:port on a
        /// background thread, one request at a time, until the returned listener is stopped.
        /// </summary>
        public static HttpListener Start(int port)
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "ServiceData.json");
            Program service = new Program(new JavaScriptSerializer().Deserialize<ServiceData>(File.ReadAllText(file, Encoding.UTF8)));

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() => service.Serve(listener)) { IsBackground = true }.Start();
            return listener;
        }

        private void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            int status = 200;
            string type = "application/json; charset=utf-8";
            string reply;
            try
            {
                switch (context.Request.Url.AbsolutePath)
                {
                    case "/1":
                        reply = QuickVin(body);
                        type = "text/xml; charset=utf-8";
                        break;
                    case "/data/1":
                        reply = ServiceHistory(body);
                        if (reply == null)
                            status = 404;
                        break;
                    case "/account/pitch":
                        reply = json.Serialize(new { message = data.pitch });
                        break;
                    case "/account/state":
                        reply = State(body);
                        break;
                    case "/account/enroll":
                        reply = Enroll(body);
                        break;
                    default:
                        status = 404;
                        reply = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                status = 400;
                reply = ex.Message;
            }

            byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "");
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>
        /// Request: carfax-request with license-plate and state, or vin. Reply: the vin and one
        /// trim per trim of the vehicle; no trim when nothing matches; errors text when the state
        /// is no state code or the VIN holds a character that no VIN holds (I, O, Q, or not a
        /// letter or digit).
        /// </summary>
        private string QuickVin(string body)
        {
            XmlDocument request = new XmlDocument();
            request.LoadXml(body);
            string plate = request.DocumentElement["license-plate"].InnerText.Trim().ToUpperInvariant();
            string state = request.DocumentElement["state"].InnerText.Trim().ToUpperInvariant();
            string vin = request.DocumentElement["vin"].InnerText.Trim().ToUpperInvariant();

            Vehicle match;
            if (vin.Length > 0)
            {
                if (!Regex.IsMatch(vin, "^[A-HJ-NPR-Z0-9]+$"))
                    return Error("Invalid VIN: " + vin + " holds a character that no VIN holds.");
                match = data.vehicles.FirstOrDefault(v => v.vin == vin);
            }
            else
            {
                if (!StateCodes.Contains(state))
                    return Error("Invalid state: " + state + " is not a state code.");
                match = data.vehicles.FirstOrDefault(v => v.plate == plate && v.state == state);
            }

            XElement vinInfo = new XElement("vin-info", new XElement("vin", match == null ? "" : match.vin));
            if (match != null)
                vinInfo.Add(new XElement("carfax-vin-decode", match.trims.Select(t => new XElement("trim",
                    new XElement("base-year-model", t.year),
                    new XElement("base-make-name", t.make),
                    new XElement("base-series-name", t.series),
                    new XElement("oem-engine-information", t.engine)))));
            return new XElement("carfax-response", new XElement("quickvinplus", vinInfo)).ToString(SaveOptions.DisableFormatting);
        }

        private static string Error(string message)
        {
            return new XElement("carfax-response", new XElement("error-messages", new XElement("errors", message))).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Request: {vin, customerNumber, locationId}, or {plate, state, customerNumber,
        /// locationId}. Null (a 404) for a vehicle not in the data.
        /// </summary>
        private string ServiceHistory(string body)
        {
            string vin = Field(body, "vin").ToUpperInvariant();
            string plate = Field(body, "plate").ToUpperInvariant();
            string state = Field(body, "state").ToUpperInvariant();
            Vehicle match = data.vehicles.FirstOrDefault(v => vin.Length > 0 ? v.vin == vin : v.plate == plate && v.state == state);
            if (match == null)
                return null;
            Trim trim = match.trims[0];
            return json.Serialize(new
            {
                serviceHistory = new
                {
                    year = trim.year,
                    make = trim.make,
                    model = trim.series,
                    engineInformation = trim.engine,
                    vin = match.vin,
                    numberOfServiceRecords = match.serviceRecords,
                    numberOfRecallRecords = match.recallRecords
                }
            });
        }

        /// <summary>
        /// Request: {email, customerNumber, locationId, vin}.
        /// </summary>
        private string State(string body)
        {
            HashSet<string> vins;
            bool hasAccount = accounts.TryGetValue(AccountKey(Field(body, "email")), out vins);
            return json.Serialize(new { hasAccount = hasAccount, hasVehicle = hasAccount && vins.Contains(Field(body, "vin").ToUpperInvariant()) });
        }

        /// <summary>
        /// Request: {email, licensekey, location_id, vin}. Adds the VIN to the e-mail's account,
        /// creating the account.
        /// </summary>
        private string Enroll(string body)
        {
            string email = AccountKey(Field(body, "email"));
            string vin = Field(body, "vin").ToUpperInvariant();
            if (email.Length == 0)
                return json.Serialize(new { success = false, message = "An e-mail address is needed to sign up." });
            if (vin.Length != 17)
                return json.Serialize(new { success = false, message = "The VIN must be 17 characters long." });

            HashSet<string> vins;
            if (!accounts.TryGetValue(email, out vins))
                accounts[email] = vins = new HashSet<string>();
            vins.Add(vin);
            return json.Serialize(new { success = true, message = "The vehicle was added to the account." });
        }

        private string Field(string body, string name)
        {
            object value;
            json.Deserialize<Dictionary<string, object>>(body).TryGetValue(name, out value);
            return value == null ? "" : value.ToString().Trim();
        }

        private static string AccountKey(string email)
        {
            return email.Trim().ToLowerInvariant();
        }
    }
}
