/*
 * A confirmation screen. RunControl must run first, to keep the record and e-mail and to write the
 * message. The Done button then raises OnComplete with that same record and e-mail, not cancelled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic.Controls
{
    /// <summary>
    /// Confirms that the e-mail's account now holds the VIN. Its one button ends the sign-up.
    /// </summary>
    public class UCSignupSuccess : UserControl
    {
        public delegate void UCComplete(object source, UCCompleteArgs e);
        public event UCComplete OnComplete;

        private CFRecord activeRecord;
        private string customerEmail;
        private Label lblMessage;
        private ColorRoundRectButton btnDone;

        public UCSignupSuccess()
        {
            this.Size = new Size(635, 500);
            lblMessage = new Label { Parent = this, Location = new Point(125, 100), Size = new Size(385, 100), Font = new Font("Arial", 12, FontStyle.Bold) };

            btnDone = new ColorRoundRectButton(125, 240, 234, 30, "Done", this);
            btnDone.Click += new EventHandler(btnDone_Click);
        }

        public void RunControl(CFRecord record, string email)
        {
            this.activeRecord = record;
            this.customerEmail = email;
            // The e-mail is trimmed only for display; the untrimmed value is the one kept and
            // handed back on Done.
            lblMessage.Text = "The myCarfax account of " + email.Trim() + " now holds VIN " + record.VIN + ".";
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            // Before RunControl both fields are null, so the event would carry a null record and
            // e-mail.
            this.OnComplete(this, new UCCompleteArgs(this.activeRecord, this.customerEmail, false));
        }
    }
}
