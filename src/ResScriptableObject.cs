/*
 * Loads any ScriptableObject asset from Resources by path and keeps it as the base type; callers
 * narrow it with GetScriptableObject. Create yields null when Init fails, and OnDestroy drops the
 * reference.
 */
using UnityEngine;

public class ResScriptableObject : ResObject
{
	#region Field
	private ScriptableObject mScriptableObject = null;
	#endregion

	#region Method
	public ResScriptableObject()
		: base()
	{

	}

	public ScriptableObject pScriptableObject
	{
		get
		{
			return mScriptableObject;
		}
		set
		{
			mScriptableObject = value;
		}
	}

	public static ResScriptableObject Create(string path)
	{
		ResScriptableObject obj = new ResScriptableObject();
		obj.pPath = path;
		if (obj.Init())
		{
			return obj;
		}
		return null;
	}

	/// <summary>
	/// The loaded object as T, or null when it is of another type.
	/// </summary>
	public T GetScriptableObject<T>() where T : ScriptableObject
	{
		return mScriptableObject as T;
	}
	#endregion

	#region System Events

	protected override bool OnInit()
	{
		bool result = base.OnInit();
		if (!string.IsNullOrEmpty(mPath))
		{
			// Loading as the base type accepts an asset of any ScriptableObject subclass, so the
			// type check is left to the cast in GetScriptableObject.
			mScriptableObject = Resources.Load<ScriptableObject>(mPath);
			if (null != mScriptableObject)
			{
				result = true;
			}
		}
		return result;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		mScriptableObject = null;
	}
	#endregion

}
