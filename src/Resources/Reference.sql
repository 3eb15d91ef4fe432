-- Reference data of the game: GameDB.ForceAwake builds Reference.db from this file.
-- Each table has the columns that src queries; later jobs add their rows.

CREATE TABLE Character_ChrList (item_id INTEGER PRIMARY KEY, name TEXT, class TEXT, icon_sprite_name TEXT, alias TEXT, grade INTEGER, weapon_skill INTEGER, hp INTEGER, melee_attack INTEGER, skill_attack INTEGER, recovery INTEGER);
INSERT INTO Character_ChrList VALUES (11003, 'Dwarf', 'DWARF', 'UI_Icon_Dwarf', 'Iron Helper', 2, 40003, 1500, 120, 60, 15);
INSERT INTO Character_ChrList VALUES (11004, 'Knight', 'FIGHTER', 'UI_Icon_Knight', 'Brave Blade', 1, 40001, 1000, 100, 80, 10);
INSERT INTO Character_ChrList VALUES (11005, 'Archer', 'ELF', 'UI_Icon_Archer', 'Swift Arrow', 1, 40002, 800, 90, 110, 12);
INSERT INTO Character_ChrList VALUES (11006, 'Thief', 'THIEF', 'UI_Icon_Thief', 'Night Shadow', 1, 40004, 900, 110, 70, 8);

CREATE TABLE Character_ExpList (level INTEGER PRIMARY KEY, req_exp INTEGER);
INSERT INTO Character_ExpList VALUES (1, 100), (2, 300), (3, 600), (4, 1000), (5, 1500), (6, 2100), (7, 2800), (8, 3600), (9, 4500), (10, 5500);

CREATE TABLE Character_NpcList (item_id INTEGER PRIMARY KEY, type TEXT, name TEXT, icon_name TEXT, level INTEGER, hp INTEGER, attack INTEGER);
INSERT INTO Character_NpcList VALUES (30001, 'Monster', 'Goblin', 'UI_Mon_Goblin', 1, 100, 10);
INSERT INTO Character_NpcList VALUES (30002, 'Monster', 'Wolf', 'UI_Mon_Wolf', 2, 150, 15);
INSERT INTO Character_NpcList VALUES (30003, 'Monster', 'Skeleton', 'UI_Mon_Skeleton', 3, 200, 20);
INSERT INTO Character_NpcList VALUES (30004, 'Monster', 'Bat', 'UI_Mon_Bat', 1, 80, 8);
INSERT INTO Character_NpcList VALUES (31001, 'Boss', 'Goblin King', 'UI_Boss_GoblinKing', 5, 2000, 50);
INSERT INTO Character_NpcList VALUES (31002, 'Boss', 'Lich', 'UI_Boss_Lich', 10, 5000, 90);
INSERT INTO Character_NpcList VALUES (9001, 'RaidBoss', 'Red Dragon', 'UI_Boss_RedDragon', 1, 10000, 100);
INSERT INTO Character_NpcList VALUES (9002, 'RaidBoss', 'Frost Giant', 'UI_Boss_FrostGiant', 1, 12000, 80);

CREATE TABLE BossMode_BossReward (boss_id INTEGER, rank_index INTEGER, reward_type TEXT, rank_type TEXT, rank_grade INTEGER, rank_icon_name TEXT, list_name TEXT, reward_id INTEGER, reward_cnt INTEGER, reward_real_name TEXT, reward_icon_name TEXT);

