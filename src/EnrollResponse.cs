namespace PELVEDEX.DataAcquisition.ThirdPartyLogic
{
    /// <summary>
    /// The enroll reply: whether the VIN was added to the e-mail's account, and why not.
    /// </summary>
    public class EnrollResponse
    {
        public bool success { get; set; }
        public string message { get; set; }
    }

    /// <summary>
    /// The state reply: whether the e-mail has an account, and whether the VIN is on it.
    /// </summary>
    public class EnrollStatus
    {
        public bool hasAccount { get; set; }
        public bool hasVehicle { get; set; }
    }
}
