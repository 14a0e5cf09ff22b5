using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scene "Scenes/SceneGame" as the Unity scene held it: the managers, the Engine with its popups,
/// hero, enemies and lists, and the objects wired as the inspector had them. The engine stand-in already
/// makes each GameObject and UI field of a script as a child named after the field; this places them and
/// fills what it leaves (the game's own types and the lists).
/// </summary>
public static class SceneGame
{
	public const string Name = "Scenes/SceneGame";

	// "Parent: Child Child": where objects sit. A child is looked for under the parent and its ancestors,
	// then at the top; one found nowhere is made blank (buttons whose name is not a field).
	static readonly string[] Layout = {
		"HolderButtonLeftTop: ButtonGetMedal ButtonRebirth ButtonReorder ButtonOption ButtonStats",
		"ClockIcon: ClockText",
		"TabAchievement: ContentAchievement",
		"TabGuardian: TextRebirthToken TextDamageRebirth ContentGuardian ButtonSummon",
		"ButtonSummon: TextSummon TextSummonCost",
		"TabEquipment: TextEquipment CostumeSlot ButtonStartCrafting HolderProgressCrafting",
		"CostumeSlot: ImageCostume",
		"ButtonStartCrafting: TextCraftNew",
		"HolderProgressCrafting: ProgressGreen TextTimerCraft ButtonInstantCraft",
		"ButtonInstantCraft: TextSpeedUp TextDiamondInstant",
		"TabShop: ButtonDiamondTab ButtonWatchVideosTab ButtonInappTab ButtonCostumeTab DiamondTab WatchVideoTab InappTab CostumeTab",
		"DiamondTab: ButtonBuy100Diamonds ButtonBuy250Diamonds ButtonBuy600Diamonds ButtonBuy1400Diamonds ButtonBuy3200Diamonds",
		"ButtonBuy100Diamonds: TextPriceDiamond100",
		"ButtonBuy250Diamonds: TextPriceDiamond250",
		"ButtonBuy600Diamonds: TextPriceDiamond600",
		"ButtonBuy1400Diamonds: TextPriceDiamond1400",
		"ButtonBuy3200Diamonds: TextPriceDiamond3200",
		"WatchVideoTab: TextInfoWatchVideo ButtonWatchDiamond TextInfoWatchVideoATK ButtonWatchVideoATK TextInfoWatchVideoGold ButtonWatchVideoGold",
		"ButtonWatchDiamond: TextWatchVideo ButtonWatchDiamondCooldown",
		"ButtonWatchVideoATK: TextWatchVideoATK ButtonWatchVideoATKCooldown",
		"ButtonWatchVideoGold: TextWatchVideoGold ButtonWatchVideoGoldCooldown",
		"InappTab: TextAtkMultiplier ShopAtkMultiplier ShopGoldMultiplier ShopCashDoubleATK",
		"CostumeTab: ShopCostumeBlueJacket",
		"PopupOption: MusicON MusicOFF SFXON SFXOFF ParticleON ParticleOFF NumberON NumberOFF OnlineON OnlineOFF OfflineON OfflineOFF NotationON NotationOff Levelup_1 Levelup_2 Levelup_3 ButtonRateUs ButtonLeaderboard ButtonAchievement HiddenButton ButtonInfoOnlineSave ButtonBulkLevelup ButtonInfoOffline ButtonInfoNotation",
		"ButtonRateUs: textRateUs",
		"PopupAchievement: ButtonClose",
		"PopupMaidStats: ButtonClose",
		"PopupEquipmentInfo: ButtonClose",
		"PopupEquipmentInventory: ButtonClose",
		"PopupInventoryCostume: ButtonClose",
		"PopupReorder: ButtonClose",
		"PopupSummon: ButtonClose",
		"PopupCraftingChoice: ButtonClose ButtonHour1 ButtonHour4 ButtonHour8",
		"PopupCraftingComplete: ButtonThanks",
		"PopupGetDiamond: ButtonThanks",
		"PopupRebirth: ButtonInfoInstant",
		"PopupRerollEquipment: ButtonClose ButtonInfoReroll ButtonReroll",
		"HolderRefine: TextTitleRefine ContentRefine ButtonStartRefine ButtonCancelRefine",
		"ButtonStartRefine: TextStartRefine",
		"ButtonCancelRefine: TextCancel",
	};

