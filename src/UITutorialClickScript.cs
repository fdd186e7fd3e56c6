/*
 * Tutorial step that marks a fixed spot with the click light and passes a tap through to whatever
 * lies under that spot. SetClickPos anchors the light to one of nine points of its parent and
 * offsets it from there. On a press, Update runs Search both at the light's position and at the
 * pointer, and accepts the tap only if both return the same Button or ComTapObject. The accepted
 * result gets press-down while held, then press-up plus onClick on release.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using UnityEngine.EventSystems;

public class UITutorialClickScript : UITutorialScript {
    ITouchResult m_CurTouchResult;
    public void SetClickPos(int anchor, int x, int y) {
        Vector2 anchorVec = Vector2.zero;
        // Codes 1–3 are the top row, 4–6 the middle and 7–9 the bottom, each running left to
        // right; any other value keeps Vector2.zero, the bottom-left corner.
        switch (anchor) {
            case 1:
                anchorVec = new Vector2(0f, 1f);
                break;
            case 2:
                anchorVec = new Vector2(0.5f, 1f);
                break;
            case 3:
                anchorVec = new Vector2(1f, 1f);
                break;
            case 4:
                anchorVec = new Vector2(0f, 0.5f);
                break;
            case 5:
                anchorVec = new Vector2(0.5f, 0.5f);
                break;
            case 6:
                anchorVec = new Vector2(1f, 0.5f);
                break;
            case 7:
                anchorVec = new Vector2(0f, 0f);
                break;
            case 8:
                anchorVec = new Vector2(0.5f, 0f);
                break;
            case 9:
                anchorVec = new Vector2(1f, 0f);
                break;
        }
        // Equal min and max make a point anchor, so x and y are an offset from that point; for
        // example, anchor 3 with (-50, -40) sits 50 left of and 40 below the parent's top-right
        // corner.
        tutorialResource.GetRectTransClickLight().anchorMin = anchorVec;
        tutorialResource.GetRectTransClickLight().anchorMax = anchorVec;

        tutorialResource.SetLightPos(new Vector2(x, y), false);        
    }


    protected override void Update() {
        base.Update();

        if (Input.GetMouseButtonDown(0))  {
            // The light's position is the point tested against the pointer's point.
            var startBehaviour = Search(tutorialResource.GetRectTransClickLight().position.x, tutorialResource.GetRectTransClickLight().position.y);
            var endBehaviour = Search(Input.mousePosition.x, Input.mousePosition.y);
            // 同一个
            if (startBehaviour == endBehaviour)
            {
                // Two misses compare equal (both null) but fail both type checks, and a Toggle or
                // EventTriggerClickListener hit also creates no result.
                if(startBehaviour is Button)
                {
                    m_CurTouchResult = new TouchButtonResult(startBehaviour as Button);
                }
                else if(startBehaviour is ComTapObject)
                {
                    m_CurTouchResult = new TouchComTapObjectResult(startBehaviour as ComTapObject);
                }
            }
        }

        if (Input.GetMouseButton(0))  {
            if (m_CurTouchResult != null)
            {
                PointerEventData data = new PointerEventData(EventSystem.current);
                data.position = Input.mousePosition;
                m_CurTouchResult.OnPressDown(data);
            }
        }

        if (Input.GetMouseButtonUp(0)) {
            if (m_CurTouchResult != null)
            {
                PointerEventData data = new PointerEventData(EventSystem.current);
                data.position = Input.mousePosition;
                m_CurTouchResult.OnPressUp(data);
                // onClick fires on the release that ends an accepted tap, and the result is then
                // cleared.
                onClick.Invoke();
                // Clearing the result means the next tap must be accepted again at its own press.
                m_CurTouchResult = null;
            }
        }
    }
}
