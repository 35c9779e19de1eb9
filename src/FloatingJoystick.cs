/*
 * Shows the joystick only while touched, centered wherever the touch lands. A press moves the
 * hidden background to the touch, resets the handle and records that point as the center. Drags
 * are scaled against half the background width relative to that center. Releasing hides the
 * background and zeroes the input.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FloatingJoystick : Joystick
{
    Vector2 joystickCenter = Vector2.zero;
    // Use this for initialization
    void Start()
    {
        background.gameObject.SetActive(false);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        Vector2 direction = eventData.position - joystickCenter;

        inputVector = (direction.magnitude > background.sizeDelta.x / 2f)
                     ? direction.normalized
                     : direction / (background.sizeDelta.x / 2f);

        ClampJoystick();
        handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;
    }

    /// <summary>
    /// The center is taken from this press, so every new touch starts a fresh joystick position.
    /// </summary>
    public override void OnPointerDown(PointerEventData eventData)
    {
        background.gameObject.SetActive(true);
        background.position = eventData.position;
        handle.anchoredPosition = Vector2.zero;

        joystickCenter = eventData.position;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        background.gameObject.SetActive(false);
        inputVector = Vector2.zero;
    }
}
