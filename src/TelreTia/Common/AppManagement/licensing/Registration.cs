using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace TelreTia.Common.AppManagement.licensing
{
    /// <summary>
    /// Web-reference proxy of the licence registration service (registration.asmx).
    /// The caller sets Url.
    /// </summary>
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "RegistrationSoap", Namespace = "http://tempuri.org/")]
    public partial class Registration : SoapHttpClientProtocol
    {
        public Registration()
        {
        }

        /// <summary>
        /// Registers a new database and returns its licence text.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/RegisterDatabase", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string RegisterDatabase(string computerID, string companyName, string contactName, string address, string phone, string fax, string email, string city, string zip, string state, string storeID)
        {
            object[] results = this.Invoke("RegisterDatabase", new object[] { computerID, companyName, contactName, address, phone, fax, email, city, zip, state, storeID });
            return ((string)(results[0]));
        }
    }
}
