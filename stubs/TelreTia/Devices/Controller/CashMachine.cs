// Stand-in for the cash machine (cash dispenser, ATM voucher printer) driver of TelreTia.Devices.
// Talking to the machine needs the real device: those members throw NotImplementedException.

using System;
using TelreTia.Devices.Common;

namespace TelreTia.Devices.Controller
{
    public class CashMachine : Device
    {
        public CashMachineStatus CashMachineStatus { get; set; }

        public int AmountDispensed { get; set; }

        public int TotalAmount { get; set; }

        public int TotalWarning { get; set; }

        public int Threshold { get; set; }

        public string ATM_Response { get; set; }

        public string ATM_Response_Barcode { get; set; }

        public void CheckStatus()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns "good" when the amount is dispensed.
        /// </summary>
        public string Dispense(int amount, int mode)
        {
            throw new NotImplementedException();
        }

        public string CheckLevels()
        {
            throw new NotImplementedException();
        }

        public void SendATM(string data)
        {
            throw new NotImplementedException();
        }
    }
}
