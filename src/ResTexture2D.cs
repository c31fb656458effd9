/*
 * Wraps a Texture2D loaded from Resources by path. Create returns the wrapper when Init loads it
 * and null otherwise; OnDestroy only drops the reference.
 */
using UnityEngine;

public class ResTexture2D : ResObject
{
	#region Field

	private Texture2D mTexture = null;

	#endregion

	#region Method
	public ResTexture2D() : base()
	{
		
	}

	public Texture2D pTexture
	{
		get
		{
			return mTexture;
		}
		set
		{
			mTexture = value;
		}
	}

	public static ResTexture2D Create(string path)
	{
		ResTexture2D obj = new ResTexture2D();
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
			// A missing asset, or one that is not a Texture2D, gives null and keeps the base
			// result.
			mTexture = Resources.Load<Texture2D>(mPath);
			if (null != mTexture)
			{
				result = true;
			}
		}
		return result;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		mTexture = null;
	}
	#endregion
}
