-- Release states of an object (its release_status_list), by the object's puid.
SELECT l.pseq AS ObjReleaseSeq, rs.pname AS ObjReleaseState, rs.pdate_released AS ObjReleaseDate
FROM PRELEASE_STATUS_LIST l
JOIN PRELEASESTATUS rs ON rs.puid = l.pvalu_0
WHERE l.puid = :para_puid
ORDER BY l.pseq
