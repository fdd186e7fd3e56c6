/*
 * Lays out a vertical accordion list of parent cells under this RectTransform, where opening one
 * parent inserts its children after it and animates them with DOTween. Callers add every parent
 * with AddParent, then call InitChildList, set ClickedParentIndex, add each child with AddChildren
 * and finish with AddChildrenOver; RemoveChild closes the open group again. Children sit in the
 * sibling order right after their parent, so sibling indexes are found by adding earlier parents'
 * child counts. The open and close coroutines share parentDeltaY and parentNextBrotherDeltaY, so a
 * close undoes the offsets of the open before it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

/**
 * 1.ChildrenListLayoutGroup
 * 2.DailyScrollRect
 * */

/// <summary>
/// 如果锚点不在 "中间" 还有问题。
/// </summary>
[ExecuteInEditMode]
public class ChildrenListLayoutGroup : MonoBehaviour
{
	//因为 子类兼容有问题 用inspector 改成 SerializeField 的 public 

	[SerializeField]
	public RectOffset padding;
	[SerializeField]
	public Vector2 childrenCellSize;
	[SerializeField]
	public float childrenSpacing;
	[SerializeField]
	public Vector2 parentCellSize;
	[SerializeField]
	public float parentSpacing;

	/// <summary>
	/// Gap between a parent and its first child, and after its last child; counted twice per
	/// non-empty group in GetNeedSizeDeltaY.
	/// </summary>
	public float childrenAndParentSpacing;

	/// <summary>
	/// True while an open or close coroutine runs.
	/// </summary>
	public bool isAnimationing;

	int parentCount;

	List<GameObject> parentList = new List<GameObject>();
	/// <summary>
	/// Indexed by parent index; it needs one list per parent, so InitChildList must run after the
	/// last AddParent.
	/// </summary>
	List<List<GameObject>> childList = new List<List<GameObject>>();

	float clickedParentMoveUpSpeed;
	float parentNextBrotherMoveSpeed;
	bool isAlreadyCheckNextItemDown;
	bool isAlreadyCheckNextItemUp;
	public bool isOpen;

	RectTransform scrollRTF;
	RectTransform contentRTF;

	/// <summary>
	/// How far the content was moved to bring the clicked parent into view; RemoveChild2 reverses
	/// it.
	/// </summary>
	float parentDeltaY;
	/// <summary>
	/// Shift given to the items after the open group, stored so TryNextParentUp can move them back.
	/// </summary>
	float parentNextBrotherDeltaY;

	/// <summary>
	/// Set while the items after the group tween back up; RemoveChild2 waits on it.
	/// </summary>
	bool isNextParentBacking;

	public float minSizeY;

	int clickedParentIndex;
	public int ParentCount
	{
		get
		{
			return parentCount;
		}
		set
		{
			parentCount = value;
		}
	}
	public int ClickedParentIndex
	{
		set
		{
			clickedParentIndex = value;
		}
		get
		{
			return clickedParentIndex;
		}
	}

