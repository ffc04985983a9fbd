-- OrdersDetails: one row per order line of the orders (not deleted) in the period, with the names
-- and numbers of what they refer to (OrderTicketEmail e-mails these rows). The period is the
-- finishing time, or the creation time of an unfinished order. Every other filter is a
-- comma-separated list of values (NULL: no filter). @Media = 1 gives one row per picture of the
-- lines instead (MediaName), for the media ticket.
IF OBJECT_ID('OrdersDetails') IS NOT NULL
    DROP PROCEDURE OrdersDetails
GO
CREATE PROCEDURE OrdersDetails
    @StartDate datetime = NULL,
    @EndDate datetime = NULL,
    @CompanyID nvarchar(1000) = NULL,
    @DepartmentID nvarchar(1000) = NULL,
    @ClientID nvarchar(1000) = NULL,
    @SupplierID nvarchar(1000) = NULL,
    @HaulierID nvarchar(1000) = NULL,
    @ClientGroupID nvarchar(1000) = NULL,
    @VehicleID nvarchar(1000) = NULL,
    @VehicleGroupID nvarchar(1000) = NULL,
    @ProjectClientID nvarchar(1000) = NULL,
    @ProjectSupplierID nvarchar(1000) = NULL,
    @ProductID nvarchar(1000) = NULL,
    @ProductGroupID nvarchar(1000) = NULL,
    @FromPlaceID nvarchar(1000) = NULL,
    @ToPlaceID nvarchar(1000) = NULL,
    @StorageID nvarchar(1000) = NULL,
    @UserID nvarchar(1000) = NULL,
    @CardNo nvarchar(1000) = NULL,
    @Direction nvarchar(1000) = NULL,
    @TareUsed nvarchar(1000) = NULL,
    @Manual nvarchar(1000) = NULL,
    @RouteID nvarchar(1000) = NULL,
    @ExportedID nvarchar(1000) = NULL,
    @WeighingID int = NULL,
    @DepRunningNo nvarchar(1000) = NULL,
    @Media bit = 0
