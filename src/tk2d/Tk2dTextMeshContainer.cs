using UnityEngine;
using peldador.Utils;

namespace peldador.tk2d
{
	/// <summary>
	/// A tk2d text mesh seen as an ITextMesh. Its text as authored is the template: a new text
	/// takes its place, scaled down to fit the template's bounds.
	/// </summary>
	public class Tk2dTextMeshContainer : ITextMesh
	{
		private readonly tk2dTextMesh mTextMesh;

		public Tk2dTextMeshContainer(tk2dTextMesh textMesh)
		{
			mTextMesh = textMesh;
		}

		public string Text
		{
			get { return mTextMesh.text; }
			set
			{
				mTextMesh.text = value;
				mTextMesh.Commit();
			}
		}

		public Vector3 Scale
		{
			get { return mTextMesh.scale; }
			set { mTextMesh.scale = value; }
		}

		public int MaxChars
		{
			get { return mTextMesh.maxChars; }
			set { mTextMesh.maxChars = value; }
		}

		public Bounds GetEstimatedMeshBoundsForString(string text)
		{
			return mTextMesh.GetEstimatedMeshBoundsForString(text);
		}

		/// <summary>
		/// Sets the text and scales it down, keeping its proportions, so that it is no larger than
		/// the current text. The flag is not read.
		/// </summary>
		public void FormatTextMeshFollowingTemplate(string text, bool flag)
		{
			Bounds template = GetEstimatedMeshBoundsForString(Text);
			Bounds bounds = GetEstimatedMeshBoundsForString(text);
			float factor = 1f;
			if (template.size.x > 0f && bounds.size.x > template.size.x)
			{
				factor = template.size.x / bounds.size.x;
			}
			if (template.size.y > 0f && bounds.size.y * factor > template.size.y)
			{
				factor = template.size.y / bounds.size.y;
			}
			if (MaxChars < text.Length)
			{
				MaxChars = text.Length;
			}
			Scale = Scale * factor;
			Text = text;
		}
	}
}
