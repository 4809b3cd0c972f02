using System.Text.RegularExpressions;

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic.Helpers
{
    public static class EmailStringHelper
    {
        /// <summary>
        /// One "@" with a name before it and a dotted domain after it, and no spaces.
        /// </summary>
        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
                return false;
            return Regex.IsMatch(email, @"^[^@\s]+@[^@\s.]+(\.[^@\s.]+)+$");
        }
    }
}
