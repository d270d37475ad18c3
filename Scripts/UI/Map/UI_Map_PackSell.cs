using UnityEngine;

// The backpack's sell panel, which the backpack hides.
public class UI_Map_PackSell : MonoBehaviour
{
    /// <summary>
    /// This deactivates the panel and all its children, whatever enforce says.
    /// </summary>
    public void Hide(bool enforce)
    {
        gameObject.SetActiveRecursively(false);
    }
}
