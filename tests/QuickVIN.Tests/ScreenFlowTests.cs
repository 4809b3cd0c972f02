/*
 * Drives QuickVINForm through its screens using the StandIn helpers: finding a vehicle, the
 * service-history and recall screen, and the myCarfax sign-up for a new customer and then a
 * member. It also covers failures of the account service. Screens and their labels are private
 * fields read by name, and the screen being shown is the one whose Visible is true. The StandIn
 * fixture starts the service and sets QUICKVIN_SERVICE_URL before any test runs. The failure test
 * changes that variable mid-test and restores it in finally.
 */
using System;
using System.Windows.Forms;
using PELVEDEX.DataAcquisition.ThirdPartyLogic;
using PELVEDEX.DataAcquisition.ThirdPartyLogic.Controls;
using Xunit;

namespace QuickVIN.Tests
{
    [Collection("stand-in")]
    public class ScreenFlowTests
    {
        private static bool Showing(QuickVINForm form, string screen)
        {
            return StandIn.Get<Control>(form, screen).Visible;
        }

        [Fact]
        public void HistoryAndRecallOpenTheServiceHistoryScreenAndItsButtonReturnsToTheFoundVehicle()
        {
            using (QuickVINForm form = StandIn.OpenForm())
            {
                // Find types the plate and state with an empty VIN and clicks Find Vehicle; the
                // assertions below expect this to resolve to VIN 1HGCM82633A004352.
                UCLookup lookup = StandIn.Find(form, "ABC1234", "WI", "");
                UCServiceHistory history = StandIn.Get<UCServiceHistory>(form, "ucServiceHistory1");

                // Click asserts the button is enabled first, so a disabled button fails the test
                // instead of silently doing nothing.
                StandIn.Click(lookup, "btnGetServiceHistory");
                Assert.True(Showing(form, "ucServiceHistory1"));
                Assert.False(Showing(form, "ucLookup1"));
                Assert.Equal("2003 Honda Accord EX", StandIn.Text(history, "lblVehicle"));
                Assert.Equal("VIN: 1HGCM82633A004352", StandIn.Text(history, "lblVIN"));
                Assert.Equal("Service records: 14", StandIn.Text(history, "lblCount"));

                StandIn.Click(history, "btnBack");
                Assert.True(Showing(form, "ucLookup1"));
                Assert.False(Showing(form, "ucServiceHistory1"));
                // Going back must keep the found VIN in the lookup screen, so the vehicle survives
                // the switch of screens.
                Assert.Equal("1HGCM82633A004352", StandIn.Text(lookup, "tbVINResult"));

                // Recalls reuse the same history screen; only its count label changes.
                StandIn.Click(lookup, "btnOpenRecall");
                Assert.True(Showing(form, "ucServiceHistory1"));
                Assert.Equal("Open recalls: 2", StandIn.Text(history, "lblCount"));
            }
        }

        [Fact]
        public void ANewCustomerSignsUpAndTheLookupStartsOverThenTheSameCustomerIsAMember()
        {
            // A fresh random address makes the first myCarfax click take the new-customer path.
            // The second click with the same address must then take the member path.
            string email = "new." + Guid.NewGuid().ToString("N") + "@example.com";
            using (QuickVINForm form = StandIn.OpenForm())
            {
                UCSignup signup = StandIn.Get<UCSignup>(form, "ucSignup1");
                UCSignupSuccess success = StandIn.Get<UCSignupSuccess>(form, "ucSignupSuccess1");

                UCLookup lookup = StandIn.Find(form, "TRK4455", "IL", "");
                StandIn.Get<TextBox>(lookup, "tbEmail").Text = email;
                StandIn.Click(lookup, "btnMyCarfax");

                Assert.True(Showing(form, "ucSignup1"));
                string pitch = StandIn.Text(signup, "lblPitch");
                Assert.StartsWith("Keep this vehicle's service history", pitch);
                // This check uses a typographic apostrophe in "vehicle’s", unlike the straight one
                // above; each must match the label text exactly.
                Assert.Contains("See your vehicle’s service history in one place", pitch);
                Assert.Contains("1FTFW1ET5DFC10312", StandIn.Text(signup, "lblCustomer"));
                Assert.StartsWith("New customer", StandIn.Text(signup, "lblCase"));

                StandIn.Click(signup, "btnSignup");
                Assert.True(Showing(form, "ucSignupSuccess1"));
                Assert.Equal("The myCarfax account of " + email + " now holds VIN 1FTFW1ET5DFC10312.", StandIn.Text(success, "lblMessage"));

                StandIn.Click(success, "btnDone");
                Assert.True(Showing(form, "ucLookup1"));
                // Done resets the lookup: the VIN box shows "VIN" again and the email box is
                // empty.
                Assert.Equal("VIN", StandIn.Text(lookup, "tbVINResult"));
                Assert.Equal("", StandIn.Text(lookup, "tbEmail"));

                // The lookup has to be run again because the reset cleared the found vehicle.
                StandIn.Find(form, "TRK4455", "IL", "");
                StandIn.Get<TextBox>(lookup, "tbEmail").Text = email;
                StandIn.Click(lookup, "btnMyCarfax");
                Assert.StartsWith("You are a member", StandIn.Text(signup, "lblCase"));

                StandIn.Click(signup, "btnCancel");
                Assert.True(Showing(form, "ucLookup1"));
                // Cancel resets the lookup the same way Done does.
                Assert.Equal("VIN", StandIn.Text(lookup, "tbVINResult"));
            }
        }

