-- The BOM view revision of an item revision (by the revision's puid); no row: the revision has no BOM.
SELECT bvr.puid, bvr.pis_precise
FROM PSTRUCTURE_REVISIONS s
JOIN PPSBOMVIEWREVISION bvr ON bvr.puid = s.pvalu_0
WHERE s.puid = :para_ir_puid
