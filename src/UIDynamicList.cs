/*
 * Scrolling list that keeps only enough item objects for the visible area plus one, reusing them
 * as the scroll moves. Start detaches the prefab, sizes the pool from the visible length and item
 * stride, and creates the pool inactive. SetItemCount resizes the ItemDef list and calls
 * UpdateListGraphics, which also runs on every scroll. That method recomputes the content length,
 * returns items that left the view to the pool, and places pooled items for newly visible indices
 * through CustomizeListObject, which subclasses override. Start must run before SetItemCount,
 * since the pool is empty until then.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIDynamicList : UIList {
    public tk2dUIScrollableArea scrollableArea;
    public tk2dUILayout prefabItem;
	public float itemSpace;
	protected float itemStride;
	
    private int maxVisibleItems;
	protected List<ItemDef> allItems = new List<ItemDef>();
	
	private List<Transform> cachedContentItems = new List<Transform>();
	private List<Transform> unusedContentItems = new List<Transform>();
	
	private int firstCachedItem = -1;
	
	protected void Start() {
		
		prefabItem.transform.parent = null;
        // 다시 돌리지 않게 하기위해 뒤로보냄
        DoSetActive(prefabItem.transform, false);
		// Item height from the prefab layout's bounds plus itemSpace, used as the step on either
		// axis.
		itemStride = (prefabItem.GetMaxBounds() - prefabItem.GetMinBounds()).y + itemSpace;
        
        // One more than the view holds, to cover a partly shown item; visible length 10 and stride
        // 3 give ceil(3.33) + 1 = 5.
        maxVisibleItems = Mathf.CeilToInt(scrollableArea.VisibleAreaLength / itemStride) + 1;
        float nextPosition = 0f;
        for (int i = 0; i < maxVisibleItems; ++i) {
            tk2dUILayout item = Instantiate(prefabItem) as tk2dUILayout;  
            item.transform.parent = scrollableArea.contentContainer.transform;
			// Horizontal lists step right and vertical ones step down; CustomizeListObject
			// replaces these starting spots when an item is used.
			if(scrollableArea.scrollAxes == tk2dUIScrollableArea.Axes.XAxis)
			{
				item.transform.localPosition = new Vector3(nextPosition, 0, 0);
				nextPosition += itemStride;
			}else
			{
				item.transform.localPosition = new Vector3(0, nextPosition, 0);
				nextPosition -= itemStride;
			}
            DoSetActive(item.transform, false);
            unusedContentItems.Add(item.transform);
        }
        
    }
	
    protected virtual void CustomizeListObject(Transform contentRoot, int itemId)
	{// 리스트 위치 정렬
		if(scrollableArea.scrollAxes == tk2dUIScrollableArea.Axes.XAxis)
		{
        	// Index n sits n strides along x, or n strides down in y; index 2 with stride 3 sits
        	// at y -6.
        	contentRoot.localPosition = new Vector3(itemId * itemStride, 0, 0);
		}
		else {
        	contentRoot.localPosition = new Vector3(0, -itemId * itemStride, 0);
		}
    }
		
	/// <summary>
	/// 전체 아이템 갯수 설정
	/// </summary>
	/// <param name='numItems'>
	/// Items.
	/// </param>
	protected void SetItemCount(int numItems)
	{
		// Shrinking drops items from the end and growing appends empty ItemDefs; the view is
		// redrawn either way.
		if (numItems < allItems.Count) {
        	allItems.RemoveRange(numItems, allItems.Count - numItems);
   		}
    	else {
	        for (int i = allItems.Count; i < numItems; ++i) {
				ItemDef	item = new ItemDef();
	        	allItems.Add(item);
	        }
    	}
		UpdateListGraphics();
    }
	
	private void OnEnable() {
        // The subscription follows the enabled state, so a disabled list ignores scrolling.
        scrollableArea.OnScroll += OnScroll;
    }

    private void OnDisable() {
        scrollableArea.OnScroll -= OnScroll;
    }
	
	private void OnScroll(tk2dUIScrollableArea scrollableArea) {
        UpdateListGraphics();
    }
	
    protected void UpdateListGraphics() {
        // Value is the 0..1 fraction of the scrollable range. Value 0.5 with content 40 and view
        // 10 gives 15, and with stride 3 firstItem is floor(15/3) = 5.
        float currentScrollAmount = scrollableArea.Value * (scrollableArea.ContentLength - scrollableArea.VisibleAreaLength);
        int firstItem = Mathf.FloorToInt(currentScrollAmount / itemStride);
		
		float newContentLength = allItems.Count * itemStride;
        if (!Mathf.Approximately(newContentLength, scrollableArea.ContentLength)) {
            // If we want to preserve scroll position as much as possible, we can do the following
            if (newContentLength < scrollableArea.VisibleAreaLength) {
                scrollableArea.Value = 0;
                for (int i = 0; i < cachedContentItems.Count; ++i) {
                    DoSetActive(cachedContentItems[i], false);
                    unusedContentItems.Add(cachedContentItems[i]);
                }
                cachedContentItems.Clear();
                firstCachedItem = -1;
                firstItem = 0;
            }
			
            scrollableArea.ContentLength = newContentLength;
            
            if (scrollableArea.ContentLength > 0) {
                // Re-derives Value so the scroll offset in world units stays the same under the
                // new length.
                scrollableArea.Value = currentScrollAmount / (scrollableArea.ContentLength - scrollableArea.VisibleAreaLength);
            }
        }
		
        // The visible range is [firstItem, lastItem), at most maxVisibleItems long, so the pool
        // always has an item to hand out.
        int lastItem = Mathf.Min(firstItem + maxVisibleItems, allItems.Count);

        // Check if we don't need some of our old items (scrolled out of view)
        while (firstCachedItem >= 0 && firstCachedItem < firstItem) {
            firstCachedItem++;
            DoSetActive(cachedContentItems[0], false);
            unusedContentItems.Add(cachedContentItems[0]);
            cachedContentItems.RemoveAt(0);
            if (cachedContentItems.Count == 0) {
                firstCachedItem = -1;
            }
        }

        // Retires items past lastItem from the back.
        while (firstCachedItem >= 0 && firstCachedItem + cachedContentItems.Count > lastItem) {
            DoSetActive(cachedContentItems[cachedContentItems.Count - 1], false);
            unusedContentItems.Add(cachedContentItems[cachedContentItems.Count - 1]);
            cachedContentItems.RemoveAt(cachedContentItems.Count - 1);

            if (cachedContentItems.Count == 0) {
                firstCachedItem = -1;
            }
        }

        // Check if we need some new items
        if (firstCachedItem < 0) {
            // With nothing cached, fills the whole visible range from the pool.
            firstCachedItem = firstItem;
            for (int i = firstCachedItem, last = Mathf.Min(firstCachedItem + maxVisibleItems, allItems.Count); i < last; ++i) {
                Transform newItem = unusedContentItems[0];
                cachedContentItems.Add(newItem);
                unusedContentItems.RemoveAt(0);
				
                CustomizeListObject(newItem, i);
                DoSetActive(newItem, true);
            }
        } else {
            // Scrolling back prepends earlier indices; the loop after it appends later ones until
            // the range reaches lastItem.
            while (firstCachedItem > firstItem) {
                firstCachedItem--;
                Transform newItem = unusedContentItems[0];
                unusedContentItems.RemoveAt(0);
                cachedContentItems.Insert(0, newItem);
				
                CustomizeListObject(newItem, firstCachedItem);
                DoSetActive(newItem, true);
            }

            while (firstCachedItem + cachedContentItems.Count < lastItem) {
                Transform newItem = unusedContentItems[0];
                unusedContentItems.RemoveAt(0);
                CustomizeListObject(newItem, firstCachedItem + cachedContentItems.Count);
                cachedContentItems.Add(newItem);
                DoSetActive(newItem, true);
            }
        }
    }
	
	
	protected void DoSetActive(Transform t, bool state)
    {
		// aktiv 상태 변경
		t.gameObject.SetActive(state);
    }
	
	
    protected class ItemDef
    {
        public string name = string.Empty;
		
        /// <summary>
        /// Number is kept only in its SimpleEnc form and decoded on each read.
        /// </summary>
        private int encNumber = SimpleEnc.encInt(0);
        public int Number
        {
            get
            {
                return SimpleEnc.decInt(encNumber);
            }
            set
            {
                encNumber = SimpleEnc.encInt(value);
            }
        }
    }

    protected virtual void onClickList(tk2dUIItem item)
    {
    }
}
