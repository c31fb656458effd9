using UnityEngine;

/// <summary>
/// A ScriptableObject asset that holds one sprite.
/// </summary>
public class SpriteHolder : ScriptableObject
{
	[SerializeField]
	private Sprite mSprite;

	public Sprite pSprite
	{
		get
		{
			return mSprite;
		}
	}
}