AS
    SELECT o.ID AS OrderID, o.DepRunningNo AS OrderNumber, o.Status AS OrderStatus,
        o.S1_DateTime AS OrderS1_DateTime, o.S2_DateTime AS OrderS2_DateTime, o.Finished_DateTime AS OrderFinished_DateTime,
        o.Notes AS OrderNotes, o.FaceImagePath AS OrderFaceImagePath, o.SignaturePath AS OrderSignaturePath,
        CONVERT(varchar(max), o.Signature) AS OrderSignature,
        co.Name AS CompanyName, d.RefNo AS DepartmentRefNo, d.Name AS DepartmentName,
        o.VehicleRegNo, v.RefNo AS VehicleRefNo, v.Name AS VehicleName,
        c.RefNo AS ClientRefNo, ISNULL(o.ClientName, c.Name) AS ClientName,
        s.RefNo AS SupplierRefNo, ISNULL(o.SupplierName, s.Name) AS SupplierName, h.RefNo AS HaulierRefNo, h.Name AS HaulierName,
        p.RefNo AS ProjectRefNo, ISNULL(o.ProjectName, p.Name) AS ProjectClientName, p.OrderedQuantity AS ProjectOrderedQuantity,
        pr.RefNo AS ProductRefNo, pr.Name AS ProductName,
        ol.S1_Weight AS OrderLineS1_Weight, ol.S2_Weight AS OrderLineS2_Weight, ol.NetWeight AS OrderLineNetWeight,
        ol.Quantity AS OrderLineQuantity, ol.UnitPrice AS OrderLineUnitPrice, ol.BaseAmount AS OrderLineBaseAmount,
        ol.VATPercent AS OrderLineVATPercent, ol.Notes AS OrderLineNotes,
        u.Name AS UserName, CONVERT(varchar(max), u.Signature) AS UserSignature, om.MediaName
    FROM Orders o
        INNER JOIN OrderLines ol ON ol.OrderID = o.ID AND ol.RecordDeleted = 0
        LEFT JOIN OrderMedia om ON @Media = 1 AND om.OrderLineID = ol.ID AND om.RecordDeleted = 0
        LEFT JOIN Departments d ON d.ID = o.DepartmentID
        LEFT JOIN Companies co ON co.ID = d.CompanyID
        LEFT JOIN Vehicles v ON v.ID = o.VehicleID
        LEFT JOIN Clients c ON c.ID = o.ClientID
        LEFT JOIN Clients s ON s.ID = o.SupplierID
        LEFT JOIN Clients h ON h.ID = o.HaulierID
        LEFT JOIN Projects p ON p.ID = o.ProjectID
        LEFT JOIN Products pr ON pr.ID = ol.ProductID
        LEFT JOIN Users u ON u.ID = o.UserID
    WHERE o.RecordDeleted = 0
        AND (@Media = 0 OR om.ID IS NOT NULL)
        AND (@StartDate IS NULL OR ISNULL(o.Finished_DateTime, o.RecordCreated) >= @StartDate)
        AND (@EndDate IS NULL OR ISNULL(o.Finished_DateTime, o.RecordCreated) < @EndDate)
        AND (@WeighingID IS NULL OR o.ID = @WeighingID)
        AND (@CompanyID IS NULL OR ',' + @CompanyID + ',' LIKE '%,' + CONVERT(nvarchar(50), d.CompanyID) + ',%')
        AND (@DepartmentID IS NULL OR ',' + @DepartmentID + ',' LIKE '%,' + CONVERT(nvarchar(50), o.DepartmentID) + ',%')
        AND (@ClientID IS NULL OR ',' + @ClientID + ',' LIKE '%,' + CONVERT(nvarchar(50), o.ClientID) + ',%')
        AND (@SupplierID IS NULL OR ',' + @SupplierID + ',' LIKE '%,' + CONVERT(nvarchar(50), o.SupplierID) + ',%')
        AND (@HaulierID IS NULL OR ',' + @HaulierID + ',' LIKE '%,' + CONVERT(nvarchar(50), o.HaulierID) + ',%')
        AND (@ClientGroupID IS NULL OR ',' + @ClientGroupID + ',' LIKE '%,' + CONVERT(nvarchar(50), c.ClientGroupID) + ',%')
        AND (@VehicleID IS NULL OR ',' + @VehicleID + ',' LIKE '%,' + CONVERT(nvarchar(50), o.VehicleID) + ',%')
        AND (@VehicleGroupID IS NULL OR ',' + @VehicleGroupID + ',' LIKE '%,' + CONVERT(nvarchar(50), v.VehicleGroupID) + ',%')
        AND (@ProjectClientID IS NULL OR ',' + @ProjectClientID + ',' LIKE '%,' + CONVERT(nvarchar(50), p.ClientID) + ',%')
        AND (@ProjectSupplierID IS NULL OR ',' + @ProjectSupplierID + ',' LIKE '%,' + CONVERT(nvarchar(50), p.SupplierID) + ',%')
        AND (@ProductID IS NULL OR ',' + @ProductID + ',' LIKE '%,' + CONVERT(nvarchar(50), ol.ProductID) + ',%')
        AND (@ProductGroupID IS NULL OR ',' + @ProductGroupID + ',' LIKE '%,' + CONVERT(nvarchar(50), pr.ProductGroupID) + ',%')
        AND (@FromPlaceID IS NULL OR ',' + @FromPlaceID + ',' LIKE '%,' + CONVERT(nvarchar(50), o.FromPlaceID) + ',%')
        AND (@ToPlaceID IS NULL OR ',' + @ToPlaceID + ',' LIKE '%,' + CONVERT(nvarchar(50), o.ToPlaceID) + ',%')
        AND (@StorageID IS NULL OR ',' + @StorageID + ',' LIKE '%,' + CONVERT(nvarchar(50), o.StorageID) + ',%')
        AND (@UserID IS NULL OR ',' + @UserID + ',' LIKE '%,' + CONVERT(nvarchar(50), o.UserID) + ',%')
        AND (@CardNo IS NULL OR ',' + @CardNo + ',' LIKE '%,' + CONVERT(nvarchar(50), o.CardNo) + ',%')
        AND (@Direction IS NULL OR ',' + @Direction + ',' LIKE '%,' + CONVERT(nvarchar(50), o.Direction) + ',%')
        AND (@TareUsed IS NULL OR ',' + @TareUsed + ',' LIKE '%,' + CONVERT(nvarchar(50), o.TareUsed) + ',%')
        AND (@Manual IS NULL OR ',' + @Manual + ',' LIKE '%,' + CONVERT(nvarchar(50), o.Manual) + ',%')
        AND (@RouteID IS NULL OR ',' + @RouteID + ',' LIKE '%,' + CONVERT(nvarchar(50), o.TransportRouteID) + ',%')
        AND (@ExportedID IS NULL OR ',' + @ExportedID + ',' LIKE '%,' + CONVERT(nvarchar(50), o.ExportedID) + ',%')
        AND (@DepRunningNo IS NULL OR ',' + @DepRunningNo + ',' LIKE '%,' + CONVERT(nvarchar(50), o.DepRunningNo) + ',%')
    ORDER BY o.DepRunningNo, ol.ID, om.ID
GO
