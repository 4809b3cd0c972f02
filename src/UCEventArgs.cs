using System;

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic
{
    /// <summary>
    /// Raised when a screen is done; bCancelled is true when the user backed out.
    /// </summary>
    public class UCCompleteArgs : EventArgs
    {
        public UCCompleteArgs(CFRecord activeRecord, string email, bool cancelled)
        {
            ActiveRecord = activeRecord;
            Email = email;
            bCancelled = cancelled;
        }

        public CFRecord ActiveRecord { get; private set; }
        public string Email { get; private set; }
        public bool bCancelled { get; private set; }
    }

    /// <summary>
    /// Asks for the service-history screen; ShowRecall picks the recall count over the service count.
    /// </summary>
    public class UCGetHistoryArgs : EventArgs
    {
        public UCGetHistoryArgs(bool showRecall, ServiceHistoryCheck theHistory)
        {
            ShowRecall = showRecall;
            TheHistory = theHistory;
        }

        public bool ShowRecall { get; private set; }
        public ServiceHistoryCheck TheHistory { get; private set; }
    }
}
