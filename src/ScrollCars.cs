/*
 * A horizontal car carousel. RefreshScroll creates one CarCell per car in CarsManager, places the
 * cells side by side and sizes the scroll content. MoveToCell centres the chosen cell with a
 * 0.2-second slide. EndDrag snaps to the nearest cell or steps one cell when the drag passed 20
 * units, and the A and D keys also step. LateUpdate scales each cell by its distance from the
 * centre, and cellWidth comes from the last placed cell.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollCars : MonoBehaviour {

	public ScrollRect scroll;

	public CarCell prefabCarCell;

	List<CarCell> cells = new List<CarCell>();
	int currentCellIndex = 0;
	float startXScroll;
	float cellWidth;
	float startBorder;

	void Start () {
		
		RefreshScroll();
		MoveToCell(currentCellIndex);
		
	}

	void RefreshScroll () {

		RemoveAllCells();
		
		// A padding of half the viewport lets the first and last cells reach the viewport centre.
		startBorder = scroll.viewport.rect.width / 2;
		Debug.Log("startBorder = " + startBorder);
		
		float nextWidth = startBorder;
		float yPos = 0;
		
		foreach(var car in CarsManager.instance.cars) {

			CarCell cellObj = Instantiate(prefabCarCell, scroll.content);
			cellObj.SetData(car);
			cells.Add(cellObj);
			
			RectTransform rtCell = cellObj.GetComponent<RectTransform>();
			if (rtCell) {
				rtCell.anchoredPosition = new Vector2(nextWidth, yPos);
				cellWidth = rtCell.rect.width * rtCell.localScale.x;
				nextWidth += cellWidth;
			}
		}
		
		// This removes the last step added, then pads the end by half a viewport. E.g. with a
		// 600-wide viewport and three 200-wide cells, the cells sit at 300, 500 and 700, and the
		// content becomes 700 + 300 = 1000 wide.
		nextWidth -= cellWidth;
		scroll.content.sizeDelta = new Vector2(nextWidth + startBorder, scroll.content.sizeDelta.y);
		
	}
	
	void RemoveAllCells () {

		// This searches the whole scene for CarCell objects, not only children of the scroll
		// content.
		foreach (var cell in FindObjectsOfType<CarCell>()) {
			DestroyImmediate(cell.gameObject);
		}
		
	}
	

	public void BeginDrag(BaseEventData data) {

		startXScroll = scroll.content.anchoredPosition.x;

	}

	public void OnDrag(BaseEventData data) {

	}

	public void EndDrag(BaseEventData data) {

		float posX = scroll.content.anchoredPosition.x;

		float deltaDetectPrevNext = 20;

		// Content x goes negative as it scrolls left, and adding 0.5 before truncation picks the
		// nearest cell. E.g. posX -450 with cellWidth 200 gives 2.75, which becomes index 2.
		float newIndexFloat = -posX / cellWidth + 0.5f;
		int newIndex = (int)newIndexFloat;

		Debug.Log("newIndexFloat = " + newIndexFloat + "    newIndex = " + newIndex + "    oldIndex = " + currentCellIndex);

		// When the nearest cell changed, the origin moves to the current position. The difference
		// below is then zero, so the content just snaps to that cell instead of stepping again.
		if (currentCellIndex != newIndex) {
			startXScroll = scroll.content.anchoredPosition.x;
			currentCellIndex = newIndex;
		}
		
		// A positive difference means the content moved right, toward the previous car.
		if (posX - startXScroll > deltaDetectPrevNext) {
			MoveToCell(currentCellIndex - 1);
		} else if (posX - startXScroll < -deltaDetectPrevNext) {
			MoveToCell(currentCellIndex + 1);
		} else {
			MoveToCell(currentCellIndex);

		}
	}

	public void OnDrop(BaseEventData data) {

	}

	void MoveToCell (int index) {

		// The index is clamped, so key presses and flicks stop at the first and last cell.
		if (index < 0) index = 0;
		
		if (index >= cells.Count) index = cells.Count-1;
		
		currentCellIndex = index;

		CarCell targetCell = cells[index];
		targetCell.Selected();
		
		RectTransform rt = targetCell.GetComponent<RectTransform>();
		if (rt) {
			Vector2 fromPos = scroll.content.anchoredPosition;
			// The target offset puts the cell's x at startBorder, which is the viewport centre.
			Vector2 toPos = new Vector2(-rt.anchoredPosition.x + startBorder, scroll.content.anchoredPosition.y);
			
			StartCoroutine(MoveToTime(0.2f, fromPos, toPos));
		}
	}
	
	System.Collections.IEnumerator MoveToTime(float time, Vector2 fromPos, Vector2 toPos) {

		float currentTime = 0;
		
		// A do-while draws at least one frame, and the final assignment lands exactly on toPos
		// because the last lerp step may stop short of 1.
		do {
			scroll.content.anchoredPosition = Vector2.Lerp(fromPos, toPos, currentTime / time);
			currentTime += Time.deltaTime;
			yield return null;
		} while (currentTime <= time);
		
		scroll.content.anchoredPosition = toPos;
		
        yield return null;
		
	}

	void Update () {
		
		if (Input.GetKeyDown(KeyCode.D)) {
			MoveToCell(currentCellIndex + 1);
		}else if (Input.GetKeyDown(KeyCode.A)) {
			MoveToCell(currentCellIndex - 1);
		}
		
	}

	void LateUpdate () {

		Vector2 curPos = scroll.content.anchoredPosition;

		for (int i = 0; i < cells.Count; i++) {
			CarCell cell = cells[i];
			
			Vector2 pos = cell.GetScrollPosition();
			// This is the cell's distance from the centre in cell widths. The scale is 1.3 at the
			// centre and 0.8 one cell away.
			float deltaPos = (pos.x + curPos.x - startBorder) / cellWidth;
			deltaPos = Mathf.Abs(deltaPos);
			float scale = 1.3f - deltaPos/2;
			cell.RefreshScaleCar(scale);
		}
		
	}
	
}
