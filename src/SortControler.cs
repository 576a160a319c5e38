/*
 * Sets the sorting order of every Renderer under this object from its position, so objects lower
 * on screen draw over higher ones. The mode field chooses whether this runs once in Awake, once in
 * Start, every Update, or never; ExecuteInEditMode lets it run in the editor as well.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class SortControler : MonoBehaviour
{
    [System.Serializable]
    public enum SortMode
    {
        None,
        Awake,
        Start,
        Update
    }
    [SerializeField]
    public string sortlayerName;
    [SerializeField]
    public Renderer[] ignore;
    [SerializeField]
    public SortMode mode;

    public int BaseSortOrder;
    public int SortOrder;
    void Awake()
    {
        // Awake overwrites BaseSortOrder with 10000, so any Inspector value is replaced.
        BaseSortOrder = 10000;
        if (mode == SortMode.Awake)
        {
            UpdateSorOrder();
        }
    }

    // Use this for initialization
    void Start()
    {
        if (mode == SortMode.Start)
        {
            UpdateSorOrder();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (mode == SortMode.Update)
        {
            UpdateSorOrder();
        }
    }

    private void UpdateSorOrder()
    {
        if(gameObject.layer == LayerMask.NameToLayer("Obstacle"))
        {
            // Obstacles also subtract floor(x) to separate objects on the same row; e.g. at (3,
            // 1.5) the order is 10000 − 200 − 3 = 9797.
            SortOrder = BaseSortOrder - Mathf.FloorToInt((transform.position.y + 0.5f) * 100) - Mathf.FloorToInt(transform.position.x);
        }
        else
        {
            // Other layers use y only; e.g. y 1.5 gives 10000 − 150 = 9850.
            SortOrder = BaseSortOrder - Mathf.FloorToInt(transform.position.y * 100);
        }

        var renders = GetComponentsInChildren<Renderer>();
        foreach (var render in renders)
        {
            if (ignore != null)
            {
                bool end = false;
                for (int i = 0; i < ignore.Length; ++i)
                {
                    // A renderer is skipped only if it is listed in ignore and its sorting layer
                    // name equals sortlayerName; listed renderers on other layers are still set.
                    if (ignore[i] == render && render.sortingLayerName.Equals(sortlayerName))
                    { end = true; break; }
                }
                if (end)
                    continue;
            }
            render.sortingOrder = SortOrder;
        }
    }
}
