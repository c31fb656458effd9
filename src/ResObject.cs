using UnityEngine;

/// <summary>
/// Base of the Res* holders: keeps the path, runs OnInit on Init and OnDestroy on Destroy.
/// </summary>
public class ResObject
{
	#region Field

	protected string mPath = null;
	protected bool mCreateDefaultInstance = true;

	#endregion

	#region Method

	public ResObject()
	{

	}

	public string pPath
	{
		get
		{
			return mPath;
		}
		set
		{
			mPath = value;
		}
	}

	/// <summary>
	/// Returns what OnInit returns: true only when a subclass loaded its resource.
	/// </summary>
	public bool Init(bool createDefaultInstance = true)
	{
		mCreateDefaultInstance = createDefaultInstance;
		return OnInit();
	}

	public void Destroy()
	{
		OnDestroy();
	}

	#endregion

	#region System Events

	protected virtual bool OnInit()
	{
		return false;
	}

	protected virtual void OnDestroy()
	{
	}

	#endregion
}