CREATE TABLE Stage_StageList (stage_id INTEGER PRIMARY KEY, theme INTEGER, stage_number INTEGER, active_story INTEGER, name TEXT, description TEXT, client_icon TEXT, client_name TEXT, client_nickname TEXT, target_desc TEXT, mission_type TEXT, boss_list TEXT, monster_list TEXT, clear_time INTEGER, reward_gold INTEGER);
INSERT INTO Stage_StageList VALUES (1, 0, 1, 0, 'Town Gate', 'Goblins at the gate.', 'UI_Client_Guard', 'Guard', 'Old Guard', 'Goblins', 'Hunt', '', '30001,30004', 60, 100);
INSERT INTO Stage_StageList VALUES (2, 0, 2, 1, 'Market', 'Wolves in the market.', 'UI_Client_Merchant', 'Merchant', 'Fat Merchant', 'Wolves', 'Hunt', '', '30002', 60, 120);
INSERT INTO Stage_StageList VALUES (3, 0, 3, 2, 'Town Hall', 'The goblin king.', 'UI_Client_Mayor', 'Mayor', 'Kind Mayor', 'Goblin King', 'Boss', '31001', '30001,30002', 90, 200);
INSERT INTO Stage_StageList VALUES (4, 1, 1, 3, 'Forest Path', 'Find the herbs.', 'UI_Client_Healer', 'Healer', 'Young Healer', 'Herbs', 'Collect', '', '30002,30004', 60, 150);
INSERT INTO Stage_StageList VALUES (5, 1, 2, 4, 'Deep Woods', 'Save the lost child.', 'UI_Client_Mother', 'Mother', 'Worried Mother', 'Child', 'Resque', '', '30002', 60, 160);
INSERT INTO Stage_StageList VALUES (6, 1, 3, 5, 'Wolf Den', 'The wanted skeleton.', 'UI_Client_Hunter', 'Hunter', 'Old Hunter', 'Skeleton', 'Wanted', '', '30003', 90, 250);
INSERT INTO Stage_StageList VALUES (136, 2, 1, 6, 'Catacomb', 'The lich below.', 'UI_Client_Priest', 'Priest', 'Pale Priest', 'Lich', 'Boss', '31002', '30003,30004', 120, 500);

CREATE TABLE Stage_ThemeList (theme INTEGER PRIMARY KEY, name TEXT, active_story INTEGER);
INSERT INTO Stage_ThemeList VALUES (0, 'Town', 0), (1, 'Forest', 3), (2, 'Catacomb', 6), (3, 'Intro', 0);

CREATE TABLE Stage_ViewList (stage_id INTEGER PRIMARY KEY, target_icon TEXT);

