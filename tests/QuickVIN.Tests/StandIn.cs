using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using PELVEDEX.DataAcquisition.ThirdPartyLogic;
using PELVEDEX.DataAcquisition.ThirdPartyLogic.Controls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuickVIN.Tests
{
    /// <summary>
    /// Starts the service stand-in on a free port, points QUICKVIN_SERVICE_URL at it, and puts a
    /// UserConfigurationSettings.Xml with a key where the user's installation would have it.
    /// </summary>
    public class StandIn : IDisposable
    {
        public const string Key = "TEST-INSTALLATION-KEY";
        public static readonly string KeyFile = Path.Combine(Application.StartupPath, "UserConfigurationSettings.Xml");
        private readonly HttpListener listener;

        public StandIn()
        {
            // As Program.Main does, so that the forms' blocking service calls get their replies.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener = ServiceStub.Program.Start(port);
            Environment.SetEnvironmentVariable("QUICKVIN_SERVICE_URL", "http://127.0.0.1:" + port);
            WriteKeyFile();
        }

        public static void WriteKeyFile()
        {
            File.WriteAllText(KeyFile, "<Settings><General><InstallationKey>" + Key + "</InstallationKey></General></Settings>");
        }

        public void Dispose()
        {
            listener.Stop();
            File.Delete(KeyFile);
        }

        /// <summary>
        /// Starts a server that answers each request with the start of a JSON reply and then
        /// closes the connection, and returns its address.
        /// </summary>
        public static string DroppingServer()
        {
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            new Thread(() =>
            {
                while (true)
                    using (Socket client = server.AcceptSocket())
                    {
                        byte[] buffer = new byte[8192];
                        string request = "";
                        while (!Regex.IsMatch(request, @"\r\n\r\n[\s\S]*}$"))
                            request += Encoding.ASCII.GetString(buffer, 0, client.Receive(buffer));
                        client.Send(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nTransfer-Encoding: chunked\r\n\r\n40\r\n{\"success\":"));
                        Thread.Sleep(200);
                    }
            }) { IsBackground = true }.Start();
            return "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port;
        }

        public static QuickVINForm OpenForm()
        {
            QuickVINForm form = new QuickVINForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Clicks as a user would, which only an enabled control allows.
        /// </summary>
        public static void Click(object owner, string field)
        {
            Control control = Get<Control>(owner, field);
            Assert.True(control.Enabled, field + " is disabled");
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Types the plate, state and VIN into the form's lookup screen and clicks Find Vehicle.
        /// </summary>
        public static UCLookup Find(QuickVINForm form, string plate, string state, string vin)
        {
            UCLookup lookup = Get<UCLookup>(form, "ucLookup1");
            Get<TextBox>(lookup, "tbLicensePlate").Text = plate;
            Get<TextBox>(lookup, "tbPlateState").Text = state;
            Get<TextBox>(lookup, "tbVIN").Text = vin;
            Click(lookup, "btnFindVehicle");
            return lookup;
        }

        public static string Text(object owner, string field)
        {
            return Get<Control>(owner, field).Text;
        }
    }

    [CollectionDefinition("stand-in")]
    public class StandInCollection : ICollectionFixture<StandIn>
    {
    }
}