	public int GetChildListCout(int i)
	{
		return childList[i].Count;
	}
	private	void Awake()
	{
		// -1 means no parent is open.
		ClickedParentIndex = -1;
		parentCount = 0;
		isAnimationing = false;
		isOpen = false;
	}
	void Start()
	{
		// One row height plus spacing per 0.15 s for the content move, and per 1/6 s for the
		// following items.
		clickedParentMoveUpSpeed = (parentCellSize.y + parentSpacing) / 0.15f;
		parentNextBrotherMoveSpeed = (parentCellSize.y + parentSpacing) / (1f / 6f);

		// Grandparent is taken as the visible scroll area whose height centres the clicked parent.
		scrollRTF = transform.parent.parent as RectTransform;
		contentRTF = transform as RectTransform;
	}
	void Update()
	{
		
	}
	public void InitChildList()
	{
		for (int i = 0; i < parentCount; i++)
		{
			childList.Add(new List<GameObject>());
		}
		ModifySmoothMateril ();
	}
	public float GetNeedSizeDeltaY()
	{
		float sizeY;
		int dontEmptyCount = GetDontEmptyListNum ();
		int beforClickedIndexChildrenCount = GetBeforClickedIndexChildListCout (ParentCount);
		// Example with padding 10 and 10, three parents of height 100, spacing 20 and no children:
		// 20 + 300 + 40 = 360, then raised to minSizeY if smaller.
		sizeY = padding.top + padding.bottom + parentCellSize.y * ParentCount + parentSpacing * (ParentCount - 1 - dontEmptyCount) + 
			childrenAndParentSpacing * 2 * dontEmptyCount + 
			childrenCellSize.y * beforClickedIndexChildrenCount + childrenSpacing * (beforClickedIndexChildrenCount - dontEmptyCount);

		if (ClickedParentIndex == ParentCount - 1 && beforClickedIndexChildrenCount != 0) 
		{
			// Extra room when the last parent is open with children, so it can still be scrolled
			// up.
			sizeY += 500;
		}
		if (sizeY < minSizeY) 
		{
			sizeY = minSizeY;
		}
		return sizeY;
	}
	int GetDontEmptyListNum()
	{
		int num = 0;
		for(int i=0;i<childList.Count;i++)
		{
			if (childList [i].Count > 0)
			{
				num++;
			}
		}	
		return num;
	}
	public void AddParent(GameObject parentObj)
	{
		parentObj.transform.SetParent(transform);
		// Parents are added before any child, so the sibling index equals the parent index.
		parentObj.transform.SetSiblingIndex(ParentCount);

		RectTransform rtf1 = parentObj.transform as RectTransform;
		rtf1.anchorMax = new Vector2 (0.5f, 1);
		rtf1.anchorMin = new Vector2 (0.5f, 1);
		// Top-anchored offset of the cell centre: with padding.top 10, height 100 and spacing 20,
		// the third parent gets 10 + 240 + 50 = 300.
		float oriY = padding.top + ParentCount * (parentCellSize.y + parentSpacing) + parentCellSize.y / 2;
		rtf1.anchoredPosition = new Vector2 (0, -oriY);
		rtf1.sizeDelta = parentCellSize;
		ParentCount++;

		parentList.Add (parentObj);
	}
	void ModifySmoothMateril()
	{
		IconSmoothMaskFlushScript isSc = GetComponentInParent<IconSmoothMaskFlushScript> ();
		if (isSc != null) 
		{
			isSc.needToFlushSmoothMask = true;
		}
	}