CREATE TABLE Item_ItemList (item_id INTEGER PRIMARY KEY, name TEXT, category TEXT, type TEXT, icon_name TEXT, description TEXT);
INSERT INTO Item_ItemList VALUES (1, 'Gold', 'Resource', 'Gold', 'UI_Icon_Gold', 'Gold');
INSERT INTO Item_ItemList VALUES (2, 'Diamond', 'Resource', 'Cash', 'UI_Icon_Cash', 'Diamonds');
INSERT INTO Item_ItemList VALUES (3, 'Crystal', 'Resource', 'Gems', 'UI_Icon_Gems', 'Crystals');
INSERT INTO Item_ItemList VALUES (4, 'Ticket', 'Resource', 'PlayToken', 'UI_Icon_Ticket', 'A play ticket');
INSERT INTO Item_ItemList VALUES (5, 'Friendship', 'Resource', 'FriendShip', 'UI_Icon_Friendship', 'Friendship points');
INSERT INTO Item_ItemList VALUES (60017, 'Speed Potion', 'Consume', 'Speed', 'UI_Icon_SpeedPotion', 'Runs faster for a while');
INSERT INTO Item_ItemList VALUES (21001, 'Flame Sword', 'Equipment', 'Weapon', 'UI_Item_FlameSword', '');
INSERT INTO Item_ItemList VALUES (21101, 'Knight Helm', 'Equipment', 'Head', 'UI_Item_KnightHelm', '');
INSERT INTO Item_ItemList VALUES (21102, 'Leather Cap', 'Equipment', 'Head', 'UI_Item_LeatherCap', '');
INSERT INTO Item_ItemList VALUES (21103, 'Iron Helm', 'Equipment', 'Head', 'UI_Item_IronHelm', '');
INSERT INTO Item_ItemList VALUES (21104, 'Silver Crown', 'Equipment', 'Head', 'UI_Item_SilverCrown', '');
INSERT INTO Item_ItemList VALUES (21105, 'Gold Crown', 'Equipment', 'Head', 'UI_Item_GoldCrown', '');
INSERT INTO Item_ItemList VALUES (21106, 'Dragon Crown', 'Equipment', 'Head', 'UI_Item_DragonCrown', '');
INSERT INTO Item_ItemList VALUES (21201, 'Squire Helm', 'Equipment', 'Head', 'UI_Item_SquireHelm', '');
INSERT INTO Item_ItemList VALUES (21202, 'Leather Vest', 'Equipment', 'Body', 'UI_Item_LeatherVest', '');
INSERT INTO Item_ItemList VALUES (21203, 'Chain Mail', 'Equipment', 'Body', 'UI_Item_ChainMail', '');
INSERT INTO Item_ItemList VALUES (21204, 'Silver Plate', 'Equipment', 'Body', 'UI_Item_SilverPlate', '');
INSERT INTO Item_ItemList VALUES (21205, 'Gold Plate', 'Equipment', 'Body', 'UI_Item_GoldPlate', '');
INSERT INTO Item_ItemList VALUES (21206, 'Dragon Plate', 'Equipment', 'Body', 'UI_Item_DragonPlate', '');
INSERT INTO Item_ItemList VALUES (21207, 'Knight Armor', 'Equipment', 'Body', 'UI_Item_KnightArmor', '');
INSERT INTO Item_ItemList VALUES (21301, 'Squire Mail', 'Equipment', 'Body', 'UI_Item_SquireMail', '');
INSERT INTO Item_ItemList VALUES (21302, 'Elf Bow', 'Equipment', 'Weapon', 'UI_Item_ElfBow', '');
INSERT INTO Item_ItemList VALUES (21303, 'Thief Dagger', 'Equipment', 'Weapon', 'UI_Item_ThiefDagger', '');
INSERT INTO Item_ItemList VALUES (21304, 'War Axe', 'Equipment', 'Weapon', 'UI_Item_WarAxe', '');
INSERT INTO Item_ItemList VALUES (21305, 'Rune Blade', 'Equipment', 'Weapon', 'UI_Item_RuneBlade', '');
INSERT INTO Item_ItemList VALUES (21306, 'Dragon Blade', 'Equipment', 'Weapon', 'UI_Item_DragonBlade', '');
INSERT INTO Item_ItemList VALUES (21307, 'Knight Sword', 'Equipment', 'Weapon', 'UI_Item_KnightSword', '');
INSERT INTO Item_ItemList VALUES (21401, 'Squire Sword', 'Equipment', 'Weapon', 'UI_Item_SquireSword', '');
INSERT INTO Item_ItemList VALUES (21501, 'Rogue Hood', 'Equipment', 'Head', 'UI_Item_RogueHood', '');
INSERT INTO Item_ItemList VALUES (21601, 'Rogue Vest', 'Equipment', 'Body', 'UI_Item_RogueVest', '');
INSERT INTO Item_ItemList VALUES (21701, 'Rogue Dagger', 'Equipment', 'Weapon', 'UI_Item_RogueDagger', '');
INSERT INTO Item_ItemList VALUES (24600, 'Wind Hood', 'Equipment', 'Head', 'UI_Item_WindHood', '');
INSERT INTO Item_ItemList VALUES (24650, 'Wind Cloak', 'Equipment', 'Body', 'UI_Item_WindCloak', '');
INSERT INTO Item_ItemList VALUES (24750, 'Wind Bow', 'Equipment', 'Weapon', 'UI_Item_WindBow', '');

