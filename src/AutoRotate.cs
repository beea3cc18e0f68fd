/*
 * Lays the container's children out evenly on an ellipse and turns the ring one slot at a time
 * with tweens. SetUp must run first, because it stores the child count that every step divides by.
 * currentAngle holds the ring's rotation, and SetPosition places child i at currentAngle plus the
 * offset plus i slots.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;

public class AutoRotate : MonoBehaviour
{
	public float DefaultAngleOffset=180;
	public int xRadius = 500;
	public int yRadius = 500;
	public Transform container;

	float angleOffset = Mathf.PI;
	float currentAngle;

	public Tween rotationTween;

	int childCount;


	#region Unity lifecycle

	public void SetUp (float defaultIndex = 0)
	{
		childCount = container.transform.childCount;
		if (childCount == 0) {
			throw new System.Exception ("Child count should be 0");
		}
		angleOffset = DefaultAngleOffset * Mathf.Deg2Rad;
		if (defaultIndex != 0) {
			// Sets the starting slot: with 4 children and index 1, currentAngle is 2π/4·3 = 3π/2;
			// index 0 leaves currentAngle unchanged.
			currentAngle = 2 * Mathf.PI / childCount * (childCount - defaultIndex);
		}

		SetPosition (currentAngle);
	}
	#endregion
	public Tween Animate(float speed=1f){
		var s = DOTween.Sequence ();
		this.SetUp (0); // default position
		// A speed of 1 gives 2 seconds; the children start at twice the radius and all ease inward
		// together.
		var duration = 2 / speed;
		// first animation
		float angle = currentAngle + angleOffset;
		foreach (var t in container) {
			// 2倍を設定する
			(t as Transform).localPosition = GetAngle (angle) * 2;
			s.Join ((t as Transform).DOLocalMove (GetAngle (angle), duration).SetEase(Ease.OutCirc));
			angle += 2 * Mathf.PI / childCount;
		}
		return s;
	}

	void SetPosition (float originAngle)
	{
		float angle = originAngle + angleOffset;
		for (int i = 0; i < childCount; i++) {
			container.GetChild (i).localPosition = GetAngle (angle);
			angle += 2 * Mathf.PI / childCount;
		}
	}

	public void RightClicked (System.Action cb = null)
	{
		float from = currentAngle;

		if (rotationTween != null)
			rotationTween.Kill ();
		float to = currentAngle + 2 * Mathf.PI / childCount;
		rotationTween = DOTween.To (() => currentAngle, x => {
			currentAngle = x;
			SetPosition (currentAngle);
		}, to, 1).From (from).SetEase (Ease.OutQuint).OnKill (() => {
			currentAngle = to;
		}).OnComplete (() => {
			if (cb != null)
				cb ();
		});
	}

	public void LeftClicked (System.Action cb = null, float speed=1f)
	{
		float from = currentAngle;
		if (rotationTween != null)
			rotationTween.Kill ();

		// Turns back one slot; here speed is the tween duration in seconds.
		float to = currentAngle - 2 * Mathf.PI / childCount;
		rotationTween = DOTween.To (() => currentAngle, x => {
			currentAngle = x;
			SetPosition (currentAngle);
		},to, speed).From (from).SetEase (Ease.OutQuint).OnKill (() => {
			currentAngle = to;
		}).OnComplete (() => {
			if (cb != null)
				cb ();
		});
	}

	[ContextMenu ("RePosition")]
	public void RePosition ()
	{
		this.SetUp (0);
	}

	Vector3 GetAngle (float angle)
	{
		// Gives a point on an ellipse: angle 0 gives (xRadius, 0).
		return new Vector3 (Mathf.Cos (angle) * this.xRadius, Mathf.Sin (angle) * this.yRadius, 0);
	}
}
