// Stand-in for TextMeshPro's TextMeshPro: a text label that measures its text with a fixed glyph width and line height.
using System;
using UnityEngine;

namespace TMPro
{
	public class TextMeshPro : MonoBehaviour
	{
		// Width of every glyph and height of every line, in world units.
		public const float GLYPH_WIDTH = 10f;
		public const float LINE_HEIGHT = 20f;
		string mText = string.Empty;

		public string text
		{
			get { return mText; }
			set { mText = value ?? string.Empty; }
		}

		public TextAlignmentOptions alignment { get; set; }

		public int sortingOrder { get; set; }

		// The longest line times the glyph width.
		public float preferredWidth
		{
			get
			{
				int longest = 0;
				foreach (string line in Lines())
				{
					longest = Math.Max(longest, line.Length);
				}
				return longest * GLYPH_WIDTH;
			}
		}

		// The number of lines times the line height.
		public float preferredHeight
		{
			get { return Lines().Length * LINE_HEIGHT; }
		}

		// The label's box, centred on the label: as wide as its TextContainer when it has one, else as
		// its text; as high as its text.
		public RectTransform rectTransform
		{
			get
			{
				UpdateRect();
				return (RectTransform)transform;
			}
		}

		// Lays the text out again: the box follows the new text.
		public void ForceMeshUpdate()
		{
			UpdateRect();
		}

		string[] Lines()
		{
			return mText.Length == 0 ? new string[0] : mText.Split('\n');
		}

		void UpdateRect()
		{
			TextContainer container = FindContainer();
			float width = container != null ? container.width : preferredWidth;
			float height = preferredHeight;
			((RectTransform)transform).rect = new Rect(-width / 2f, -height / 2f, width, height);
		}

		// Looks on this object only, without adding one (as GetComponent does on a placeholder).
		TextContainer FindContainer()
		{
			foreach (TextContainer c in GetComponentsInChildren<TextContainer>(true))
			{
				if (c.gameObject == gameObject)
				{
					return c;
				}
			}
			return null;
		}
	}
}
