/*
 * Applies a shader-driven screen effect to this camera's output, in the editor as well as in play
 * mode. The material is built from curShader the first time it is used and destroyed on disable.
 * Each rendered frame copies the source image through the material, then feeds it the current time
 * and the vortex settings.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraVortex : MonoBehaviour
{
    public Shader curShader;
    /// <summary>
    /// Created by the material property. HideAndDontSave keeps it out of the scene and stops Unity
    /// from unloading it on its own, so OnDisable destroys it.
    /// </summary>
    private Material curMaterial;

    #region test params
    public float grayScaleAmount = 1.0f;
    public float vortexTime = 1f;
    public float vortexAngle = 10f;
    #endregion test params

    public Material material
    {
        get
        {
            if(curMaterial == null)
            {
                curMaterial = new Material(curShader);
                // _StartTime is set only once, when the material is created, while _NowTime is
                // refreshed every frame in OnRenderImage.
                curMaterial.SetFloat("_StartTime", Time.time);

                Debug.LogError(Time.time);

                curMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return curMaterial;
        }
    }

    // Use this for initialization
    void Start ()
    {
        if(!SystemInfo.supportsImageEffects)
        {
            enabled = false;
            return;
        }
        if(curShader != null)
        {
            if(!curShader.isSupported)
                enabled = false;
        }
    }
	
	void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
    {
        if(curShader != null)
        {
            Graphics.Blit(sourceTexture, destTexture, material);
            // These values are set after the Blit above, so they reach the shader on the next
            // frame's Blit.
            material.SetFloat("_NowTime", Time.time);
            material.SetFloat("_RotateSpeed", vortexAngle);
            material.SetFloat("_RotateTime", vortexTime);
        }
        else
        {
            Graphics.Blit(sourceTexture, destTexture);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        grayScaleAmount = Mathf.Clamp(grayScaleAmount, 0f, 1f);
    }

    void OnDisable()
    {
        if(curMaterial != null)
        {
            DestroyImmediate(curMaterial);
        }
    }
}
