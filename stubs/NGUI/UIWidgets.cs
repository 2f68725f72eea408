// Stand-in for NGUI 2.x's widgets (UIWidget, UILabel, UISprite, UISlicedSprite, UITexture) and UIAtlas: they hold their properties; size is transform.localScale.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft = 0, Center = 4 }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;

	public Transform cachedTransform { get { return transform; } }

	// Size in units of transform.localScale (1x1 for sprites and textures).
	public virtual Vector2 relativeSize { get { return Vector2.one; } }

	// Centre of the widget's rectangle relative to its pivot, in relativeSize units.
	internal Vector2 CenterOffset()
	{
		int p = (int)pivot;
		return new Vector2(0.5f - 0.5f * (p % 3), -0.5f + 0.5f * (p / 3));
	}

	public virtual void MakePixelPerfect()
	{
		Vector3 pos = cachedTransform.localPosition;
		cachedTransform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
		Vector3 scale = cachedTransform.localScale;
		cachedTransform.localScale = new Vector3(Mathf.Round(scale.x), Mathf.Round(scale.y), scale.z);
	}
}

public class UILabel : UIWidget
{
	string mText = "";
	public int lineWidth;

	public string text { get { return mText; } set { if (value != null) mText = value; } }

	// Printed size in units of the font size (transform.localScale): CJK characters are one unit wide, others half;
	// lines wrap at lineWidth pixels; NGUI colour codes such as [ff0000] and [-] take no room.
	public override Vector2 relativeSize
	{
		get
		{
			if (mText.Length == 0) return Vector2.one;
			float maxUnits = (lineWidth > 0 && cachedTransform.localScale.x > 0f) ? lineWidth / cachedTransform.localScale.x : float.MaxValue;
			float width = 0f, line = 0f;
			int lines = 1;
			for (int i = 0; i < mText.Length; ++i)
			{
				char c = mText[i];
				if (c == '[' && i + 2 < mText.Length && ((mText[i + 1] == '-' && mText[i + 2] == ']') || (i + 7 < mText.Length && mText[i + 7] == ']')))
				{
					i += mText[i + 1] == '-' ? 2 : 7;
					continue;
				}
				if (c == '\n') { ++lines; line = 0f; continue; }
				float w = c >= 0x2E80 ? 1f : 0.5f;
				if (line > 0f && line + w > maxUnits) { ++lines; line = 0f; }
				line += w;
				width = Mathf.Max(width, line);
			}
			return new Vector2(width, lines);
		}
	}
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UISlicedSprite : UISprite
{
}

public class UITexture : UIWidget
{
	public Material material;
}

public class UIAtlas : MonoBehaviour
{
}
