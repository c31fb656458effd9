/*
 * Adapts the ObjectBase lifecycle for systems. Each overridden event runs the base handler first,
 * then a matching empty virtual OnSystem hook that subclasses override. Notices for scene unload,
 * scene load and focus arrive through public methods that only forward to their hooks, so those
 * hooks run only when some caller invokes them.
 */
using UnityEngine;

public abstract class SystemBase : ObjectBase 
{
	#region Ctor

	protected SystemBase()
	{

	}

	#endregion

	#region System Events

	protected override void OnInit()
	{
		base.OnInit();
		OnSystemInit();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		OnSystemDestroy();
	}

	protected override void OnUpdate(float deltaTime)
	{
		base.OnUpdate(deltaTime);
		OnSystemUpdate(deltaTime);
	}

	protected override void OnFixedUpdate(float deltaTime)
	{
		base.OnFixedUpdate(deltaTime);
		OnSystemFixedUpdate(deltaTime);
	}

	protected override void OnLateUpdate(float deltaTime)
	{
		base.OnLateUpdate(deltaTime);
		OnSystemLateUpdate(deltaTime);
	}

	/// <summary>
	/// 释放一些SystemBase不需要持有的资源，防止切换场景卸载不了，
	/// 主要应用于那些较长时间存在的系统类
	/// </summary>
	public void OnLevelGoingUnload()
	{
		// Unlike the lifecycle overrides, these public entries call no base handler before the
		// hook.
		OnSystemLevelGoingUnload();
	}

	/// <summary>
	/// 重新加载一些资源
	/// </summary>
	/// <param name="levelId"></param>
	public void OnLevelWasLoaded(int levelId)
	{
		OnSystemLevelWasLoaded(levelId);
	}

	/// <summary>
	/// 程序界面状态发生变化的时候会调用
	/// </summary>
	/// <param name="focus"></param>
	public void OnApplicationFocus( bool focus )
	{
		OnSystemApplicationFocus(focus);
	}

	protected virtual void OnSystemInit()
	{
	}

	protected virtual void OnSystemDestroy()
	{

	}

	protected virtual void OnSystemUpdate(float deltaTime)
	{

	}

	protected virtual void OnSystemFixedUpdate(float deltaTime)
	{

	}

	protected virtual void OnSystemLateUpdate(float deltaTime)
	{

	}

	protected virtual void OnSystemLevelGoingUnload()
	{

	}

	protected virtual void OnSystemLevelWasLoaded(int levelId)
	{

	}

	protected virtual void OnSystemApplicationFocus(bool focus)
	{

	}
	#endregion
}
