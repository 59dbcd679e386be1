/*
 * Adds a click pulse to a UI object. Each pointer click scales it to 0.95 over 0.2 seconds and
 * then back to unit scale over another 0.2, in unscaled time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ClickOrderFood : EventTrigger {
    private Button btnComponent;
    private EventTrigger eventTrigger;

	private Tweener tweener;
	private Tweener tweener2;
    // Use this for initialization
    void Start () {
        btnComponent = GetComponent<Button> ();

        eventTrigger = GetComponent<EventTrigger>();
        AddEventTriggerListener(eventTrigger, EventTriggerType.PointerClick, ((eventData) => ScaleButton(eventData)));
    }

    private void ScaleButton(BaseEventData eventData) {
		PointerEventData pe = eventData as PointerEventData;
		// The second tween ends at Vector3.one, so repeated clicks still settle at unit scale.
		gameObject.transform.DOScale(new Vector3(0.95f, 0.95f, 0.95f), 0.2f).SetUpdate(true).OnComplete(() => {
			gameObject.transform.DOScale(Vector3.one, 0.2f).SetUpdate(true).OnComplete(() => {
			});
		});
    }

    /// <summary>
    /// Appends a fresh Entry for the event type on every call, with a callback that forwards to the
    /// given action.
    /// </summary>
    static void AddEventTriggerListener(EventTrigger trigger, EventTriggerType eventType, System.Action<BaseEventData> callback)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry ();
        entry.eventID = eventType;
        entry.callback = new EventTrigger.TriggerEvent ();
        entry.callback.AddListener (callback.Invoke);
        trigger.triggers.Add (entry);
    }

	private void OnDisable() {
		tweener.Kill ();
		tweener2.Kill ();
	}
}