CREATE TABLE Item_EquipList (item_id INTEGER PRIMARY KEY, grade INTEGER, class TEXT, part TEXT, hp INTEGER, melee_attack INTEGER, skill_attack INTEGER, ability_id INTEGER, set_id INTEGER);
INSERT INTO Item_EquipList VALUES (21001, 3, 'FIGHTER', 'WEAPON', 0, 60, 20, 0, 0);
INSERT INTO Item_EquipList VALUES (21101, 1, 'FIGHTER', 'HEAD', 50, 0, 0, 0, 1);
INSERT INTO Item_EquipList VALUES (21102, 2, 'COMMON', 'HEAD', 80, 0, 0, 0, 0);
INSERT INTO Item_EquipList VALUES (21103, 3, 'COMMON', 'HEAD', 120, 0, 0, 0, 0);
INSERT INTO Item_EquipList VALUES (21104, 4, 'COMMON', 'HEAD', 180, 0, 0, 0, 0);
INSERT INTO Item_EquipList VALUES (21105, 5, 'COMMON', 'HEAD', 250, 0, 0, 40010, 0);
INSERT INTO Item_EquipList VALUES (21106, 6, 'COMMON', 'HEAD', 340, 0, 0, 40010, 0);
INSERT INTO Item_EquipList VALUES (21201, 1, 'FIGHTER', 'HEAD', 40, 0, 0, 0, 0);
INSERT INTO Item_EquipList VALUES (21202, 2, 'COMMON', 'BODY', 150, 0, 0, 0, 0);
INSERT INTO Item_EquipList VALUES (21203, 3, 'COMMON', 'BODY', 220, 0, 0, 0, 0);
INSERT INTO Item_EquipList VALUES (21204, 4, 'COMMON', 'BODY', 300, 0, 0, 0, 0);
INSERT INTO Item_EquipList VALUES (21205, 5, 'COMMON', 'BODY', 400, 0, 0, 40010, 0);
INSERT INTO Item_EquipList VALUES (21206, 6, 'COMMON', 'BODY', 520, 0, 0, 40010, 0);
INSERT INTO Item_EquipList VALUES (21207, 1, 'FIGHTER', 'BODY', 100, 0, 0, 0, 1);
INSERT INTO Item_EquipList VALUES (21301, 1, 'FIGHTER', 'BODY', 80, 0, 0, 0, 0);
INSERT INTO Item_EquipList VALUES (21302, 2, 'ELF', 'WEAPON', 0, 30, 10, 0, 0);
INSERT INTO Item_EquipList VALUES (21303, 3, 'THIEF', 'WEAPON', 0, 45, 0, 0, 0);
INSERT INTO Item_EquipList VALUES (21304, 4, 'COMMON', 'WEAPON', 0, 60, 0, 0, 0);
INSERT INTO Item_EquipList VALUES (21305, 5, 'COMMON', 'WEAPON', 0, 80, 30, 40010, 0);
INSERT INTO Item_EquipList VALUES (21306, 6, 'COMMON', 'WEAPON', 0, 110, 40, 40010, 0);
INSERT INTO Item_EquipList VALUES (21307, 1, 'FIGHTER', 'WEAPON', 0, 20, 0, 0, 1);
INSERT INTO Item_EquipList VALUES (21401, 1, 'FIGHTER', 'WEAPON', 0, 15, 0, 0, 0);
INSERT INTO Item_EquipList VALUES (21501, 1, 'THIEF', 'HEAD', 30, 0, 0, 0, 0);
INSERT INTO Item_EquipList VALUES (21601, 1, 'THIEF', 'BODY', 60, 0, 0, 0, 0);
INSERT INTO Item_EquipList VALUES (21701, 1, 'THIEF', 'WEAPON', 0, 20, 0, 0, 0);
INSERT INTO Item_EquipList VALUES (24600, 4, 'ELF', 'HEAD', 160, 0, 0, 0, 0);
INSERT INTO Item_EquipList VALUES (24650, 4, 'ELF', 'BODY', 280, 0, 0, 0, 0);
INSERT INTO Item_EquipList VALUES (24750, 4, 'ELF', 'WEAPON', 0, 55, 25, 0, 0);

CREATE TABLE Item_GradeList (grade INTEGER PRIMARY KEY, max_level INTEGER, material_exp INTEGER, use_coin INTEGER, currency INTEGER);
INSERT INTO Item_GradeList VALUES (1, 10, 100, 100, 1), (2, 15, 200, 200, 1), (3, 20, 400, 400, 1), (4, 25, 800, 800, 1), (5, 30, 1600, 1600, 1), (6, 40, 3200, 20, 2);

