/*
 * Shows one side job: its description, a progress bar scaled to current/max, the progress text and
 * its reward. The reward is cached in rewardNumber by ctr and paid out later by ButtonClick. It
 * equals rewardMultiplier, times skillDoubleSalary when that is positive, times a gold formula
 * from the enemy's HP for gold jobs. Collecting requires full progress. It grants the reward,
 * updates job and achievement counters, clears skillDoubleSalary, rerolls the job and redraws
 * every row. Refreshing is free only after a cooldown measured in minutes; otherwise it opens an
 * info popup instead.
 */
using UnityEngine.UI;
using UnityEngine;

public class PrefabJob : ClickableGenericButton
{
    private Engine engine;

    public Text TextTitle;

    public GameObject ProgressBar;

    public Text TextProgress;

    public Image IconReward;

    public Text TextReward;

    private Job thisJob;

    public GameObject ButtonRefreshJob;

    public GameObject ButtonCollectReward;

    /// <summary>
    /// Computed by ctr and paid by ButtonClick, so a collect pays whatever value the last ctr call
    /// produced.
    /// </summary>
    private double_evrac rewardNumber;

    /// <summary>
    /// Records whether the collect highlight is applied, so the tween and color change happen only
    /// when completion changes, not on every ctr call.
    /// </summary>
    bool jobIsFinished;


    public void ctr(Engine eng, Job whatJob)
    {
        engine = eng;
        thisJob = whatJob;

        TextTitle.text = thisJob.GetDescription();

        float currentProgress = thisJob.currentProgressNumber;
        float maxProgress = thisJob.maxProgressNumber;
        // The bar's x scale is this ratio; for example, 3 of 10 gives 0.3.
        float barRatio = currentProgress / maxProgress;

        // Ratios at or below 0.004 hide the bar instead of drawing a sliver. For example, 1/500 =
        // 0.002 is hidden and 1/200 = 0.005 is shown.
        if (barRatio <= 0.004f)
        {
            ProgressBar.SetActive(false);
        }
        else
        {
            ProgressBar.SetActive(true);
            ProgressBar.transform.localScale = new Vector3(barRatio, 1f, 1f);
        }

        TextProgress.text = currentProgress.ToString() + "/" + maxProgress.ToString();

        rewardNumber = thisJob.rewardMultiplier;

        // Only a positive value multiplies the reward. ButtonClick resets it to 0 after any
        // collect.
        if (eng.skillDoubleSalary > 0f)
        {
            rewardNumber *= eng.skillDoubleSalary;
        }
        
        // The reward icons are 0 for gold, 1 for diamonds and 2 for refine stones. Any other value
        // leaves the icon and reward text as they were.
        if (thisJob.whatReward == 0)
        {
            IconReward.sprite = AssetManager.GetSprite("UI/ui_gold");
            IconReward.GetComponent<RectTransform>().sizeDelta = new Vector2(27f, 24f);

            //  hitung gold yang didapat
            rewardNumber *= Tuning.getFormulaGoldFromHP(eng.pdb.enemyHP);
            // For example, a multiplier of 2 with a double-salary value of 2 pays 4 times the gold
            // formula's value for the current enemy HP.
            TextReward.text = rewardNumber.print();
        }
        else if (thisJob.whatReward == 1)
        {
            IconReward.sprite = AssetManager.GetSprite("UI/ui_diamond");
            IconReward.GetComponent<RectTransform>().sizeDelta = new Vector2(31.5f, 24f);

            TextReward.text = rewardNumber.print();
        }
        else if (thisJob.whatReward == 2)
        {
            IconReward.sprite = AssetManager.GetSprite("UI/ui_refinestone");
            IconReward.GetComponent<RectTransform>().sizeDelta = new Vector2(27f, 27f);

            TextReward.text = rewardNumber.print();
        }

        // The highlight is applied once when the ratio reaches 1, and removed if a later ctr finds
        // the job below full, such as after a reroll.
        if (barRatio >= 1f && !jobIsFinished)
        {
            jobIsFinished = true;

            ButtonCollectReward.gameObject.ScaleRebound(1.15f, 0.2f);
            ButtonCollectReward.GetComponent<Image>().color = Misc.GetColor(255f, 170f, 0f, 1f);
        }
        else if (barRatio < 1f && jobIsFinished)
        {
            jobIsFinished = false;

            // Tweens are stopped before the scale is reset, so the rebound cannot overwrite the
            // reset.
            ButtonCollectReward.ClearAllTween();
            ButtonCollectReward.transform.localScale = new Vector3(1f, 1f, 1f);
            ButtonCollectReward.GetComponent<Image>().color = Misc.GetColor(255f, 255f, 255f, 1f);
        }
    }


