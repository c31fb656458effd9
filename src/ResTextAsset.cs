/*
 * Wraps a TextAsset loaded from Resources by path. Create returns the wrapper only when Init finds
 * the asset and null otherwise; OnDestroy drops the reference.
 */
using UnityEngine;

public class ResTextAsset : ResObject
{
	#region Field

	private TextAsset mTextAsset = null;

	#endregion

	#region Method

	public ResTextAsset()
		: base()
	{
		
	}

	public TextAsset pText
	{
		get
		{
			return mTextAsset;
		}
		set
		{
			mTextAsset = value;
		}
	}

	public static ResTextAsset Create(string path)
	{
		ResTextAsset obj = new ResTextAsset();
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
			// An empty path skips loading entirely, and a failed load leaves whatever the base
			// OnInit returned.
			mTextAsset = Resources.Load<TextAsset>(mPath);
			if (null != mTextAsset)
			{
				result = true;
			}
		}
		return result;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		mTextAsset = null;
	}

	#endregion
}
