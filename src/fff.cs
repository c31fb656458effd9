using UnityEngine;

/// <summary>
/// Pressing B requests an ad with id "2".
/// </summary>
public class fff : MonoBehaviour
{
    public UICommunicator aa;
    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.B))
        {
            aa.GetAD("2");
        }
    }
}
