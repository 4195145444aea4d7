// Stand-in for 2D Toolkit (tk2d): a text mesh, with a MeshFilter sized like its text.
using System;
using System.Collections.Generic;
using UnityEngine;

// Every glyph is kGlyphWidth x kLineHeight pixels (a pixel is tk2dSpriteDefinition.kTexel world units),
// times `scale`. Lines break at '\n' and, when wordWrapWidth (pixels) is above 0, between words so that
// no line is wider (a longer word is cut). The local bounds are centred on the object.
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
  private const float kGlyphWidth = 20f;
  private const float kLineHeight = 32f;

  [SerializeField] private string _text = "";
  [SerializeField] private int _maxChars = 16;
  [SerializeField] private int _wordWrapWidth;
  [SerializeField] private Vector3 _scale = Vector3.one;
  [SerializeField] private Color _color = Color.white;
  [NonSerialized] private Mesh _mMesh;

  public string text
  {
    get { return _text; }
    set
    {
      _text = value ?? "";
      UpdateMesh();
    }
  }

  // Commit cuts the text to this many characters.
  public int maxChars
  {
    get { return _maxChars; }
    set { _maxChars = value; }
  }

  public int wordWrapWidth
  {
    get { return _wordWrapWidth; }
    set
    {
      _wordWrapWidth = value;
      UpdateMesh();
    }
  }

  public Vector3 scale
  {
    get { return _scale; }
    set
    {
      _scale = value;
      UpdateMesh();
    }
  }

  public Color color
  {
    get { return _color; }
    set { _color = value; }
  }

  public void Commit()
  {
    if (_text.Length > _maxChars) _text = _text.Substring(0, Math.Max(0, _maxChars));
    UpdateMesh();
  }

  // The local bounds the given text would have with this mesh's wrap width and scale.
  public Bounds GetEstimatedMeshBoundsForString(string str)
  {
    int longest = 0;
    List<string> lines = Lines(str ?? "");
    foreach (string line in lines) longest = Math.Max(longest, line.Length);
    float width = longest * kGlyphWidth * tk2dSpriteDefinition.kTexel * _scale.x;
    float height = lines.Count * kLineHeight * tk2dSpriteDefinition.kTexel * _scale.y;
    return new Bounds(Vector3.zero, new Vector3(Mathf.Abs(width), Mathf.Abs(height), 0f));
  }

  private List<string> Lines(string str)
  {
    List<string> lines = new List<string>();
    if (str.Length == 0) return lines;
    int perLine = _wordWrapWidth > 0 ? Math.Max(1, (int)(_wordWrapWidth / kGlyphWidth)) : int.MaxValue;
    foreach (string paragraph in str.Split('\n'))
    {
      string line = "";
      foreach (string word in paragraph.Split(' '))
      {
        string rest = word;
        if (line.Length > 0 && line.Length + 1 + rest.Length <= perLine)
        {
          line += " " + rest;
          continue;
        }
        if (line.Length > 0) lines.Add(line);
        while (rest.Length > perLine)
        {
          lines.Add(rest.Substring(0, perLine));
          rest = rest.Substring(perLine);
        }
        line = rest;
      }
      lines.Add(line);
    }
    return lines;
  }

  private void UpdateMesh()
  {
    _mMesh = tk2dStandInMesh.Fit(this, _mMesh, GetEstimatedMeshBoundsForString(_text));
  }

  private void Awake()
  {
    UpdateMesh();
  }
}
