/*
 * Pools and animates on-screen feedback: damage numbers, gold gains, medal drops, skill names,
 * floating texts and number icons. Each Show method first looks for a free pooled object of its
 * kind. Text kinds count as free once their alpha has faded to zero, while FloatingText and
 * NumberIcon count as free when GetIsAvailable returns true. If none is free, a prefab is
 * instantiated from Resources, parented under this object and added to the pool. ctr must run
 * before damage or gold numbers are shown, because those read pdb.optionShowNumber. Shown code
 * only ever adds to the pools; clearMemory just deactivates faded damage and gold texts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class NumberManager : MonoBehaviour
{
    public enum damageNumberModifier
    {
        None, HeavyHit, Critical, SecondHand
    }

    Engine engine;
    PlayerDatabase pdb;

    /// <summary>
    /// Each list holds every instance ever created for one feedback kind, whether visible or not.
    /// </summary>
    List<Text> arrayDamageNumber = new List<Text>();

    List<Text> arrayGoldNumber = new List<Text>();

    List<Text> arrayMedalDrop = new List<Text>();

    List<Text> arraySkillText = new List<Text>();

    List<FloatingText> arrayFloatingText = new List<FloatingText>();

    List<NumberIcon> arrayNumberIcon = new List<NumberIcon>();

    void Start()
    {
        transform.SetAsLastSibling();//buat pastiin number selalu di depan UI
    }

    public void ctr(Engine _engine)
    {
        engine = _engine;
        pdb = engine.pdb;
    }

    public void ShowDamageNumber(double_evrac what, Vector2 post)
    {
        ShowDamageNumber(what, post, damageNumberModifier.None);
    }

    public void ShowDamageNumber(double_evrac what, Vector2 post, damageNumberModifier mod)
    {
        // With the number option off, nothing is created or animated.
        if (!pdb.optionShowNumber) { return; }

        string txt = what.print();
        GameObject obj = null;

        //check arraylist yg avail
        for (int i = 0; i < arrayDamageNumber.Count; i++)
        {
            if (obj == null)
            {
                Text thistext2 = arrayDamageNumber[i];
                // The first text with alpha at or below zero wins. Later matches are skipped by
                // the null checks, although the loop still runs to the end.
                if(thistext2.color.a <= 0f && obj == null)
                {
                    obj = thistext2.gameObject;
                }
            }
        }

        //if not found..create 
        if (obj == null)
        {
            // SetParent keeps world scale by default, so the local scale is reset to 1 to make the
            // new text match its parent's scale.
            obj = Instantiate(Resources.Load<GameObject>("Prefabs/PrefabDamageText"));
            obj.transform.SetParent(gameObject.transform);
            obj.transform.localScale = new Vector3(1, 1, 1);
            arrayDamageNumber.Add(obj.GetComponent<Text>());
        }

        float ftime = 0.4f;
        float fMaxScale = 1.3f;
        // Integer ranges exclude the upper bound, so the offsets are 40..89 and 15..49 before the
        // modifiers adjust them.
        float randomsidex = Random.Range(40, 90);
        float randomsidey = Random.Range(15, 50);

        // Each modifier sets the color, since the text may be reused from another modifier.
        if (mod == damageNumberModifier.None)
        {
            obj.GetComponent<Text>().color = Color.white;
        }
        else if (mod == damageNumberModifier.HeavyHit)
        {
            obj.GetComponent<Text>().color = Color.red;
        }
        else if (mod == damageNumberModifier.Critical)
        {
            obj.GetComponent<Text>().color = Color.white;
            fMaxScale = 1.5f;
            txt = txt + "!!";
        }
        else if (mod == damageNumberModifier.SecondHand)
        {
            // SecondHand doubles both the duration and the drift, so an x offset of 60 becomes 120
            // over 0.8 s.
            ftime += 0.4f;
            randomsidex *= 2;
            randomsidey *= 2;
            obj.GetComponent<Text>().color = Color.magenta;
        }

        obj.SetActive(true);
        obj.transform.position = post;
        obj.GetComponent<Text>().text = txt;
        // Resetting alpha to 1 marks the text busy in later pool searches until the fade brings it
        // back to zero.
        obj.SetColorAlpha(1f);

        // The start position is set in world space, but the drift target is computed and tweened
        // in local space.
        Vector2 post2 = obj.transform.localPosition;
        post2.x += randomsidex;
        post2.y += randomsidey;
        obj.MoveTo(post2, ftime);
        obj.FadeTo(0, ftime);
        // The scale pulse takes half the duration, for example 0.2 s of a 0.4 s plain hit.
        obj.ScaleRebound(fMaxScale, ftime/2);
    }

    public void ShowGoldNumber(double_evrac what, Vector2 post)
    {
        if (!pdb.optionShowNumber) { return; }

        string txt = "+" + what.print() + " " + LanguageManager.GetStringUI("Gold");
        GameObject obj = null;

        //check arraylist yg avail
        for (int i = 0; i < arrayGoldNumber.Count; i++)
        {
            if (obj == null)
            {
                Text thistext2 = arrayGoldNumber[i];
                if(thistext2.color.a <= 0f && obj == null)
                {
                    obj = thistext2.gameObject;
                }
            }
        }

        //if not found..create
        if (obj == null)
        {
            obj = Instantiate(Resources.Load<GameObject>("Prefabs/PrefabGoldText"));
            obj.transform.SetParent(gameObject.transform);
            obj.transform.localScale = new Vector3(1, 1, 1);
            arrayGoldNumber.Add(obj.GetComponent<Text>());
            obj.transform.gameObject.SetActive(true);
        }

        obj.SetActive(true);
        obj.transform.position = post;
        obj.GetComponent<Text>().text = txt;
        obj.SetColorAlpha(1f);

        float ftime = 0.6f;
        float randomsidex = Random.Range(15, 40);
        float randomsidey = Random.Range(40, 50);

        Vector2 post2 = obj.transform.localPosition;
        // Gold text only rises, by 40..49 units, over 0.6 s.
        post2.y += randomsidey;

        obj.MoveTo(post2, ftime);
        obj.FadeTo(0, ftime);
    }

    public void ShowMedalGet(Vector2 post)
    {
        // Medal drop text is shown regardless of the number option.
        string txt = LanguageManager.GetStringUI("Medal Drop!!");
        GameObject obj = null;

        //check arraylist yg avail
        for (int i = 0; i < arrayMedalDrop.Count; i++)
        {
            if (obj == null)
            {
                Text thistext2 = arrayMedalDrop[i];
                if(thistext2.color.a <= 0f && obj == null)
                {
                    obj = thistext2.gameObject;
                }
            }
        }

        //if not found..create
        if (obj == null)
        {
            obj = Instantiate(Resources.Load<GameObject>("Prefabs/PrefabMedalDropText"));
            obj.transform.SetParent(gameObject.transform);
            obj.transform.localScale = new Vector3(1, 1, 1);
            arrayMedalDrop.Add(obj.GetComponent<Text>());
            obj.transform.gameObject.SetActive(true);
        }

        obj.SetActive(true);
        obj.transform.position = post;
        obj.GetComponent<Text>().text = txt;
        obj.SetColorAlpha(1f);

        float ftime = 1f;
        float randomsidey = Random.Range(20, 30);

        Vector2 post2 = obj.transform.localPosition;
        post2.y += randomsidey;

        obj.MoveTo(post2, ftime);
        obj.FadeTo(0, ftime);
    }

    public void ShowSkillText(string txt)
    {
        GameObject obj = null;

        // Only one skill text ever exists. It is always reused, and its running tweens are cleared
        // so a new skill name restarts the animation instead of fighting the old one.
        if (arraySkillText.Count > 0)
        {
            obj = arraySkillText[0].gameObject;
        }

        //check arraylist yg avail
        if (obj != null)
        {
            obj.ClearAllTween();
        }
        else if(obj == null)
        {
            obj = Instantiate(Resources.Load<GameObject>("Prefabs/PrefabSkillText"));
            obj.transform.SetParent(gameObject.transform);
            obj.transform.localScale = new Vector3(1, 1, 1);
            arraySkillText.Add(obj.GetComponent<Text>());
        }

        obj.SetActive(true);
        // The skill text always starts at local (0, 122) and rises 10 units from there.
        obj.transform.localPosition = new Vector2(0,122);
        obj.GetComponent<Text>().text = txt;
        obj.SetColorAlpha(1f);

        float ftime = 0.2f;
        float randomsidey = 10f;
        float ftime2 = 0.7f;

        Vector2 post2 = obj.transform.localPosition;
        post2.y += randomsidey;

        // Move and fade receive the same 0.7 extra argument, so they stay in step. The 1.1 to 1
        // scale settles in 0.2 s.
        obj.MoveTo(post2, ftime, ftime2);
        obj.FadeTo(0, ftime, ftime2);
        obj.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        obj.ScaleTo(1f, 0.2f);
    }

    public void ShowFloatingText(string whatText, Vector2 post)
    {
        GameObject obj = null;

        for (int i = 0; i < arrayFloatingText.Count; i++)
        {
            if (obj == null)
            {
                FloatingText thistext2 = arrayFloatingText[i];
                // Floating texts are pooled by their own flag rather than alpha: FloatingText.ctr
                // clears it and HideOnFinish sets it again.
                if (thistext2.GetIsAvailable())
                {
                    obj = thistext2.gameObject;
                }
            }
        }

        if (obj == null)
        {
            obj = Instantiate(Resources.Load<GameObject>("Prefabs/PrefabFloatingText"));
            obj.transform.SetParent(gameObject.transform);
            obj.transform.localScale = new Vector3(1, 1, 1);
            arrayFloatingText.Add(obj.GetComponent<FloatingText>());
            obj.transform.gameObject.SetActive(true);
        }

        FloatingText script = obj.GetComponent<FloatingText>();

        // FloatingText.ctr also activates the object, sets its text colour to white and starts its
        // animation.
        script.ctr(whatText, post);
    }

    public void ShowNumberIcon(string whatImage, string whatText, Vector2 post)
    {
        GameObject obj = null;

        for (int i = 0; i < arrayNumberIcon.Count; i++)
        {
            if (obj == null)
            {
                NumberIcon thistext2 = arrayNumberIcon[i];
                if (thistext2.GetIsAvailable())
                {
                    obj = thistext2.gameObject;
                }
            }
        }

        if (obj == null)
        {
            obj = Instantiate(Resources.Load<GameObject>("Prefabs/PrefabNumberIcon"));
            obj.transform.SetParent(gameObject.transform);
            obj.transform.localScale = new Vector3(1, 1, 1);
            arrayNumberIcon.Add(obj.GetComponent<NumberIcon>());
            obj.transform.gameObject.SetActive(true);
        }

        NumberIcon script = obj.GetComponent<NumberIcon>();

        // NumberIcon receives the image name, text and position to show.
        script.ctr(whatImage, whatText, post);
    }

    /// <summary>
    /// Faded damage and gold texts are deactivated but stay in their lists. Their alpha stays at
    /// zero, so they are still picked up by later searches. Medal drop and skill texts are not
    /// touched.
    /// </summary>
    public void clearMemory()
    {
        for (int i = 0; i < arrayDamageNumber.Count; i++)
        {
            Text thistext2 = arrayDamageNumber[i];
            if (thistext2.color.a <= 0f)
            {
                thistext2.gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < arrayGoldNumber.Count; i++)
        {
            Text thistext2 = arrayGoldNumber[i];
            if (thistext2.color.a <= 0f)
            {
                thistext2.gameObject.SetActive(false);
            }
        }
    }
}
