-- Schema of the local database Sync.sdf (SQL Server Compact on the device; SQLite here, made by
-- Sync.targets with the sqlite3 CLI). Ids come from the server, except Scans.ScanId.
-- Stored forms (see stubs/SqlServerCe): text columns TEXT (barcodes are digit strings), bit 0/1,
-- guid as its text, datetime as sortable text 'yyyy-MM-dd HH:mm:ss.fffffff'.

CREATE TABLE Scanners (
    ScannerId INTEGER PRIMARY KEY,
    ScannerUid TEXT,
    Name TEXT,
    Description TEXT,
    GateId INTEGER,
    Online INTEGER,
    TicketSystemName TEXT,
    SwacScanBufferStartMinutes INTEGER,
    SwacScanBufferEndMinutes INTEGER,
    AllowLegacyScans INTEGER,
    AllowOfflineScans INTEGER,
    AllowReentry INTEGER,
    AllScannersScanAll INTEGER,
    ScannerConfigPassword TEXT,
    ScannerMode INTEGER,
    Barcode TEXT -- read by nothing; only ScannerBase.DeleteByBarcode names it
);

CREATE TABLE Gates (GateId INTEGER PRIMARY KEY, Name TEXT);

CREATE TABLE Events (EventId INTEGER PRIMARY KEY, Name TEXT);

CREATE TABLE Performances (
    PerformanceId INTEGER PRIMARY KEY,
    EventId INTEGER,
    Name TEXT,
    ScanStart TEXT,
    ScanEnd TEXT,
    Code TEXT,
    StartDate TEXT,
    EndDate TEXT,
    AllowMultiDayScans INTEGER,
    AllowUnlimitedScans INTEGER
);

CREATE TABLE ScannerEvents (
    ScannerId INTEGER NOT NULL,
    EventId INTEGER NOT NULL,
    PRIMARY KEY (ScannerId, EventId)
);

CREATE TABLE ScannerPerformances (
    ScannerId INTEGER NOT NULL,
    PerformanceId INTEGER NOT NULL,
    PRIMARY KEY (ScannerId, PerformanceId)
);

-- Insert leaves Exported out: a new scan is unexported.
CREATE TABLE Scans (
    ScanId INTEGER PRIMARY KEY AUTOINCREMENT,
    Barcode TEXT,
    Successful INTEGER,
    Message TEXT,
    UtcTime TEXT,
    Exported INTEGER NOT NULL DEFAULT 0,
    BarcodeTypeId INTEGER,
    ScannerMode INTEGER,
    ScanType INTEGER
);

CREATE TABLE ScannerModes (ScannerModeId INTEGER PRIMARY KEY, ScannerMode TEXT);

CREATE TABLE BarcodeScrambleKeyMatrices (
    BarcodeScrambleKeyMatrixId INTEGER PRIMARY KEY,
    MatrixId INTEGER,
    Search INTEGER,
    Replace INTEGER
);

CREATE TABLE UnlimitedBarcodes (OrderLineItemId INTEGER PRIMARY KEY, Barcode TEXT);

CREATE TABLE ServiceSettings (DevServiceURL TEXT, ProdServiceURL TEXT, ConnectToDev INTEGER);

-- Rows the program reads but never writes.
INSERT INTO ServiceSettings (DevServiceURL, ProdServiceURL, ConnectToDev)
VALUES ('http://127.0.0.1:18080/test/ScannerService.asmx', 'http://127.0.0.1:18080/live/ScannerService.asmx', 0);

INSERT INTO ScannerModes (ScannerModeId, ScannerMode) VALUES (1, 'Entry');
INSERT INTO ScannerModes (ScannerModeId, ScannerMode) VALUES (2, 'Exit');