    public override void ButtonClick(string what)
    {
        if (what == "ButtonCollectReward")
        {
            // A collect before progress reaches max does nothing.
            if (thisJob.currentProgressNumber >= thisJob.maxProgressNumber)
            {
                if (engine != null)
                {
                    if (thisJob.whatReward == 0)
                    {
                        engine.AddGold(rewardNumber, ButtonCollectReward.transform.position);
                    }
                    else if (thisJob.whatReward == 1)
                    {
                        // Diamonds and refine stones truncate the value to an int; for example,
                        // 2.7 pays 2.
                        int number = (int)rewardNumber._Value;
                        engine.AddDiamond(number);

                        string text = "+" + number.ToString();
                        engine.numberManager.ShowNumberIcon("UI/ui_diamond", text, ButtonCollectReward.transform.position);
                    }
                    else if (thisJob.whatReward == 2)
                    {
                        int number = (int)rewardNumber._Value;
                        engine.pdb.AddRefineStone(number);

                        string text = "+" + number.ToString();
                        engine.numberManager.ShowNumberIcon("UI/ui_refinestone", text, ButtonCollectReward.transform.position);

                        if (!engine.pdb.tutorial_refine_stone)
                        {
                            engine.pdb.tutorial_refine_stone = true;
                            engine.popupInfoText.ShowPopup("equipment/refine_stone", "Refine Stone", "Refine Stone Desc");
                        }
                    }

                    // Finishing this job counts toward any FinishOtherJob job. The achievement
                    // check runs after the rows are redrawn, using the already incremented
                    // counter.
                    JobManager.sharedJobManager.IncrementJobNumber(Job.enumJobName.FinishOtherJob, 1);
                    engine.pdb.achievementJobFinish++;
                    engine.skillDoubleSalary = 0f;

                    thisJob.refreshJob(engine);

                    JobManager.sharedJobManager.RefreshTabJobs();
                    engine.pdb.TryClearAchievement(Achievement.enumNumberUsed.achievementClearSideJob, engine.pdb.achievementJobFinish, engine);
                    SoundManager.playAudio("sfx_coins_2");
                }
            }
        }
        else if (what == "ButtonRefresh")
        {
            // cooldownRefreshJob holds the minute of the last free refresh, and 0 means never.
            // With a maximum of 60 and a last refresh at 1000, minute 1061 gives 61 > 60 and
            // refreshes, while minute 1060 does not.
            int lastRefreshMinute = engine.pdb.cooldownRefreshJob;
            int currentMinutes = Misc.GetCurrentMinutes();
            int hasilSelisih = currentMinutes - lastRefreshMinute;

            if (lastRefreshMinute == 0 || hasilSelisih > Tuning.maxCooldownButtonRefreshJob)
            {
                engine.pdb.cooldownRefreshJob = Misc.GetCurrentMinutes();
                funcRefreshJob();
                SoundManager.playAudio("sfxClick_2");
            }
            else
            {
                engine.popupInfoText.ShowPopup("Refresh Side-Job", "Refresh Side-Job Help");
                // This row is stored on the job manager before the info popup's refresh-side-job
                // button is shown.
                JobManager.sharedJobManager.tempRefreshJob = this;
                engine.popupInfoText.ShowButtonRefreshSideJob();
            }
        }
    }

    /// <summary>
    /// Rerolls the job and redraws all rows without checking the cooldown; only ButtonClick
    /// enforces it.
    /// </summary>
    public void funcRefreshJob()
    {
        thisJob.refreshJob(engine);

        JobManager.sharedJobManager.RefreshTabJobs();

        ParticleManager.Create("ParticleRefreshJob", transform.position);
    }
}
