using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Drives every TweenObject on game time: waits out its delay, interpolates, then sets the end
/// value, drops it and runs its callback once. A new tween replaces a running one of the same kind
/// (position, scale or alpha) on the same object.
/// </summary>
public class TweenManager : MonoBehaviour
{
	public enum TweenEnum
	{
		Move,
		MoveWorld,
		MoveRebound,
		Scale,
		ScaleRebound,
		Fade,
	}

	public static TweenManager sharedTweenManager;

	List<TweenObject> arrayTween = new List<TweenObject>();

	void Awake()
	{
		sharedTweenManager = this;
	}

	/// <summary>
	/// The scene's manager, made on first use so the tween calls work without one placed.
	/// </summary>
	public static TweenManager GetShared()
	{
		if (sharedTweenManager == null)
		{
			new GameObject("TweenManager").AddComponent<TweenManager>();
		}
		return sharedTweenManager;
	}

	public void AddTween(TweenObject tween)
	{
		for (int i = arrayTween.Count - 1; i >= 0; i--)
		{
			if (arrayTween[i].AnimationObject == tween.AnimationObject && GetGroup(arrayTween[i].AnimationType) == GetGroup(tween.AnimationType))
			{
				arrayTween.RemoveAt(i);
			}
		}

		if (tween.AnimationType == TweenEnum.Fade)
		{
			tween.AnimationObject.TryGetComponent<Image>(out tween.AnimationImage);
			tween.AnimationObject.TryGetComponent<Text>(out tween.AnimationText);
			tween.AnimationObject.TryGetComponent<SpriteRenderer>(out tween.AnimationSprite);
		}

		// With no delay the start is taken now; a delayed tween takes it when the delay ends.
		if (tween.animationDelay <= 0f)
		{
			tween.animationDelay = 0f;
			tween.StartVariable = GetValue(tween);
		}
		arrayTween.Add(tween);
	}

	public void ClearTween(GameObject obj)
	{
		arrayTween.RemoveAll(t => t.AnimationObject == obj);
	}

	void Update()
	{
		float deltaTime = Time.deltaTime;
		// A callback may add or clear tweens, so the frame walks a copy.
		TweenObject[] arrayNow = arrayTween.ToArray();
		for (int i = 0; i < arrayNow.Length; i++)
		{
			TweenObject tween = arrayNow[i];
			if (!arrayTween.Contains(tween))
			{
				continue;
			}
			// A destroyed object drops its tween.
			if (tween.AnimationObject == null)
			{
				arrayTween.Remove(tween);
				continue;
			}

			if (tween.animationDelay > 0f)
			{
				tween.animationDelay -= deltaTime;
				if (tween.animationDelay > 0f)
				{
					continue;
				}
				tween.currentTime = -tween.animationDelay;
				tween.animationDelay = 0f;
				tween.StartVariable = GetValue(tween);
			}
			else
			{
				tween.currentTime += deltaTime;
			}

			// A rebound goes to the end value in AnimationTime and back in AnimationTime again.
			bool isRebound = tween.AnimationType == TweenEnum.MoveRebound || tween.AnimationType == TweenEnum.ScaleRebound;
			float totalTime = isRebound ? tween.AnimationTime * 2f : tween.AnimationTime;

			if (tween.currentTime >= totalTime)
			{
				SetValue(tween, isRebound ? tween.StartVariable : tween.EndVariable);
				arrayTween.Remove(tween);
				if (tween.CallbackFunction != null)
				{
					tween.CallbackFunction();
				}
			}
			else
			{
				float ratio = tween.currentTime / tween.AnimationTime;
				if (ratio > 1f)
				{
					ratio = 2f - ratio;
				}
				SetValue(tween, Vector3.Lerp(tween.StartVariable, tween.EndVariable, ratio));
			}
		}
	}

	static int GetGroup(TweenEnum type)
	{
		if (type == TweenEnum.Move || type == TweenEnum.MoveWorld || type == TweenEnum.MoveRebound)
		{
			return 0;
		}
		if (type == TweenEnum.Scale || type == TweenEnum.ScaleRebound)
		{
			return 1;
		}
		return 2;
	}

	static Vector3 GetValue(TweenObject tween)
	{
		Transform t = tween.AnimationObject.transform;
		if (tween.AnimationType == TweenEnum.MoveWorld)
		{
			return t.position;
		}
		if (tween.AnimationType == TweenEnum.Move || tween.AnimationType == TweenEnum.MoveRebound)
		{
			return t.localPosition;
		}
		if (tween.AnimationType == TweenEnum.Scale || tween.AnimationType == TweenEnum.ScaleRebound)
		{
			return t.localScale;
		}
		// Alpha is carried in x.
		float alpha = 1f;
		if (tween.AnimationImage != null) { alpha = tween.AnimationImage.color.a; }
		else if (tween.AnimationText != null) { alpha = tween.AnimationText.color.a; }
		else if (tween.AnimationSprite != null) { alpha = tween.AnimationSprite.color.a; }
		return new Vector3(alpha, 0, 0);
	}

	static void SetValue(TweenObject tween, Vector3 value)
	{
		Transform t = tween.AnimationObject.transform;
		if (tween.AnimationType == TweenEnum.MoveWorld)
		{
			t.position = value;
		}
		else if (tween.AnimationType == TweenEnum.Move || tween.AnimationType == TweenEnum.MoveRebound)
		{
			t.localPosition = value;
		}
		else if (tween.AnimationType == TweenEnum.Scale || tween.AnimationType == TweenEnum.ScaleRebound)
		{
			t.localScale = value;
		}
		else
		{
			Misc.SetColorAlpha(tween.AnimationObject, value.x);
		}
	}
}
