using System;

namespace TelreTia.Common.UIControls
{
    /// <summary>
    /// Where a dockable content is shown.
    /// </summary>
    public enum DockState
    {
        Unknown,
        Float,
        Document,
        DockBottom
    }

    /// <summary>
    /// The states a dockable content may take.
    /// </summary>
    [Flags]
    public enum ContentStates
    {
        None = 0,
        Float = 1,
        Document = 2,
        DockBottom = 4,
        Hide = 8
    }

    /// <summary>
    /// Input masks of the input controls.
    /// </summary>
    public enum Mask
    {
        None,
        Decimal
    }
}
