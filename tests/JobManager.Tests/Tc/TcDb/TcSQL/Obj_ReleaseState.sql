-- The latest release state of an object and its release date, by the object's puid.
SELECT rs.pname AS ObjReleaseState, rs.pdate_released AS ObjReleaseDate
FROM PRELEASE_STATUS_LIST l
JOIN PRELEASESTATUS rs ON rs.puid = l.pvalu_0
WHERE l.puid = :para_puid
ORDER BY l.pseq DESC
