using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Tween calls on GameObject, handed to the shared TweenManager. MoveTo works on the local
/// position, MoveToWorldPosition on the world position; a delay waits on game time before the
/// tween starts from the value the object has then, and the callback runs once at the end.
/// </summary>
public static class ExtensionMethod
{
	public static void MoveTo(this GameObject obj, Vector2 target, float time, float delay = 0f, Action callback = null)
	{
		Vector3 end = new Vector3(target.x, target.y, obj.transform.localPosition.z);
		AddTween(obj, TweenManager.TweenEnum.Move, end, time, delay, callback);
	}

	public static void MoveTo(this GameObject obj, Vector2 target, float time, Action callback)
	{
		MoveTo(obj, target, time, 0f, callback);
	}

	public static void MoveToWorldPosition(this GameObject obj, Vector3 target, float time, float delay = 0f, Action callback = null)
	{
		AddTween(obj, TweenManager.TweenEnum.MoveWorld, target, time, delay, callback);
	}

	/// <summary>
	/// Moves to the target in time and back to where it was in the same time again.
	/// </summary>
	public static void MoveRebound(this GameObject obj, Vector2 target, float time, Action callback = null)
	{
		Vector3 end = new Vector3(target.x, target.y, obj.transform.localPosition.z);
		AddTween(obj, TweenManager.TweenEnum.MoveRebound, end, time, 0f, callback);
	}

	public static void ScaleTo(this GameObject obj, float scale, float time, float delay = 0f, Action callback = null)
	{
		AddTween(obj, TweenManager.TweenEnum.Scale, new Vector3(scale, scale, scale), time, delay, callback);
	}

	public static void ScaleTo(this GameObject obj, float scale, float time, Action callback)
	{
		ScaleTo(obj, scale, time, 0f, callback);
	}

	public static void ScaleTo(this GameObject obj, Vector2 scale, float time, float delay = 0f, Action callback = null)
	{
		Vector3 end = new Vector3(scale.x, scale.y, obj.transform.localScale.z);
		AddTween(obj, TweenManager.TweenEnum.Scale, end, time, delay, callback);
	}

	/// <summary>
	/// Scales to the given size in time and back to the size it had in the same time again.
	/// </summary>
	public static void ScaleRebound(this GameObject obj, float scale, float time, Action callback = null)
	{
		AddTween(obj, TweenManager.TweenEnum.ScaleRebound, new Vector3(scale, scale, scale), time, 0f, callback);
	}

	public static void ScaleRebound(this GameObject obj, Vector2 scale, float time, Action callback = null)
	{
		Vector3 end = new Vector3(scale.x, scale.y, obj.transform.localScale.z);
		AddTween(obj, TweenManager.TweenEnum.ScaleRebound, end, time, 0f, callback);
	}

	/// <summary>
	/// Fades the alpha of the object's Image, Text and SpriteRenderer.
	/// </summary>
	public static void FadeTo(this GameObject obj, float alpha, float time, float delay = 0f, Action callback = null)
	{
		AddTween(obj, TweenManager.TweenEnum.Fade, new Vector3(alpha, 0, 0), time, delay, callback);
	}

	public static void FadeTo(this GameObject obj, float alpha, float time, Action callback)
	{
		FadeTo(obj, alpha, time, 0f, callback);
	}

	/// <summary>
	/// Starts from alpha 0 and fades to 1.
	/// </summary>
	public static void FadeIn(this GameObject obj, float time, Action callback = null)
	{
		obj.SetColorAlpha(0f);
		FadeTo(obj, 1f, time, 0f, callback);
	}

	public static void FadeOut(this GameObject obj, float time, Action callback = null)
	{
		FadeTo(obj, 0f, time, 0f, callback);
	}

	/// <summary>
	/// Stops the object's tweens where they are; their callbacks do not run.
	/// </summary>
	public static void ClearAllTween(this GameObject obj)
	{
		TweenManager.GetShared().ClearTween(obj);
	}

	public static void SetColorAlpha(this GameObject obj, float alpha)
	{
		Misc.SetColorAlpha(obj, alpha);
	}

	/// <summary>
	/// True when the two rectangles overlap in world space.
	/// </summary>
	public static bool rectOverlaps(RectTransform rectTrans1, RectTransform rectTrans2)
	{
		Vector3[] corners1 = new Vector3[4];
		Vector3[] corners2 = new Vector3[4];
		rectTrans1.GetWorldCorners(corners1);
		rectTrans2.GetWorldCorners(corners2);
		// Corner 0 is bottom left and corner 2 top right.
		return corners1[0].x < corners2[2].x && corners2[0].x < corners1[2].x
			&& corners1[0].y < corners2[2].y && corners2[0].y < corners1[2].y;
	}

	public static void Shuffle<T>(this List<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T temp = list[i];
			list[i] = list[j];
			list[j] = temp;
		}
	}

	static void AddTween(GameObject obj, TweenManager.TweenEnum type, Vector3 end, float time, float delay, Action callback)
	{
		TweenObject tween = new TweenObject();
		tween.AnimationObject = obj;
		tween.AnimationType = type;
		tween.EndVariable = end;
		tween.AnimationTime = time;
		tween.animationDelay = delay;
		tween.CallbackFunction = callback;
		TweenManager.GetShared().AddTween(tween);
	}
}
