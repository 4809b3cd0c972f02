/*
 * A lookup panel where the user enters either a license plate with its state or a VIN, and the
 * matching vehicle details are shown. Typing in the search boxes moves the panel between the UI
 * states. Find Vehicle calls QuickVin and then FindVehicleGeneric, and passes the outcome to
 * SetFoundVehicleResults, which fills the result boxes, stores theLastResults and enters
 * ConfirmServiceHistory. The history and recall buttons raise OnGetHistory with those stored
 * results. A valid e-mail plus a found VIN lets the myCarfax button raise OnComplete. Each state
 * change rebuilds the enabled and disabled lists from dynamicControls before applying them, so any
 * control in that list is disabled unless its state enables it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


#region	USING DIRECTIVES

using PELVEDEX.DataAcquisition.ThirdPartyLogic.Helpers;



#endregion

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic.Controls
{
    public partial class UCLookup : UserControl
    {
        /// <summary>
        /// Raised only by the myCarfax button, carrying a record with just the VIN plus the trimmed
        /// e-mail.
        /// </summary>
        public delegate void UCComplete(object source, UCCompleteArgs e);
        public event UCComplete OnComplete;

        /// <summary>
        /// Raised by the service history button with false and by the recall button with true, each
        /// time passing theLastResults.
        /// </summary>
        public delegate void GetHistory(object source, UCGetHistoryArgs e);
        public event GetHistory OnGetHistory;

        /// <summary>
        /// The numeric order matters: SetUIState drops stored results for any state below
        /// VehicleFound, and CurrentUIState keeps these values as plain ints.
        /// </summary>
        private enum UI
        {
            Initial = 0,
            Searching = 1,
            VehicleFound = 2,
            ConfirmServiceHistory = 3
        }

        private ColorRoundRectButton btnFindVehicle;
        private ColorRoundRectButton btnCopyVIN;
        private ColorRoundRectButton btnGetServiceHistory;
        private ColorRoundRectButton btnOpenRecall;
        private ColorRoundRectText tbYear;
        private ColorRoundRectText tbMake;
        private ColorRoundRectText tbModel;
        private ColorRoundRectText tbEngine;
        private ColorRoundRectText tbVINResult;

        /// <summary>
        /// Every control whose Enabled flag SetUIState owns, including the designer's myCarfax
        /// button. The two lists below are rebuilt from it on each state change.
        /// </summary>
        private List<Control> dynamicControls;
        private List<Control> enabledControls;
        private List<Control> disabledControls;
        /// <summary>
        /// Set only by SetFoundVehicleResults. Cleared whenever the state drops below VehicleFound,
        /// so the history, recall and e-mail checks never see an earlier search.
        /// </summary>
        private ServiceHistoryCheck theLastResults;
        /// <summary>
        /// Updated only after the new control states are applied.
        /// </summary>
        private int CurrentUIState;
        private bool bEnableRecall;
        private const int MaxUIState = 4;


        public UCLookup()
        {
            this.bEnableRecall = false;
            this.CurrentUIState = (int)UCLookup.UI.Initial;
            this.dynamicControls = new List<Control>();
            this.enabledControls = new List<Control>();
            this.disabledControls = new List<Control>();
            InitializeComponent();

            // With top = 171 and left = 125, Find Vehicle sits at y = 167, the VIN row at y = 242,
            // and Year, Model and Engine follow every 40 pixels down to y = 362. The two service
            // buttons are at y = 402, and the right-hand buttons at x = 379.
            int top = 175 - 4;
            int left = 125;

            btnFindVehicle = new ColorRoundRectButton(left, top - 4, 234, 30, "Find Vehicle", this);
            btnFindVehicle.Click += new EventHandler(btnFindVehicle_Click);
            this.dynamicControls.Add(btnFindVehicle);

            tbVINResult = new ColorRoundRectText(left, top + 71, 234, 30, "VIN", this);
            this.dynamicControls.Add(tbVINResult);
            btnCopyVIN = new ColorRoundRectButton(left + 254, top + 71, 107, 30, "Copy VIN", this);
            btnCopyVIN.Click += new EventHandler(btnCopyVIN_Click);
            this.dynamicControls.Add(btnCopyVIN);

            tbYear = new ColorRoundRectText(left, top + 111, 70, 30, "Year", this);
            this.dynamicControls.Add(tbYear);
            tbMake = new ColorRoundRectText(left + 84, top + 111, 277, 30, "Make", this);
            this.dynamicControls.Add(tbMake);
            tbModel = new ColorRoundRectText(left, top + 151, 360, 30, "Model", this);
            this.dynamicControls.Add(tbModel);
            tbEngine = new ColorRoundRectText(left, top + 191, 360, 30, "Engine", this);
            this.dynamicControls.Add(tbEngine);

            btnGetServiceHistory = new ColorRoundRectButton(left, top + 231, 234, 30, "Get myCarfax Service History", this);
            btnGetServiceHistory.Click += new EventHandler(btnGetServiceHistory_Click);
            this.dynamicControls.Add(btnGetServiceHistory);
            btnOpenRecall = new ColorRoundRectButton(System.Drawing.Color.FromArgb(205, 102, 96), left + 254, top + 231, 107, 30, "Open Recall", this);
            btnOpenRecall.Click += new EventHandler(btnOpenRecall_Click);
            this.dynamicControls.Add(btnOpenRecall);

            this.dynamicControls.Add(this.btnMyCarfax);

            // Applying Initial replaces the designer's placeholder texts with empty boxes and
            // disables every dynamic control.
            SetUIState((int)UI.Initial);
        }

        private void SetUIState(int newUIState)
        {
            this.enabledControls.Clear();
            this.disabledControls.Clear();
            // Every dynamic control starts out disabled, and only those passed to EnableControl
            // for the chosen state get turned on.
            this.disabledControls.AddRange(this.dynamicControls);

            // Values outside 0..MaxUIState fall back to Initial. For example, -1 or 5 both reset
            // the panel.
            if ((newUIState < 0) || (newUIState > UCLookup.MaxUIState))
                newUIState = 0;

            if (newUIState < (int)UI.VehicleFound)
            {
                this.theLastResults = null;
            }

            switch (newUIState)
            {
                case (int)UI.Initial:
                    // Clearing these boxes fires their TextChanged handlers, so SetUIState runs
                    // again for Searching while this call is still in progress. Clearing tbEmail
                    // also runs CustomerEmailChanged, which resets the myCarfax button image.
                    this.SetError("");
                    this.tbLicensePlate.Text = "";
                    this.tbPlateState.Text = "";
                    this.tbVIN.Text = "";
                    this.tbYear.Text = "Year";
                    this.tbMake.Text = "Make";
                    this.tbModel.Text = "Model";
                    this.tbEngine.Text = "Engine";
                    this.tbVINResult.Text = "VIN";
                    this.tbEmail.Text = "";
                    this.bEnableRecall = false;
                    break;
                case (int)UI.Searching:
                    this.bEnableRecall = false;
                    break;
                // Only Find Vehicle is enabled here. Editing a search box after a result therefore
                // greys out the result boxes and the history buttons until a new search runs.
                case (int)UI.VehicleFound:
                    this.EnableControl(this.btnFindVehicle);
                    break;
                case (int)UI.ConfirmServiceHistory:
                    this.EnableControl(this.btnFindVehicle);
                    // The not-found path stores the model "Vehicle not found.", so Copy VIN stays
                    // disabled when nothing was found.
                    if (this.tbModel.Text != null)
                        if (!this.tbModel.Text.ToLower().Contains("not found"))
                            this.EnableControl(this.btnCopyVIN);
                    this.EnableControl(this.tbYear);
                    this.EnableControl(this.tbMake);
                    this.EnableControl(this.tbModel);
                    this.EnableControl(this.tbEngine);
                    this.EnableControl(this.tbVINResult);

                    // SetFoundVehicleResults assigns theLastResults just before calling here;
                    // btnQuit_Click can reach this state without it.
                    if (this.theLastResults != null && this.theLastResults.serviceHistory.numberOfServiceRecords > 0)
                        this.EnableControl(this.btnGetServiceHistory);
                    // bEnableRecall is set by SetFoundVehicleResults before this state is entered.
                    // The QuickVin fallback sets the recall count to 0, so the recall button stays
                    // off when FindVehicleGeneric returns null.
                    if (this.bEnableRecall)
                        this.EnableControl(this.btnOpenRecall);

                    if (this.tbLicensePlate.Text.Length > 0)
                    {
                        this.tbLicensePlate.SelectAll();
                        this.tbLicensePlate.Focus();
                        // Unhooked, so that clearing the box does not re-enter SetUIState and
                        // rebuild the enable lists before they are applied.
                        this.tbVIN.TextChanged -= new EventHandler(SearchVehicle_TextChanged);
                        this.tbVIN.Text = "";
                        this.tbVIN.TextChanged += new EventHandler(SearchVehicle_TextChanged);
                    }
                    // After a plate search the VIN box has just been cleared, so this branch only
                    // runs for a VIN search. Focus returns to whichever box was used.
                    if (this.tbVIN.Text.Length > 0)
                    {
                        this.tbVIN.SelectAll();
                        this.tbVIN.Focus();
                    }


                    break;
            }

            this.ChangeControlStates();
            this.CurrentUIState = newUIState;
        }

        private void ChangeControlStates()
        {
            foreach (Control c in this.enabledControls)
            {
                c.Enabled = true;
            }
            foreach (Control c in this.disabledControls)
            {
                c.Enabled = false;
            }
        }

        /// <summary>
        /// Moving a control from the disabled list to the enabled list before ChangeControlStates
        /// runs is what turns it on. EnableControl only has an effect inside SetUIState, after the
        /// lists are rebuilt.
        /// </summary>
        private void EnableControl(Control control)
        {
            this.enabledControls.Add(control);
            this.disabledControls.Remove(control);
        }

        private void btnCopyVIN_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText throws on an empty string, so an empty result box is skipped.
            if (this.tbVINResult == null)
                return;
            if (string.IsNullOrEmpty(this.tbVINResult.Text))
                return;
            Clipboard.SetText(this.tbVINResult.Text);
        }

        private void btnGetServiceHistory_Click(object sender, EventArgs e)
        {
            this.LogAWebServiceCall();

            this.OnGetHistory(this, new UCGetHistoryArgs(false, this.theLastResults));
        }

        private void btnMyCarfax_Click(object sender, EventArgs e)
        {
            CFRecord record = new CFRecord();
            // Only the VIN goes into the record. The e-mail is passed trimmed, as it was validated.
            record.VIN = this.tbVINResult.Text;
        
            this.OnComplete(this, new UCCompleteArgs(record, tbEmail.Text.Trim(), false));
        }

        /// <summary>
        /// Calls FindVehicle with the shown VIN and the entered plate and state. Any exception is
        /// swallowed, so the click handlers that call it still raise OnGetHistory.
        /// </summary>
        private void LogAWebServiceCall()
        {
            try
            {
                string theVIN = this.tbVINResult.Text;
                string theLicensePlate = this.tbLicensePlate.Text;
                string thePlateState = this.tbPlateState.Text;
                ServiceHistoryCheck theResult = myCarfaxHelper.FindVehicle(
                    theLicensePlate, 
                    thePlateState, 
                    theVIN);
            }
            catch (Exception)
            {
            }
        }

        private void btnOpenRecall_Click(object sender, EventArgs e)
        {
            this.LogAWebServiceCall();

            this.OnGetHistory(this, new UCGetHistoryArgs(true, this.theLastResults));
        }



        private void btnFindVehicle_Click(object sender, EventArgs e)
        {
            // Reads all three search boxes. QuickVin receives both kinds of input along with the
            // install key.
            string theVIN = this.tbVIN.Text;
            string theLicensePlate = this.tbLicensePlate.Text;
            string thePlateState = this.tbPlateState.Text;

            string theError = "";
            // Hides the label before the call so that a message from an earlier search is not left
            // showing.
            this.SetError(theError);

            QuickVINHelper quickVIN = new QuickVINHelper();
            List<CFRecord> theResults =
                quickVIN.QuickVin(
                theLicensePlate,
                thePlateState,
                theVIN,
                ThirdPartyHelper.GetInstallKey(),
                ref theError
                );

            this.SetError(theError);

            // A null list leaves the panel unchanged, with only the error from QuickVin shown. An
            // empty list leads to the not-found placeholder. Otherwise only the first record is
            // used.
            if (theResults != null)
            {
                if (theResults.Count > 0)
                {
                    //not sure why, but we need to call the service again
                    //so that it will detect whether this VIN has recalls
                    ServiceHistoryCheck history = myCarfaxHelper.FindVehicleGeneric(theLicensePlate, thePlateState, theResults[0].VIN);
                    //if this didn't work quickvin should...
                    if (history != null)
                        this.SetFoundVehicleResults(history);
                    else
                        this.SetFoundVehicleResults(theResults[0]);
                }
                else
                    this.SetFoundVehicleResults();
            }
        }

        /// <summary>
        /// An empty or null message hides the label instead of showing blank text.
        /// </summary>
        private void SetError(string ErrorMessage)
        {
            if (string.IsNullOrEmpty(ErrorMessage))
            {
                this.lblError.Text = "";
                this.lblError.Visible = false;
            }
            else
            {
                this.lblError.Text = ErrorMessage;
                this.lblError.Visible = true;
            }
        }

        /// <summary>
        /// Builds a placeholder whose model is "Vehicle not found." and whose VIN is empty. The
        /// empty VIN keeps the myCarfax button disabled, and the zero counts keep the history and
        /// recall buttons off.
        /// </summary>
        private void SetFoundVehicleResults()
        {
            ServiceHistoryCheck theFoundVehicle = new ServiceHistoryCheck();
            theFoundVehicle.serviceHistory = new ServiceHistoryCheck.ServiceHistory();
            theFoundVehicle.serviceHistory.year = "";
            theFoundVehicle.serviceHistory.make = "";
            theFoundVehicle.serviceHistory.model = "Vehicle not found.";
            theFoundVehicle.serviceHistory.engineInformation = "";
            theFoundVehicle.serviceHistory.vin = "";
            theFoundVehicle.serviceHistory.numberOfRecallRecords = 0;
            theFoundVehicle.serviceHistory.numberOfServiceRecords = 0;
            this.SetFoundVehicleResults(theFoundVehicle);
        }
        /// <summary>
        /// Adapts a QuickVin record so there is a single display path. Both counts are zero because
        /// QuickVin supplies no service or recall data.
        /// </summary>
        private void SetFoundVehicleResults(CFRecord aRec)
        {
            ServiceHistoryCheck theFoundVehicle = new ServiceHistoryCheck();
            theFoundVehicle.serviceHistory = new ServiceHistoryCheck.ServiceHistory();
            theFoundVehicle.serviceHistory.year = aRec.Year;
            theFoundVehicle.serviceHistory.make = aRec.Make;
            theFoundVehicle.serviceHistory.model = aRec.Model;
            theFoundVehicle.serviceHistory.engineInformation = aRec.Engine;
            theFoundVehicle.serviceHistory.vin = aRec.VIN;
            theFoundVehicle.serviceHistory.numberOfRecallRecords = 0;
            theFoundVehicle.serviceHistory.numberOfServiceRecords = 0;
            this.SetFoundVehicleResults(theFoundVehicle);
        }

        private void SetFoundVehicleResults(ServiceHistoryCheck aRec)
        {
            // A null result resets the whole panel to Initial.
            if (aRec == null)
            {
                SetUIState((int)UCLookup.UI.Initial);
            }
            else
            {
                this.tbYear.Text = aRec.serviceHistory.year;
                this.tbMake.Text = aRec.serviceHistory.make;
                this.tbModel.Text = aRec.serviceHistory.model.Trim();
                this.tbEngine.Text = aRec.serviceHistory.engineInformation;
                this.tbVINResult.Text = aRec.serviceHistory.vin;
                // Assigned before SetUIState because ConfirmServiceHistory reads it. For example,
                // two recall records enable the Open Recall button.
                this.bEnableRecall = aRec.serviceHistory.numberOfRecallRecords > 0;
                this.theLastResults = aRec;
                SetUIState((int)UCLookup.UI.ConfirmServiceHistory);
            }
        }

        private void btnQuit_Click(object sender, EventArgs e)
        {
            this.CurrentUIState++;
            this.SetUIState(this.CurrentUIState);
        }

        private void SearchVehicle_TextChanged(object sender, EventArgs e)
        {
            string theVIN = this.tbVIN.Text;
            string theLicensePlate = this.tbLicensePlate.Text;
            string thePlateState = this.tbPlateState.Text;

            // A VIN must be exactly 17 characters long, which is the box's MaxLength. A plate also
            // needs a state of exactly two letters. For example, plate "ABC123" with state "WI"
            // enables Find Vehicle, while state "W" keeps the panel in Searching.
            if (theVIN.Length == 17 || (theLicensePlate.Length > 0 && thePlateState.Length == 2))
            {
                SetUIState((int)UCLookup.UI.VehicleFound);
            }
            else
                SetUIState((int)UCLookup.UI.Searching);
        }

        private void CustomerEmailChanged(object sender, EventArgs e)
        {
            string custEmail = tbEmail.Text;

            bool emailOk = false;

            #region validating email

            if (string.IsNullOrEmpty(custEmail))
                custEmail = "";
            
            // A null or whitespace-only entry becomes an empty string, which is then passed to
            // IsValidEmail. The same trimmed form is what btnMyCarfax_Click sends.
            custEmail = custEmail.Trim();

            if (EmailStringHelper.IsValidEmail(custEmail))
                emailOk = true;

            #endregion

            // The button image is swapped together with Enabled so it shows whether a sign-up is
            // possible, which needs a found vehicle as well.
            if (emailOk && this.theLastResults != null && !string.IsNullOrEmpty(this.theLastResults.serviceHistory.vin))
            {
                this.btnMyCarfax.Enabled = true;
                this.btnMyCarfax.Image = global::PELVEDEX.DataAcquisition.ThirdPartyLogic.Properties.Resources.myCF_addCust30;
            }
            else
            {
                this.btnMyCarfax.Enabled = false;
                this.btnMyCarfax.Image = global::PELVEDEX.DataAcquisition.ThirdPartyLogic.Properties.Resources.myCF_default30;
            }
        }

        /// <summary>
        /// An entry point for the host that resets the panel and puts the cursor in the plate box
        /// ready for a new search.
        /// </summary>
        internal void RunControl()
        {
            this.SetUIState((int)UCLookup.UI.Initial);
            this.tbLicensePlate.SelectAll();
            this.tbLicensePlate.Focus();
        }
    }
}
