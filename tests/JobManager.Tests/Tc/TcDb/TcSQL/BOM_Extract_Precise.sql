-- The lines of a precise BOM: the child item revisions of the BOM view revision of an item revision.
SELECT bvr.pstruct_last_mod_date AS BOMV_pstruct_last_mod_date, o.pseq_no AS BOML_pseq_no,
       ci.puid AS BOML_i_puid, ci.pitem_id AS BOML_pitem_id, cir.puid AS BOML_ir_puid,
       cir.pitem_revision_id AS BOML_pitem_revision_id, o.puid AS BOML_OcN_ptt_puid, o.pqty_value AS BOML_qty_val
FROM PSTRUCTURE_REVISIONS s
JOIN PPSBOMVIEWREVISION bvr ON bvr.puid = s.pvalu_0
JOIN PPSOCCURRENCE o ON o.rparent_bvru = bvr.puid
JOIN PITEMREVISION cir ON cir.puid = o.rchild_itemu
JOIN PITEM ci ON ci.puid = cir.ritems_tagu
WHERE s.puid = :para_ir_puid
ORDER BY o.pseq_no
