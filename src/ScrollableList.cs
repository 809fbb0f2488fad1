/*
 * Fills this RectTransform at Start with itemCount copies of itemPrefab in a grid of columnCount
 * columns, scaling each copy to the column width at the prefab's aspect ratio and growing the
 * container so every row fits.
 */
using UnityEngine;

public class ScrollableList : MonoBehaviour
{
    public GameObject itemPrefab;
    public int itemCount = 10;
    public int columnCount = 1;

    void Start()
    {
        RectTransform transform = itemPrefab.GetComponent<RectTransform>();
        RectTransform rowRectTransform = gameObject.GetComponent<RectTransform>();

        // Example: a 300-wide container, 3 columns and a 50 by 20 prefab give width 100, ratio 2
        // and height 40; 10 items need 3 full rows plus one, so scrollHeight is 160. columnCount
        // must be at least 1.
        float width = rowRectTransform.rect.width / columnCount;
        float ratio = width / transform.rect.width;
        float height = transform.rect.height * ratio;
        int rowCount = itemCount / columnCount;

        if (itemCount % columnCount > 0)
            rowCount++;

        // Adjust the height of the RectTransform to fit all rows.
        float scrollHeight = height * rowCount;
        rowRectTransform.offsetMin = new Vector2(rowRectTransform.offsetMin.x, -scrollHeight / 2);
        rowRectTransform.offsetMax = new Vector2(rowRectTransform.offsetMax.x, scrollHeight / 2);

        // j is the 1-based row, so row j spans from j row heights below the top edge up to j minus
        // one.
        int j = 0;
        for (int i = 0; i < itemCount; ++i)
        {
            if (i % columnCount == 0)
                j++;

            // Create an instance of the item prefab for each item.
            GameObject item = Instantiate(itemPrefab);
            item.name = gameObject.name + " item at (" + i + "," + j + ")";
            item.transform.parent = gameObject.transform;

            RectTransform rectTransform = item.GetComponent<RectTransform>();

            // Move and size the new item it's proper place.
            float x = -rowRectTransform.rect.width / 2 + width * (i % columnCount);
            float y = rowRectTransform.rect.height / 2 - height * j;
            rectTransform.offsetMin = new Vector2(x, y);

            x = rectTransform.offsetMin.x + width;
            y = rectTransform.offsetMin.y + height;
            rectTransform.offsetMax = new Vector2(x, y);
        }
    }
}
