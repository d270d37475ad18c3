/*
 * Spins this object by rotate degrees per second, scaled by frame time so the speed does not
 * depend on frame rate.
 */
using UnityEngine;

public class UIRound : MonoBehaviour
{
    public Vector3 rotate = new Vector3 (0.0f, 0.0f, -100.0f);

    void Update()
    {
        transform.Rotate(rotate * Time.deltaTime);
    }
}
