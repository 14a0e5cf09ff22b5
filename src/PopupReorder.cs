/*
 * Lets the player reorder medals by dragging slot objects. The slot at each position in the list
 * is bound to the medal at the same index of the player's ArrayMedal. ShowPopup gathers the slots
 * once and rebinds all of them on every show. CheckSwap is given the dragged slot and finds the
 * overlapping slot nearest to HelperDrag. It swaps those two medals in ArrayMedal, rebinds both
 * slots and recalculates attack so the new order takes effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupReorder : ClickableGenericButton
{
	public Engine engine;
	public GameObject BlackScreenPopup;
	private bool canClick;

	public Text TextTitle;
	public Text TextActive;
	public Text TextReserve;
	public Text TextHelpReorder;

	public GameObject HolderMedals;
	public GameObject HolderReserve;

	public GameObject HelperDrag;

	/// <summary>
	/// The position in this list is the index passed to ctr, and it becomes the slot's thisIndex
	/// used by CheckSwap.
	/// </summary>
	List<PrefabMedalDraggable> arrPrefabDraggable = new List<PrefabMedalDraggable> ();

	bool hasInitDraggable;

	// Use this for initialization
	void Start ()
	{
		this.gameObject.SetActive (false);
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			HidePopup ();
		}
	}

	public override void ButtonClick (string what)
	{
		if (what == "ButtonClose") {
			HidePopup ();
		}
	}

	public void ShowPopup ()
	{
		engine.TherePopup = true;
		this.transform.localPosition = new Vector3 (0, 0, 0);
		this.gameObject.SetActive (true);
		BlackScreenPopup.transform.localPosition = new Vector3 (0, 0, 0);
		BlackScreenPopup.gameObject.SetActive (true);

		this.transform.localScale = new Vector3 (1.1f, 1.1f, 1.1f);
		this.gameObject.ScaleTo (1f, 0.1f, null);

		HelperDrag.SetActive (false);

		TextTitle.text = LanguageManager.GetStringUI ("Reorder Medal");
		TextActive.text = LanguageManager.GetStringUI ("Active Medal");
		TextReserve.text = LanguageManager.GetStringUI ("Reserve Medal");
		TextHelpReorder.text = LanguageManager.GetStringUI ("HelpReorder");

		// Children are collected only on the first show. Children without the component are
		// skipped, so a list index can differ from a child index.
		if (hasInitDraggable == false) {
			hasInitDraggable = true;
			arrPrefabDraggable.Clear ();
			for (int i = 0; i < HolderMedals.transform.childCount; i++) {
				PrefabMedalDraggable newPrefab = HolderMedals.transform.GetChild (i).GetComponent<PrefabMedalDraggable> ();
				if (newPrefab != null) {
					arrPrefabDraggable.Add (newPrefab);
				}
			}
		}

		int counter = 0;
		foreach (PrefabMedalDraggable medalDraggable in arrPrefabDraggable) {
			// Slots beyond the medal count are still bound at their own index, but with a null
			// medal.
			if (counter >= engine.pdb.ArrayMedal.Count) {
				medalDraggable.ctr (this, engine, null, counter);
			} else {
				Medal m = engine.pdb.ArrayMedal [counter];
				medalDraggable.ctr (this, engine, m, counter);
			}
			counter++;
		}
	}

	public void HidePopup ()
	{
		engine.TherePopup = false;
		this.gameObject.SetActive (false);
		BlackScreenPopup.gameObject.SetActive (false);
	}

	public void CheckSwap (PrefabMedalDraggable what)
	{
		// A candidate must overlap HelperDrag before its distance counts. Inactive slots are
		// skipped, and the dragged slot itself is excluded by comparing names.
		float closestDistance = 9999f;
		PrefabMedalDraggable closestDraggable = null;

		RectTransform helperDragRec = HelperDrag.GetComponent<RectTransform> ();

		foreach (PrefabMedalDraggable medalDraggable in arrPrefabDraggable) {
			if (medalDraggable.gameObject.activeInHierarchy == false)
				continue;
			if (medalDraggable.name != what.name) {
				RectTransform recMedal = medalDraggable.GetComponent<RectTransform> ();
				if (ExtensionMethod.rectOverlaps (helperDragRec, recMedal)) {
					float distance = Vector2.Distance (medalDraggable.transform.position, HelperDrag.transform.position);
					if (distance < closestDistance) {
						closestDistance = distance;
						closestDraggable = medalDraggable;
					}
				}
			}
		}

		if (closestDraggable != null) {
			RectTransform closestRec = closestDraggable.GetComponent<RectTransform> ();
			// Both slot indices must lie within ArrayMedal for the swap to index it safely.
			int whatIndex = what.thisIndex;
			int closestIndex = closestDraggable.thisIndex;

			Medal tempMedal = engine.pdb.ArrayMedal [whatIndex];
			engine.pdb.ArrayMedal [whatIndex] = engine.pdb.ArrayMedal [closestIndex];
			engine.pdb.ArrayMedal [closestIndex] = tempMedal;

			// Each slot keeps its own index but is rebound to the medal that now sits there.
			what.ctr (this, engine, engine.pdb.ArrayMedal [whatIndex], whatIndex);
			closestDraggable.ctr (this, engine, engine.pdb.ArrayMedal [closestIndex], closestIndex);

			engine.pdb.CalculateNewAttack ();
			engine.RefreshAllMedalPrefab ();

			ParticleManager.Create ("ParticleMedalSwap", what.transform.position);
			ParticleManager.Create ("ParticleMedalSwap", closestDraggable.transform.position);
		}

	}
}
