/*
 * A fixed-size screen that shows one vehicle-history reply. PopulateHistory writes the year, make
 * and model, the VIN, and either the recall count or the service count into three labels. The back
 * button raises OnComplete with no record, an empty e-mail and cancelled false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic.Controls
{
    /// <summary>
    /// Shows the found vehicle with its number of service records, or of recall records. Its one
    /// button hands back to the lookup screen.
    /// </summary>
    public class UCServiceHistory : UserControl
    {
        public delegate void UCComplete(object source, UCCompleteArgs e);
        public event UCComplete OnComplete;

        private Label lblVehicle;
        private Label lblVIN;
        private Label lblCount;
        private ColorRoundRectButton btnBack;

        public UCServiceHistory()
        {
            this.Size = new Size(635, 500);
            lblVehicle = new Label { Parent = this, Location = new Point(125, 100), AutoSize = true, Font = new Font("Arial", 12, FontStyle.Bold) };
            lblVIN = new Label { Parent = this, Location = new Point(125, 140), AutoSize = true, Font = new Font("Arial", 10.5F) };
            lblCount = new Label { Parent = this, Location = new Point(125, 180), AutoSize = true, Font = new Font("Arial", 10.5F) };

            btnBack = new ColorRoundRectButton(125, 240, 234, 30, "Back to Lookup", this);
            btnBack.Click += new EventHandler(btnBack_Click);
        }

        public void PopulateHistory(ServiceHistoryCheck history, bool showRecall)
        {
            // Both history and its serviceHistory must be non-null: a null history throws a
            // NullReferenceException here, and a null serviceHistory throws on the next line.
            ServiceHistoryCheck.ServiceHistory vehicle = history.serviceHistory;
            lblVehicle.Text = vehicle.year + " " + vehicle.make + " " + vehicle.model;
            lblVIN.Text = "VIN: " + vehicle.vin;
            // With showRecall true and two recall records the label reads "Open recalls: 2". With
            // false it shows the service count instead.
            if (showRecall)
                lblCount.Text = "Open recalls: " + vehicle.numberOfRecallRecords;
            else
                lblCount.Text = "Service records: " + vehicle.numberOfServiceRecords;
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // OnComplete needs a subscriber: with none the event is null and this call throws.
            this.OnComplete(this, new UCCompleteArgs(null, "", false));
        }
    }
}
