-- Item and its revisions, one row per revision, by the item id.
SELECT i.pitem_id AS I_Id, i.puid AS I_puid, iao.pcreation_date AS I_CreationDate, iao.plast_mod_date AS I_LastModDate,
       iu.puser_id AS I_OwningUser, ilu.puser_id AS I_LastModUser, ig.pname AS I_Group, iwo.pobject_name AS I_Name,
       ir.pitem_revision_id AS Ir_Id, ir.puid AS Ir_puid, irao.pcreation_date AS Ir_CreationDate,
       iru.puser_id AS Ir_OwningUser, irlu.puser_id AS Ir_LastModUser, irg.pname AS Ir_Group, irwo.pobject_name AS Ir_Name
FROM PITEM i
JOIN PWORKSPACEOBJECT iwo ON iwo.puid = i.puid
JOIN PPOM_APPLICATION_OBJECT iao ON iao.puid = i.puid
LEFT JOIN PPOM_USER iu ON iu.puid = iao.rowning_useru
LEFT JOIN PPOM_USER ilu ON ilu.puid = iao.rlast_mod_useru
LEFT JOIN PPOM_GROUP ig ON ig.puid = iao.rowning_groupu
JOIN PITEMREVISION ir ON ir.ritems_tagu = i.puid
JOIN PWORKSPACEOBJECT irwo ON irwo.puid = ir.puid
JOIN PPOM_APPLICATION_OBJECT irao ON irao.puid = ir.puid
LEFT JOIN PPOM_USER iru ON iru.puid = irao.rowning_useru
LEFT JOIN PPOM_USER irlu ON irlu.puid = irao.rlast_mod_useru
LEFT JOIN PPOM_GROUP irg ON irg.puid = irao.rowning_groupu
WHERE i.pitem_id = :item_id
ORDER BY ir.pitem_revision_id
