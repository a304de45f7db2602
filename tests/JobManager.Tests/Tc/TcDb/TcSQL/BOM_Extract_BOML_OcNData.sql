-- Occurrence notes of a BOM line (by the occurrence's puid); this database keeps none.
SELECT '' AS OcN_ptype_name, '' AS OcN_pnote_text FROM PPSOCCURRENCE WHERE puid = :ptt_puid AND 0 = 1
