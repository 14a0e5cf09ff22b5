/*
 * Animates the hero sprite every frame according to a state set by ChangeAnimation. Each frame's
 * sprite path is built from the player's current costume name. Attack plays three frames once and
 * then returns to Idle, calling engine.DamageEnemy on its first frame. Running loops three frames
 * only while the engine reports playing, and Idle and the dash states show a single sprite. Update
 * also toggles a particle object and refreshes the damage text each time pdb.ads_double_attack
 * crosses zero.
 */
using UnityEngine;

public class HeroPrefab : MonoBehaviour
{
    public enum animationEnum
    {
        Idle, Running, Attack, Dash, DashAttack
    }

    public Engine engine;

    animationEnum animationState;

    SpriteRenderer thisSpriteRenderer;

    /// <summary>
    /// ChangeAnimation resets this to 0, so the first tick of a timed animation advances it to
    /// frame 1.
    /// </summary>
    int frameAnimation = 1;

    float countAnimation;

    int attackAnimationVariation = 1;

    bool isFinishedShowingDamage;

    public GameObject ParticleDoubleAtkAds;

    bool isShownParticleDoubleatkAds;

    void Start()
    {
        thisSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if (animationState == animationEnum.Idle)
        {
            changeSpriteIdle();
        }
        else if (animationState == animationEnum.Attack)
        {
            changeSpriteAttack();
        }
        else if (animationState == animationEnum.Dash || animationState == animationEnum.DashAttack)
        {
            changeSpriteDash();
        }
        else if (animationState == animationEnum.Running && engine.GetIsPlaying())
        {
            changeSpriteRun();
        }

        // The flag makes each transition of ads_double_attack across zero refresh the damage text
        // once rather than on every frame. The particle is only turned on when the particle option
        // is set, but it is always turned off.
        if (engine.pdb.ads_double_attack > 0 && !isShownParticleDoubleatkAds)
        {
            isShownParticleDoubleatkAds = true;
            engine.RefreshDamageText();
            if (engine.pdb.optionParticle)
            {
                ParticleDoubleAtkAds.SetActive(true);
            }
        }
        else if (engine.pdb.ads_double_attack <= 0 && isShownParticleDoubleatkAds)
        {
            isShownParticleDoubleatkAds = false;
            ParticleDoubleAtkAds.SetActive(false);
            engine.RefreshDamageText();
        }
    }

    public void ChangeAnimation(animationEnum what)
    {
        animationState = what;

        frameAnimation = 0;

        // Starting the timer at the full delay makes the very first tick pass the threshold, so
        // frame 1 appears on the next Update without waiting one delay.
        countAnimation = Tuning.animationDelay;

        if (what == animationEnum.Attack)
        {
            // Random.Range with ints excludes the upper bound, so the roll is 0..99, and 0..50 (51
            // of 100 values) picks the sword variation.
            int randint = Random.Range(0, 100);
            if (randint <= 50)
            {
                attackAnimationVariation = 1;
                SoundManager.playAudio("sfxAttack_Sword", 0.7f, 0.7f, 1.3f);
            }
            else
            {
                attackAnimationVariation = 2;
                SoundManager.playAudio("sfxAttack_Kick", 0.7f, 0.7f, 1.3f);
            }
        }
    }

    void changeSpriteIdle()
    {
        string url = "hero/" + getCostumeSpriteName() + "_idle_1";
        Sprite thisSprite = AssetManager.GetSprite(url);
        thisSpriteRenderer.sprite = thisSprite;
    }

    void changeSpriteAttack()
    {
        countAnimation += Time.deltaTime;

        if (countAnimation >= Tuning.animationDelay)
        {
            // Subtracting the delay keeps leftover time, so frame pacing does not drift. At most
            // one frame advances per Update, even when deltaTime exceeds the delay.
            countAnimation -= Tuning.animationDelay;

            frameAnimation += 1;

            // After frame 3 the state switches to Idle and nothing new is drawn this tick. Frame 3
            // stays visible until the next Update draws the idle sprite.
            if (frameAnimation > 3)
            {
                animationState = animationEnum.Idle;
            }
            else
            {
                string url = "hero/" + getCostumeSpriteName() + "_attack_" + attackAnimationVariation + "_" + frameAnimation;
                Sprite thisSprite = AssetManager.GetSprite(url);
                thisSpriteRenderer.sprite = thisSprite;

                // Damage is applied exactly once per attack, on the first frame drawn after
                // ChangeAnimation.
                if (frameAnimation == 1)
                {
                    engine.DamageEnemy();
                }
            }
        }
    }

    void changeSpriteRun()
    {
        countAnimation += Time.deltaTime;

        if (countAnimation >= Tuning.animationDelay)
        {
            countAnimation -= Tuning.animationDelay;

            frameAnimation += 1;

            if (frameAnimation > 3)
            {
                frameAnimation = 1;
            }

            string url = "hero/" + getCostumeSpriteName() + "_run_" + frameAnimation;

            Sprite thisSprite = AssetManager.GetSprite(url);
            thisSpriteRenderer.sprite = thisSprite;
        }

    }

    void changeSpriteDash()
    {
        string url = "hero/" + getCostumeSpriteName() + "_dash";

        Sprite thisSprite = AssetManager.GetSprite(url);
        thisSpriteRenderer.sprite = thisSprite;
    }

    string getCostumeSpriteName()
    {
        Costume c = engine.pdb.getPlayerCostume();
        return c.heroSpriteName;
    }

    /// <summary>
    /// Runs the same per-frame logic on demand, including the ads particle check.
    /// </summary>
    public void ForceUpdate()
    {
        Update();
    }
}
