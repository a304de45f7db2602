-- Occurrence notes of a BOM line (by the occurrence's puid); this database keeps none.
SELECT '' AS OCN_name, '' AS OCN_value FROM PPSOCCURRENCE WHERE puid = :ptt_puid AND 0 = 1
