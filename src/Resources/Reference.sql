-- Reference data of the game: GameDB.ForceAwake builds Reference.db from this file.
-- Each table has the columns that src queries; later jobs add their rows.

CREATE TABLE Character_ChrList (item_id INTEGER PRIMARY KEY, name TEXT, class TEXT, icon_sprite_name TEXT);
INSERT INTO Character_ChrList VALUES (11004, 'Knight', 'FIGHTER', 'UI_Icon_Knight');
INSERT INTO Character_ChrList VALUES (11005, 'Archer', 'ELF', 'UI_Icon_Archer');
INSERT INTO Character_ChrList VALUES (11006, 'Thief', 'THIEF', 'UI_Icon_Thief');

CREATE TABLE Character_NpcList (item_id INTEGER PRIMARY KEY, type TEXT);

CREATE TABLE BossMode_BossReward (boss_id INTEGER, rank_index INTEGER, reward_type TEXT, rank_type TEXT, rank_grade INTEGER, rank_icon_name TEXT, list_name TEXT, reward_id INTEGER, reward_cnt INTEGER, reward_real_name TEXT, reward_icon_name TEXT);

CREATE TABLE Stage_ViewList (stage_id INTEGER PRIMARY KEY, target_icon TEXT);

CREATE TABLE Item_ItemList (item_id INTEGER PRIMARY KEY, name TEXT, category TEXT, type TEXT, icon_name TEXT, description TEXT);

CREATE TABLE Item_Shop (item_id INTEGER, shop_code TEXT, rg_item_code TEXT);

CREATE TABLE System_ChargeList (type TEXT, rg_item_code TEXT, item_name TEXT, item_icon_name TEXT, purchase_code TEXT);

CREATE TABLE System_Param (name TEXT PRIMARY KEY, value TEXT);
INSERT INTO System_Param VALUES ('MaxPlayToken', '5');

CREATE TABLE Item_SetItemList (set_id INTEGER PRIMARY KEY, name TEXT);
INSERT INTO Item_SetItemList VALUES (1, 'Knight Set');

CREATE TABLE Item_SpecifyWeaponSkill (item_id INTEGER PRIMARY KEY, skill_id INTEGER);
INSERT INTO Item_SpecifyWeaponSkill VALUES (21001, 5001);
