-- TALVITOR system database, the menu operation catalog (CMENUDATA, read by User.Grant.CheckMenuHasGrant)
-- of the menus that account.menu.sql seeds: the rows of the seeded account set's CMENUDATA view that
-- system.sql does not hold yet. Plain T-SQL; batches end with GO.
INSERT INTO CMENUDATA (MENUID, MENUNAME, MENUNAMECAPTION, SUBID, MENUTYPE, OPERATE)
SELECT m.MENUID, m.MENUNAME, m.MENUNAMECAPTION, m.SUBID, m.MENUTYPE, m.OPERATE
FROM TALVITOR_001.dbo.CMENUDATA m
WHERE NOT EXISTS (SELECT 1 FROM CMENUDATA c
                  WHERE c.MENUID = m.MENUID AND c.MENUTYPE = m.MENUTYPE AND ISNULL(c.OPERATE, '') = ISNULL(m.OPERATE, ''))
GO
