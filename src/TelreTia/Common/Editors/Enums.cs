namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The editors (selectors and forms) of the program; the key of permissions.
    /// </summary>
    public enum Editors
    {
        Cards,
        Cashdrawers,
        CheckIn,
        ClientGroups,
        Clients,
        Companies,
        Configuration,
        CreditLimits,
        CTCEditor,
        CustomFields,
        Departments,
        ExternalOrders,
        Invoice,
        MainMenu,
        Modules,
        Orders,
        OrdersView,
        PostalRegions,
        PriceLists,
        ProfilePermissions,
        ProductGroups,
        ProductLimits,
        Products,
        ProductTypes,
        Projects,
        ProjectTypes,
        Reports,
        SimpleInventory,
        Storages,
        TransportRoutes,
        TransportZones,
        Units,
        UserProfiles,
        Users,
        VehicleGroups,
        VehiclePurchased,
        Vehicles,
        VehicleTypes,

        // Other names that callers give the same editors.
        Client = Clients,
        Customers = Clients,
        EditorModules = Modules,
        PriceSheets = PriceLists,
        Settings = Configuration,
        UserGroups = UserProfiles
    }

    /// <summary>
    /// A user's permission on an editor.
    /// </summary>
    public enum Permissions
    {
        NoAccess,
        ReadWrite,
        AddOnly,
        FullControl
    }

    /// <summary>
    /// The TelreTia programs.
    /// </summary>
    public enum TelreTiaApplications
    {
        Weighing,
        Desktop,
        Recycling,
        Laboratory,
        RMCTracking
    }

    /// <summary>
    /// How many objects a selector lets the user pick.
    /// </summary>
    public enum ObjectSelectionTypes
    {
        Single
    }
}
