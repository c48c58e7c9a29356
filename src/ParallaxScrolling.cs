/*
 * Scrolls the renderer's texture sideways by speed offset units per second, giving a moving
 * background.
 */
using UnityEngine;

public class ParallaxScrolling : MonoBehaviour
{
	[SerializeField]
	private float speed;

	private Renderer rendererRef;
	private float pos;

	void Start ()
	{
		rendererRef = GetComponent<Renderer> ();
		if (rendererRef == null) {
			Debug.Log ("Renderer is NULL");
		}
	}

	void Update ()
	{
		// The offset wraps once it passes 1, e.g. 0.98 plus 0.05 gives 1.03, which is stored as
		// 0.03.
		pos += Time.deltaTime * speed;
		if (pos > 1.0f) {
			pos -= 1.0f;
		}
		rendererRef.material.mainTextureOffset = new Vector2 (pos, 0.0f);
	}
}
