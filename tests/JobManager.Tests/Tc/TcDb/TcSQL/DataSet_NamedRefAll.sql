-- The files (named references) of a dataset (by the dataset's puid) and the volumes they lie on.
SELECT f.puid AS imf_puid, f.poriginal_file_name AS imf_poriginal_file_name, f.pfile_name AS imf_pfile_name,
       f.psd_path_name AS imf_psd_path_name, f.plast_mod_date AS imf_lastmoddat,
       v.pvolume_name AS imv_pvolume_name, v.pnode_name AS imv_pnode_name, v.pwnt_path_name AS imv_pwnt_path_name,
       v.punix_path_name AS imv_punix_path_name
FROM PREF_LIST_0 r
JOIN PIMANFILE f ON f.puid = r.pvalu_0
JOIN PIMANVOLUME v ON v.puid = f.rvolume_tagu
WHERE r.puid = :para_puid
ORDER BY r.pseq
