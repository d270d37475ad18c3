using UnityEngine;

// Part of the fight HUD on the UI root; nothing in this fragment calls it.
public class UI_PlayingUI_DropList : MonoBehaviour
{
}
