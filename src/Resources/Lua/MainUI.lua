-- MainUI.lua: the main menu's Lua script, run once in UI.ResourceManager.MainUIState.
-- Every global function that C# calls by name (MainUIState.CallFunc, Game.LuaState.CallFunc)
-- is defined here.

-- Battle (GameManager, NewDDGameManager, BattleSpeed): the account changes go through the C functions
-- Player_PayCash, Player_UseItem and Player_RecordStage (DDPlayer), which save it.
function StoryMode_PassSuccess(star, score, task1, task2)
	Player_RecordStage(star, score)
	Log(string.format("StoryMode_PassSuccess - stage clear: %d stars, score %d, tasks %d %d", star, score, task1, task2))
end

function StoryMode_EndlessModeFail(score)
	Log("StoryMode_EndlessModeFail - the endless run is over: score " .. score)
end

function StoryMode_PassFail()
	Log("StoryMode_PassFail - the stage fail panel shows")
end

function MainUI_ShowPlayer()
	Log("MainUI_ShowPlayer - the main menu shows the player")
end

function StoryMode_OnCloseStageFailPanel()
	Log("StoryMode_OnCloseStageFailPanel - the stage map shows")
end

function FunStep_NewTask_SetNewTask2in1_CSi7_2()
	Log("FunStep_NewTask_SetNewTask2in1_CSi7_2 - the speed button's guide step is done")
end

function FunStep_NEW_TASK_ID_CHANGE_LEVEL_5_2()
	Log("FunStep_NEW_TASK_ID_CHANGE_LEVEL_5_2 - the helper's turn guide step is done")
end

function Game_ConsumptionDiamond2(change)
	local paid = Player_PayCash(-change)
	Log("Game_ConsumptionDiamond2 - " .. (paid and "paid " .. -change .. " diamonds" or "not enough diamonds"))
	return paid
end

function Game_ConsumptionItems(itemId, count)
	if Player_UseItem(itemId, count) then
		Log("Game_ConsumptionItems - used " .. count .. " of item " .. itemId)
	end
end

function SystemSettingUI_showHelp()
	Log("SystemSettingUI_showHelp - the help panel shows")
end

function MainUI_Setting_onLoad()
	Log("MainUI_Setting_onLoad - the settings panel shows")
end

-- Opening CG (CGAnimationEvent.Dialog): shows the line and the picture; a click resumes the timeline.
function Dialog_showDialog(text, picName)
	Log("Dialog_showDialog - [" .. picName .. "] " .. text)
end
