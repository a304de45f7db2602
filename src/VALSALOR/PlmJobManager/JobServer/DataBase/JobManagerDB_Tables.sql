-- Tables of the JobManager database that the data access (MyAppl_DataSource_cls) reads and writes with
-- plain statements, in the plainest form that SQL Server and SQLite both take. The columns are the ones the
-- statements and the data rows of the code name. It holds no views, functions, stored procedures or indices.

CREATE TABLE ProcessGroups_tbl (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    ProcStateCol nvarchar(50) NOT NULL,
    SerializedConfigObject ntext NULL
);

CREATE TABLE GenericValues_tbl (
    Name nvarchar(255) NOT NULL PRIMARY KEY,
    Value ntext NULL,
    Type nvarchar(255) NULL,
    DateTime nvarchar(50) NULL
);

CREATE TABLE GlobalConfig_tbl (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    ClassKey nvarchar(255) NOT NULL,
    ConfigXML ntext NULL,
    Note ntext NULL
);

CREATE TABLE JobScript_tbl (
    id uniqueidentifier NOT NULL PRIMARY KEY,
    JobScriptName nvarchar(255) NULL,
    JobScriptDescription ntext NULL,
    JobScript_PPNE nvarchar(1024) NULL,
    JobScriptParameters ntext NULL,
    JobScriptParametersExtended ntext NULL,
    JobServerScript_PPNE nvarchar(1024) NULL,
    JobServerScriptParameters ntext NULL,
    Note ntext NULL
);
