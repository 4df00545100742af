// Stand-in for NGUI: UITable (with this game's additions: itemTemplate, AddItemToTable,
// DestroyChild(ren), IsHaveTrans). It keeps its child rows in a list (sorted by name when sorting
// is Alphabetic). Reposition (at Start, when called, or on the update after repositionNow is set)
// places the active rows one below the other, or in lines of `columns`, each by the size of its
// widgets plus padding. Hidden rows take no place.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public enum Sorting
	{
		None,
		Alphabetic,
	}

	// The row that AddItemToTable copies.
	public GameObject itemTemplate;
	public Sorting sorting = Sorting.None;
	// Rows per line; 0 puts every row below the previous one.
	public int columns;
	public Vector2 padding = Vector2.zero;
	// Set to have the rows placed on the next update.
	public bool repositionNow;
	// The rows, in the order Reposition places them.
	public List<Transform> mChildren = new List<Transform>();

	// The rows as they are now: the table's children (without the template).
	public List<Transform> children
	{
		get
		{
			CollectChildren();
			return mChildren;
		}
	}

	/// <summary>
	/// Copies itemTemplate into the table as a row named name, shown, and returns it. index is its
	/// place among the rows (-1: after the last). Reposition places it.
	/// </summary>
	public GameObject AddItemToTable(string name, int index = -1)
	{
		CollectChildren();
		GameObject item = Object.Instantiate(itemTemplate) as GameObject;
		item.name = name;
		item.transform.parent = transform;
		item.transform.localPosition = Vector3.zero;
		item.transform.localRotation = itemTemplate.transform.localRotation;
		item.transform.localScale = itemTemplate.transform.localScale;
		item.SetActive(true);
		if (index >= 0 && index <= mChildren.Count)
		{
			mChildren.Insert(index, item.transform);
		}
		else
		{
			mChildren.Add(item.transform);
		}
		return item;
	}

	// Whether a row is named key, or named "{index}_{key}".
	public bool IsHaveTrans(string key)
	{
		foreach (Transform child in children)
		{
			string name = child.name;
			if (name == key || name.EndsWith("_" + key))
			{
				return true;
			}
		}
		return false;
	}

	// Removes the row named name.
	public void DestroyChild(string name)
	{
		foreach (Transform child in children)
		{
			if (child.name == name)
			{
				RemoveRow(child);
				return;
			}
		}
	}

	// Removes the row at index.
	public void DestroyChild(int index)
	{
		List<Transform> rows = children;
		if (index >= 0 && index < rows.Count)
		{
			RemoveRow(rows[index]);
		}
	}

	// Removes every row (immediate: destroyed at once rather than at the end of the frame).
	public void DestroyChildren(bool immediate = false)
	{
		foreach (Transform child in children.ToArray())
		{
			if (immediate)
			{
				mChildren.Remove(child);
				Object.DestroyImmediate(child.gameObject);
			}
			else
			{
				RemoveRow(child);
			}
		}
	}

	// Places the active rows.
	public void Reposition()
	{
		CollectChildren();
		float x = 0f;
		float y = 0f;
		float lineHeight = 0f;
		int column = 0;
		foreach (Transform child in mChildren)
		{
			if (!child.gameObject.activeSelf)
			{
				continue;
			}
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(child);
			Vector3 scale = child.localScale;
			Vector3 size = new Vector3(b.size.x * scale.x, b.size.y * scale.y, 0f);
			Vector3 pos = child.localPosition;
			pos.x = x + padding.x - b.min.x * scale.x;
			pos.y = y - padding.y - b.max.y * scale.y;
			child.localPosition = pos;

			lineHeight = Mathf.Max(lineHeight, size.y + padding.y * 2f);
			x += size.x + padding.x * 2f;
			if (columns <= 0 || ++column >= columns)
			{
				y -= lineHeight;
				x = 0f;
				lineHeight = 0f;
				column = 0;
			}
		}
	}

	protected virtual void Start()
	{
		Reposition();
	}

	protected virtual void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	// Takes out rows that left the table, adds new children at the end, and sorts by name if asked.
	private void CollectChildren()
	{
		Transform template = itemTemplate != null ? itemTemplate.transform : null;
		List<Transform> rows = new List<Transform>();
		foreach (Transform row in mChildren)
		{
			if (row != null && row.parent == transform && !rows.Contains(row))
			{
				rows.Add(row);
			}
		}
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child != template && !rows.Contains(child))
			{
				rows.Add(child);
			}
		}
		if (sorting == Sorting.Alphabetic)
		{
			rows.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		}
		mChildren.Clear();
		mChildren.AddRange(rows);
	}

	// Detaches the row at once (so the rows and Reposition no longer count it) and destroys it.
	private void RemoveRow(Transform row)
	{
		mChildren.Remove(row);
		row.parent = null;
		Object.Destroy(row.gameObject);
	}
}
