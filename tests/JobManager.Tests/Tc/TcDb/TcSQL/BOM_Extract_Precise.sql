-- The lines of a precise BOM: the child item revisions of the BOM view revision of an item revision.
SELECT bvr.pstruct_last_mod_date AS BOMV_pstruct_last_mod_date, o.pseq_no AS BOML_pseq_no,
       ci.puid AS BOML_i_puid, ci.pitem_id AS BOML_pitem_id, cir.puid AS BOML_ir_puid,
       cir.pitem_revision_id AS BOML_pitem_revision_id, o.puid AS BOML_OcN_ptt_puid, o.pqty_value AS BOML_qty_val,
       o.rchild_itemu AS BOML_child_itemu,
       -- this database keeps no transforms, reference designators, occurrence names, types or order numbers
       NULL AS BOML_trf_rot00, NULL AS BOML_trf_rot01, NULL AS BOML_trf_rot02, NULL AS BOML_trf_rot10, NULL AS BOML_trf_rot11,
       NULL AS BOML_trf_rot12, NULL AS BOML_trf_rot20, NULL AS BOML_trf_rot21, NULL AS BOML_trf_rot22, NULL AS BOML_trf_per0,
       NULL AS BOML_trf_per1, NULL AS BOML_trf_per2, NULL AS BOML_trf_tra0, NULL AS BOML_trf_tra1, NULL AS BOML_trf_tra2,
       NULL AS BOML_trf_invscale, NULL AS BOML_ref_designator, NULL AS BOML_child_itemc, NULL AS BOML_occurre_name,
       NULL AS BOML_occurre_type, NULL AS BOML_order_no
FROM PSTRUCTURE_REVISIONS s
JOIN PPSBOMVIEWREVISION bvr ON bvr.puid = s.pvalu_0
JOIN PPSOCCURRENCE o ON o.rparent_bvru = bvr.puid
JOIN PITEMREVISION cir ON cir.puid = o.rchild_itemu
JOIN PITEM ci ON ci.puid = cir.ritems_tagu
WHERE s.puid = :para_ir_puid
ORDER BY o.pseq_no
