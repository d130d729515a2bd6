// Stand-in for the NGUI interface kit: the widgets' fields that the game's scripts and the example
// read or set, with no drawing. A button tap is the host sending the button's handler by name.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UI2DSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);

	public float alpha
	{
		get => color.a;
		set => color.a = value;
	}
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Disabled }

	public State state;
}

public class UIButton : UIButtonColor
{
	public string normalSprite;
}

public class UIScrollBar : MonoBehaviour
{
	public float value, alpha;
	public int numberOfSteps;
}

public static class UICamera
{
	/// <summary>What the last touch or click hit.</summary>
	public static RaycastHit lastHit;
}
