/*
 * Data holders for the vehicle-history reply. The outer object holds one nested ServiceHistory,
 * whose property names are the reply's JSON keys; UCServiceHistory reads its two counts.
 */
namespace PELVEDEX.DataAcquisition.ThirdPartyLogic
{
    /// <summary>
    /// The vehicle-history reply, {"serviceHistory": {...}}, as JavaScriptSerializer fills it.
    /// </summary>
    public class ServiceHistoryCheck
    {
        public class ServiceHistory
        {
            public string year { get; set; }
            public string make { get; set; }
            public string model { get; set; }
            public string engineInformation { get; set; }
            public string vin { get; set; }
            public int numberOfServiceRecords { get; set; }
            public int numberOfRecallRecords { get; set; }
        }

        public ServiceHistory serviceHistory { get; set; }
    }
}
