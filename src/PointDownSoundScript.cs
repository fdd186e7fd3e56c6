/*
 * Plays the assigned UI sound each time a pointer is pressed down on this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class PointDownSoundScript : MonoBehaviour, IPointerDownHandler {

    public UISoundPlayer soundPlayer;

    public void OnPointerDown(PointerEventData eventData) {
        soundPlayer.PlaySound();
    }
}
