/*
 * Hosts four user controls that share one spot on the form, and shows one of them at a time. Each
 * control raises a completion event. The matching handler passes data to the next control, then
 * calls SetUIState with a numbered screen state. The usual path runs lookup, then signup, then
 * signup success, then back to lookup. The lookup can also branch to service history, which
 * returns to lookup.
 */
using System;
using System.Windows.Forms;
using PELVEDEX.Utility.Configuration;

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic
{
    public partial class QuickVINForm : Form
    {
        /// <summary>
        /// Run assigns this after the constructor has finished. For that reason the constructor
        /// fetches the key itself through ThirdPartyHelper.GetInstallKey.
        /// </summary>
        public string InstallationKey { get; set; }
        
        public QuickVINForm()
        {
            InitializeComponent();

            #region Link
            // Making the link a child of the picture box lets its Transparent background show the
            // picture. Its Location is now measured from the picture box, which sits at the form's
            // origin.
            linkLabel1.Parent = pictureBox1;
            linkLabel1.BackColor = System.Drawing.Color.Transparent;
            #endregion
            #region Wire Up Controls
            // The handlers must be attached before any control can finish. Otherwise a completion
            // event would not change the screen.
            this.ucLookup1.OnComplete += new Controls.UCLookup.UCComplete(this.ucLookup1_OnComplete);
            this.ucLookup1.OnGetHistory += new Controls.UCLookup.GetHistory(this.ucLookup1_OnGetHistory);
            
            this.ucSignup1.OnComplete += new UCSignup.UCComplete(this.ucSignup1_OnComplete);

            this.ucServiceHistory1.OnComplete += new Controls.UCServiceHistory.UCComplete(this.ucServiceHistory1_OnComplete);
            
            this.ucSignupSuccess1.OnComplete += new Controls.UCSignupSuccess.UCComplete(this.ucSignupSuccess1_OnComplete);
            #endregion
            #region Debug
            // Fetches a signup pitch and fills the signup control while the form is being built,
            // before any lookup has run. Constructing the form therefore makes this call.
            SignupPitchResponse pitch = SignupPitchHelper.GetPitch("YOUR_PRODUCT_DATA_ID", ThirdPartyHelper.GetInstallKey());
            this.ucSignup1.PopulateControl(pitch, "test@ignore.com", "xxxxxxxxxxxxxxxxx");
            #endregion
            // State 0 starts with only the lookup control visible.
            SetUIState(0);
        }
        #region control events
        private void ucSignupSuccess1_OnComplete(object source, UCCompleteArgs e)
        {
            // Control Is Done
            // start over
            SetUIState(11);
        }

        private void ucServiceHistory1_OnComplete(object source, UCCompleteArgs e)
        {
            // Control Is Done
            SetUIState(0);
        }

        /// <summary>
        /// The history is loaded into the control before it becomes visible.
        /// </summary>
        private void ucLookup1_OnGetHistory(object source, UCGetHistoryArgs e)
        {
            // Get Service History
            ucServiceHistory1.PopulateHistory(e.TheHistory, e.ShowRecall);
            SetUIState(3);
        }

        /// <summary>
        /// The signup control gets the record and email first, and only then is it shown.
        /// </summary>
        private void ucLookup1_OnComplete(object source, UCCompleteArgs e)
        {
            // Control Is Done
            // Pass data to other controls    
            ucSignup1.RunControl(e.ActiveRecord, e.Email);
            SetUIState(1);
        }

        /// <summary>
        /// A cancelled signup goes back to the lookup through state 11, which also restarts the
        /// lookup. A finished signup moves on to the success screen.
        /// </summary>
        private void ucSignup1_OnComplete(object source, UCCompleteArgs e)
        {
            // Control Is Done
            if (e.bCancelled)
                SetUIState(11);
            else
            {
                ucSignupSuccess1.RunControl(e.ActiveRecord, e.Email);
                SetUIState(10);
            }
        }

        private void btnQuit_Click(object sender, EventArgs e)
        {
        }

        #endregion
        #region screen helpers
        /// <summary>
        /// Sets Visible on all four controls so that exactly one shows. States 3 and 4 do the same
        /// thing. State 2 and any unlisted number change nothing. State 11 matches state 0 and also
        /// calls ucLookup1.RunControl.
        /// </summary>
        private void SetUIState(int newUIState)
        {
            switch (newUIState)
            {
                case 0:
                    //--- start over ---
                    this.ucLookup1.Visible = true;
                    this.ucSignup1.Visible = false;
                    this.ucServiceHistory1.Visible = false;
                    this.ucSignupSuccess1.Visible = false;
                    break;
                case 1:
                    //--- signup pitch ---
                    this.ucLookup1.Visible = false;
                    this.ucSignup1.Visible = true;
                    this.ucServiceHistory1.Visible = false;
                    this.ucSignupSuccess1.Visible = false;
                    break;
                case 2:
                    // invalid email
                    break;
                case 3:
                    //show service history pitch
                    this.ucLookup1.Visible = false;
                    this.ucSignup1.Visible = false;
                    this.ucServiceHistory1.Visible = true;
                    this.ucSignupSuccess1.Visible = false;
                    break;
                case 4:
                    //show service history pitch - no button to go to
                    this.ucLookup1.Visible = false;
                    this.ucSignup1.Visible = false;
                    this.ucServiceHistory1.Visible = true;
                    this.ucSignupSuccess1.Visible = false;
                    break;
                case 10:
                    //show account created page
                    this.ucLookup1.Visible = false;
                    this.ucSignup1.Visible = false;
                    this.ucServiceHistory1.Visible = false;
                    this.ucSignupSuccess1.Visible = true;
                    break;
                case 11:
                    //start over
                    this.ucLookup1.Visible = true;
                    this.ucSignup1.Visible = false;
                    this.ucServiceHistory1.Visible = false;
                    this.ucSignupSuccess1.Visible = false;
                    // RunControl is called after the lookup is visible again.
                    this.ucLookup1.RunControl();
                    break;
            }

        }
        #endregion

        private void btnTermsAndConditions_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Marks the link as visited, then opens the terms address with the system's default
        /// handler through Process.Start.
        /// </summary>
        private void TermsAndConditionsClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            linkLabel1.LinkVisited = true;
            System.Diagnostics.Process.Start("https://service.carfax.com/csn/csnTerms");
            
        }
    }
}