CREATE TABLE Item_ExpList (level INTEGER PRIMARY KEY, req_exp INTEGER);
INSERT INTO Item_ExpList VALUES (1, 100), (2, 300), (3, 600), (4, 1000), (5, 1500), (6, 2100), (7, 2800), (8, 3600), (9, 4500), (10, 5500);
INSERT INTO Item_ExpList VALUES (11, 6600), (12, 7800), (13, 9100), (14, 10500), (15, 12000), (16, 13600), (17, 15300), (18, 17100), (19, 19000), (20, 21000), (21, 23100), (22, 25300), (23, 27600), (24, 30000), (25, 32500);
INSERT INTO Item_ExpList VALUES (26, 35100), (27, 37800), (28, 40600), (29, 43500), (30, 46500), (31, 49600), (32, 52800), (33, 56100), (34, 59500), (35, 63000), (36, 66600), (37, 70300), (38, 74100), (39, 78000), (40, 82000);

CREATE TABLE Item_Shop (item_id INTEGER, shop_code TEXT, rg_item_code TEXT, price INTEGER);

CREATE TABLE System_ChargeList (type TEXT, rg_item_code TEXT, item_name TEXT, item_icon_name TEXT, purchase_code TEXT, price REAL, payment_id INTEGER, charge_cnt INTEGER);

CREATE TABLE System_Param (name TEXT PRIMARY KEY, value TEXT);
INSERT INTO System_Param VALUES ('MaxPlayToken', '5');
INSERT INTO System_Param VALUES ('MaxInventory', '50');

CREATE TABLE Item_SetItemList (set_id INTEGER PRIMARY KEY, name TEXT, skill_icon TEXT, skill_tooltip TEXT, skill_stat INTEGER);
INSERT INTO Item_SetItemList VALUES (1, 'Knight Set', 'UI_Skill_KnightSet', 'Melee attack +{0}', 50);

CREATE TABLE Item_SpecifyWeaponSkill (item_id INTEGER PRIMARY KEY, skill_id INTEGER);
INSERT INTO Item_SpecifyWeaponSkill VALUES (21001, 5001);

