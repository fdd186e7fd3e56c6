using UnityEngine;

/// <summary>
/// Fades the renderer's alpha after a delay. Reads the material color under propertyName and writes it
/// back under propertyName.
/// </summary>
public class AlphaFadeOut : MonoBehaviour {
    public string propertyName;
    
    protected float startTime;
    public float speed=1;
    public float delay=1;
	// Use this for initialization
	void Start () {
        startTime = Time.time;
	}

    // Update is called once per frame
    void Update()
    {
        // The delay is counted from Start, not from enabling.
        if ((Time.time -startTime)> delay)
        {
            float dt= Time.deltaTime;
            Color c = this.GetComponent<Renderer>().material.GetColor(propertyName);
            // Alpha drops by speed per second, so speed 1 takes alpha from 1 to 0 in one second.
            c.a -= speed * dt;
            this.GetComponent<Renderer>().material.SetColor(propertyName, c);
        }
    }
}
