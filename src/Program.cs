using System;
using System.Windows.Forms;

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // The service helpers block the UI thread until their asynchronous reply arrives. Under
            // Mono, HttpWebRequest posts that reply to the thread's SynchronizationContext, so a
            // Windows Forms context on the blocked UI thread would never receive it.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            ThirdPartyHelper.Run(args);
        }
    }
}
