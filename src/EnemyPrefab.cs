using UnityEngine;

/// <summary>
/// One enemy on the field. Engine reuses a few of them: ctr makes the monster now due and places
/// it ahead of the hero, and it is free again once it is dead or has run away.
/// </summary>
public class EnemyPrefab : MonoBehaviour
{
	public Engine engine;
	public bool isalive = false;
	public Monster thisMonster;

	SpriteRenderer thisSpriteRenderer;

	/// <summary>
	/// Enemy names by location, in the order of PlayerDatabase.enumLocation; the last one of each
	/// is its boss.
	/// </summary>
	static readonly string[][] arrayMonsterName = {
		new string[] {"Slime", "Mushroom", "Wild Boar", "Forest Troll"},
		new string[] {"Skeleton", "Mummy", "Stone Golem", "Temple Guardian"},
		new string[] {"Goblin", "Wolf", "Scarecrow", "Orc Chief"},
		new string[] {"Snowman", "Ice Bat", "Yeti", "Frost Giant"},
		new string[] {"Thief", "Rat", "Robot", "Crime Lord"},
	};

	public bool IsAvailable()
	{
		return !isalive;
	}

	/// <summary>
	/// The boss on step 10; otherwise a treasure chest by chance (always after Chest Caller, which
	/// is then used up), else an enemy of the location.
	/// </summary>
	public void ctr()
	{
		PlayerDatabase pdb = engine.pdb;
		thisSpriteRenderer = GetComponent<SpriteRenderer>();
		CancelInvoke("HideDead");
		gameObject.ClearAllTween();

		string[] names = arrayMonsterName[(int)pdb.playerLocation];
		string nama;
		bool isBoss = false;
		bool isTreasureChest = false;
		if(pdb.playerCurrentMiniStage >= 10)
		{
			isBoss = true;
			nama = names[names.Length - 1];
		}
		else if(engine.skillChestCaller || Random.Range(0, 100) < pdb.getTreasureChestChance())
		{
			engine.skillChestCaller = false;
			isTreasureChest = true;
			nama = "Treasure Chest";
		}
		else
		{
			nama = names[Random.Range(0, names.Length - 1)];
		}
		thisMonster = new Monster(nama, pdb.getEnemyHP());
		thisMonster.isBoss = isBoss;
		thisMonster.isTreasureChest = isTreasureChest;
		// Cheat Day takes its share off the next enemy's HP only.
		if(engine.skillCheatDay > 0)
		{
			thisMonster.HP -= thisMonster.HP*engine.skillCheatDay;
			engine.skillCheatDay = 0;
		}

		thisSpriteRenderer.sprite = AssetManager.GetSprite("enemy/" + nama.ToLower().Replace(" ", "_"));
		thisSpriteRenderer.color = Color.white;
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		gameObject.SetActive(true);
		isalive = true;

		Vector3 heroPosition = engine.Hero.transform.position;
		transform.position = new Vector3(heroPosition.x + Tuning.enemySpawnDistance + getSpriteWidth()/2, transform.position.y, transform.position.z);
	}

	public float getSpriteWidth()
	{
		return thisSpriteRenderer.bounds.size.x;
	}

	/// <summary>
	/// Fades out; the enemy is free at once and hidden before the next spawn is due.
	/// </summary>
	public void AnimateDead()
	{
		isalive = false;
		gameObject.FadeTo(0f, Tuning.delayToNewSpawn * 0.8f);
		Invoke("HideDead", Tuning.delayToNewSpawn * 0.8f);
	}

	void HideDead()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The boss runs off when its timer ends; the game then goes back to step 9. It is gone before
	/// a next enemy could be due, so a last hit that still beat it leaves only play to resume.
	/// </summary>
	public void BossRunAway()
	{
		isalive = false;
		gameObject.MoveTo(new Vector2(transform.localPosition.x + Tuning.enemySpawnDistance, transform.localPosition.y), Tuning.delayToNewSpawn * 0.8f);
		Invoke("FinishRunAway", Tuning.delayToNewSpawn * 0.8f);
	}

	void FinishRunAway()
	{
		gameObject.SetActive(false);
		if(engine.selectedEnemyPrefab == this)
		{
			engine.ContinueGameAfterBossFail();
		}
		else
		{
			engine.SetIsPlaying(true, "boss beaten while running away");
		}
	}
}
