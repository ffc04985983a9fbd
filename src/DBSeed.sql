-- Rows a new database needs; run on every validation, so each insert is guarded.
-- The first user is admin / admin in the administrators' profile.
IF NOT EXISTS (SELECT * FROM Profiles)
    INSERT INTO Profiles (Name, IsAdministrator, RecordCreated, RecordEdited, RecordDeleted)
    VALUES ('Administrators', 1, getdate(), getdate(), 0)
GO
IF NOT EXISTS (SELECT * FROM Users)
    INSERT INTO Users (Name, Password, ProfileID, AllowUserToFinishTickets, AllowUserToReprintChecks, RecordCreated, RecordEdited, RecordDeleted)
    SELECT 'admin', 'admin', MIN(ID), 1, 1, getdate(), getdate(), 0 FROM Profiles WHERE IsAdministrator = 1
GO
IF NOT EXISTS (SELECT * FROM Companies)
    INSERT INTO Companies (Name, RefNo, iW8_SyncInterval, RecordCreated, RecordEdited, RecordDeleted)
    VALUES ('Main Company', 1, 0, getdate(), getdate(), 0)
GO
IF NOT EXISTS (SELECT * FROM Departments)
    INSERT INTO Departments (Name, RefNo, CompanyID, BusinessType, ExportType, GroupEmailType, UsePrintChecks, CheckThreshold,
        UseCreditCardProcessing, CardProcessingType, RecordCreated, RecordEdited, RecordDeleted)
    SELECT 'Main Department', 1, MIN(ID), 0, 0, 0, 0, 0, 0, 0, getdate(), getdate(), 0 FROM Companies
GO
-- The groups and type (ID 1) that imported clients, products and vehicles go into.
IF NOT EXISTS (SELECT * FROM ClientGroups)
    INSERT INTO ClientGroups (Name, RefNo, CompanyID, RecordCreated, RecordEdited, RecordDeleted) SELECT 'General', 1, MIN(ID), getdate(), getdate(), 0 FROM Companies
IF NOT EXISTS (SELECT * FROM ProductGroups)
    INSERT INTO ProductGroups (Name, RefNo, CompanyID, RecordCreated, RecordEdited, RecordDeleted) SELECT 'General', 1, MIN(ID), getdate(), getdate(), 0 FROM Companies
IF NOT EXISTS (SELECT * FROM ProductTypes)
    INSERT INTO ProductTypes (Name, RefNo, CompanyID, RecordCreated, RecordEdited, RecordDeleted) SELECT 'General', 1, MIN(ID), getdate(), getdate(), 0 FROM Companies
IF NOT EXISTS (SELECT * FROM VehicleGroups)
    INSERT INTO VehicleGroups (Name, RefNo, CompanyID, RecordCreated, RecordEdited, RecordDeleted) SELECT 'General', 1, MIN(ID), getdate(), getdate(), 0 FROM Companies
GO
-- A user sees the departments (and their companies) that ProfilePermissions rows with UserID and
-- DepartmentID give; the first user gets the first department.
IF NOT EXISTS (SELECT * FROM ProfilePermissions)
    INSERT INTO ProfilePermissions (UserID, DepartmentID, RecordCreated, RecordEdited, RecordDeleted)
    SELECT (SELECT MIN(ID) FROM Users), MIN(ID), getdate(), getdate(), 0 FROM Departments
GO
-- Settings read at start: the first user's language, then the first department's formats (the
-- fourth row is the currency symbol, as the connection editor's licence step expects).
IF NOT EXISTS (SELECT * FROM AppSettings WHERE Name = 'Language')
    INSERT INTO AppSettings (Name, Value, UserID, RecordCreated, RecordEdited, RecordDeleted)
    SELECT 'Language', '0', MIN(ID), getdate(), getdate(), 0 FROM Users
IF NOT EXISTS (SELECT * FROM AppSettings WHERE Name = 'CustomDateFormat')
    INSERT INTO AppSettings (Name, Value, DepartmentID, RecordCreated, RecordEdited, RecordDeleted)
    SELECT 'CustomDateFormat', 'MM/dd/yyyy', MIN(ID), getdate(), getdate(), 0 FROM Departments
IF NOT EXISTS (SELECT * FROM AppSettings WHERE Name = 'DefaultCurrencyDecimals')
    INSERT INTO AppSettings (Name, Value, DepartmentID, RecordCreated, RecordEdited, RecordDeleted)
    SELECT 'DefaultCurrencyDecimals', '2', MIN(ID), getdate(), getdate(), 0 FROM Departments
IF NOT EXISTS (SELECT * FROM AppSettings WHERE Name = 'CurrencySymbol')
    INSERT INTO AppSettings (Name, Value, DepartmentID, RecordCreated, RecordEdited, RecordDeleted)
    SELECT 'CurrencySymbol', '$', MIN(ID), getdate(), getdate(), 0 FROM Departments
IF NOT EXISTS (SELECT * FROM AppSettings WHERE Name = 'DefaultUnitDecimals')
    INSERT INTO AppSettings (Name, Value, DepartmentID, RecordCreated, RecordEdited, RecordDeleted)
    SELECT 'DefaultUnitDecimals', '0', MIN(ID), getdate(), getdate(), 0 FROM Departments
GO
