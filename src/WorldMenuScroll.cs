/*
 * Works each frame from EventSystem.current: only a selection that is a direct child of the
 * ScrollRect's content moves the view, and only when its sibling index changes. SnapToItem and
 * MoveToItem compute the same content position; the first assigns it and the second tweens to it
 * with DOTween.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// Moves the scroll view's content so the item the EventSystem has selected comes into view. It
/// snaps to the first selection and tweens over 0.5 seconds for later ones.
/// </summary>
public class WorldMenuScroll : MonoBehaviour
{
	private ScrollRect scrollRectRef;
	private RectTransform scrollTransformRef;
	private RectTransform scrollContentRef;
	private RectTransform selectedObjectRectTransformRef;
	public RectTransform MaskTransform;

	private GameObject selectedObjectRef;
	private int prevIndex = -1;
	private int currIndex;
	private bool bFirst = true;
	public float scrollSpeed = 10f;

	void Awake()
	{
		scrollRectRef = GetComponent<ScrollRect>();
		scrollTransformRef = scrollRectRef.GetComponent<RectTransform>();
		scrollContentRef = scrollRectRef.content;
	}

	void Update()
	{
		selectedObjectRef = EventSystem.current.currentSelectedGameObject;

		if (selectedObjectRef == null) {
			return;
		}

		// Items nested deeper than one level, or outside this scroll view, are ignored.
		if (selectedObjectRef.transform.parent != scrollContentRef.transform) {
			return;
		}

		currIndex = selectedObjectRef.transform.GetSiblingIndex();

		// Keeping the same selection does nothing, so a running tween is not restarted every
		// frame.
		if (currIndex == prevIndex) {
			return;
		}

		prevIndex = currIndex;

		RectTransform _target = selectedObjectRef.GetComponent<RectTransform>();

		if (bFirst) {
			bFirst = false;
			SnapToItem(_target);
		} else {
			MoveToItem(_target);
		}
	}

	public void SnapToItem(RectTransform target )
	{
		// Forces a layout pass so that target and content positions are current before they are
		// read.
		Canvas.ForceUpdateCanvases();

		// Subtracting the target position from the content position in scroll-rect space brings
		// the target to the scroll rect's origin, e.g. content at (0,0) and target at (0,-300)
		// give (0,300).
		scrollContentRef.anchoredPosition = scrollRectRef.transform.InverseTransformPoint( scrollContentRef.position )
						  - scrollRectRef.transform.InverseTransformPoint( target.position );
	}

	public void MoveToItem(RectTransform target)
	{
		Vector2 _targetVec = scrollRectRef.transform.InverseTransformPoint (scrollContentRef.position)
												  - scrollRectRef.transform.InverseTransformPoint (target.position);

		scrollContentRef.DOAnchorPos (_targetVec, 0.5f);
	}
}
