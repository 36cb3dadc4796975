// Stand-in for NGUI's widgets, as the game's scripts call them: a label's text, a sprite's name
// and alpha, a button that can be switched off, a grid that lays out its children, the root's
// height and the last widget clicked. Nothing is drawn. Not NGUI's code.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

public class UISprite : MonoBehaviour
{
	public string spriteName = string.Empty;
	public float alpha = 1f;
}

/// <summary>
/// A disabled button gets no click.
/// </summary>
public class UIButton : MonoBehaviour
{
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

public class UICamera : MonoBehaviour
{
	/// <summary>
	/// The widget last clicked: its collider and transform.
	/// </summary>
	public static RaycastHit lastHit;
}

/// <summary>
/// Lays out its active children in a row, one cell apart; a set repositionNow does that on the
/// grid's next Update.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool repositionNow = false;

	void Update ()
	{
		if (repositionNow) {
			repositionNow = false;
			Reposition ();
		}
	}

	public void Reposition ()
	{
		int cell = 0;
		foreach (Transform child in transform) {
			if (child.gameObject.activeSelf) {
				child.localPosition = new Vector3 (cell * cellWidth, 0f, 0f);
				cell++;
			}
		}
	}
}
