/*
 * UI and helper tests in one shared test collection. Each UI test opens a form, runs a lookup
 * through StandIn.Find and reads named controls of the UCLookup. The other tests call
 * QuickVINHelper and myCarfaxHelper directly. Together they cover a found plate and a found VIN,
 * copying the VIN, an unknown plate, a service error shown in red, one record per year, make and
 * series, and when the sign-up button is enabled.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PELVEDEX.DataAcquisition.ThirdPartyLogic;
using PELVEDEX.DataAcquisition.ThirdPartyLogic.Controls;
using Xunit;

namespace QuickVIN.Tests
{
    [Collection("stand-in")]
    public class LookupTests
    {
        /// <summary>
        /// Checks the year, make, model, engine and found-VIN boxes in that order; the first
        /// mismatch ends the test.
        /// </summary>
        private static void AssertVehicle(UCLookup lookup, string year, string make, string model, string engine, string vin)
        {
            Assert.Equal(year, StandIn.Text(lookup, "tbYear"));
            Assert.Equal(make, StandIn.Text(lookup, "tbMake"));
            Assert.Equal(model, StandIn.Text(lookup, "tbModel"));
            Assert.Equal(engine, StandIn.Text(lookup, "tbEngine"));
            Assert.Equal(vin, StandIn.Text(lookup, "tbVINResult"));
        }

        [Fact]
        public void FindVehicleByPlateAndStateFillsTheVehicleAndCopyVinCopiesIt()
        {
            using (QuickVINForm form = StandIn.OpenForm())
            {
                UCLookup lookup = StandIn.Find(form, "ABC1234", "WI", "");

                AssertVehicle(lookup, "2003", "Honda", "Accord EX", "2.4L I4", "1HGCM82633A004352");
                Assert.False(StandIn.Get<Label>(lookup, "lblError").Visible);

                // Clearing the clipboard first ensures that the text compared below came from the
                // copy button.
                Clipboard.Clear();
                StandIn.Click(lookup, "btnCopyVIN");
                Assert.Equal("1HGCM82633A004352", Clipboard.GetText());

                // A second search with plate, state and VIN all filled in. Afterwards the VIN
                // entry box is empty, and the copy, history and recall buttons are enabled.
                StandIn.Find(form, "ABC1234", "WI", "1HGCM82633A004352");
                Assert.Equal("", StandIn.Text(lookup, "tbVIN"));
                Assert.True(StandIn.Get<Control>(lookup, "btnCopyVIN").Enabled);
                Assert.True(StandIn.Get<Control>(lookup, "btnGetServiceHistory").Enabled);
                Assert.True(StandIn.Get<Control>(lookup, "btnOpenRecall").Enabled);
            }
        }

        [Fact]
        public void FindVehicleByVinFillsTheVehicle()
        {
            using (QuickVINForm form = StandIn.OpenForm())
            {
                UCLookup lookup = StandIn.Find(form, "", "", "3VWDX7AJ5DM380624");

                AssertVehicle(lookup, "2013", "Volkswagen", "Jetta SE", "2.5L I5", "3VWDX7AJ5DM380624");
                // After a search by VIN alone, the history and recall buttons are disabled,
                // whereas the combined search in the previous test left them enabled.
                Assert.False(StandIn.Get<Control>(lookup, "btnGetServiceHistory").Enabled);
                Assert.False(StandIn.Get<Control>(lookup, "btnOpenRecall").Enabled);
            }
        }

        [Fact]
        public void AnUnknownPlateShowsVehicleNotFoundAndCannotBeCopied()
        {
            using (QuickVINForm form = StandIn.OpenForm())
            {
                UCLookup lookup = StandIn.Find(form, "NOSUCH1", "WI", "");

                // An unknown plate puts the not-found text in the model box and disables copying.
                Assert.Equal("Vehicle not found.", StandIn.Text(lookup, "tbModel"));
                Assert.False(StandIn.Get<Control>(lookup, "btnCopyVIN").Enabled);
            }
        }

        [Fact]
        public void AMalformedRequestShowsTheServiceErrorInRed()
        {
            using (QuickVINForm form = StandIn.OpenForm())
            {
                // ZZ is no state code, so the service's error text must reach lblError, visible
                // and in red.
                UCLookup lookup = StandIn.Find(form, "ABC1234", "ZZ", "");

                Label error = StandIn.Get<Label>(lookup, "lblError");
                Assert.True(error.Visible);
                Assert.Equal(Color.Red, error.ForeColor);
                Assert.Contains("ZZ is not a state code", error.Text);
            }
        }

        [Fact]
        public void QuickVinKeepsOneRecordPerYearMakeAndSeries()
        {
            string error = "";
            List<CFRecord> sameSeries = new QuickVINHelper().QuickVin("TRK4455", "IL", "", StandIn.Key, ref error);
            List<CFRecord> twoSeries = new QuickVINHelper().QuickVin("VAN9090", "WI", "", StandIn.Key, ref error);

            // TRK4455 must give a single record whose Vehicle is "year make series" and which
            // keeps its engine. VAN9090 must give two records, the second with the VIN checked
            // below.
            Assert.Single(sameSeries);
            Assert.Equal("2013 Ford F-150", sameSeries[0].Vehicle);
            Assert.Equal("3.5L V6 EcoBoost", sameSeries[0].Engine);
            Assert.Equal(2, twoSeries.Count);
            Assert.Equal("2C4RDGCG4ER123457", twoSeries[1].VIN);
        }

        [Fact]
        public void FindVehicleFindsByVinOrElseByPlateAndIsNullForAVinTheServiceDoesNotHold()
        {
            // A VIN that differs from a known one only in its last character gives null, and the
            // exact VIN gives a result. An empty VIN falls back to the plate and state.
            Assert.Null(myCarfaxHelper.FindVehicle("", "", "1HGCM82633A004353"));
            Assert.NotNull(myCarfaxHelper.FindVehicle("", "", "1HGCM82633A004352"));
            Assert.Equal("1FTFW1ET5DFC10312", myCarfaxHelper.FindVehicle("TRK4455", "IL", "").serviceHistory.vin);
        }

        [Fact]
        public void TheSignupButtonIsEnabledOnlyForAValidEmailAndAFoundVehicle()
        {
            using (QuickVINForm form = StandIn.OpenForm())
            {
                UCLookup lookup = StandIn.Get<UCLookup>(form, "ucLookup1");
                TextBox email = StandIn.Get<TextBox>(lookup, "tbEmail");
                Button signup = StandIn.Get<Button>(lookup, "btnMyCarfax");

                // A valid e-mail alone leaves the button disabled until a vehicle is found, and an
                // unknown plate keeps it disabled.
                email.Text = "driver@example.com";
                Assert.False(signup.Enabled);
                StandIn.Find(form, "NOSUCH1", "WI", "");
                email.Text = "driver@example.com ";
                Assert.False(signup.Enabled);

                StandIn.Find(form, "ABC1234", "WI", "");
                // Once a vehicle is found, spaces around the e-mail are accepted, but a missing
                // "@" or a domain without a dot disables the button again.
                email.Text = " driver@example.com ";
                Assert.True(signup.Enabled);
                email.Text = "driver.example.com";
                Assert.False(signup.Enabled);
                email.Text = "driver@example";
                Assert.False(signup.Enabled);
            }
        }
    }
}
