// Stand-in for the cash machine (cash dispenser, ATM voucher printer) driver of TelreTia.Devices:
// no machine is attached. Its settings are "Name=value" lines in its settings file, which the
// person trying the program writes: TotalAmount (the cash it holds), Threshold (the amount that
// needs a supervisor, 0 for none) and TotalWarning (the low cash level). While there is no file,
// the machine is not running. Dispensing takes the amount from TotalAmount and writes it back.

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TelreTia.Devices.Common;

namespace TelreTia.Devices.Controller
{
    public class CashMachine : Device
    {
        /// <summary>The file that holds the machine's settings.</summary>
        public string SettingsFile { get; set; }

        public CashMachineStatus CashMachineStatus
        {
            get { return File.Exists(SettingsFile) ? CashMachineStatus.Running_On_AC : CashMachineStatus.Unknown; }
        }

        public int AmountDispensed { get; set; }

        public int TotalAmount
        {
            get { return Setting("TotalAmount"); }
        }

        public int TotalWarning
        {
            get { return Setting("TotalWarning"); }
        }

        public int Threshold
        {
            get { return Setting("Threshold"); }
        }

        public string ATM_Response { get; private set; }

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
            if (CashMachineStatus == CashMachineStatus.Unknown)
                return "The cash machine is not running.";
            if (amount > TotalAmount)
                return "Insufficient funds.";
            string[] lines = File.ReadAllLines(SettingsFile).Where(line => !line.StartsWith("TotalAmount=")).ToArray();
            File.WriteAllLines(SettingsFile, lines.Concat(new[] { "TotalAmount=" + (TotalAmount - amount) }));
            AmountDispensed = amount;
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
            ATM_Response = match.Success && CashMachineStatus != CashMachineStatus.Unknown ? "SUCCESS" : "ERROR";
            ATM_Response_Barcode = match.Success ? match.Result("$3$4$5") + match.Groups[1].Value.PadLeft(6, '0') + match.Groups[2].Value.PadLeft(6, '0') : string.Empty;
        }

        private int Setting(string name)
        {
            string line = File.Exists(SettingsFile) ? File.ReadAllLines(SettingsFile).LastOrDefault(l => l.StartsWith(name + "=")) : null;
            return line == null ? 0 : int.Parse(line.Substring(name.Length + 1).Trim(), CultureInfo.InvariantCulture);
        }
    }
}