CREATE TABLE Ability_AbilityList (ability_id INTEGER PRIMARY KEY, name TEXT, icon_name TEXT, tooltip TEXT, stat_value INTEGER, type TEXT, skill_gage INTEGER);
INSERT INTO Ability_AbilityList VALUES (5001, 'Flame Slash', 'UI_Skill_FlameSlash', 'Deals {0} fire damage', 300, 'WeaponSkill', 80);
INSERT INTO Ability_AbilityList VALUES (40001, 'Whirlwind', 'UI_Skill_Whirlwind', 'Deals {0} damage around', 200, 'WeaponSkill', 100);
INSERT INTO Ability_AbilityList VALUES (40002, 'Arrow Rain', 'UI_Skill_ArrowRain', 'Deals {0} damage ahead', 180, 'WeaponSkill', 90);
INSERT INTO Ability_AbilityList VALUES (40003, 'Earthquake', 'UI_Skill_Earthquake', 'Deals {0} damage to all', 250, 'WeaponSkill', 120);
INSERT INTO Ability_AbilityList VALUES (40004, 'Shadow Strike', 'UI_Skill_ShadowStrike', 'Deals {0} damage behind', 220, 'WeaponSkill', 90);
INSERT INTO Ability_AbilityList VALUES (40007, 'Helper Hammer', 'UI_Skill_HelperHammer', 'Deals {0} damage', 150, 'WeaponSkill', 60);
INSERT INTO Ability_AbilityList VALUES (40010, 'Rune Power', 'UI_Skill_RunePower', 'Attack +{0}', 20, 'Passive', 0);
INSERT INTO Ability_AbilityList VALUES (41001, 'Power Up', 'UI_CSkill_F1', 'Melee attack +{0}', 10, 'Class', 0), (41002, 'Iron Skin', 'UI_CSkill_F2', 'Hp +{0}', 100, 'Class', 0), (41003, 'Charge', 'UI_CSkill_F3', 'Dash damage +{0}', 30, 'Class', 0), (41004, 'Guard', 'UI_CSkill_F4', 'Shield +{0}', 20, 'Class', 0), (41005, 'Fury', 'UI_CSkill_F5', 'Critical +{0}', 5, 'Class', 0), (41006, 'Endure', 'UI_CSkill_F6', 'Recovery +{0}', 10, 'Class', 0), (41007, 'Cleave', 'UI_CSkill_F7', 'Melee attack +{0}', 20, 'Class', 0), (41008, 'Hero', 'UI_CSkill_F8', 'All stats +{0}', 5, 'Class', 0);
INSERT INTO Ability_AbilityList VALUES (42001, 'Sharp Eye', 'UI_CSkill_E1', 'Critical +{0}', 5, 'Class', 0), (42002, 'Quick Shot', 'UI_CSkill_E2', 'Skill attack +{0}', 10, 'Class', 0), (42003, 'Nature', 'UI_CSkill_E3', 'Recovery +{0}', 10, 'Class', 0), (42004, 'Pierce', 'UI_CSkill_E4', 'Fatal +{0}', 5, 'Class', 0), (42005, 'Wind Step', 'UI_CSkill_E5', 'Speed +{0}', 5, 'Class', 0), (42006, 'Focus', 'UI_CSkill_E6', 'Skill attack +{0}', 20, 'Class', 0), (42007, 'Multi Shot', 'UI_CSkill_E7', 'Arrows +{0}', 1, 'Class', 0), (42008, 'Ranger', 'UI_CSkill_E8', 'All stats +{0}', 5, 'Class', 0);
INSERT INTO Ability_AbilityList VALUES (43001, 'Stone Skin', 'UI_CSkill_D1', 'Hp +{0}', 100, 'Class', 0), (43002, 'Hammer Blow', 'UI_CSkill_D2', 'Melee attack +{0}', 10, 'Class', 0), (43003, 'Sturdy', 'UI_CSkill_D3', 'Recovery +{0}', 10, 'Class', 0), (43004, 'Shield Wall', 'UI_CSkill_D4', 'Shield +{0}', 20, 'Class', 0), (43005, 'Miner', 'UI_CSkill_D5', 'Gold +{0}%', 5, 'Class', 0), (43006, 'Forge', 'UI_CSkill_D6', 'Skill attack +{0}', 20, 'Class', 0), (43007, 'Earth Shaker', 'UI_CSkill_D7', 'Critical +{0}', 5, 'Class', 0), (43008, 'Mountain King', 'UI_CSkill_D8', 'All stats +{0}', 5, 'Class', 0);
INSERT INTO Ability_AbilityList VALUES (44001, 'Steal', 'UI_CSkill_T1', 'Gold +{0}%', 5, 'Class', 0), (44002, 'Dodge', 'UI_CSkill_T2', 'Dodge +{0}', 5, 'Class', 0), (44003, 'Poison', 'UI_CSkill_T3', 'Poison +{0}', 10, 'Class', 0), (44004, 'Backstab', 'UI_CSkill_T4', 'Critical +{0}', 5, 'Class', 0), (44005, 'Magnet', 'UI_CSkill_T5', 'Magnet range +{0}', 10, 'Class', 0), (44006, 'Vanish', 'UI_CSkill_T6', 'Shield +{0}', 10, 'Class', 0), (44007, 'Assassin', 'UI_CSkill_T7', 'Fatal +{0}', 10, 'Class', 0), (44008, 'Phantom', 'UI_CSkill_T8', 'All stats +{0}', 5, 'Class', 0);