	public void AddChildren(GameObject childObj)
	{
		isOpen = true;
		childObj.transform.SetParent(transform);
		// Puts the child after its parent, every child of earlier parents and the children already
		// added here.
		childObj.transform.SetSiblingIndex(ClickedParentIndex + 1 + GetBeforClickedIndexChildListCout(ClickedParentIndex) + childList[ClickedParentIndex].Count);
		RectTransform childRTF = childObj.transform as RectTransform;
		childRTF.anchorMax = new Vector2 (0.5f, 1);
		childRTF.anchorMin = new Vector2 (0.5f, 1);
		childRTF.sizeDelta = childrenCellSize;

		RectTransform clickedParentRTF = parentList [ClickedParentIndex].transform as RectTransform;
		// Example: parent at -300 with height 100, gap 10 and first child of height 80 gives -300
		// - (50 + 10 + 0 + 40) = -400.
		float oriPosY = clickedParentRTF.anchoredPosition.y - (clickedParentRTF.sizeDelta.y / 2 + childrenAndParentSpacing + 
			childList[ClickedParentIndex].Count * (childrenSpacing + childrenCellSize.y) + childrenCellSize.y / 2);
		childRTF.anchoredPosition = new Vector2 (0, oriPosY);
		// Starts at zero scale; ClickedParentAnimation scales it in later.
		childRTF.transform.localScale = new Vector3 (0, 0, 0);
		childList [ClickedParentIndex].Add (childObj);
	}
	public void AddChildrenOver()
	{
		isAlreadyCheckNextItemDown = false;

		// 后面兄弟item 正弦变化 要修改位置
		float needPosY;
		// Shifts the centre by half the height change so the top edge keeps its place.
		needPosY = (transform as RectTransform).anchoredPosition.y - (GetNeedSizeDeltaY () - (transform as RectTransform).sizeDelta.y) / 2; 
		(transform as RectTransform).sizeDelta = new Vector2((transform as RectTransform).sizeDelta.x, GetNeedSizeDeltaY());
		(transform as RectTransform).anchoredPosition = new Vector2 ((transform as RectTransform).anchoredPosition.x, needPosY);

		StartCoroutine (ClickedParentAnimation ());
	}
	IEnumerator ClickedParentAnimation()
	{
		isAnimationing = true;
		parentNextBrotherDeltaY = 0;
		// Offset that moves the clicked parent to the same position the scroll area's centre is
		// at, from the parent's top-anchored y plus half the content height and the content's own
		// y.
		parentDeltaY = 0.5f * (scrollRTF.sizeDelta.y - parentCellSize.y) - ((parentList[ClickedParentIndex] .transform as RectTransform).anchoredPosition.y + 0.5f * contentRTF.sizeDelta.y + contentRTF.anchoredPosition.y);
		transform.DOLocalMoveY(contentRTF.anchoredPosition.y + parentDeltaY, Mathf.Abs(parentDeltaY / clickedParentMoveUpSpeed));

		int dontMoveCount = ClickedParentIndex + 1 + GetBeforClickedIndexChildListCout (ClickedParentIndex+1);
		// 后面兄弟item
		for(int i=0;i<transform.childCount;i++)
		{
			if (i >= dontMoveCount) 
			{
				RectTransform tempRTF = transform.GetChild (i).transform as RectTransform;
				// Adding half the content height turns the top-anchored position into a local
				// position, which holds when the content pivot is centred.
				tempRTF.DOLocalMoveY (tempRTF.anchoredPosition.y - parentDeltaY + (transform as RectTransform).sizeDelta.y / 2, Mathf.Abs(parentDeltaY / clickedParentMoveUpSpeed));
			}
		}
		yield return new WaitForSeconds(Mathf.Abs(parentDeltaY / clickedParentMoveUpSpeed));

		// Images of the enlarged parent lose their material for the pop effect.
		ModifyZoomInMaterial (parentList [ClickedParentIndex]);
		parentList[ClickedParentIndex].transform.DOScale (1.3f, 0.083333336f);

		// Each child pops to 1.1 in turn, one every 1/12 s, and the parent springs back after the
		// first.
		for (int i = 0; i < childList [ClickedParentIndex].Count; i++) 
		{
			childList [ClickedParentIndex][i].transform.DOScale (1.1f, 0.083333336f);

			// The following items are pushed down at most once per opening.
			if (!isAlreadyCheckNextItemDown)  
			{
				TryNextParentDown (childList [ClickedParentIndex] [i], parentDeltaY);
			}

			yield return new WaitForSeconds (0.083333336f);

			if(i==0)
			{
				parentList[ClickedParentIndex].transform.DOScale (1f, 0.05f).OnComplete (delegate {
					ModifyZoomOutMaterial (parentList [ClickedParentIndex]);
				});
			}
			childList [ClickedParentIndex][i].transform.DOScale (1f, 0.05f);
		}

		isAnimationing = false;
		ModifySmoothMateril ();
	}

