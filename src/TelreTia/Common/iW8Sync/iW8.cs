using System;
using System.Data;
using System.IO;
using System.Net;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Editors;

namespace TelreTia.Common.iW8Sync
{
    /// <summary>
    /// Synchronisation of this installation's data with the iW8 cloud service.
    /// </summary>
    public static class iW8
    {
        /// <summary>
        /// Sends the current company's tickets finished since the last sync, as the XML of their
        /// Orders rows, to the sync service at the company's iW8_SyncAddress (none: no sync), and
        /// keeps the last one sent in the company's setting iW8_LastSyncedOrderID.
        /// </summary>
        public static void Sync()
        {
            Company company = BOLibrary.CurrentCompany;
            string address = Convert.ToString(EDLibrary.ReadTable("SELECT iW8_SyncAddress FROM Companies WHERE ID = @ID", "@ID", company.ID).Rows[0][0]);
            if (address.Length == 0)
                return;

            AppSetting last = DBAccess.GetAppSetting("iW8_LastSyncedOrderID", 0, company, null, null);
            DataTable orders = EDLibrary.ReadTable("SELECT * FROM Orders WHERE Status = @Status AND ID > @LastID AND DepartmentID IN (SELECT ID FROM Departments WHERE CompanyID = @CompanyID) ORDER BY ID",
                "@Status", (int)OrderStatuses.Finished, "@LastID", Convert.ToInt32(last.Value), "@CompanyID", company.ID);
            if (orders.Rows.Count == 0)
                return;

            orders.TableName = "Orders";
            using (StringWriter xml = new StringWriter())
            using (WebClient client = new WebClient())
            {
                orders.WriteXml(xml);
                client.UploadString(address, xml.ToString());
            }
            last.Value = Convert.ToString(orders.Rows[orders.Rows.Count - 1]["ID"]);
            last.Write();
        }
    }
}
