using UnityEngine;

// Scales the UI root so the design size fits the screen.
public class ScreenAdaptorRoot : MonoBehaviour
{
    public float designWidth = 1280f, designHeight = 720f;

    public void Adjust()
    {
        // The smaller ratio keeps the whole design on screen. At 1920x1080 the scale is 1.5. At
        // 1024x768 it is min(0.8, 1.067) = 0.8.
        float scale = Mathf.Min(Screen.width / designWidth, Screen.height / designHeight);
        transform.localScale = new Vector3(scale, scale, 1f);
    }
}