CREATE TABLE Ability_ClassSkillList (class TEXT, step INTEGER, ability_id INTEGER PRIMARY KEY, require_level INTEGER, buy_coin INTEGER, buy_cash INTEGER);
INSERT INTO Ability_ClassSkillList VALUES ('FIGHTER', 1, 41001, 1, 100, 5), ('FIGHTER', 2, 41002, 2, 200, 10), ('FIGHTER', 3, 41003, 3, 300, 15), ('FIGHTER', 4, 41004, 4, 400, 20), ('FIGHTER', 5, 41005, 5, 500, 25), ('FIGHTER', 6, 41006, 6, 600, 30), ('FIGHTER', 7, 41007, 7, 700, 35), ('FIGHTER', 8, 41008, 8, 800, 40);
INSERT INTO Ability_ClassSkillList VALUES ('ELF', 1, 42001, 1, 100, 5), ('ELF', 2, 42002, 2, 200, 10), ('ELF', 3, 42003, 3, 300, 15), ('ELF', 4, 42004, 4, 400, 20), ('ELF', 5, 42005, 5, 500, 25), ('ELF', 6, 42006, 6, 600, 30), ('ELF', 7, 42007, 7, 700, 35), ('ELF', 8, 42008, 8, 800, 40);
INSERT INTO Ability_ClassSkillList VALUES ('DWARF', 1, 43001, 1, 100, 5), ('DWARF', 2, 43002, 2, 200, 10), ('DWARF', 3, 43003, 3, 300, 15), ('DWARF', 4, 43004, 4, 400, 20), ('DWARF', 5, 43005, 5, 500, 25), ('DWARF', 6, 43006, 6, 600, 30), ('DWARF', 7, 43007, 7, 700, 35), ('DWARF', 8, 43008, 8, 800, 40);
INSERT INTO Ability_ClassSkillList VALUES ('THIEF', 1, 44001, 1, 100, 5), ('THIEF', 2, 44002, 2, 200, 10), ('THIEF', 3, 44003, 3, 300, 15), ('THIEF', 4, 44004, 4, 400, 20), ('THIEF', 5, 44005, 5, 500, 25), ('THIEF', 6, 44006, 6, 600, 30), ('THIEF', 7, 44007, 7, 700, 35), ('THIEF', 8, 44008, 8, 800, 40);

CREATE TABLE Pet_PetList (pet_id INTEGER PRIMARY KEY, name TEXT, icon_name TEXT, class TEXT, grade INTEGER, catch_desc TEXT, attack_desc TEXT, combo_desc TEXT, stat INTEGER, act_cycle REAL);
INSERT INTO Pet_PetList VALUES (1, 'Puppy', 'UI_Pet_Puppy', 'Attacker', 1, 'Caught in the town.', 'Bites for {0} every {1} s', 'Combo bite for {0} every {1} s', 30, 3.0);
INSERT INTO Pet_PetList VALUES (2, 'Owl', 'UI_Pet_Owl', 'Helper', 2, 'Caught in the forest.', 'Heals {0} every {1} s', 'Combo heal {0} every {1} s', 20, 5.0);
INSERT INTO Pet_PetList VALUES (3, 'Dragonet', 'UI_Pet_Dragonet', 'Attacker', 3, 'Caught in the catacomb.', 'Breathes {0} every {1} s', 'Combo breath {0} every {1} s', 60, 4.0);
CREATE TABLE Character_GradeList (grade INTEGER PRIMARY KEY, max_level INTEGER);
INSERT INTO Character_GradeList VALUES (1, 30), (2, 40), (3, 50);
CREATE TABLE Pet_UpgradeList (grade INTEGER, level INTEGER, cost INTEGER, currency INTEGER);
INSERT INTO Pet_UpgradeList VALUES (1, 1, 100, 1), (1, 2, 200, 1), (1, 3, 300, 1), (1, 4, 400, 1), (1, 5, 500, 1), (1, 6, 600, 1), (1, 7, 700, 1), (1, 8, 800, 1), (1, 9, 900, 1);
INSERT INTO Pet_UpgradeList VALUES (2, 1, 5, 2), (2, 2, 10, 2), (2, 3, 15, 2), (2, 4, 20, 2), (2, 5, 25, 2), (2, 6, 30, 2), (2, 7, 35, 2), (2, 8, 40, 2), (2, 9, 45, 2);
INSERT INTO Pet_UpgradeList VALUES (3, 1, 10, 2), (3, 2, 20, 2), (3, 3, 30, 2), (3, 4, 40, 2), (3, 5, 50, 2), (3, 6, 60, 2), (3, 7, 70, 2), (3, 8, 80, 2), (3, 9, 90, 2);
INSERT INTO Item_ItemList VALUES (60001, 'Health Up', 'Consume', 'Boost', 'UI_Icon_HealthUp', 'Hp +20% for the stage');
INSERT INTO Item_ItemList VALUES (60002, 'Attack Up', 'Consume', 'Boost', 'UI_Icon_AttackUp', 'Attack +20% for the stage');
INSERT INTO Item_ItemList VALUES (60003, 'Cooldown', 'Consume', 'Boost', 'UI_Icon_Cooldown', 'Skills recharge faster');
INSERT INTO Item_ItemList VALUES (60010, 'Random Boost', 'Random', 'RandomBoost', 'UI_Icon_RandomBoost', 'One random boost for the stage');
INSERT INTO Item_Shop VALUES (70001, 'Gacha', 'Cash', 30), (70002, 'Gacha', 'Gold', 1000), (70003, 'Gacha', 'Friendship', 50);
INSERT INTO Item_Shop VALUES (60001, 'Consume', 'Gold', 500), (60002, 'Consume', 'Cash', 5), (60003, 'Consume', 'Friendship', 20);
INSERT INTO Item_Shop VALUES (60010, 'Boost', 'Gold', 1000);
INSERT INTO System_ChargeList VALUES ('Ticket', 'PlayToken', '', 'UI_Icon_Ticket', 'PlayToken', 10, 3, 5);
INSERT INTO System_ChargeList VALUES ('Gold', 'Gold', '', 'UI_Icon_Gold', 'Gold', 20, 3, 5000);
INSERT INTO System_ChargeList VALUES ('Crystal', 'Gems', '', 'UI_Icon_Gems', 'Gems', 4.99, 2, 60), ('Crystal', 'Gems', '', 'UI_Icon_Gems', 'Gems', 19.99, 2, 300);
INSERT INTO System_ChargeList VALUES ('Functionality', 'Speed', 'Speed Potion', 'UI_Icon_SpeedPotion', 'Speed', 500, 1, 1);

