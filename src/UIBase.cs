/*
 * Base for UI panels. Show moves the panel to the top of the canvas through UIManage and then
 * activates it; Hide deactivates it. Because ResetParent looks the panel up by GameObject name,
 * that name must equal the panel's key in UIManage.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIBase : MonoBehaviour {
    protected bool m_bIsInit = false;

    public virtual void Init()
    {}

    public virtual void Show()
    {
        //添加到队尾开始遍历
        UIManage.Instance.ResetParent(gameObject.name);
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
