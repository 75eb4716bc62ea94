// Stand-in for NGUI 3's widgets (UIWidget, UILabel, UISprite, UITexture, UIPanel): plain state, nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public Vector2 localSize
	{
		get { return new Vector2(width, height); }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}
