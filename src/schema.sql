-- The empty database of DalnoLio. The build makes DalnoLio.db from this file with sqlite3.
CREATE TABLE MeterMaster (
    mId INTEGER PRIMARY KEY AUTOINCREMENT,
    Category TEXT,
    MeterDateTime DATETIME,
    MeterDate DATETIME,
    Data DOUBLE,
    Data1 DOUBLE,
    UserName TEXT,
    Mode TEXT,
    DateValue TEXT,
    DateTimeValue TEXT,
    TimeValue TEXT,
    EntryType TEXT
);
CREATE TABLE userMaster (
    userName TEXT,
    userType TEXT,
    userSex TEXT
);
CREATE TABLE unitMaster (
    category1 TEXT,
    category2 TEXT,
    userWeight TEXT,
    userHeight TEXT
);
INSERT INTO unitMaster (category1, category2, userWeight, userHeight) VALUES ('mg', 'mmhg', 'kg', 'cm');
