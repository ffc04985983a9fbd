/*
 * Declares delegate types nested in MainForm, each fixing a void signature that carries a value
 * such as a message, an order, an order ID or camera info strings.
 */
using System.Windows.Forms;

using TelreTia.Common;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Editors;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Settings;
using TelreTia.Common.UIControls;
using TelreTia.Common.AppManagement;
using TelreTia.Devices.Common;
using TelreTia.Common.Cryptography;

namespace Weighing_System
{
	public partial class MainForm : Content, IUICustomize
	{
		#region #### Delegates ####

		private delegate void ChangeMessageColorCallback();
		private delegate void DoRemoteOrderDoneCallback(string message);
		private delegate void DoWeighingCompletedCallback(string message);
		private delegate void MessageClearCallback();
		private delegate void PrintOrderCallback(Order order, bool sendEmail);
		/// <summary>
		/// Internal, so code elsewhere in this assembly can create delegates of this type, while
		/// the private ones are usable only inside MainForm, across all its partial files.
		/// </summary>
		internal delegate void RefreshUICallback(int orderID);
		private delegate void SetOnHoldStatusCallback(bool licenseOnHold);
		internal delegate void ShowCameraControllerCallback(string[] cameraInfo);

		#endregion ##########################################################
	}
}
