using UnityEngine;

/// <summary>
/// Hands Unity's Start and Update to the inventory once it exists, since InventoryMediator's
/// constructor is private.
/// </summary>
public class InventoryStarter : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GameObject inventory = GameObject.Find("Inventory");
        inventory.GetComponent<InventoryMediator>().Initialize();
    }

    // Update is called once per frame
    void Update()
    {
        // getInstance returns null until Initialize has run.
        if (InventoryMediator.getInstance() != null)
        {
            InventoryMediator.getInstance().OnUpdate();
        }
    }
}
