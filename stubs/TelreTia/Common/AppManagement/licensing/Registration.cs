// Stand-in for the licence registration web service (registration.asmx, the proxy
// TelreTia.Common.AppManagement.licensing.Registration): the licence server can't be had, so every
// registration is refused, without a network call.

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
            throw new WebException("The registration was refused by the licence server.", WebExceptionStatus.ProtocolError);
        }
    }
}
