// Stand-in for 2D Toolkit (tk2d): the sprite collection data, a type only.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
