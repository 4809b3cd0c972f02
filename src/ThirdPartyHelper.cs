/*
 * Helpers that start the lookup: GetInstallKey reads the installation key from a settings file in
 * the startup folder. ServiceUrl can redirect service addresses through an environment setting.
 * Run opens the lookup form only when a key was found.
 */
using System;
using System.IO;
using System.Windows.Forms;
using PELVEDEX.Utility.Configuration;

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic
{
    public class ThirdPartyHelper
    {
        /// <summary>
        /// Returns an empty string if the settings file is missing or if reading it throws for any
        /// reason, such as a missing entry.
        /// </summary>
        public static string GetInstallKey()
        {
            string iKey = "";
            string s = Application.StartupPath + "\\UserConfigurationSettings.Xml";
            if (File.Exists(s))
            {
                try
                {
                    ConfigurationSettings.Initialize(s);
                    iKey = ConfigurationSettings.AppSettings["General", "InstallationKey"].ToString();
                }
                catch (Exception)
                {
                }
            }
            return iKey;
        }

        /// <summary>
        /// When the environment setting QUICKVIN_SERVICE_URL is set, the address keeps its path and
        /// takes that setting's scheme, host and port; otherwise it is returned as it is.
        /// </summary>
        public static string ServiceUrl(string address)
        {
            string service = Environment.GetEnvironmentVariable("QUICKVIN_SERVICE_URL");
            if (string.IsNullOrEmpty(service))
                return address;
            // A trailing slash on the setting is removed before the address path is appended, so
            // one slash separates them. Only AbsolutePath is kept, so any query string in the
            // address is dropped.
            return service.TrimEnd('/') + new Uri(address).AbsolutePath;
        }

        /// <summary>
        /// Always returns false. ShowDialog blocks until the form is closed.
        /// </summary>
        public static bool Run(string[] cmdArgs)
        {
            bool iRet = false;

            string s = "8";
            string licUserInstallationKey = GetInstallKey();
            // An empty key clears s, so the switch falls to the registration message and the form
            // is never opened.
            if (string.IsNullOrEmpty(licUserInstallationKey)) s = null;

            switch (s)
            {
                case "8":
                     QuickVINForm f = new QuickVINForm();
            		 f.InstallationKey = licUserInstallationKey;
                     f.ShowDialog();
                    break;
          
                default:
                    MessageBox.Show("Please resigiter to use CARFAX QuickVIN.");
                    break;
            }


            return iRet;
        }

    }
}
