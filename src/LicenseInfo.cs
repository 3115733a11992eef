using System;
using System.Linq;

namespace ELRITRA
{
    /// <summary>
    /// Contains information about license validation status
    /// </summary>
    public class LicenseInfo
    {
        /// <summary>
        /// Indicates whether the license is valid
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// User name from the license
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// License expiration date
        /// </summary>
        public DateTime? ExpireDate { get; set; }

        /// <summary>
        /// Error message if validation failed
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