	void TryNextParentDown(GameObject obj,float pDeltaY)
	{
		// 如果点击的是最后一个item
		if (ClickedParentIndex == parentList.Count - 1)
		{
			return;
		} 
		// Vertical gap from this child to the next parent cell.
		float childDeltaY = obj.GetComponent<RectTransform> ().anchoredPosition.y - parentList [ClickedParentIndex + 1].GetComponent<RectTransform> ().anchoredPosition.y;
		// child 最后一个查看是否需要变化
		if (childDeltaY < parentCellSize.y) 
		{
			isAlreadyCheckNextItemDown = true;

			// Height of the opened block less the normal parent gap: two children of 80, spacing
			// 10, gap 10 and parentSpacing 20 give 160 + 10 + 20 - 20 = 170.
			float moveDeltaY = childList [ClickedParentIndex].Count * childrenCellSize.y + (childList [ClickedParentIndex].Count - 1) * childrenSpacing + childrenAndParentSpacing * 2 - parentSpacing;
			// The content move already shifted these items by pDeltaY, so only the rest is
			// applied; with pDeltaY 50 the move is 120.
			moveDeltaY -= pDeltaY;
			if (pDeltaY >= 0) 
			{
				parentNextBrotherDeltaY = moveDeltaY;
			} 
			else 
			{
				// For a negative pDeltaY the stored value is the full block height, 170 in that
				// example.
				parentNextBrotherDeltaY = moveDeltaY + pDeltaY;
			}

			// 需要向下移动的item下标
			int needMoveIndex = ClickedParentIndex + 1 + GetBeforClickedIndexChildListCout (ClickedParentIndex + 1);

			for (int i = 0; i < transform.childCount; i++) 
			{
				if (i >= needMoveIndex) 
				{
					RectTransform tempRTF = transform.GetChild (i).transform as RectTransform;
					float oriY = tempRTF.anchoredPosition.y - moveDeltaY;
					tempRTF.DOLocalMoveY (oriY + (transform as RectTransform).sizeDelta.y / 2, Mathf.Abs(moveDeltaY / parentNextBrotherMoveSpeed));
				}
			}
		} 
		else if(childList[ClickedParentIndex].Count == 1)
		{
			isAlreadyCheckNextItemDown = true;

			float moveDeltaY = childList [ClickedParentIndex].Count * childrenCellSize.y + (childList [ClickedParentIndex].Count - 1) * childrenSpacing + childrenAndParentSpacing * 2 - parentSpacing;
			moveDeltaY -= pDeltaY;
			if (pDeltaY >= 0) 
			{
				parentNextBrotherDeltaY = moveDeltaY;
			} 
			else 
			{
				parentNextBrotherDeltaY = moveDeltaY + pDeltaY;
			}

			// 需要向下移动的item下标
			int needMoveIndex = ClickedParentIndex + 1 + GetBeforClickedIndexChildListCout (ClickedParentIndex + 1);

			for (int i = 0; i < transform.childCount; i++) 
			{
				if (i >= needMoveIndex) 
				{
					RectTransform tempRTF = transform.GetChild (i).transform as RectTransform;
					float oriY = tempRTF.anchoredPosition.y - moveDeltaY;
					tempRTF.DOLocalMoveY (oriY + (transform as RectTransform).sizeDelta.y / 2, Mathf.Abs(moveDeltaY / parentNextBrotherMoveSpeed));
				}
			}
		}
	}
	void TryNextParentUp(GameObject obj)
	{
		if (ClickedParentIndex == parentList.Count - 1)
		{
			return;
		} 
		float childDeltaY = obj.GetComponent<RectTransform> ().anchoredPosition.y - parentList [ClickedParentIndex + 1].GetComponent<RectTransform> ().anchoredPosition.y;
		// Moves items back once this child is above the next parent by more than one cell or below
		// it.
		if(childDeltaY > parentCellSize.y || childDeltaY < 0)
		{
			isAlreadyCheckNextItemUp = true;

			isNextParentBacking = true;

			int needMoveIndex = ClickedParentIndex + 1 + GetBeforClickedIndexChildListCout (ClickedParentIndex + 1);
			for (int i = 0; i < transform.childCount; i++) 
			{
				if (i >= needMoveIndex) 
				{

					RectTransform tempRTF = transform.GetChild (i).transform as RectTransform;
					float backY = tempRTF.anchoredPosition.y + parentNextBrotherDeltaY;
					// Every tween clears the flag on completion, so the wait in RemoveChild2 ends
					// when the first tween finishes.
					tempRTF.DOLocalMoveY (backY + (transform as RectTransform).sizeDelta.y / 2, Mathf.Abs(parentNextBrotherDeltaY / parentNextBrotherMoveSpeed)).OnComplete(delegate {
						isNextParentBacking = false;
					});
				}
			}
		}
		else if(childList[ClickedParentIndex].Count == 1)
		{
			isAlreadyCheckNextItemUp = true;

			isNextParentBacking = true;

			int needMoveIndex = ClickedParentIndex + 1 + GetBeforClickedIndexChildListCout (ClickedParentIndex + 1);
			for (int i = 0; i < transform.childCount; i++) 
			{
				if (i >= needMoveIndex) 
				{

					RectTransform tempRTF = transform.GetChild (i).transform as RectTransform;
					float backY = tempRTF.anchoredPosition.y + parentNextBrotherDeltaY;
					// The single-child case waits 2/15 s, then moves back in 0.2 s.
					tempRTF.DOLocalMoveY (backY + (transform as RectTransform).sizeDelta.y / 2, 0.2f).SetDelay(0.13333334f).OnComplete(delegate {
						isNextParentBacking = false;
					});
				}
			}
		}
	}
	void ModifyZoomInMaterial(GameObject obj)
	{
		Image[] images = obj.GetComponentsInChildren<Image>();
		foreach(var image in images)
		{
			image.material = null;
		}
	}
	void ModifyZoomOutMaterial(GameObject obj)
	{
		
	}
	/// <summary>
	/// Sums child counts of parents before the index; with counts 0, 3, 0 and index 2 it returns 3.
	/// </summary>
	int GetBeforClickedIndexChildListCout(int clickedIndex)
	{
		int num = 0;
		for(int i=0;i<parentCount;i++)
		{
			if (i < clickedIndex) 
			{
				num += childList [i].Count;
			}
		}
		return num;
	}

