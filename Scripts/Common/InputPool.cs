using UnityEngine;

// Input shared between the UI (HUD, darts board) and the player states.
public static class InputPool
{
	public static Vector2 TouchScreenPos;
	public static bool IsTouchBegin;
	public static bool IsTouchScreen;
	public static bool IsTouchEnd;

	public static bool buttonOnHorse;
	public static bool buttonShootPressing;
	public static bool IsTouchingRock;
	public static Vector2 RockTouchingPos;

	/// <summary>
	/// Only the horse button is reset; the touch fields keep their last values.
	/// </summary>
	public static void ClearHorseButtons()
	{
		buttonOnHorse = false;
	}
}
