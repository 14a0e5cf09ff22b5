using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Skill button of a medal row (ButtonSkill0 to ButtonSkill5, paired by index with the medal rows
/// in Engine.RefreshAllMedalPrefab): shows the medal's active skill and its cooldown, and counts
/// the medal's cooldowns down.
/// </summary>
public class ButtonSkill : ClickableGenericButton
{
	public Engine engine;
	public Medal thisMedal;

	public Image ImageSkill;
	/// <summary>
	/// Drawn over the icon while the skill cools down; its fill is the part of the cooldown left.
	/// </summary>
	public Image ImageCooldown;
	public Text TextCooldown;

	void Awake()
	{
		GetComponent<GenericButtonBehaviour>().clickable = this;
	}

	/// <summary>
	/// A null medal hides the button.
	/// </summary>
	public void Ctr(Engine _engine, Medal _what)
	{
		engine = _engine;
		thisMedal = _what;
		if(thisMedal == null)
		{
			gameObject.SetActive(false);
			return;
		}
		gameObject.SetActive(true);

		ImageSkill.sprite = AssetManager.GetSprite(thisMedal.medalSkill[0].skillIconImage);
		RefreshCooldown();
	}

	void Update()
	{
		if(thisMedal == null)
		{
			return;
		}
		thisMedal.CallForUpdateGame();
		RefreshCooldown();
	}

	void RefreshCooldown()
	{
		float cooldown = thisMedal.medalSkill[0].skillCooldown;
		if(cooldown > 0)
		{
			ImageCooldown.gameObject.SetActive(true);
			TextCooldown.gameObject.SetActive(true);
			ImageCooldown.fillAmount = cooldown / thisMedal.getSkillActiveMaxCooldown(engine.pdb);
			TextCooldown.text = Mathf.Ceil(cooldown).ToString();
		}
		else
		{
			ImageCooldown.gameObject.SetActive(false);
			TextCooldown.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The use-skill tutorial holds TherePopup while it points at this button, so it is told of the
	/// click first (as MedalPrefab does); it closes, and the click then passes the engine's popup
	/// check to Engine.ActivateSkill.
	/// </summary>
	public override void ButtonClick(string what)
	{
		engine.popupTutorial.ButtonClick("ButtonSkill");
		engine.ButtonClick(what);
	}

	/// <summary>
	/// Press by Automatron: uses the skill as a click would, past the open-popup check.
	/// </summary>
	public void ButtonClickAutomatron()
	{
		if(thisMedal != null)
		{
			engine.ActivateSkill(engine.arrayButtonSkill.IndexOf(this));
		}
	}
}
