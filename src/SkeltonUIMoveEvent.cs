/*
 * Moves, scales, rotates and fades UI parts according to the 0-to-1 progress sent by
 * SkeltonUIMoveManager, which is found by name when this object is enabled. StartAnime turns the
 * listed colliders on or off. UpdateParam places each target at its initial transform plus its
 * offset times the progress.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkeltonUIMoveEvent : MonoBehaviour {

	bool init;
	public bool coliderDeactivate;

	[SerializeField] tk2dSprite ChangeAlphaReverseSprite;
	[SerializeField] List<Collider> changeColiders = new List<Collider>();

	[SerializeField] List<MoveTargetDeta> moveTargets = new List<MoveTargetDeta >();
	[SerializeField] List<ChangeAlphaData> changeAlphaSprites = new List < ChangeAlphaData >();

	private void OnEnable()
	{
		GameObject managerObj = GameObject.Find("SkeltonUIMoveManager");
		if (managerObj != null)
		{
			SkeltonUIMoveManager managerScript = managerObj.GetComponent<SkeltonUIMoveManager>();
			managerScript.OnActive += this.StartAnime;
			managerScript.OnMove += this.UpdateParam;
		}
	}

	/// <summary>
	/// Runs once, on the first StartAnime, recording each target's starting transform. When
	/// RatioObject.AspectCheck() is true, the aspect-specific offsets replace the regular ones.
	/// With coliderDeactivate set, every child collider joins the toggled list.
	/// </summary>
	private void Init()
	{
		if(!init)
		{
			init = true;
			foreach (var moveTarget in moveTargets)
			{
				moveTarget.InitialPosition = moveTarget.targetTransform.localPosition;
				moveTarget.InitialScale = moveTarget.targetTransform.localScale;
				moveTarget.InitialEulerAngles = moveTarget.targetTransform.localEulerAngles;
                if(RatioObject.AspectCheck())
                {
                    moveTarget.targetPos = moveTarget.changeAspectPos;
                    moveTarget.targetScale = moveTarget.changeAspectScale;
                    moveTarget.rotateAngle = moveTarget.changeAspectRotateAngle;
                }
			}
			if (coliderDeactivate)
			{
				foreach (Collider item in GetComponentsInChildren<Collider>())
				{
					changeColiders.Add(item);
				}
			}
		}
	}

	public void StartAnime(bool active)
	{
		Init();
		foreach (var collider in changeColiders)
		{
			collider.enabled = active;
		}
	}

	public void UpdateParam(float value)
	{
		Vector3 targetPosition = Vector3.zero;
		Vector3 targetAngle = Vector3.zero;
		Vector3 targetScale = Vector3.zero;

		foreach (var moveTarget in moveTargets) {

			// A negative value is treated as zero and restores the initial transforms. Because
			// value itself is overwritten, the alpha steps below also use zero.
			if(value < 0.0f)
			{
				value = 0.0f;
				targetPosition = moveTarget.InitialPosition;
				targetAngle = moveTarget.InitialEulerAngles;
				targetScale = moveTarget.InitialScale;
			}
			else
			{
				// Example: targetPos (100, 0, 0) at value 0.5 puts the target 50 units right of
				// its start.
				targetPosition = moveTarget.InitialPosition + moveTarget.targetPos * value;
				targetAngle = moveTarget.InitialEulerAngles + moveTarget.rotateAngle * value;
				targetScale = moveTarget.InitialScale + moveTarget.targetScale * value;
			}

			moveTarget.targetTransform.localPosition = targetPosition;
			moveTarget.targetTransform.localEulerAngles = targetAngle;
			moveTarget.targetTransform.localScale = targetScale;
		}

		foreach (var sprite in changeAlphaSprites)
		{
			// Alpha runs from 1 at value 0 to targetAlpha at value 1. With targetAlpha 0.2 and
			// value 0.5, it is 0.6.
			float alpha = sprite.targetAlpha + (1.0f - sprite.targetAlpha) * (1.0f - value);
			Color targetColor = sprite.sprite.color;
			targetColor.a = alpha;
			sprite.sprite.color = targetColor;
		}

		if(ChangeAlphaReverseSprite != null)
		{
			Color targetColor = ChangeAlphaReverseSprite.color;
			// The reverse sprite fades the opposite way: its alpha equals the progress.
			targetColor.a = value;
			ChangeAlphaReverseSprite.color = targetColor;
		}
	}
}