	// Objects named as ButtonClick expects where the field's name differs: "Path NewName".
	static readonly string[] Renames = {
		"Engine/ButtonWatchVideoATK ButtonWatchAtkAds",
		"Engine/ButtonWatchVideoGold ButtonWatchGoldAds",
	};

	// Buttons the inspector wired to another script than the one above them: "Script: Button Button".
	static readonly string[] Wiring = {
		"PopupInfoText: PopupOption/ButtonInfoOnlineSave PopupOption/ButtonBulkLevelup PopupOption/ButtonInfoOffline PopupOption/ButtonInfoNotation",
	};

	// Hidden until the game shows them (the popups that hide themselves in Start are built shown).
	static readonly string[] StartInactive = {
		"PopupOffline", "BlackScreenPopup", "TabAchievement", "TabGuardian", "TabEquipment", "TabJob", "TabShop",
		"Enemy0", "Enemy1", "Enemy2",
	};

	public static void Register()
	{
		Host.RegisterScene(Name, Build);
	}

	public static void Build()
	{
		// The managers that outlive a reload are made only when missing.
		if (GameObject.Find("BossManager") == null)
		{
			GameObject bossManager = new GameObject("BossManager");
			bossManager.AddComponent<BossManager>();
			bossManager.AddComponent<Purchaser>();
		}
		Manager<GoogleManager>("GoogleManager");
		Manager<JobManager>("JobManager");
		Manager<TweenManager>("TweenManager");

		GameObject engineObject = new GameObject("Engine");
		Engine engine = engineObject.AddComponent<Engine>();
		engine.bossManager = BossManager.sharedBossManager;
		engine.googleManager = GoogleManager.sharedGoogleManager;
		engine.purchaser = engine.bossManager.GetComponent<Purchaser>();
		// The popups, hero and number manager: one object each, named after the field.
		foreach (FieldInfo f in typeof(Engine).GetFields())
		{
			if (typeof(MonoBehaviour).IsAssignableFrom(f.FieldType) && f.GetValue(engine) == null && f.Name != "selectedEnemyPrefab" && f.Name != "TempPrefabShop")
			{
				f.SetValue(engine, new GameObject(char.ToUpper(f.Name[0]) + f.Name.Substring(1)).AddComponent(f.FieldType));
			}
		}
		engine.Hero.transform.position = new Vector3(-3, 0, 0);

		for (int i = 0; i < 6; i++)
		{
			engine.arrayMedalPrefab.Add(Make<MedalPrefab>("Medal" + i, engine.TabMedal));
			engine.arrayButtonSkill.Add(Make<ButtonSkill>("ButtonSkill" + i, engine.HolderSkill));
		}
		for (int i = 0; i < 3; i++)
		{
			engine.ArrayEnemy.Add(Make<EnemyPrefab>("Enemy" + i, null));
			PrefabJob job = Make<PrefabJob>("Job" + i, engine.TabJob);
			job.ButtonRefreshJob.name = "ButtonRefresh";
			engine.ArrayPrefabJob.Add(job);
		}
		for (int i = 0; i < 2; i++)
		{
			// Two tiles side by side: the engine scrolls them over a 26.6-unit span.
			engine.ArrayBackground.Add(Make<SpriteRenderer>("Background" + i, null).gameObject);
			engine.ArrayBackground[i].transform.localPosition = new Vector3(13.3f * i, 0, 0);
		}
		for (int i = 1; i <= 4; i++)
		{
			engine.ArrayPrefabEquipment.Add(Make<Image>("PrefabEquipment " + i, engine.TabEquipment).gameObject);
		}
		GameObject[] levels = { engine.TextLevel_1.gameObject, engine.TextLevel_2.gameObject, engine.TextLevel_3.gameObject };
		GameObject[] holders = { engine.HolderLevelProgress_1, engine.HolderLevelProgress_2, engine.HolderLevelProgress_3 };
		for (int i = 0; i < 3; i++)
		{
			// The three level texts and bars sit 320 apart and slide left one place a stage.
			levels[i].transform.localPosition = new Vector3(320 * i, 0, 0);
			holders[i].transform.localPosition = new Vector3(320 * i, -40, 0);
			for (int j = 0; j < 10; j++)
			{
				Make<Image>("LevelProgress" + j, holders[i]);
			}
		}
		for (int i = 0; i < 20; i++)
		{
			// One reorder slot a medal kind, 120 apart so neighbours do not overlap.
			Make<PrefabMedalDraggable>("Slot" + i, engine.popupReorder.HolderMedals).transform.localPosition = new Vector3(120 * (i % 5), -120 * (i / 5), 0);
		}
		engine.ShopCostumeBlueJacket.shopItem = PrefabShop.enumShopItem.CostumeBlueJacket;
		foreach (PrefabShop.enumShopItem item in new[] { PrefabShop.enumShopItem.AtkMultiplier, PrefabShop.enumShopItem.GoldMultiplier, PrefabShop.enumShopItem.CashDoubleATK })
		{
			Make<PrefabShop>("Shop" + item, null).shopItem = item;
		}

		foreach (string line in Layout)
		{
			string[] parts = line.Split(':');
			GameObject parent = Host.Find(parts[0]);
			foreach (string name in parts[1].Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
			{
				Transform child = Near(parent.transform, name) ?? Top(name) ?? parent.transform.Find(name);
				child.SetParent(parent.transform, false);
			}
		}
		PopupOption option = engine.popupOption;
		foreach (string name in new[] { "Music", "SFX", "Particle", "Number", "Online", "Offline", "Notation" })
		{
			option.arrayOnButton.Add(Host.Find("PopupOption/" + name + "ON"));
			option.arrayOffButton.Add(Host.Find("PopupOption/" + name + (name == "Notation" ? "Off" : "OFF")));
		}
		// A label TextX goes into its button ButtonX beside it.
		foreach (GameObject go in Host.SceneObjects())
		{
			Transform parent = go.transform.parent;
			if (go.name.StartsWith("Text") && parent != null && Child(parent.gameObject, "Button" + go.name.Substring(4)) is Transform button)
			{
				go.transform.SetParent(button, false);
			}
		}
		foreach (string line in Renames)
		{
			string[] parts = line.Split(' ');
			Host.Find(parts[0]).name = parts[1];
		}
		foreach (string line in Wiring)
		{
			string[] parts = line.Split(':');
			Host.Find(parts[0]).TryGetComponent(out ClickableGenericButton target);
			foreach (string path in parts[1].Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
			{
				Host.Find(path).GetComponent<GenericButtonBehaviour>().clickable = target;
			}
		}
		// Every script's engine field points at the engine, and every popup dims the one shared screen.
		// Buttons are left to the click wiring (Program.Wire).
		foreach (MonoBehaviour mb in Resources.FindObjectsOfTypeAll<MonoBehaviour>())
		{
			FieldInfo field = mb.GetType().GetField("engine");
			if (field != null && field.FieldType == typeof(Engine) && !(mb is GenericButtonBehaviour) && field.GetValue(mb) == null)
			{
				field.SetValue(mb, engine);
			}
			FieldInfo screen = mb.GetType().GetField("BlackScreenPopup");
			if (screen != null && mb != engine && screen.GetValue(mb) is GameObject own)
			{
				Object.Destroy(own);
				screen.SetValue(mb, engine.BlackScreenPopup);
			}
		}
		foreach (string name in StartInactive)
		{
			Host.Find(name).SetActive(false);
		}
	}

	static void Manager<T>(string name) where T : Component
	{
		if (GameObject.Find(name) == null)
		{
			new GameObject(name).AddComponent<T>();
		}
	}

	static T Make<T>(string name, GameObject parent) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
		}
		return go.GetComponent<T>();
	}

	static Transform Child(GameObject parent, string name)
	{
		for (int i = 0; i < parent.transform.childCount; i++)
		{
			if (parent.transform.GetChild(i).name == name)
			{
				return parent.transform.GetChild(i);
			}
		}
		return null;
	}

	static Transform Near(Transform parent, string name)
	{
		for (Transform t = parent; t != null; t = t.parent)
		{
			if (Child(t.gameObject, name) is Transform found)
			{
				return found;
			}
		}
		return null;
	}

	static Transform Top(string name)
	{
		GameObject go = Host.Find(name);
		return go != null && go.transform.parent == null ? go.transform : null;
	}
}
