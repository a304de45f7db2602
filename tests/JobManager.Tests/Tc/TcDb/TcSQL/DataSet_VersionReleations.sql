-- The versions of a dataset (the revisions of its revision anchor) that a folder holds, with the folder's name, by the
-- dataset's puid.
SELECT d.puid AS DSPuid, v.pvalu_0 AS DSVerPuid, fw.pobject_name AS DSVerHasRefTo_ObjectName
FROM PDATASET d
JOIN PREVISIONS v ON v.puid = d.rrev_chain_anchoru
JOIN PCONTENTS c ON c.pvalu_0 = v.pvalu_0
JOIN PWORKSPACEOBJECT fw ON fw.puid = c.puid
WHERE d.puid = :ds_puid
