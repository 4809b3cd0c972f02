namespace PELVEDEX.DataAcquisition.ThirdPartyLogic
{
    /// <summary>
    /// One vehicle from a QuickVIN reply. Vehicle is "year make series".
    /// </summary>
    public class CFRecord
    {
        public string Year { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public string Vehicle { get; set; }
        public string Engine { get; set; }
        public string VIN { get; set; }
    }
}
