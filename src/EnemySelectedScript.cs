using System;
using UnityEngine;

//è¢«ç¹å»é
public class EnemySelectedScript : MonoBehaviour
{
	Material[] mat;
	Shader[] oriShader;
    /// <summary>
    /// The outline shader is looked up at construction time, when the component is created.
    /// </summary>
    static String shadername = "Outlined/Silhouetted Bumped Diffuse";
    Shader shader = Shader.Find(shadername);
	
	public void Init(bool isEnemy) {
    }
	
	void Update() {
	}
	
	public void OnReleased() {
	}
	
	public void OnSelected(bool isEnemy) {
	}
}
