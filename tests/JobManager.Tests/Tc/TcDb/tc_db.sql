-- The tables and rows of a Teamcenter database that the site's queries in TcSQL/ read, for the items of the example
-- job folder (4711 and 4712, revision A, each with a UGMASTER dataset and its part file). Column names follow
-- Teamcenter's database (p = value, r = reference to another object's puid).
CREATE TABLE PPOM_USER (puid TEXT PRIMARY KEY, puser_id TEXT);
CREATE TABLE PPOM_GROUP (puid TEXT PRIMARY KEY, pname TEXT);
CREATE TABLE PPOM_APPLICATION_OBJECT (puid TEXT PRIMARY KEY, pcreation_date TEXT, plast_mod_date TEXT,
    rowning_useru TEXT, rowning_groupu TEXT, rlast_mod_useru TEXT);
CREATE TABLE PWORKSPACEOBJECT (puid TEXT PRIMARY KEY, pobject_name TEXT, pobject_desc TEXT, pobject_type TEXT);
CREATE TABLE PITEM (puid TEXT PRIMARY KEY, pitem_id TEXT);
CREATE TABLE PITEMREVISION (puid TEXT PRIMARY KEY, ritems_tagu TEXT, pitem_revision_id TEXT);
CREATE TABLE PIMANTYPE (puid TEXT PRIMARY KEY, ptype_name TEXT);
CREATE TABLE PIMANRELATION (puid TEXT PRIMARY KEY, rprimary_objectu TEXT, rsecondary_objectu TEXT, rrelation_typeu TEXT);
CREATE TABLE PDATASET (puid TEXT PRIMARY KEY, rrev_chain_anchoru TEXT);
CREATE TABLE PREF_LIST_0 (puid TEXT, pseq INTEGER, pvalu_0 TEXT);
CREATE TABLE PIMANVOLUME (puid TEXT PRIMARY KEY, pvolume_name TEXT, pnode_name TEXT, pwnt_path_name TEXT, punix_path_name TEXT);
CREATE TABLE PIMANFILE (puid TEXT PRIMARY KEY, poriginal_file_name TEXT, pfile_name TEXT, psd_path_name TEXT,
    rvolume_tagu TEXT, plast_mod_date TEXT);
CREATE TABLE PPSBOMVIEWREVISION (puid TEXT PRIMARY KEY, rbom_viewu TEXT, pis_precise INTEGER, pstruct_last_mod_date TEXT);
CREATE TABLE PSTRUCTURE_REVISIONS (puid TEXT, pvalu_0 TEXT);
-- Release states (release_status_list of a workspace object), dataset versions (the revision anchor's revisions) and
-- folder contents.
CREATE TABLE PRELEASESTATUS (puid TEXT PRIMARY KEY, pname TEXT, pdate_released TEXT);
CREATE TABLE PRELEASE_STATUS_LIST (puid TEXT, pseq INTEGER, pvalu_0 TEXT);
CREATE TABLE PREVISIONS (puid TEXT, pseq INTEGER, pvalu_0 TEXT);
CREATE TABLE PCONTENTS (puid TEXT, pseq INTEGER, pvalu_0 TEXT);
CREATE TABLE PPSOCCURRENCE (puid TEXT PRIMARY KEY, rparent_bvru TEXT, rchild_itemu TEXT, pseq_no TEXT, pqty_value REAL, roccurrence_typeu TEXT);

INSERT INTO PPOM_USER VALUES ('u_infodba', 'infodba'), ('u_smith', 'smith');
INSERT INTO PPOM_GROUP VALUES ('g_dba', 'dba'), ('g_eng', 'Engineering');
INSERT INTO PIMANTYPE VALUES ('t_spec', 'IMAN_specification'), ('t_ugpart', 'UGPART');
INSERT INTO PIMANVOLUME VALUES ('v_vol1', 'vol1', 'tcfs01', NULL, '/tcvol/vol1');

INSERT INTO PITEM VALUES ('i4711', '4711'), ('i4712', '4712');
INSERT INTO PITEMREVISION VALUES ('ir4711A', 'i4711', 'A'), ('ir4712A', 'i4712', 'A');
INSERT INTO PDATASET VALUES ('ds4711A', 'a4711A'), ('ds4712A', 'a4712A'), ('ds4712A_1', 'a4712A');
INSERT INTO PWORKSPACEOBJECT VALUES
    ('i4711', 'Bracket', '', 'Item'), ('ir4711A', 'Bracket', '', 'ItemRevision'), ('ds4711A', '4711-A', 'master part', 'UGMASTER'),
    ('i4712', 'Housing', '', 'Item'), ('ir4712A', 'Housing', '', 'ItemRevision'), ('ds4712A', '4712-A', 'master part', 'UGMASTER');
INSERT INTO PPOM_APPLICATION_OBJECT VALUES
    ('i4711', '2014-03-10 08:15:00', '2014-03-12 10:00:00', 'u_infodba', 'g_dba', 'u_smith'),
    ('ir4711A', '2014-03-10 08:15:05', '2014-03-12 10:00:00', 'u_infodba', 'g_dba', 'u_smith'),
    ('ds4711A', '2014-03-10 08:16:00', '2014-03-12 10:00:00', 'u_smith', 'g_eng', 'u_smith'),
    ('i4712', '2015-06-01 14:00:00', '2015-06-01 14:30:00', 'u_smith', 'g_eng', 'u_smith'),
    ('ir4712A', '2015-06-01 14:00:02', '2015-06-01 14:30:00', 'u_smith', 'g_eng', 'u_smith'),
    ('ds4712A', '2015-06-01 14:01:00', '2015-06-01 14:30:00', 'u_smith', 'g_eng', 'u_smith');
INSERT INTO PIMANRELATION VALUES ('r4711A', 'ir4711A', 'ds4711A', 't_spec'), ('r4712A', 'ir4712A', 'ds4712A', 't_spec');
INSERT INTO PIMANFILE VALUES
    ('f4711A', '4711-a.prt', '4711_a_0000.prt', 'smith_a1b2', 'v_vol1', '2014-03-12 10:00:00'),
    ('f4712A', '4712-a.prt', '4712_a_0000.prt', 'smith_c3d4', 'v_vol1', '2015-06-01 14:30:00');
INSERT INTO PREF_LIST_0 VALUES ('ds4711A', 0, 'f4711A'), ('ds4712A', 0, 'f4712A');
-- 4711/A was released; the dataset of 4712/A has an older version (ds4712A_1) that smith's home folder still holds.
INSERT INTO PRELEASESTATUS VALUES ('rs4711A', 'TCM Released', '2014-03-12 10:05:00');
INSERT INTO PRELEASE_STATUS_LIST VALUES ('ir4711A', 0, 'rs4711A');
INSERT INTO PREVISIONS VALUES ('a4711A', 0, 'ds4711A'), ('a4712A', 0, 'ds4712A_1'), ('a4712A', 1, 'ds4712A');
INSERT INTO PWORKSPACEOBJECT VALUES ('ds4712A_1', '4712-A', 'master part', 'UGMASTER'), ('f_home_smith', 'Home', '', 'Folder');
INSERT INTO PCONTENTS VALUES ('f_home_smith', 0, 'ds4712A_1');
