/*
 * Holds one tween's state: target object or material, start and end vectors, duration, delay,
 * elapsed time, type, completion callback, and optional sprite, image or text targets.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TweenObject
{
	public GameObject AnimationObject;
	public Material AnimationMaterial;
	public Vector3 StartVariable = new Vector3();
	public Vector3 EndVariable = new Vector3();

	public float AnimationTime;
	public TweenManager.TweenEnum AnimationType;
	public float animationDelay;
	public float currentTime;
	public Action CallbackFunction;

	public SpriteRenderer AnimationSprite;
	public Image AnimationImage;
	public Text AnimationText;

}
