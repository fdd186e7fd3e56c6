/*
 * On a drop, passes the zero-based indexes of the target and the dragged object, read from the
 * last digit of each name: a name ending in 3 gives 2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
 
public class FormationListner : MonoBehaviour, IDropHandler {

	public delegate void DropSwitch(int orginalObj, int dragObj);
    public DropSwitch onDropSwitch;
    
    public void OnDrop(PointerEventData eventData)
    {
        if (onDropSwitch != null)
            onDropSwitch(gameObject.name[gameObject.name.Length - 1] - 48 - 1, eventData.pointerDrag.name[eventData.pointerDrag.name.Length - 1] - 48 - 1);
        
    }
}
