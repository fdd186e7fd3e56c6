using UnityEngine;

public class SetCanvasBounds : MonoBehaviour {

    public RectTransform canvas;
    public RectTransform panel;

    /// <summary>
    /// Starts as a zero rect, so the first Update always applies the area.
    /// </summary>
    Rect lastSafeArea = new Rect(0, 0, 0, 0);

    /// <summary>
    /// Always the full screen, so anchors come out 0..1. A change in screen size still changes the
    /// rect and triggers a new apply.
    /// </summary>
    Rect GetSafeArea() {
      
        float x = 0;
        float y = 0;
        float w = Screen.width;
        float h = Screen.height;
        return new Rect(x, y, w, h);
    }

	// Use this for initialization
    void Start () {
        
    }

    void ApplySafeArea(Rect area) {
        // Convert safe area rectangle from absolute pixels to normalised anchor coordinates
        // convert it to normalised screen coordinates
        Vector2 anchorMin = area.position;
        Vector2 anchorMax = area.position + area.size;
        // For example, rect (0, 0, 1080, 1920) on a 1080x1920 screen gives anchorMin (0, 0) and
        // anchorMax (1, 1).
        anchorMin.x /= Screen.width;
        anchorMin.y /= Screen.height;
        anchorMax.x /= Screen.width;
        anchorMax.y /= Screen.height;

        panel.anchorMin = anchorMin;
        panel.anchorMax = anchorMax;
        lastSafeArea = area;
    }
	
	// Update is called once per frame
	void Update () {
        Rect safeArea = GetSafeArea();
        if(safeArea != lastSafeArea)
        {
            ApplySafeArea(safeArea);
        }
	}
}
