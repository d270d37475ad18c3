/*
 * Shows the map panel with the current scene's name as its label. The map button and the
 * animal-skin hint can be switched on their own.
 */
using UnityEngine;

public class UI_Map_MapCtrl : MonoBehaviour
{
    public UIButton buttonMap; // its notify list calls UI_Map.IsTouchingMap (view)
    public UILabel labelScene;
    public GameObject objectSkinHints;

    public void Show()
    {
        gameObject.SetActiveRecursively(true);
        labelScene.text = GameSceneCtrl.GetCurrentScene().ToString();
    }

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    public void EnableButtons()
    {
        buttonMap.isEnabled = true;
    }

    public void DisableButtons()
    {
        buttonMap.isEnabled = false;
    }

    public void HideAnimalSkinHints()
    {
        objectSkinHints.SetActiveRecursively(false);
    }
}
