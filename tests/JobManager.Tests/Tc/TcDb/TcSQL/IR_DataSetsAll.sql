-- The datasets related to an item revision (by the revision's puid).
SELECT ds.puid AS DataSetPuid, dwo.pobject_name AS DataSetName, dwo.pobject_desc AS DataSetDescription,
       dwo.pobject_type AS DataSetType, rt.ptype_name AS DatasetRelation, dg.pname AS DataSetOwningGroup,
       du.puser_id AS DataSetOwningUser, dao.pcreation_date AS DataSetCreateDate, dlu.puser_id AS DataSetLastModUser,
       dao.plast_mod_date AS DataSetLastModDate
FROM PIMANRELATION rel
JOIN PIMANTYPE rt ON rt.puid = rel.rrelation_typeu
JOIN PDATASET ds ON ds.puid = rel.rsecondary_objectu
JOIN PWORKSPACEOBJECT dwo ON dwo.puid = ds.puid
JOIN PPOM_APPLICATION_OBJECT dao ON dao.puid = ds.puid
LEFT JOIN PPOM_USER du ON du.puid = dao.rowning_useru
LEFT JOIN PPOM_USER dlu ON dlu.puid = dao.rlast_mod_useru
LEFT JOIN PPOM_GROUP dg ON dg.puid = dao.rowning_groupu
WHERE rel.rprimary_objectu = :para_puid
ORDER BY dwo.pobject_name
