/*
 * Scales the items of a scrolling list by how far each sits from the panel's visible centre along
 * the scroll axis, so the centred item is largest. Start runs UpdateParas first to find the parent
 * panel, pick the axis and set the fall-off distance. Update then rescales every item each frame.
 */
using UnityEngine;

public class UIScale : MonoBehaviour
{
    public UI_Character uiCharacter;

    public UIScrollView uiScrollView;
    public UIGrid uiGrid;

    public Vector3 scaleCenter = Vector3.one;
    public Vector3 scaleMin = new Vector3(0.3f, 0.3f, 0.3f);

    public float alphaCenter = 1.0f;
    public float alphaMin = 0.3f;

    public int childsInvolved = 2;
    private float maxOffset;
    private bool scrollViewIsHorizontal;

    private UIPanel mPanel;
    private Transform dt;

    void Start()
    {
        UpdateParas();
    }

    void Update()
    {
        SetPositionAndScale();
    }

    void SetPositionAndScale()
    {
        // The clip offset is divided by the grid's scale so it can be compared with the items'
        // local positions.
        Vector3 centerPos = new Vector3(mPanel.clipOffset.x / uiGrid.transform.localScale.x,
            mPanel.clipOffset.y / uiGrid.transform.localScale.y, 0);

        for (int i = 0, imax = uiCharacter.animalItems.Count; i < imax; ++i)
        {
            float offset;
            if (scrollViewIsHorizontal)
            {
                offset = Mathf.Abs(centerPos.x - uiCharacter.animalItems[i].transform.localPosition.x);
            }
            else
            {
                offset = Mathf.Abs(centerPos.y - uiCharacter.animalItems[i].transform.localPosition.y);
            }

            // The weight falls linearly from 1 at the centre to 0 at maxOffset. For example,
            // cellWidth 200 and childsInvolved 2 give maxOffset 400, so an item 100 away gets
            // weight 0.75 and scale 0.3 + 0.7 × 0.75 = 0.825.
            float offsetWeight = 1f - offset / maxOffset;
            if (offsetWeight > 0)
            {
                uiCharacter.animalItems[i].transform.localScale = new Vector3(scaleMin.x + (scaleCenter.x - scaleMin.x) * offsetWeight,
                    scaleMin.y + (scaleCenter.y - scaleMin.y) * offsetWeight,
                    scaleMin.z + (scaleCenter.z - scaleMin.z) * offsetWeight);
            }
            else
            {
                uiCharacter.animalItems[i].transform.localScale = scaleMin;
            }
        }
    }

    public void UpdateParas()
    {
        if (mPanel == null)
        {
            mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        }

        if (mPanel == null)
        {
            Debug.LogWarning(GetType() + " requires " + typeof(UIPanel) +
                " on a parent object in order to work", this);
            // Destroy takes effect later, so the rest of this method still runs.
            Destroy(this);
        }

        if (mPanel != null)
        {
            dt = mPanel.cachedTransform;
        }

        if (uiScrollView.movement == UIScrollView.Movement.Horizontal)
        {
            // The fall-off spans childsInvolved cells; beyond that distance, items stay at
            // scaleMin.
            maxOffset = uiGrid.cellWidth * childsInvolved;
            scrollViewIsHorizontal = true;
        }
        else
        {
            maxOffset = uiGrid.cellHeight * childsInvolved;
            scrollViewIsHorizontal = false;
        }
    }
}