        [Fact]
        public void WhenTheAccountServiceFailsTheFormOpensAndAFailedEnrolmentStaysOnTheSignupScreen()
        {
            // The fixture's working address is kept here so the finally block can put it back.
            string service = Environment.GetEnvironmentVariable("QUICKVIN_SERVICE_URL");
            try
            {
                // An error status, then a port where nothing listens.
                foreach (string failing in new[] { service + "/missing", "http://127.0.0.1:1" })
                {
                    // The URL is set before the form opens. The form must open, with an empty
                    // pitch, both when the service answers with an error status and when nothing
                    // accepts the connection.
                    Environment.SetEnvironmentVariable("QUICKVIN_SERVICE_URL", failing);
                    using (QuickVINForm form = StandIn.OpenForm())
                        Assert.Equal("", StandIn.Text(StandIn.Get<UCSignup>(form, "ucSignup1"), "lblPitch"));
                }

                Environment.SetEnvironmentVariable("QUICKVIN_SERVICE_URL", service);
                using (QuickVINForm form = StandIn.OpenForm())
                {
                    UCSignup signup = StandIn.Get<UCSignup>(form, "ucSignup1");
                    UCLookup lookup = StandIn.Find(form, "ABC1234", "WI", "");
                    StandIn.Get<TextBox>(lookup, "tbEmail").Text = "driver@example.com";

                    // From here calls go to a server that sends only the start of a chunked JSON
                    // reply and then drops the connection.
                    Environment.SetEnvironmentVariable("QUICKVIN_SERVICE_URL", StandIn.DroppingServer());
                    StandIn.Click(lookup, "btnMyCarfax");
                    Assert.StartsWith("New customer", StandIn.Text(signup, "lblCase"));
                    StandIn.Click(signup, "btnSignup");

                    Assert.True(Showing(form, "ucSignup1"));
                    // The sign-up stays on its screen and reports that no answer came.
                    Assert.Equal("The sign-up got no answer.", StandIn.Text(signup, "lblError"));

                    // An error status, then no connection: the account check and the sign-up show why.
                    foreach (string failing in new[] { service + "/missing", "http://127.0.0.1:1" })
                    {
                        // Each round first restores the working service to cancel and find the
                        // vehicle again; only then is the failing address set.
                        Environment.SetEnvironmentVariable("QUICKVIN_SERVICE_URL", service);
                        StandIn.Click(signup, "btnCancel");
                        StandIn.Find(form, "ABC1234", "WI", "");
                        StandIn.Get<TextBox>(lookup, "tbEmail").Text = "driver@example.com";

                        Environment.SetEnvironmentVariable("QUICKVIN_SERVICE_URL", failing);
                        StandIn.Click(lookup, "btnMyCarfax");
                        Assert.True(Showing(form, "ucSignup1"));
                        // The failed account check must show an error on the sign-up screen.
                        Assert.NotEqual("", StandIn.Text(signup, "lblError"));
                        StandIn.Click(signup, "btnSignup");
                        Assert.True(Showing(form, "ucSignup1"));
                        // The message must differ from the dropped-reply case, so an error status
                        // and a refused connection are reported differently from a cut-off reply.
                        Assert.NotEqual("The sign-up got no answer.", StandIn.Text(signup, "lblError"));
                    }
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("QUICKVIN_SERVICE_URL", service);
            }
        }
    }
}
