// Stands in for NGUI's SpringPanel: springs a panel's local position (and clip offset) towards a target.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	void Update()
	{
		// NGUI's SpringLerp: one Lerp by strength/1000 per millisecond.
		float factor = 1f - Mathf.Pow(1f - 0.001f * strength, Mathf.Min(RealTime.deltaTime, 1f) * 1000f);
		Vector3 before = transform.localPosition;
		Vector3 after = before + (target - before) * factor;
		if ((target - after).sqrMagnitude < 0.01f)
		{
			after = target;
			enabled = false;
		}
		UIPanel panel = GetComponent<UIPanel>();
		Vector2 offset = panel.clipOffset;
		offset.x -= after.x - before.x;
		offset.y -= after.y - before.y;
		panel.clipOffset = offset;
		transform.localPosition = after;
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel spring = go.GetComponent<SpringPanel>();
		if (spring == null)
		{
			spring = go.AddComponent<SpringPanel>();
		}
		spring.target = pos;
		spring.strength = strength;
		spring.enabled = true;
		return spring;
	}
}
