using UnityEngine;

// Part of the fight HUD on the UI root.
public class UI_PlayingUI_SubBloodFactory : MonoBehaviour
{
}
