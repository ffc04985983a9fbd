// Stand-in for TelreTia.Devices (the device drivers library): the cash machine status enum.

namespace TelreTia.Devices
{
    public enum CashMachineStatus
    {
        Unknown,
        Running_On_AC,
        Running_On_DC
    }
}
