using TelreTia.Common.UIControls;

namespace Weighing_System
{
    /// <summary>
    /// Lists, adds and edits the database connections published by the Connectivity service.
    /// </summary>
    public partial class ManageConnections : Content
    {
        public ManageConnections(string webServiceURL)
        {
            WebServiceURL = webServiceURL;
            Text = TabText = "Connections";
        }

        public string WebServiceURL { get; private set; }

        public string DatabaseStructureFile { get; set; }
    }
}
