/*
 * A five-star rating widget that responds to star buttons, taps or drags. Start registers drag and
 * pointer handlers on the object's EventTrigger. Each pointer position is turned into a star
 * count, Click lights that many stars, and SubmitRateLevel sends the count as an analytics event.
 * Only one pointer is followed at a time, tracked in touchId.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

public class RateLevel : MonoBehaviour {

	public Button buttonStar1;
	public Button buttonStar2;
	public Button buttonStar3;
	public Button buttonStar4;
	public Button buttonStar5;

	[Space] public Sprite passiveStar;
	public Sprite activeStar;

	[Space] public Canvas canvas;

	/// <summary>
	/// The last chosen star count; it stays 0 until a star is picked, and SubmitRateLevel sends
	/// nothing while it is 0.
	/// </summary>
	int countStars;

	RectTransform rt;
	/// <summary>
	/// The id of the pointer being followed, or -1 when none is; events from other pointers are
	/// ignored until this one is released.
	/// </summary>
	int touchId = -1;

	void Start() {
		
		rt = GetComponent<RectTransform>();
		
		ResetStars();
		
		EventTrigger trigger = GetComponent<EventTrigger>();
		
		EventTrigger.Entry entry1 = new EventTrigger.Entry();
		entry1.eventID = EventTriggerType.Drag;
		entry1.callback.AddListener((data) => { OnDrag((PointerEventData)data); });
		trigger.triggers.Add(entry1);

		EventTrigger.Entry entry2 = new EventTrigger.Entry();
		entry2.eventID = EventTriggerType.PointerDown;
		entry2.callback.AddListener((data) => { OnPointerDown((PointerEventData)data); });
		trigger.triggers.Add(entry2);

		EventTrigger.Entry entry3 = new EventTrigger.Entry();
		entry3.eventID = EventTriggerType.PointerUp;
		entry3.callback.AddListener((data) => { OnPointerUp((PointerEventData)data); });
		trigger.triggers.Add(entry3);
	}

	public void Click (int number) {

		countStars = number;
		
		// All stars are dimmed first, so lowering the count, e.g. from 4 to 2, clears the higher
		// stars.
		ResetStars();
		
		if (number >= 1) {
			buttonStar1.image.sprite = activeStar;
		}
		
		if(number >= 2) {
			buttonStar2.image.sprite = activeStar;
		}
		
		 if(number >= 3) {
			buttonStar3.image.sprite = activeStar;
		}
		
		 if(number >= 4) {
			buttonStar4.image.sprite = activeStar;
		}
		
		 if(number >= 5) {
			buttonStar5.image.sprite = activeStar;
		}

	}
	
	void ResetStars () {

		buttonStar1.image.sprite = passiveStar;
		buttonStar2.image.sprite = passiveStar;
		buttonStar3.image.sprite = passiveStar;
		buttonStar4.image.sprite = passiveStar;
		buttonStar5.image.sprite = passiveStar;
		
	}
	
	public void SubmitRateLevel () {

		if (countStars > 0) {
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("version", 1);
			parameters.Add("rate", countStars);
			UnityEngine.Analytics.Analytics.CustomEvent("Level1", parameters);
			Debug.Log("Sumbit level rate");
		}

	}
	
	
	
	
	
	public void OnDrag(PointerEventData data) {

		if (touchId != data.pointerId) {
			return;
		}
		
		Vector2 point = rt.position;
		Vector2 delta = data.position - point;
		// The offset from the pivot is divided by the on-screen width, scaled to five stars and
		// nudged by 0.9 before truncation. E.g. width 200, scale factor 1 and delta.x 50 give
		// 50/200*5+0.9 = 2.15, so 2 stars; any result below 1 lights no star.
		Click((int)(delta.x / (rt.rect.width * canvas.scaleFactor) * 5 + 0.9f));
		
	}

	public void OnPointerDown(PointerEventData data) {
		
		// A pointer is claimed only while none is tracked.
		if(touchId == -1) touchId = data.pointerId;
		
		if (touchId != data.pointerId) {
			return;
		}
		
		OnDrag(data);

	}
	

	public void OnPointerUp(PointerEventData data) {
		
		if (touchId != data.pointerId) {
			return;
		}

		OnDrag(data);
		
		// Releasing the tracked pointer frees the widget for the next touch.
		touchId = -1;
	}

}
