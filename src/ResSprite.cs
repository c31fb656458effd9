/*
 * Wraps a Sprite loaded from Resources by path. Create returns the wrapper when Init finds the
 * sprite and null otherwise; OnDestroy drops the reference.
 */
using UnityEngine;

public class ResSprite : ResObject
{
	#region Field

	private Sprite mSprite = null;

	#endregion

	#region Method
	public ResSprite()
		: base()
	{

	}

	public Sprite pSprite
	{
		get
		{
			return mSprite;
		}
		set
		{
			mSprite = value;
		}
	}

	public static ResSprite Create(string path)
	{
		ResSprite obj = new ResSprite();
		obj.pPath = path;
		if (obj.Init())
		{
			return obj;
		}
		return null;
	}
	#endregion

	#region System Events

	protected override bool OnInit()
	{
		bool result = base.OnInit();
		if (!string.IsNullOrEmpty(mPath))
		{
			// A path that exists but holds no Sprite also yields null here, which keeps the base
			// result.
			mSprite = Resources.Load<Sprite>(mPath);
			if (null != mSprite)
			{
				result = true;
			}
		}
		return result;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		mSprite = null;
	}
	#endregion
}
