// Stand-in for EZ GUI's UIScrollList, IUIListObject and UIListItem.
using System.Collections.Generic;
using UnityEngine;

public interface IUIListObject
{
	GameObject gameObject { get; }
}

public class UIListItem : UIButton, IUIListObject { }

public delegate void ItemSnappedDelegate(IUIListObject item);

// The items are the list's children holding an IUIListObject (UIListItem). Scrolling to an item
// takes the given time (unscaled), then calls the snapped delegates with it.
public class UIScrollList : MonoBehaviour
{
	List<IUIListObject> items;
	ItemSnappedDelegate snapped;
	IUIListObject scrollingTo;
	float scrollLeft;

	// The index of the item last scrolled to (the first item until a scroll).
	public int SnappedIndex { get; private set; }

	List<IUIListObject> Items
	{
		get
		{
			if(items != null) return items;
			items = new List<IUIListObject>();
			foreach(Transform child in transform)
				if(child.GetComponent(typeof(IUIListObject)) is IUIListObject item) items.Add(item);
			return items;
		}
	}

	public int Count { get { return Items.Count; } }

	public IUIListObject GetItem(int index) { return Items[index]; }

	public void AddItemSnappedDelegate(ItemSnappedDelegate del) { snapped += del; }

	public void InsertItem(IUIListObject item, int position)
	{
		item.gameObject.transform.SetParent(transform, false);
		Items.Insert(Mathf.Clamp(position, 0, Items.Count), item);
		if(position <= SnappedIndex && Items.Count > 1) SnappedIndex++;
	}

	// The item leaves the list and its parent; kept (inactive) unless destroyed.
	public void RemoveItem(IUIListObject item, bool doDestroy)
	{
		int index = item == null ? -1 : Items.IndexOf(item);
		if(index < 0) return;
		Items.RemoveAt(index);
		if(index < SnappedIndex || SnappedIndex >= Items.Count) SnappedIndex = System.Math.Max(0, SnappedIndex - 1);
		item.gameObject.transform.SetParent(null);
		if(doDestroy) Destroy(item.gameObject);
		else item.gameObject.SetActive(false);
	}

	public bool ScrollToNextItem(float scrollTime) { return ScrollTo(SnappedIndex + 1, scrollTime); }
	public bool ScrollToPreviousItem(float scrollTime) { return ScrollTo(SnappedIndex - 1, scrollTime); }
	public void ScrollToLastSnappedItem(float scrollTime) { ScrollTo(SnappedIndex, scrollTime); }

	bool ScrollTo(int index, float scrollTime)
	{
		if(index < 0 || index >= Items.Count) return false;
		SnappedIndex = index;
		scrollingTo = Items[index];
		scrollLeft = scrollTime;
		if(scrollTime <= 0f) Snap();
		return true;
	}

	void Snap()
	{
		IUIListObject item = scrollingTo;
		scrollingTo = null;
		snapped?.Invoke(item);
	}

	internal override void EngineTick(float deltaTime)
	{
		if(scrollingTo == null) return;
		scrollLeft -= Time.frameDelta;
		if(scrollLeft <= 0f) Snap();
	}

	internal override void OnCloned()
	{
		items = null;
		snapped = null;
		scrollingTo = null;
	}
}