INSERT INTO BossMode_BossReward VALUES (9001, 0, 'Kill', 'Grade', 0, '', 'Kill', 1, 3000, 'Gold', 'UI_Icon_Gold'), (9001, 1, 'Ranking', 'Grade', 1, 'UI_Trophy_1', 'Rank 1', 2, 50, 'Cash', 'UI_Icon_Cash'), (9001, 2, 'Ranking', 'Grade', 2, 'UI_Trophy_2', 'Rank 2', 2, 30, 'Cash', 'UI_Icon_Cash'), (9001, 3, 'Ranking', 'Grade', 3, 'UI_Trophy_3', 'Rank 3', 4, 5, 'Ticket', 'UI_Icon_Ticket'), (9001, 4, 'Ranking', 'Percent', 50, 'UI_Trophy_4', 'Top 50%', 1, 1000, 'Gold', 'UI_Icon_Gold');
INSERT INTO BossMode_BossReward VALUES (9002, 0, 'Kill', 'Grade', 0, '', 'Kill', 1, 4000, 'Gold', 'UI_Icon_Gold'), (9002, 1, 'Ranking', 'Grade', 1, 'UI_Trophy_1', 'Rank 1', 2, 60, 'Cash', 'UI_Icon_Cash'), (9002, 2, 'Ranking', 'Grade', 2, 'UI_Trophy_2', 'Rank 2', 2, 40, 'Cash', 'UI_Icon_Cash'), (9002, 3, 'Ranking', 'Grade', 3, 'UI_Trophy_3', 'Rank 3', 4, 5, 'Ticket', 'UI_Icon_Ticket');
INSERT INTO Stage_ViewList VALUES (1, 'UI_Mon_Goblin'), (2, 'UI_Mon_Wolf'), (4, 'UI_Item_Herb'), (5, 'UI_Npc_Child'), (6, 'UI_Mon_Skeleton');
