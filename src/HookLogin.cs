/*
 * Runs when another collider enters this object's trigger, in two steps. A "good"-tagged collider
 * arms a flag and, for some levels, shows a preview object. The next "soil"-tagged collider clears
 * the flag. On levels 5, 7, 9, 11 and 15 that contact also takes a prefab from ObjectPool and
 * places it relative to the soil object, hides the preview and the soil object, and reports both
 * to LevelManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class HookLogin : MonoBehaviour
{
    public GameObject shizhuang;
    public GameObject diban;

    /// <summary>
    /// Arming flag: set by any "good" contact and cleared by the first later "soil" contact, so
    /// each good contact permits at most one placement.
    /// </summary>
    private bool isHook = false;
    private List<GameObject> mList = new List<GameObject>();

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "good")
        {
            Debug.Log(PlayerData.Instance.pLevel);
            // Levels 7, 9, 11 and 15 preview diban, and level 5 previews shizhuang. Any other
            // level previews nothing but still arms the flag.
            if (PlayerData.Instance.pLevel == 7 || PlayerData.Instance.pLevel == 9 || PlayerData.Instance.pLevel == 11 || PlayerData.Instance.pLevel == 15)
            {
                diban.SetActive(true);
            }
            else if (PlayerData.Instance.pLevel == 5)
            {
                shizhuang.SetActive(true);
            }
            this.isHook = true;
        }

        if (other.tag == "soil")
        {
            // A soil contact with no earlier good contact is ignored.
            if (!this.isHook)
            {
                return;
            }
            this.isHook = false;
            if (PlayerData.Instance.pLevel == 5)
            {
                // The zhuzi prefab is placed 0.6 units above the soil object.
                GameObject zhuzi = ObjectPool.GetInstance().GetObj("Prefabs/Prop/zhuzi", "zhuzi");
                zhuzi.transform.position = other.transform.position + Vector3.up * 0.6f;
                this.shizhuang.SetActive(false);
                other.gameObject.SetActive(false);
                LevelManager.Instance.HideObject(other.gameObject);
                LevelManager.Instance.AddPlaceNum(zhuzi, 2);
            }
            else if (PlayerData.Instance.pLevel == 7)
            {
                GameObject obj = ObjectPool.GetInstance().GetObj("Prefabs/Prop/diban", "diban");
                obj.transform.rotation = other.transform.rotation;
                obj.transform.position = other.transform.position;
                this.diban.SetActive(false);
                other.gameObject.SetActive(false);
                LevelManager.Instance.HideObject(other.gameObject);
                LevelManager.Instance.AddPlaceNum(obj, 2);
            }
            else if (PlayerData.Instance.pLevel == 9)
            {
                GameObject obj = ObjectPool.GetInstance().GetObj("Prefabs/Prop/diban", "diban");
                // Level 9 takes rotation and position from the soil object's parent and lifts the
                // result 1.4 units.
                obj.transform.rotation = other.transform.parent.rotation;
                obj.transform.position = other.transform.parent.position + Vector3.up * 1.4f;
                this.diban.SetActive(false);
                other.transform.gameObject.SetActive(false);
                LevelManager.Instance.HideObject(other.gameObject);
                LevelManager.Instance.AddPlaceNum(obj, 2);
            }
            else if (PlayerData.Instance.pLevel == 11)
            {
                GameObject obj = ObjectPool.GetInstance().GetObj("Prefabs/Prop/diban", "diban");
                // Level 11 parents the new object under the soil object's parent, so the fixed
                // local offset and angles are relative to that parent.
                obj.transform.SetParent(other.transform.parent);
                obj.transform.localPosition = new Vector3(-0.054f, 0.372f, 0.005f);
                obj.transform.localEulerAngles = new Vector3(90, 0, -90);
                this.diban.SetActive(false);
                other.gameObject.SetActive(false);
                LevelManager.Instance.HideObject(other.gameObject);
                LevelManager.Instance.AddPlaceNum(obj, 2);
            }
            else if (PlayerData.Instance.pLevel == 15)
            {
                GameObject obj = ObjectPool.GetInstance().GetObj("Prefabs/Prop/diban", "diban");
                obj.transform.rotation = other.transform.parent.rotation;
                // Level 15 takes rotation from the parent but position from the soil object
                // itself, one unit up.
                obj.transform.position = other.transform.position + Vector3.up;
                this.diban.SetActive(false);
                other.gameObject.SetActive(false);
                LevelManager.Instance.HideObject(other.gameObject);
                LevelManager.Instance.AddPlaceNum(obj, 2);
            }
        }
    }
}
