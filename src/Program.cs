using System;

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            ThirdPartyHelper.Run(args);
        }
    }
}
