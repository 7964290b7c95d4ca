-- SEERSync's own database (SEERSync.sdf): the user profile and the options row.
CREATE TABLE CheckDate (
    ID NVARCHAR(50) NOT NULL PRIMARY KEY,
    FIELD NTEXT,
    FirstName NVARCHAR(100),
    LastName NVARCHAR(100),
    EMail NVARCHAR(255),
    Title NVARCHAR(100),
    CompanyName NVARCHAR(255),
    TypeOfCompany NVARCHAR(100),
    CompanyTypeOther NVARCHAR(100),
    WEBSite NVARCHAR(255),
    Address1 NVARCHAR(255),
    Address2 NVARCHAR(255),
    City NVARCHAR(100),
    St NVARCHAR(50),
    Zip NVARCHAR(20),
    Country NVARCHAR(100),
    Phone NVARCHAR(50),
    Fax NVARCHAR(50),
    Mobile NVARCHAR(50),
    Created DATETIME DEFAULT CURRENT_TIMESTAMP
);
CREATE TABLE Options (
    Options NVARCHAR(50) NOT NULL PRIMARY KEY,
    Country NVARCHAR(100),
    UseDefaultProxySettings BIT NOT NULL DEFAULT 0,
    WebProxyHost NVARCHAR(255),
    WebProxyPort NVARCHAR(10),
    UseDefaultNetworkCrendentials BIT NOT NULL DEFAULT 0,
    NWCUserName NVARCHAR(100),
    NWCPassword NVARCHAR(255),
    NWCDomain NVARCHAR(100)
);
