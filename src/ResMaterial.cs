/*
 * Wraps a Material loaded from Resources by path. Create returns the wrapper only when Init
 * succeeds and null otherwise; OnDestroy just drops the reference.
 */
using UnityEngine;

public class ResMaterial : ResObject
{
	#region Field

	private Material mMaterial = null;

	#endregion

	#region Method

	public ResMaterial() : base()
	{

	}

	public Material pMaterial
	{
		get
		{
			return mMaterial;
		}
		set
		{
			mMaterial = value;
		}
	}

	public static ResMaterial Create(string path)
	{
		ResMaterial obj = new ResMaterial();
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
			// Resources.Load returns null when no asset of this type exists at the path, which
			// leaves the base result in place.
			mMaterial = Resources.Load<Material>(mPath);
			if (null != mMaterial)
			{
				result = true;
			}
		}
		return result;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		mMaterial = null;
	}

	#endregion
}
