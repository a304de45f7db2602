-- The BOM view revision of an item revision (its structure_revisions), by the revision's puid.
SELECT sr.pvalu_0 AS BOMViewPuid
FROM PSTRUCTURE_REVISIONS sr
WHERE sr.puid = :para_puid
