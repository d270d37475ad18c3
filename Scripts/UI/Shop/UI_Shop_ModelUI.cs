using UnityEngine;

/// <summary>
/// Preview panel: puts the texture on the UITexture and shows the texture's name.
/// </summary>
public class UI_Shop_ModelUI : UI_Shop_Info
{
    public UITexture textureModel;

    public void Show(Texture tex)
    {
        gameObject.SetActiveRecursively(true);
        textureModel.mainTexture = tex;
        labelName.text = tex.name;
    }
}
