using System;
using UnityEngine;

//è¢«ç¹å»é
public class EnemySelectedScript : MonoBehaviour
{
	Material[] mat;
	Shader[] oriShader;
    /// <summary>
    /// The outline shader is looked up in Awake, when the component is loaded.
    /// </summary>
    static String shadername = "Outlined/Silhouetted Bumped Diffuse";
    Shader shader;
	
	void Awake() {
		shader = Shader.Find(shadername);
	}
	
	public void Init(bool isEnemy) {
    }
	
	void Update() {
	}
	
	public void OnReleased() {
	}
	
	public void OnSelected(bool isEnemy) {
	}
}
