/*
 * SOAP client for a web service that lists and stores database connection strings, built on
 * SoapHttpClientProtocol. Its address is read from application settings. Each method sends a
 * document/literal wrapped call through Invoke, and replies are mapped onto
 * SerializableConnectionString objects by XML serialization.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Weighing_System.Connectivity
{
    /// <summary>
    /// Web-reference proxy of the Connectivity service (Connectivity.asmx), which publishes the
    /// database connection strings. The address comes from the setting WSConnectivity.
    /// </summary>
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "ConnectivitySoap", Namespace = "http://tempuri.org/")]
    public partial class Connectivity : SoapHttpClientProtocol
    {
        public Connectivity()
        {
            // The address is read when the proxy is constructed, so a changed setting applies only
            // to proxies created afterwards.
            this.Url = global::Weighing_System.Properties.Settings.Default.WSConnectivity;
        }

        [SoapDocumentMethod("http://tempuri.org/GetConnectionStrings", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public SerializableConnectionString[] GetConnectionStrings()
        {
            object[] results = this.Invoke("GetConnectionStrings", new object[0]);
            // The wrapped response carries a single return value, which Invoke places first in the
            // result array.
            return ((SerializableConnectionString[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/SetConnectionString", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void SetConnectionString(string name, string providerName, string connectionString)
        {
            // The arguments are sent in this order and must match the service's parameter order.
            this.Invoke("SetConnectionString", new object[] { name, providerName, connectionString });
        }
    }

    /// <summary>
    /// A connection string as the service sends it; ConnectionString is encrypted.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://tempuri.org/")]
    public partial class SerializableConnectionString
    {
        /// <summary>
        /// XML serialization maps each property to an element of the same name, so renaming a
        /// property breaks the reading of replies.
        /// </summary>
        public string Name { get; set; }

        public string ConnectionString { get; set; }

        public string ProviderName { get; set; }
    }
}
