// Stand-in for NGUI (Tasharen Entertainment): widgets and panels, plain (alpha, colour, size and text are kept, nothing is drawn).
using UnityEngine;

public abstract class UIRect : MonoBehaviour {
	public abstract float alpha { get; set; }
	public Transform cachedTransform { get { return transform; } }
	public GameObject cachedGameObject { get { return gameObject; } }
}

public class UIWidget : UIRect {
	public Color color = Color.white;
	public int width = 100;
	public override float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public string spriteName = "";
}

public class UIPanel : UIRect {
	float mAlpha = 1f;
	public bool widgetsAreStatic;
	public override float alpha { get { return mAlpha; } set { mAlpha = System.Math.Clamp(value, 0f, 1f); } }
}
