/*
 * A sign-up screen. PopulateControl fills the pitch text. RunControl then stores the record and
 * e-mail, asks the account service for the e-mail's state, and shows one of three cases with its
 * image and background. The Sign up button enrolls the stored VIN and raises OnComplete only on
 * success; otherwise it shows the reason in red. Cancel raises OnComplete with cancelled true. A
 * WebException from either service call is shown in the error label rather than thrown.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using PELVEDEX.DataAcquisition.ThirdPartyLogic.Controls;
using PELVEDEX.DataAcquisition.ThirdPartyLogic.Properties;

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic
{
    /// <summary>
    /// Shows the sign-up pitch and which case holds for the e-mail and VIN (new customer,
    /// customer without this vehicle, member who has it), then enrolls the VIN or cancels.
    /// </summary>
    public class UCSignup : UserControl
    {
        public delegate void UCComplete(object source, UCCompleteArgs e);
        public event UCComplete OnComplete;

        private CFRecord activeRecord;
        private string customerEmail;
        private Label lblPitch;
        private Label lblCustomer;
        private Label lblCase;
        private Label lblError;
        private PictureBox pbCase;
        private ColorRoundRectButton btnSignup;
        private ColorRoundRectButton btnCancel;

        public UCSignup()
        {
            this.Size = new Size(635, 500);
            Font font = new Font("Arial", 10.5F);
            lblPitch = new Label { Parent = this, Location = new Point(60, 20), Size = new Size(515, 200), Font = font };
            lblCustomer = new Label { Parent = this, Location = new Point(60, 230), Size = new Size(515, 40), Font = font };
            pbCase = new PictureBox { Parent = this, Location = new Point(60, 280), Size = new Size(250, 60) };
            lblCase = new Label { Parent = this, Location = new Point(320, 280), Size = new Size(255, 60), Font = new Font("Arial", 10.5F, FontStyle.Bold) };
            lblError = new Label { Parent = this, Location = new Point(60, 350), Size = new Size(515, 40), Font = font, ForeColor = Color.Red };

            btnSignup = new ColorRoundRectButton(125, 400, 234, 30, "Sign up", this);
            btnSignup.Click += new EventHandler(btnSignup_Click);
            btnCancel = new ColorRoundRectButton(Color.FromArgb(205, 102, 96), 379, 400, 107, 30, "Cancel", this);
            btnCancel.Click += new EventHandler(btnCancel_Click);
        }

        /// <summary>
        /// A null pitch (GetPitch could not read the reply) leaves the pitch empty.
        /// </summary>
        public void PopulateControl(SignupPitchResponse pitch, string email, string vin)
        {
            // The pitch is built as intro, then one "  - " line per bullet, then outro, so two
            // bullets give four lines. A pitch without a message leaves the text empty, and null
            // bullets go straight to the outro.
            string text = "";
            if (pitch != null && pitch.message != null)
            {
                text = pitch.message.intro + Environment.NewLine;
                if (pitch.message.bullets != null)
                    foreach (string bullet in pitch.message.bullets)
                        text += "  - " + bullet + Environment.NewLine;
                text += pitch.message.outro;
            }
            lblPitch.Text = text;
            // RunControl later rewrites this label with the trimmed e-mail and the record's VIN.
            lblCustomer.Text = "E-mail: " + email + Environment.NewLine + "VIN: " + vin;
        }

        /// <summary>
        /// Keeps the record and e-mail for the sign-up, and shows the case the account service reports.
        /// </summary>
        public void RunControl(CFRecord record, string email)
        {
            this.activeRecord = record;
            this.customerEmail = email;
            lblCustomer.Text = "E-mail: " + email.Trim() + Environment.NewLine + "VIN: " + record.VIN;
            lblError.Text = "";

            // When the account service fails, the case shown is a new customer's, under its error.
            EnrollStatus status = null;
            // Only WebException is caught here; any other exception from the state check reaches
            // the caller.
            try
            {
                status = myCFAccountStatusCheck.State(email, record.VIN);
            }
            catch (WebException ex)
            {
                lblError.Text = ex.Message;
            }
            // A null status or no account gives the new-customer case. An account without this VIN
            // gives the add-vehicle case, and only an account holding it gives the member case.
            if (status == null || !status.hasAccount)
                ShowCase("New customer: sign up to keep this vehicle in myCarfax.", Resources.myCF_addCust250, Resources.myCF_addCust250_BG);
            else if (!status.hasVehicle)
                ShowCase("Add this vehicle to your myCarfax account.", Resources.myCF_addVehicle250, Resources.myCF_addVehicle250_BG);
            else
                ShowCase("You are a member and this vehicle is in your myCarfax account.", Resources.myCF_member250, Resources.myCF_member250_BG);
        }

        private void ShowCase(string text, Image image, Image background)
        {
            lblCase.Text = text;
            pbCase.Image = image;
            // The control's background changes with the case, so its look follows the last
            // RunControl.
            this.BackgroundImage = background;
        }

        private void btnSignup_Click(object sender, EventArgs e)
        {
            EnrollResponse reply;
            try
            {
                // This sends the untrimmed e-mail kept by RunControl. Before RunControl,
                // activeRecord is null and this line throws.
                reply = myCFAccountSignup.Enroll(this.customerEmail, this.activeRecord.VIN);
            }
            catch (WebException ex)
            {
                lblError.Text = ex.Message;
                return;
            }
            // A reply with success false shows its own message, and a null reply shows a fixed
            // text. In both cases the screen stays open, so Sign up can be pressed again.
            if (reply != null && reply.success)
                this.OnComplete(this, new UCCompleteArgs(this.activeRecord, this.customerEmail, false));
            else
                lblError.Text = reply == null ? "The sign-up got no answer." : reply.message;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel hands back the same record and e-mail as a sign-up would, with bCancelled
            // true.
            this.OnComplete(this, new UCCompleteArgs(this.activeRecord, this.customerEmail, true));
        }
    }
}
