-- The lines of an imprecise BOM: the child items of the BOM view revision of an item revision (by item id and revision).
SELECT bvr.pstruct_last_mod_date AS BOMV_pstruct_last_mod_date, o.pseq_no AS BOML_pseq_no,
       ci.puid AS BOML_i_puid, ci.pitem_id AS BOML_pitem_id, '' AS BOML_ir_puid, '' AS BOML_pitem_revision_id,
       o.puid AS BOML_OcN_ptt_puid, o.pqty_value AS BOML_qty_val
FROM PITEM i
JOIN PITEMREVISION ir ON ir.ritems_tagu = i.puid
JOIN PSTRUCTURE_REVISIONS s ON s.puid = ir.puid
JOIN PPSBOMVIEWREVISION bvr ON bvr.puid = s.pvalu_0
JOIN PPSOCCURRENCE o ON o.rparent_bvru = bvr.puid
JOIN PITEM ci ON ci.puid = o.rchild_itemu
WHERE i.pitem_id = :para_i_pitem_id AND ir.pitem_revision_id = :para_ir_pitem_revision_id
ORDER BY o.pseq_no
