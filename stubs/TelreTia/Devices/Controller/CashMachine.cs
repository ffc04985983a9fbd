// Stand-in for the cash machine (cash dispenser, ATM voucher printer) driver of TelreTia.Devices:
// no machine is attached. Its settings (the devices page) give the cash it holds (TotalAmount),
// the amount that needs a supervisor (Threshold, 0 for none), the low cash level (TotalWarning)
// and its status; dispensing takes the amount from the cash it holds, kept in the devices file.

using System.ComponentModel;
using System.Text.RegularExpressions;
using TelreTia.Devices.Common;

namespace TelreTia.Devices.Controller
{
    public class CashMachine : Device
    {
        public CashMachineStatus CashMachineStatus { get; set; } = CashMachineStatus.Running_On_AC;

        [Browsable(false)]
        public int AmountDispensed { get; set; }

        public int TotalAmount { get; set; }

        public int TotalWarning { get; set; }

        public int Threshold { get; set; }

        [Browsable(false)]
        public string ATM_Response { get; private set; }

        [Browsable(false)]
        public string ATM_Response_Barcode { get; private set; }

        public void CheckStatus()
        {
        }

        /// <summary>
        /// Pays the amount out of the cash held and returns "good", or says why it can't. The
        /// machine holds no separate notes, so the mode (1: any notes) changes nothing.
        /// </summary>
        public string Dispense(int amount, int mode)
        {
            if (amount > TotalAmount)
                return "Insufficient funds.";
            TotalAmount -= amount;
            AmountDispensed = amount;
            CTLLibrary.Save();
            return "good";
        }

        /// <summary>The cash left.</summary>
        public string CheckLevels()
        {
            return "Cash level: $" + TotalAmount;
        }

        /// <summary>
        /// Prints a voucher for "encode payment_nbr=&lt;n&gt; amount=&lt;a&gt; date=&lt;yyyy-MM-dd&gt;!":
        /// the response is SUCCESS and the voucher's barcode (date, number and amount), or ERROR.
        /// </summary>
        public void SendATM(string data)
        {
            Match match = Regex.Match(data, @"^encode payment_nbr=<(\d+)> amount=<(\d+)> date=<(\d{4})-(\d\d)-(\d\d)>!$");
            ATM_Response = match.Success ? "SUCCESS" : "ERROR";
            ATM_Response_Barcode = match.Success ? match.Result("$3$4$5") + match.Groups[1].Value.PadLeft(6, '0') + match.Groups[2].Value.PadLeft(6, '0') : string.Empty;
        }
    }
}
