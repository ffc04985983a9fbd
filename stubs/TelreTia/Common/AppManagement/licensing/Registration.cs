// Stand-in for the licence registration web service (registration.asmx, the proxy
// TelreTia.Common.AppManagement.licensing.Registration): the licence server can't be had, so every
// registration, subscription and price request is refused, without a network call.

using System.Data;
using System.Net;

namespace TelreTia.Common.AppManagement.licensing
{
    /// <summary>
    /// The licence registration service; it always refuses. Url is kept but not used.
    /// </summary>
    public class Registration
    {
        public string Url { get; set; }

        /// <summary>
        /// Would register a new database and return its licence text; always throws a WebException.
        /// </summary>
        public string RegisterDatabase(string computerID, string companyName, string contactName, string address, string phone, string fax, string email, string city, string zip, string state, string storeID)
        {
            throw Refused();
        }

        /// <summary>Would give the subscription prices (columns Id, Price); always refused.</summary>
        public DataSet GetSubscriptionPrices()
        {
            throw Refused();
        }

        /// <summary>Would give the licence type of the computer; always refused.</summary>
        public int GetCurrentLicense(string computerID)
        {
            throw Refused();
        }

        /// <summary>Would record a paid subscription; always refused.</summary>
        public int CreateNewSubscription(string computerID, string customerName, int licenseType, decimal amount)
        {
            throw Refused();
        }

        /// <summary>Would give the weighings that the computer's new licence registers; always refused.</summary>
        public int RegisterNewLicense(string computerID)
        {
            throw Refused();
        }

        private static WebException Refused()
        {
            return new WebException("The registration was refused by the licence server.", WebExceptionStatus.ProtocolError);
        }
    }
}