	public void RemoveChild(int index)
	{
		StartCoroutine (RemoveChild2(index));
	}
	public IEnumerator RemoveChild2(int index)
	{
		isAnimationing = true;
		isAlreadyCheckNextItemUp = false;
		// Children shrink from last to first, 0.05 s apart, and the parent pops with the first
		// one.
		for(int i=childList[ClickedParentIndex].Count - 1;i>=0;i--)
		{
			childList [ClickedParentIndex][i].transform.DOScale (1.1f, 0.05f);
			if(i==0)
			{
				ModifyZoomInMaterial (parentList [ClickedParentIndex]);
				parentList[ClickedParentIndex].transform.DOScale (1.3f, 0.05f);
			}
			yield return new WaitForSeconds (0.05f);

			if (!isAlreadyCheckNextItemUp)
			{
				TryNextParentUp (childList [ClickedParentIndex] [i]);	
			}

			if(i==0)
			{
				parentList[ClickedParentIndex].transform.DOScale (1f, 0.083333336f);
			}
			childList [ClickedParentIndex][i].transform.DOScale (0f, 0.083333336f);
		}

		yield return new WaitForSeconds (0.083333336f);

		ModifyZoomOutMaterial (parentList [ClickedParentIndex]);

		while (isNextParentBacking) 
		{
			yield return 0;
		}

		// Moves the content back by the offset used when opening.
		transform.DOLocalMoveY (contentRTF.anchoredPosition.y - parentDeltaY, Mathf.Abs(parentDeltaY / clickedParentMoveUpSpeed));

		// Items after the group get the opposite move only when the content had moved up.
		if (parentDeltaY > 0) 
		{
			int dontMoveCount = ClickedParentIndex + 1 + GetBeforClickedIndexChildListCout (ClickedParentIndex+1);

			for(int i=0;i<transform.childCount;i++)
			{
				if (i >= dontMoveCount) 
				{
					RectTransform tempRTF = transform.GetChild (i).transform as RectTransform;
					tempRTF.DOLocalMoveY (tempRTF.anchoredPosition.y + parentDeltaY + (transform as RectTransform).sizeDelta.y / 2, Mathf.Abs(parentDeltaY / clickedParentMoveUpSpeed));
				}
			}
		}
		// Children are destroyed only after every move is done, then the list is emptied so sizes
		// exclude them.
		yield return new WaitForSeconds (Mathf.Abs(parentDeltaY / clickedParentMoveUpSpeed));
		// 执行到这 要把SmallPeiceLayoutGroup 里的 Destory(子物体)
		for(int i=0;i<childList[ClickedParentIndex].Count;i++)
		{
			Destroy (childList [ClickedParentIndex] [i]);
		}

		childList [ClickedParentIndex].Clear ();

		// Same top-keeping resize as AddChildrenOver, now with the group closed.
		float clickedParentPosY = (transform as RectTransform).anchoredPosition.y - (GetNeedSizeDeltaY ()
			                          - (transform as RectTransform).sizeDelta.y) / 2;
		(transform as RectTransform).sizeDelta = new Vector2((transform as RectTransform).sizeDelta.x, GetNeedSizeDeltaY());
		(transform as RectTransform).anchoredPosition = new Vector2 ((transform as RectTransform).anchoredPosition.x, clickedParentPosY);

		isAnimationing = false;
		isOpen = false;
	}
}
