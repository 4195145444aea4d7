// Stand-in for 2D Toolkit (tk2d): a sprite of a placeholder collection, with a MeshFilter sized like it.
using System;
using System.Collections.Generic;
using UnityEngine;

// Its local bounds are `size` (world units, 1x1 unless set) times `scale`, centred on the object.
// Set by name, a sprite keeps the name: each new name takes the next id of this sprite's own list.
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
  [SerializeField] private int _spriteId;
  [SerializeField] private Vector3 _scale = Vector3.one;
  [SerializeField] private Color _color = Color.white;
  [SerializeField] private Vector2 _size = new Vector2(1f, 1f);
  // Names by sprite id.
  [SerializeField] private List<string> _spriteNames = new List<string>();
  [NonSerialized] private Mesh _mMesh;

  public int spriteId
  {
    get { return _spriteId; }
    set { _spriteId = value; }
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

  // The unscaled size in world units.
  public Vector2 size
  {
    get { return _size; }
    set
    {
      _size = value;
      UpdateMesh();
    }
  }

  // The sprite shown: its name, or its id as text.
  public tk2dSpriteDefinition CurrentSprite
  {
    get
    {
      bool named = _spriteNames != null && _spriteId >= 0 && _spriteId < _spriteNames.Count && !string.IsNullOrEmpty(_spriteNames[_spriteId]);
      return new tk2dSpriteDefinition { name = named ? _spriteNames[_spriteId] : _spriteId.ToString() };
    }
  }

  public tk2dSpriteDefinition GetCurrentSpriteDef()
  {
    return CurrentSprite;
  }

  public void SetSprite(int newSpriteId)
  {
    spriteId = newSpriteId;
  }

  public void SetSprite(string spriteName)
  {
    if (_spriteNames == null) _spriteNames = new List<string>();
    int id = _spriteNames.IndexOf(spriteName);
    if (id < 0)
    {
      id = _spriteNames.Count;
      _spriteNames.Add(spriteName);
    }
    spriteId = id;
  }

  // The collection is a placeholder: only the id is kept.
  public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
  {
    spriteId = newSpriteId;
  }

  // Local bounds, centred on the object, scale included.
  public Bounds GetBounds()
  {
    Vector2 s = UnscaledSize;
    return new Bounds(Vector3.zero, new Vector3(Mathf.Abs(s.x * _scale.x), Mathf.Abs(s.y * _scale.y), 0f));
  }

  protected virtual Vector2 UnscaledSize
  {
    get { return _size; }
  }

  protected void UpdateMesh()
  {
    _mMesh = tk2dStandInMesh.Fit(this, _mMesh, GetBounds());
  }

  private void Awake()
  {
    UpdateMesh();
  }
}
