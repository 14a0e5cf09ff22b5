/*
 * Runs a chain of tutorial steps in one popup, each step named by a string key. ShowPopup(key)
 * closes the engine's other popups, claims engine.TherePopup, stores the key in activeTutorial,
 * then places the popup, sets localized text, and either dims the screen or moves a particle onto
 * the control the player must press. A step ends through ButtonClick, which is routed in by button
 * name, or through a mouse release checked in Update for steps that need no particular button.
 * Most endings set a persistent tutorial flag on engine.pdb and call HidePopup; a few open a
 * follow-up step by calling ShowPopup again. canClick ignores the release path for half a second
 * after each ShowPopup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupTutorial : ClickableGenericButton
{

    /// <summary>
    /// Used everywhere but never assigned in this class, so it must be set before any step is
    /// shown.
    /// </summary>
    public Engine engine;

    /// <summary>
    /// Dimmer shown only in the two start_game steps. Its localPosition is set to the negated popup
    /// y (popup 163, dimmer -163; popup 18, dimmer -18).
    /// </summary>
    public GameObject BlackScreenPopup;

    public Text TextTutorial;

    /// <summary>
    /// Pointer effect, moved each step to the world position of the button the player should press.
    /// </summary>
    public ParticleSystem ThisParticle;

    /// <summary>
    /// The left and right choice buttons are shown only in the start_game step; every other step
    /// hides both.
    /// </summary>
    public GameObject ButtonLeft;
    public Text TextLeft;

    public GameObject ButtonRight;
    public Text TextRight;

    /// <summary>
    /// True while a step is shown. If ShowPopup activated this object before its first Start, this
    /// flag keeps Start from hiding it again.
    /// </summary>
    bool thereTutorial = false;

    /// <summary>
    /// Cleared by ShowPopup and set again by timerCanClick 0.5 s later. Only the mouse-release path
    /// in Update reads it.
    /// </summary>
    bool canClick;
    /// <summary>
    /// Key of the shown step, or empty when hidden. Every click handler matches on it, so input
    /// meant for a different step does nothing.
    /// </summary>
    string activeTutorial = string.Empty;


    void Start()
    {
        // Hidden until a step that needs a pointer turns it on.
        ThisParticle.gameObject.SetActive(false);

        if (!thereTutorial)
        {
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Any left-button release anywhere on screen counts, with no hit test. Only start_game_2,
        // loseboss and loseboss_2 advance this way.
        if (Input.GetMouseButtonUp(0) && canClick)
        {
            if (activeTutorial == "start_game_2")
            {
                engine.pdb.tutorial_first_cleared = true;
                HidePopup();

                // Undoes what ShowPopup set for start_game_2: the hero goes back to the "Game"
                // sorting layer and the running animation.
                engine.Hero.GetComponent<SpriteRenderer>().sortingLayerName = "Game";

                engine.Hero.ChangeAnimation(HeroPrefab.animationEnum.Running);
            }
            else if (activeTutorial == "loseboss")
            {
                // Chains to the second boss-loss step instead of closing. ShowPopup clears
                // canClick again, so advancing needs another release at least 0.5 s later.
                ShowPopup("loseboss_2");
            }
            else if (activeTutorial == "loseboss_2")
            {
                engine.pdb.tutorial_loseboss = true;
                HidePopup();
            }
        }
    }

    /// <summary>
    /// what is the name of the pressed button. Each branch acts only when its matching step is
    /// active; for example, ButtonTabJob during "use_skill" falls through and does nothing.
    /// </summary>
    public override void ButtonClick(string what)
    {
        if (what == "ButtonRight")
        {
            if (activeTutorial == "start_game")
            {
                // The right button grants MedalDog and the left button grants MedalCat. Either
                // choice then moves on to start_game_2.
                engine.AddMedal(new MedalDog());
                ShowPopup("start_game_2");
            }
        }
        else if (what == "ButtonLeft")
        {
            if (activeTutorial == "start_game")
            {
                engine.AddMedal(new MedalCat());
                ShowPopup("start_game_2");
            }
        }
        else if (what == "ButtonSkill")
        {
            if (activeTutorial == "use_skill")
            {
                engine.pdb.tutorial_use_skill = true;
                HidePopup();
            }
        }
        else if (what == "ButtonUpgradeMedal")
        {
            if (activeTutorial == "upgrade_medal")
            {
                engine.pdb.tutorial_upgrade = true;
                HidePopup();
            }
        }
        else if (what == "ButtonReorder")
        {
            if (activeTutorial == "7_medal")
            {
                engine.pdb.tutorial_7medals = true;
                HidePopup();
            }
        }
        else if (what == "ButtonRebirth")
        {
            if (activeTutorial == "rebirth")
            {
                engine.pdb.tutorial_rebirth = true;
                HidePopup();
            }
        }
        else if (what == "ButtonTabGuardian")
        {
            if (activeTutorial == "guardian")
            {
                engine.pdb.tutorial_guardian = true;
                HidePopup();
            }
        }
        else if (what == "ButtonTabEquipment")
        {
            if (activeTutorial == "equipment")
            {
                // This step closes without setting a flag. tutorial_equipment is set only when
                // equipment_2 is cleared through ButtonStartCrafting.
                HidePopup();
            }
        }
        else if (what == "ButtonStartCrafting")
        {
            if (activeTutorial == "equipment_2")
            {
                engine.pdb.tutorial_equipment = true;
                HidePopup();
            }
        }
        else if (what == "ButtonTabJob")
        {
            if (activeTutorial == "job")
            {
                HidePopup();
                engine.pdb.tutorial_job = true;
            }
        }
    }

    /// <summary>
    /// A key not matched below still activates the popup, claims TherePopup, stores the key and
    /// arms canClick, but it leaves the text, buttons and particle as they were.
    /// </summary>
    public void ShowPopup(string whatTutorial)
    {
        Debug.Log("ShowPopup Tutorial = " + whatTutorial);

        // If another popup is open, the option and medal-info popups are hidden first. TherePopup
        // is then set to true in every case.
        if (engine.TherePopup)
        {
            engine.popupOption.HidePopup();
            engine.popupMedalInfo.HidePopup();
        }

        engine.TherePopup = true;

        gameObject.SetActive(true);

        activeTutorial = whatTutorial;
        thereTutorial = true;

        // The scale is reset to 1 before ScaleRebound, so each step's rebound starts from the same
        // size.
        transform.localScale = new Vector3(1f, 1f, 1f);

        gameObject.ScaleRebound(1.1f, 0.15f);

        if (whatTutorial == "start_game")
        {
            // Steps from start_game through loseboss_2 pass false here, pausing play. From 7_medal
            // onward they pass true, so play continues while the hint is shown.
            engine.SetIsPlaying(false, "start_game");
            
            gameObject.transform.localPosition = new Vector3(0f, 163f, 0f);

            BlackScreenPopup.transform.localPosition = new Vector3(0f, -163f, 0f);
            BlackScreenPopup.SetActive(true);

            TextTutorial.text = LanguageManager.GetStringUI("TutorialStart");

            ButtonRight.SetActive(true);
            TextRight.text = LanguageManager.GetStringUI("Dog");

            ButtonLeft.SetActive(true);
            TextLeft.text = LanguageManager.GetStringUI("Cat");
        }
        else if (whatTutorial == "start_game_2")
        {
            engine.SetIsPlaying(false, "start_game_2");

            gameObject.transform.localPosition = new Vector3(0f, 18f, 0f);

            BlackScreenPopup.transform.localPosition = new Vector3(0f, -18f, 0f);
            BlackScreenPopup.SetActive(true);

            TextTutorial.text = LanguageManager.GetStringUI("TutorialStart_2");

            ButtonRight.SetActive(false);
            ButtonLeft.SetActive(false);

            // The hero's sorting layer and idle animation stay in place until the mouse-release
            // branch in Update restores them.
            engine.Hero.GetComponent<SpriteRenderer>().sortingLayerName = "ParticleUI";

            engine.Hero.ChangeAnimation(HeroPrefab.animationEnum.Idle);
        }
        else if (whatTutorial == "use_skill")
        {
            engine.SetIsPlaying(false, "use_skill");
            
            gameObject.transform.localPosition = new Vector3(-36f, 178f, 0f);

            BlackScreenPopup.SetActive(false);

            TextTutorial.text = LanguageManager.GetStringUI("TutorialUseSkill");

            ButtonRight.SetActive(false);
            ButtonLeft.SetActive(false);

            ThisParticle.gameObject.SetActive(true);
            ThisParticle.Play();
            // The particle is placed on the first skill button, so engine.arrayButtonSkill must
            // hold at least one element.
            ThisParticle.transform.position = engine.arrayButtonSkill[0].transform.position;
        }
        else if (whatTutorial == "upgrade_medal")
        {
            engine.SetIsPlaying(false, "upgrade_medal");

            // The medal tab is switched to before the particle is placed on the upgrade button of
            // arrayMedalPrefab[0].
            engine.ChangeTab("ButtonTabMedal");

            gameObject.transform.localPosition = new Vector3(36f, -187f, 0f);

            BlackScreenPopup.SetActive(false);

            TextTutorial.text = LanguageManager.GetStringUI("TutorialUpgrade");

            ButtonRight.SetActive(false);
            ButtonLeft.SetActive(false);

            ThisParticle.gameObject.SetActive(true);
            ThisParticle.Play();
            ThisParticle.transform.position = engine.arrayMedalPrefab[0].ButtonUpgrade.transform.position;
        }
        else if (whatTutorial == "loseboss")
        {
            engine.SetIsPlaying(false, "loseboss");

            gameObject.transform.localPosition = new Vector3(0f, 142f, 0f);

            BlackScreenPopup.SetActive(false);

            TextTutorial.text = LanguageManager.GetStringUI("TutorialBossLose");

            ButtonRight.SetActive(false);
            ButtonLeft.SetActive(false);


            // This step has no pointer. loseboss_2 then points at engine.ButtonFightBoss.
            ThisParticle.gameObject.SetActive(false);
        }
        else if (whatTutorial == "loseboss_2")
        {
            engine.SetIsPlaying(false, "loseboss_2");

            gameObject.transform.localPosition = new Vector3(0f, 142f, 0f);

            BlackScreenPopup.SetActive(false);

            TextTutorial.text = LanguageManager.GetStringUI("TutorialBossLose_2");

            ButtonRight.SetActive(false);
            ButtonLeft.SetActive(false);

            ThisParticle.gameObject.SetActive(true);
            ThisParticle.Play();
            ThisParticle.transform.position = engine.ButtonFightBoss.transform.position;
        }
        else if (whatTutorial == "7_medal")
        {
            engine.SetIsPlaying(true, "7_medal");

            gameObject.transform.localPosition = new Vector3(41f, 123f, 0f);

            BlackScreenPopup.SetActive(false);

            TextTutorial.text = LanguageManager.GetStringUI("TutorialReorder");

            ButtonRight.SetActive(false);
            ButtonLeft.SetActive(false);

            ThisParticle.gameObject.SetActive(true);
            ThisParticle.Play();
            ThisParticle.transform.position = engine.ButtonReorder.transform.position;
        }
        else if (whatTutorial == "rebirth")
        {
            engine.SetIsPlaying(true, "rebirth");

            gameObject.transform.localPosition = new Vector3(34f, 162f, 0f);

            BlackScreenPopup.SetActive(false);

            TextTutorial.text = LanguageManager.GetStringUI("TutorialRebirth");

            ButtonRight.SetActive(false);
            ButtonLeft.SetActive(false);

            ThisParticle.gameObject.SetActive(true);
            ThisParticle.Play();
            ThisParticle.transform.position = engine.ButtonRebirth.transform.position;
        }
        else if (whatTutorial == "guardian")
        {
            engine.SetIsPlaying(true, "guardian");

            gameObject.transform.localPosition = new Vector3(-32f, -219f, 0f);

            BlackScreenPopup.SetActive(false);

            TextTutorial.text = LanguageManager.GetStringUI("TutorialGuardian");

            ButtonRight.SetActive(false);
            ButtonLeft.SetActive(false);

            ThisParticle.gameObject.SetActive(true);
            ThisParticle.Play();
            ThisParticle.transform.position = engine.ButtonTabGuardian.transform.position;
        }
        else if (whatTutorial == "equipment")
        {
            engine.SetIsPlaying(true, "guardian");

            gameObject.transform.localPosition = new Vector3(52f, -219f, 0f);

            BlackScreenPopup.SetActive(false);

            TextTutorial.text = LanguageManager.GetStringUI("TutorialEquipment");

            ButtonRight.SetActive(false);
            ButtonLeft.SetActive(false);

            ThisParticle.gameObject.SetActive(true);
            ThisParticle.Play();
            ThisParticle.transform.position = engine.ButtonTabEquipment.transform.position;
        }
        else if (whatTutorial == "equipment_2")
        {
            engine.SetIsPlaying(true, "guardian_2");

            gameObject.transform.localPosition = new Vector3(0f, -87f, 0f);

            BlackScreenPopup.SetActive(false);

            TextTutorial.text = LanguageManager.GetStringUI("TutorialEquipment_2");

            ButtonRight.SetActive(false);
            ButtonLeft.SetActive(false);

            ThisParticle.gameObject.SetActive(true);
            ThisParticle.Play();
            ThisParticle.transform.position = engine.ButtonStartCrafting.transform.position;
        }
        else if (whatTutorial == "job")
        {
            engine.SetIsPlaying(true, "job");

            gameObject.transform.localPosition = new Vector3(52f, -219f, 0f);

            BlackScreenPopup.SetActive(false);

            TextTutorial.text = LanguageManager.GetStringUI("TutorialJob");

            ButtonRight.SetActive(false);
            ButtonLeft.SetActive(false);

            ThisParticle.gameObject.SetActive(true);
            ThisParticle.Play();
            ThisParticle.transform.position = engine.ButtonTabJob.transform.position;
        }

        // Invoke looks the method up by its string name, so renaming timerCanClick would silently
        // stop canClick from ever being set again.
        canClick = false;
        Invoke("timerCanClick", 0.5f);
    }

    public void timerCanClick()
    {
        canClick = true;
    }

    /// <summary>
    /// This is called at the end of every step. It always resumes play and releases TherePopup,
    /// including after steps that had already left play running.
    /// </summary>
    public void HidePopup()
    {
        activeTutorial = string.Empty;
        engine.SetIsPlaying(true, "Hide PopupTutorial");
        engine.TherePopup = false;
        thereTutorial = false;

        gameObject.SetActive(false);
        BlackScreenPopup.SetActive(false);

        ThisParticle.gameObject.SetActive(false);
    }
}
