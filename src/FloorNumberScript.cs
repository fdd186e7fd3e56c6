using UnityEngine;

/// <summary>
/// Carries no state or logic of its own.
/// </summary>
public class FloorNumberScript : MonoBehaviour {
    public FloorNumberScript() {

    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
