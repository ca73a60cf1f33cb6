using System;

namespace DemoLicense
{
    /// <summary>
    /// The program's licence, read from the signed XML of license.lic.
    /// </summary>
    public class MyLicense
    {
        /// <summary>
        /// The date the licence expires.
        /// </summary>
        public DateTime EnableFeature01 { get; set; }

        public int NoOfCustomerAllowed { get; set; }
    }
}
