// Stands in for NGUI's UIDrawCall: holds the material a widget is drawn with.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public Material dynamicMaterial = new Material();
}
