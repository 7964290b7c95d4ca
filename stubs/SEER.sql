-- Stand-in for the SEER Access database (SEER.mdb, SEER.accdb) that the OLE DB stand-in opens: the
-- meter entries and their lookup tables. Entry_ID holds the GUID's text without braces.
CREATE TABLE Meter_Manufacturers (Meter_Manufacturer_ID TEXT PRIMARY KEY, Description TEXT);
CREATE TABLE Meter_Types (Meter_Type_ID TEXT PRIMARY KEY, Description TEXT);
CREATE TABLE Meter_Sizes (Meter_Size_ID TEXT PRIMARY KEY, Description TEXT);
CREATE TABLE Meter_Entries (
    Entry_ID TEXT PRIMARY KEY,
    User_ID TEXT,
    Customer_Name TEXT,
    Address_1 TEXT,
    Address_2 TEXT,
    Customer_ID TEXT,
    Country TEXT,
    Comments TEXT,
    Meter_Serial_No TEXT,
    Meter_Age INTEGER,
    Meter_Revenue CURRENCY,
    Meter_Manufacturer_ID TEXT,
    Meter_Type_ID TEXT,
    Meter_Size_ID TEXT,
    Meter_Maintenance_History TEXT,
    Meter_Volume_Usage TEXT,
    Replacement_Meter_Cost CURRENCY,
    Replacement_Strainer_Cost CURRENCY,
    Replacement_Installation_Cost CURRENCY,
    Replacement_Test_Repair CURRENCY,
    Replacement_Total_Cost CURRENCY,
    Meter_Predicted_Accuracy REAL,
    Meter_Potential_Gain CURRENCY,
    Meter_Net_Gain REAL,
    Imported_Meter_Size TEXT,
    Imported_Meter_Type TEXT,
    Synced BIT NOT NULL DEFAULT 0,
    Sync_Date_Time DATETIME
);
