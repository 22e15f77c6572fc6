/*
 * Subclasses call Reload with their data. The first Reload asks the subclass to load the row
 * prefab and lays out when it arrives; later calls lay out at once. Layout sizes the row pool,
 * sets Content to the full list height, places each row at its data position and then calls
 * RefreshCellData so the subclass fills the rows. LateUpdate re-runs Layout whenever the scroll
 * offset moves the first visible item. Release destroys the rows and forgets the prefab, so the
 * next Reload loads it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A vertical list that makes only the rows that fit in its height (plus one) and reuses them as
/// the list scrolls: each row's index is the data item it shows. Rows go in the child "Content"
/// (the scrolled content) when there is one. Subclasses load the row prefab and fill the rows.
/// </summary>
public abstract class ReusingScrollView : MonoBehaviour
{
    protected List<ReusingScrollViewCell> reusingCells = new List<ReusingScrollViewCell>();

    GameObject cellPrefab;
    /// <summary>
    /// Stops a second Reload from starting another load while one is pending; that Reload only
    /// updates dataCount, which the pending callback then uses.
    /// </summary>
    bool loadingCells;
    int dataCount;
    int firstIndex;

    protected void Reload(IList data)
    {
        dataCount = data == null ? 0 : data.Count;
        if (cellPrefab != null)
        {
            Layout();
        }
        else if (!loadingCells)
        {
            loadingCells = true;
            InitReusingScrollViewCells((Object prefab) =>
            {
                loadingCells = false;
                cellPrefab = prefab as GameObject;
                // The callback can arrive after this component is destroyed; Unity's null check on
                // this skips the layout then.
                if (this != null && cellPrefab != null)
                {
                    Layout();
                }
            });
        }
    }

    protected void Release()
    {
        foreach (ReusingScrollViewCell cell in reusingCells)
        {
            if (cell != null)
            {
                Destroy(cell.gameObject);
            }
        }
        reusingCells.Clear();
        cellPrefab = null;
        dataCount = 0;
        firstIndex = 0;
    }

    protected abstract void InitReusingScrollViewCells(InitScrollViewCellsCallback callback);

    protected abstract void RefreshCellData();

    RectTransform Content()
    {
        Transform content = transform.Find("Content");
        return (RectTransform)(content != null ? content : transform);
    }

    float CellHeight()
    {
        float height = ((RectTransform)cellPrefab.transform).sizeDelta.y;
        // A zero or negative height would break the divisions in Layout and LateUpdate, so 1 is
        // used instead.
        return height > 0f ? height : 1f;
    }

    void Layout()
    {
        RectTransform content = Content();
        float cellHeight = CellHeight();
        // Example: a view 500 high with rows 100 high fits 5 rows, plus one for a partly shown
        // row, giving 6; with only 3 items just 3 are made.
        int rows = Mathf.Min(dataCount, (int)(((RectTransform)transform).sizeDelta.y / cellHeight) + 1);
        while (reusingCells.Count < rows)
        {
            GameObject row = Instantiate(cellPrefab);
            row.transform.SetParent(content, false);
            reusingCells.Add(row.GetComponent<ReusingScrollViewCell>());
        }
        while (reusingCells.Count > rows)
        {
            Destroy(reusingCells[reusingCells.Count - 1].gameObject);
            reusingCells.RemoveAt(reusingCells.Count - 1);
        }
        if (content != transform)
        {
            // Only a separate Content child is resized; 20 items of height 100 give 2000.
            content.sizeDelta = new Vector2(content.sizeDelta.x, dataCount * cellHeight);
        }
        // Keeps the first index within range so the last row can show the last item; with 20 items
        // and 6 rows it stays within 0 to 14.
        firstIndex = System.Math.Min(System.Math.Max(firstIndex, 0), dataCount - rows);
        for (int i = 0; i < reusingCells.Count; i++)
        {
            reusingCells[i].index = firstIndex + i;
            ((RectTransform)reusingCells[i].transform).anchoredPosition = new Vector2(0f, -(firstIndex + i) * cellHeight);
        }
        RefreshCellData();
    }

    void LateUpdate()
    {
        if (cellPrefab == null || reusingCells.Count == 0)
        {
            return;
        }
        // Content moves up as the list scrolls, so a y offset of 250 with rows 100 high makes item
        // 2 the first one shown.
        int first = Mathf.FloorToInt(Content().anchoredPosition.y / CellHeight());
        first = System.Math.Min(System.Math.Max(first, 0), dataCount - reusingCells.Count);
        if (first != firstIndex)
        {
            firstIndex = first;
            Layout();
        }
    }
}
