/*
 * Gives a UI object a press effect. At start it adds pointer-down and pointer-up entries to its
 * EventTrigger. A press shrinks the object over 0.2 seconds and a release tweens it back to unit
 * scale, both in unscaled time so they still play while Time.timeScale is zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

[RequireComponent(typeof(EventTrigger))]
public class ClickItem : EventTrigger {
    private Button btnComponent;
    private EventTrigger eventTrigger;

    // Use this for initialization
    void Start () {
        btnComponent = GetComponent<Button>();

        eventTrigger = GetComponent<EventTrigger>();
        // The lambdas capture this instance, and no entries exist until Start runs, so presses
        // before then have no effect.
        AddEventTriggerListener(eventTrigger, EventTriggerType.PointerDown, ((eventData) => ScaleButton(eventData)));
        AddEventTriggerListener(eventTrigger, EventTriggerType.PointerUp, ((eventData) => ScaleOriginButton(eventData)));
    }

    private void ScaleButton(BaseEventData eventData) {
        PointerEventData pe = eventData as PointerEventData;
        gameObject.transform.DOScale(new Vector3(0.85f, 0.85f, 0.9f), 0.2f).SetUpdate(true);
    }

    /// <summary>
    /// While the Button is enabled, shrinks to 0.8 over one second, grows back to 1 over one
    /// second, then starts itself again by name. The coroutine only schedules tweens and ends after
    /// one frame.
    /// </summary>
    IEnumerator PunchScaleEffect()
    {
        if (btnComponent.enabled)
        {
            gameObject.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 1f).SetUpdate(true).OnComplete(() =>
            {
                gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 1f).SetUpdate(true).OnComplete(() =>
                {
                    StartCoroutine("PunchScaleEffect");
                });
            });
        }
        yield return null;
    }

    private void ScaleOriginButton(BaseEventData eventData) {
        gameObject.transform.DOScale(Vector3.one, 0.2f).SetUpdate(true).OnComplete(() => {
        });
    }
    /// <summary>
    /// Each call appends a new Entry whose callback forwards to the action, so registering one
    /// event type twice fires both callbacks.
    /// </summary>
    static void AddEventTriggerListener(EventTrigger trigger, EventTriggerType eventType, System.Action<BaseEventData> callback)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry ();
        entry.eventID = eventType;
        entry.callback = new EventTrigger.TriggerEvent ();
        entry.callback.AddListener (callback.Invoke);
        trigger.triggers.Add (entry);
    }
}
