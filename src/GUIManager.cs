using UnityEngine;

/// <summary>
/// Base of the GUI managers: maps rects and points of a bwidth x bheight layout to the screen.
/// </summary>
public class GUIManager : MonoBehaviour
{
	// Reference size of the layout
	public float bwidth;
	public float bheight;
	
	/// <summary>
	/// Maps a layout rect to screen pixels; the origin stays bottom-left, as for GUITextures and
	/// touches.
	/// </summary>
	public Rect CalculeRectTo(Rect rect)
	{
		float sx = Screen.width / bwidth;
		float sy = Screen.height / bheight;
		return new Rect(rect.x * sx, rect.y * sy, rect.width * sx, rect.height * sy);
	}
	
	/// <summary>
	/// Maps a layout point to screen pixels.
	/// </summary>
	public Vector2 CalculeVector2(Vector2 point)
	{
		return new Vector2(point.x * Screen.width / bwidth, point.y * Screen.height / bheight);
	}
	
	/// <summary>
	/// Turns a screen rect into OnGUI space, whose origin is top-left.
	/// </summary>
	public Rect CalculeDebugger(Rect rect)
	{
		return new Rect(rect.x, Screen.height - rect.y - rect.height, rect.width, rect.height);
	}
}
