/*
 * When an object tagged good enters this trigger, it shows the victory panel and passes it false
 * and 0.
 */
using UnityEngine;

public class OutCollider : UIBase
{
    victoryPanel victoryPanel;

    void Awake()
    {
        victoryPanel = (victoryPanel)UIManage.Instance.GetPanel("victoryPanel");
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "good")
        {
            victoryPanel.Show();
            victoryPanel.setData(false, 0);
        }
    }
}
