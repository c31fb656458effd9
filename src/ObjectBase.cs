/*
 * Gives plain objects a Unity-style lifecycle: the public Init, Destroy, Update, FixedUpdate and
 * LateUpdate each just call a protected virtual hook that does nothing by default, so subclasses
 * override only the hooks they need.
 */
using UnityEngine;

public abstract class ObjectBase : object
{
    protected ObjectBase()
    {
    }

    public void Init()
    {
        OnInit();
    }

    public void Destroy()
    {
        OnDestroy();
    }

    /// <summary>
    /// The owner drives these calls and supplies deltaTime; nothing here reads Time.
    /// </summary>
    public void Update(float deltaTime)
    {
        OnUpdate(deltaTime);
    }

    public void FixedUpdate(float deltaTime)
    {
        OnFixedUpdate(deltaTime);
    }

    public void LateUpdate(float deltaTime)
    {
        OnLateUpdate(deltaTime);
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    protected virtual void OnUpdate(float deltaTime)
    {
    }

    protected virtual void OnFixedUpdate(float deltaTime)
    {
    }

    protected virtual void OnLateUpdate(float deltaTime)
    {
    }
}
