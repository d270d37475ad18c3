/*
 * Lazily created singleton, outside the scene, that holds the shop's preview choice: which kind of
 * model, plus the last weapon, clothes pieces, supply, horse and chest picked. The ChangeClicked
 * methods record picks, SetModelType chooses the kind, and GetModelTexture returns one shared
 * texture renamed to describe that pick.
 */
using UnityEngine;

public class UI_Shop_Model
{
    private static UI_Shop_Model instance;
    public static UI_Shop_Model Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UI_Shop_Model();
            }
            return instance;
        }
    }

    /// <summary>
    /// Stays Null until SetModelType is called, so until then GetModelTexture falls to its default
    /// case.
    /// </summary>
    private ShopModelType modelType = ShopModelType.Null;
    private WeaponType weaponType;
    private int weaponID, headID, bodyID, pantID, horseID, boxID;
    private SupplyType supplyType;
    private int supplyID;
    /// <summary>
    /// The same texture is returned on every call, so anyone holding it sees its name change on the
    /// next call.
    /// </summary>
    private Texture modelTexture = new Texture2D(1, 1);

    public void SetModelType(ShopModelType type)
    {
        modelType = type;
    }

    // No 3D art: the texture only names the model it would show.
    public Texture GetModelTexture()
    {
        switch (modelType)
        {
            case ShopModelType.Weapon:
                modelTexture.name = "Model_" + weaponType + "_" + weaponID;
                break;
            case ShopModelType.Player:
                // For example, head 1, body 2 and pants 3 give Model_Player_1_2_3; horse 4 gives
                // Model_Horse_4.
                modelTexture.name = "Model_Player_" + headID + "_" + bodyID + "_" + pantID;
                break;
            case ShopModelType.Supply:
                modelTexture.name = "Model_" + supplyType + "_" + supplyID;
                break;
            case ShopModelType.Horse:
                modelTexture.name = "Model_Horse_" + horseID;
                break;
            case ShopModelType.Box:
                modelTexture.name = "Model_Box_" + boxID;
                break;
            default:
                modelTexture.name = "";
                break;
        }
        return modelTexture;
    }

    public void WeaponChangeClicked(WeaponType type, int id)
    {
        weaponType = type;
        weaponID = id;
    }

    /// <summary>
    /// Each piece is kept separately so the player name combines all three. Any other ClothesType
    /// value changes nothing.
    /// </summary>
    public void ClothesChangeClicked(ClothesType type, int id)
    {
        switch (type)
        {
            case ClothesType.Head:
                headID = id;
                break;
            case ClothesType.Body:
                bodyID = id;
                break;
            case ClothesType.Pants:
                pantID = id;
                break;
        }
    }

    public void SupplayChangeClicked(SupplyType type, int id)
    {
        supplyType = type;
        supplyID = id;
    }

    public void HorseChangeClicked(int id, bool playAnimation)
    {
        horseID = id;
    }

    public void BoxChangeClicked(int id)
    {
        boxID = id;
    }

    /// <summary>
    /// These return the last recorded piece, or 0 before any pick.
    /// </summary>
    public int GetHeadID()
    {
        return headID;
    }

    public int GetBodyID()
    {
        return bodyID;
    }

    public int GetPantID()
    {
        return pantID;
    }
}
