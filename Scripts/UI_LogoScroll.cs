/*
 * Sweeps a shine texture across a logo with a two-state loop. While waiting it holds the offset;
 * then it slides the material's _FlashTex offset from x 0.4 to past -1 at one unit per second,
 * which takes about 1.4 seconds. After that it waits 3 seconds and repeats. The offset is written
 * only while the texture has a draw call with a dynamic material.
 */
using UnityEngine;

public class UI_LogoScroll : MonoBehaviour {

    public UITexture uiTexture;
    private enum ScrollState
    {
        Waitting,
        Scrolling
    }
    private ScrollState curState = ScrollState.Waitting;
    private string flashTexName = "_FlashTex";
    private Vector2 offset = Vector2.zero;
    private Vector2 speed = new Vector2(-1, 0);
    private float LeftFloat = 0.4f;
    private float RightFloat = -1;
    private FlexibleRealTimeRegulator realTimeRegulator = new FlexibleRealTimeRegulator();
    private float WaitTime = 3;
    void Update()
    {
        switch (curState)
        {
            case ScrollState.Waitting:
                // When the wait ends, the offset jumps back to the start position before scrolling
                // begins.
                if (realTimeRegulator.IsTimeEnd())
                {
                    offset.x = LeftFloat;
                    curState = ScrollState.Scrolling;
                }
                if (uiTexture.drawCall != null && uiTexture.drawCall.dynamicMaterial != null)
                {
                    uiTexture.drawCall.dynamicMaterial.SetTextureOffset(flashTexName, offset);
                }
                break;
            case ScrollState.Scrolling:
                if (uiTexture.drawCall != null && uiTexture.drawCall.dynamicMaterial != null)
                {
                    // The offset advances only while the material exists, so the sweep pauses,
                    // rather than skips ahead, while the material is missing.
                    offset += speed * RealTime.deltaTime;
                    uiTexture.drawCall.dynamicMaterial.SetTextureOffset(flashTexName, offset);
                    if (offset.x < RightFloat)
                    {
                        curState = ScrollState.Waitting;
                        realTimeRegulator.ResetPeriodTime(WaitTime);
                    }
                }
                break;
        }
    }
    public void ResetScrolling()
    {
        curState = ScrollState.Waitting;
        // Restarts with a 2 second wait, with the shine at its start position.
        realTimeRegulator.ResetPeriodTime(2);
        offset.x = LeftFloat;
        if (uiTexture.drawCall != null && uiTexture.drawCall.dynamicMaterial != null)
        {
            uiTexture.drawCall.dynamicMaterial.SetTextureOffset(flashTexName, offset);
        }
    }
}
