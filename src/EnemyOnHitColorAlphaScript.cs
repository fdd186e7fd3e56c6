/*
 * Flashes a character red on hit and fades it back. Init saves each material's original shader,
 * render queue and color, then OnHit switches the materials to the SW2A/CharacterColor shader at
 * alpha 1. Update lowers the alpha to zero over 0.6 seconds and then restores the saved shader and
 * color.
 */
using System;
using System.Linq;
using UnityEngine;

//éäººåä¸­ææµéæåè¿å¥çè´¨é¢è²åï¼åä»¥æ¶é´éåç
public class EnemyOnHitColorAlphaScript : MonoBehaviour
{
	Material[] mat;
	Shader shader;
	Shader[] oriShader;
	int[] oriRenderQueue;
    Color[] oriColor;
	
	float currentOnhitColorAlpha = 0.1f;
	
	public void Init()
    {
        if (shader == null) {
            shader = Shader.Find("SW2A/CharacterColor");
        }
        mat = gameObject.GetComponent<Renderer>().materials;
        if (oriShader == null) {
            oriShader = new Shader[mat.Length];
        }
        if (oriRenderQueue == null) {
            oriRenderQueue = new int[mat.Length];
        }
        if (oriColor == null) {
            oriColor = new Color[mat.Length];
        }
        // Materials already on the flash shader are skipped, so a repeated Init during a flash
        // keeps the first saved originals.
        for (int i = 0; i < mat.Length; i++) {
            if (mat[i].shader.name!= "SW2A/CharacterColor") {
                    oriShader[i] = mat[i].shader;
                    oriRenderQueue[i] = mat[i].renderQueue;
                if (mat[i].HasProperty("_Color")) {
                        oriColor[i] = mat[i].GetColor("_Color");
                    }
            }
        }
        OnHit();
    }
	
	void Update() {
        if (currentOnhitColorAlpha > 0) {
            // Falls by 1/0.6 per second: at 30 fps that is about 0.056 per frame, reaching 0 after
            // about 18 frames.
            currentOnhitColorAlpha -= (1 * Time.deltaTime) / 0.6f;
            currentOnhitColorAlpha = Mathf.Clamp(currentOnhitColorAlpha, 0, 1);
            SetColor(new Color(1, 0, 0, currentOnhitColorAlpha));
        }

        if ((currentOnhitColorAlpha==0) && IsAlreadyChange()) {
            for (int i = 0; i < mat.Length; i++) {
                    // The current queue is carried across the swap back to the original shader.
                    var newRenderQueue = mat[i].renderQueue;
                    mat[i].shader = oriShader[i];
                    mat[i].SetColor("_Color", oriColor[i]);
                    mat[i].renderQueue = newRenderQueue;
            }
        }
    }
	
	public void OnHit() {
		for (int i=0; i<mat.Length; i++) {
            if (NoNeedChange(mat[i])) {
				continue;
			}
			// The queue is saved and reapplied because assigning a shader can reset it to the
			// shader's default.
			var renderQueue = mat[i].renderQueue;
			mat[i].shader = shader;
                mat[i].renderQueue = renderQueue;
        }
        currentOnhitColorAlpha = 1;
		SetColor(new Color(1, 0, 0, currentOnhitColorAlpha));
	}

    bool IsAlreadyChange()
    {
        // Only the first material decides whether the flash shader is in place.
        return (mat != null)
            && (mat.Length != 0)
            && ((mat[0].shader.name == "SW2A/CharacterColor") || (NoNeedChange(mat[0])));
    }

    //æ¹ååpixelçé¢è²
    void SetColor(Color color)
	{
		if (IsAlreadyChange ()) {
			for (int i = 0; i < mat.Length; i++) {
                mat [i].SetColor("_Color", color);
			}
		}
	}
	
	//æ¯å¦éè¦ææã
    bool NoNeedChange(Material mat)
    {
        // Materials whose name contains foliya_f keep their own shader.
        return mat.name.Contains("foliya_f");
    }
}
