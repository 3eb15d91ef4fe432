using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

public class PetSkillTests : GameTest
{
	const string Account = @"{ ""userId"": ""guest-0701"", ""coin"": 1000, ""cash"": 20, ""party"": [11004, 0, 0],
		""heroes"": [ {""id"": 11004, ""level"": 8, ""exp"": 3000, ""skillStep"": 2, ""activeSkills"": [1, 0, 0, 0]} ],
		""pets"": [ {""id"": 1, ""level"": 2, ""stack"": 2, ""isNew"": false}, {""id"": 2, ""level"": 1, ""stack"": 0, ""isNew"": true} ], ""pet"": 0 }";

	void Load(string account = Account)
	{
		File.WriteAllText(Path.Combine(Folder, "server", "account.json"), account);
		UnityEngine.Engine.Build<MessageBoxController>();
		MonoSingleton<DDPlayer>.instance.LoadData();
	}

	JsonObject Saved()
	{
		return JsonNode.Parse(File.ReadAllText(Path.Combine(Folder, "server", "account.json"))).AsObject();
	}

	[Fact]
	public void PetScreenSelectsTheNewestCatchThenUsesAndUpgradesTheClickedPet()
	{
		Load();
		UI_Pet screen = UnityEngine.Engine.Build<UI_Pet>(new Dictionary<string, int> { { "m_ButtonList", 4 }, { "m_StackSprites", 3 } });
		Assert.Equal("No. 002", screen.m_PetIDLabel.text);
		Assert.Equal("辅助", screen.m_ClassLabel.text);
		Assert.False(screen.m_PriceLabel.gameObject.activeSelf);
		Assert.True(screen.m_ButtonList[2].m_UnknownSpr.gameObject.activeSelf);

		UICamera.Click(screen.m_ButtonList[0].gameObject);
		Assert.Equal("Puppy", screen.m_PetNameLabel.text);
		Assert.Equal("200", screen.m_PriceLabel.text);
		screen.ClickUseButton();
		Assert.Equal("卸下宠物", screen.m_UseButtonLabel.text);
		Assert.Equal(1, (int)Saved()["pet"]);

		screen.ClickUpgradeButton();
		Assert.Equal("3", screen.m_LevelLabel.text);
		Assert.Equal("1", screen.m_StackLabel.text);
		JsonObject saved = Saved();
		Assert.Equal(800, (int)saved["coin"]);
		Assert.Equal(3, (int)saved["pets"][0]["level"]);
		Assert.Equal(1, (int)saved["pets"][0]["stack"]);

		screen.ClickUseButton();
		Assert.Equal(0, (int)Saved()["pet"]);
		Assert.Equal("装备宠物", screen.m_UseButtonLabel.text);
	}

	[Fact]
	public void PetUpgradeTheCannotPayOrHasNoStackChangesNothing()
	{
		Load(Account.Replace("\"coin\": 1000", "\"coin\": 100"));
		DDPetInfo puppy = Singleton<DDGameDataParser>.instance.GetPetInfo_PetID(1);
		Assert.False(MonoSingleton<DDPlayer>.instance.UpgradePet(puppy));
		Assert.False(MonoSingleton<DDPlayer>.instance.UpgradePet(Singleton<DDGameDataParser>.instance.GetPetInfo_PetID(2)));
		Assert.Equal(2, puppy.level);
		Assert.Equal(100, MonoSingleton<DDPlayer>.instance.coin);
	}
}
