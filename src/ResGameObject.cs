/*
 * Loads a prefab from Resources by path and, when the default-instance flag is set, instantiates
 * one copy named after the prefab. The wrapper holds both and destroys the copy when it is
 * released or destroyed. Create returns null when Init reports failure.
 */
using UnityEngine;

public class ResGameObject : ResObject
{
	#region Field

	private GameObject mPrefab = null;
	private GameObject mGameObject = null;

	#endregion

	#region Method

	public ResGameObject() : base()
	{
	}

	public GameObject pPrefab
	{
		get
		{
			return mPrefab;
		}
		set
		{
			mPrefab = value;
		}
	}

	public GameObject pGameObject
	{
		get
		{
			return mGameObject;
		}
		set
		{
			mGameObject = value;
		}
	}

	public static ResGameObject Create(string path, bool createDefaultInstance = true)
	{
		ResGameObject obj = new ResGameObject();
		obj.pPath = path;
		if (obj.Init(createDefaultInstance))
		{
			return obj;
		}
		return null;
	}

	#endregion

	#region System Events

	protected override bool OnInit()
	{
		// The result starts from the base value and turns true only on a successful load. An empty
		// path or a missing prefab leaves the base value.
		bool result = base.OnInit();
		if (!string.IsNullOrEmpty(mPath))
		{
			mPrefab = Resources.Load<GameObject>(mPath);
			if (null != mPrefab)
			{
				if (mCreateDefaultInstance)
				{
					mGameObject = GameObject.Instantiate(mPrefab) as GameObject;
                    // Naming the copy after the prefab drops the "(Clone)" suffix that Unity adds.
                    mGameObject.name = mPrefab.name;
				}
				result = true;
			}
		}
		return result;
	}

	public void ReleaseGameObject()
	{
		if(null != mGameObject)
		{
			GameObject.Destroy(mGameObject);
		}	
		// Cleared even when nothing was held, so a second call does nothing. Unity's Destroy
		// removes the object at the end of the frame.
		mGameObject = null;	
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		ReleaseGameObject();
		mPrefab = null;
	}

	#endregion
}
