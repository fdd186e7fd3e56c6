/*
 * Plays a summon reveal for a drawn character. The model is parked at startPos for delayTime, then
 * a rarity-dependent sound and circle effect play. Afterwards, the model is moved under
 * positionTrans. Start swaps each skinned material to a dissolve shader taken from a scene object
 * named "m", then sets inited. Update then drives _Amount from 1 down to 0, and Start waits for
 * that before playing the attack animation and restoring the saved material copies. SpeedUp
 * shortens the delay, the effect wait and the dissolve.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds copies of one renderer's materials, taken before the dissolve swap, so they can be put
/// back afterwards.
/// </summary>
public class OriginalRenderer
{
    public Material[] origMaterials;
}

/// <summary>
/// 角色抽卡效果脚本
/// </summary>
public class CharacterDrawCardEffectScript : MonoBehaviour
{
    SkinnedMeshRenderer[] rendererList;

    public Vector3 pos;

    protected bool inited;
    public bool tendraws = false;

    public Transform positionTrans;

    protected OriginalRenderer[] origRenderers;
    public int rare;//稀有品质
    /// <summary>
    /// Dissolve progress. It runs from 1 down to 0 in Update once inited is set.
    /// </summary>
    protected float amount = 1f;
    public float delayTime = 2.5f;
    protected float speed = 2;

    public Vector3 upPos = Vector3.zero;

    private GameObject obj;
    public bool isPlaySound = true;
    protected float effectHeight = 0;

    /// <summary>
    /// Indexed by rare - 1 and clamped to the last entry. For example, rare 7 gives index 6, which
    /// becomes 4, the gold circle.
    /// </summary>
    protected string[] effectNames = new string[] 
    { 
        "Level_zhaohuanzhen_02", "Level_zhaohuanzhen_02_green", 
        "Level_zhaohuanzhen_02_blue", "Level_zhaohuanzhen_02_purple",
        "Level_zhaohuanzhen_02_gold"
    };

    /// <summary>
    /// The model waits out the delay at this position, y = -100, before it is moved to
    /// positionTrans.
    /// </summary>
    public Vector3 startPos = new Vector3(0, -100f, 0);

    public void SetEffectName(string[] effectNames)
    {
        this.effectNames = effectNames;
    }
    public void SetEffectHeight(float height)
    {
        effectHeight = height;
    }

    void OnDestroy()
    {
        if (obj != null)
        {
            GameObject.DestroyImmediate(obj);
        }
    }

    IEnumerator Start()
    {
        transform.position = startPos;

        float startTime = Time.time;

        // delayTime is reread each frame, so a SpeedUp call during this wait ends it on the next
        // frame.
        while (Time.time - startTime < delayTime)
        {
            yield return 0;
        }

        if (isPlaySound)
        {
            // Rarity 4 and above plays a different reveal sound.
            if (rare >= 4)
            {
                AudioManager.GetInstance().PlaySound("Audio/UISFX/ME12");
            }
            else
            {
                AudioManager.GetInstance().PlaySound("Audio/UISFX/ME2");
            }            
        }
        
        if (effectNames != null)
        {
            int index = rare - 1;
            if (index >= effectNames.Length)
            {
                index = effectNames.Length - 1;
            }
            string effectName = "VFX_effect/" + effectNames[index];            

            obj = Util3D.CreatePrefabGameObject(effectName, string.Empty);
            // The summon circle is offset upward by effectHeight and parented to positionTrans.
            // OnDestroy destroys it immediately.
            obj.transform.position = positionTrans.position + Vector3.up * effectHeight;
            obj.transform.parent = positionTrans;

            startTime = Time.time;
            // Waits up to 0.5 s for the circle, but breaks early once SpeedUp has raised speed
            // above 2.
            while (Time.time - startTime < 0.5f)
            {
                if (speed > 2)
                {
                    break;
                }
                yield return 0;
            }
        }
        transform.position = positionTrans.position + upPos;
        transform.parent = positionTrans;
        rendererList = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();

        // Requires an active scene object named "m" with a MeshRenderer. Its material supplies the
        // dissolve shader and its two dissolve textures.
        Material m = GameObject.Find("m").GetComponent<MeshRenderer>().material;
        origRenderers = new OriginalRenderer[rendererList.Length];
        int rendererId = 0;
        foreach (Renderer r in rendererList)
        {
            origRenderers[rendererId] = new OriginalRenderer();
            origRenderers[rendererId].origMaterials = new Material[r.materials.Length];
            for (int i = 0; i < r.materials.Length; i++)
            {
                // The copy is saved before any shader change, so the restore below returns the
                // original look.
                origRenderers[rendererId].origMaterials[i] = new Material(r.materials[i]);

                // Materials with these shaders keep their original shader and never dissolve,
                // though a copy is still saved.
                if (r.materials[i].shader.name == "iPhone/AlphaBlend" || r.materials[i].shader.name == "Transparent/Diffuse" || r.materials[i].shader.name == "Advanced/Scroll_2Layers")
                {
                    continue;
                }

                bool setColor = false;
                if (r.materials[i].shader.name == "Freyr/AlphaTest-Specular" || r.materials[i].shader.name == "Specular")
                {
                    setColor = true;
                }

                // Works on a fresh material instance so that the shader swap does not touch the
                // copy saved above.
                r.materials[i] = new Material(r.materials[i]);

                Texture t = r.materials[i].mainTexture;
                r.materials[i].shader = m.shader;
                r.materials[i].mainTexture = t;
                r.materials[i].SetTexture("_DissolveSrc", m.GetTexture("_DissolveSrc"));
                r.materials[i].SetTexture("_DissolveSrcBump", m.GetTexture("_DissolveSrcBump"));
                if (setColor)
                    r.materials[i].SetColor("_Color", Color.white);
            }
            rendererId++;
        }

        inited = true;


        // Update clamps amount to exactly 0, which ends this wait.
        while (amount > 0)
        {
            yield return 0;
        }

        Animator ani = gameObject.GetComponent<Animator>();
        if (ani != null)
        {
            ani.CrossFade("attack01", 0.1f);
        }

        rendererId = 0;
        foreach (Renderer r in rendererList)
        {
            Material[] mats = r.materials;
            for (int i = 0; i < mats.Length; i++)
            {
                // Puts back the saved copies, not the original material objects.
                mats[i] = origRenderers[rendererId].origMaterials[i];
                mats[i].shader = origRenderers[rendererId].origMaterials[i].shader;
            }
            r.materials = mats;
            rendererId++;
        }
    }

    void Update()
    {
        if (tendraws)
        {
            // Faces the camera, keeps only yaw and roll, then turns 30 degrees about the up axis.
            gameObject.transform.LookAt(Camera.main.transform);
            
            gameObject.transform.rotation = Quaternion.Euler(0, gameObject.transform.eulerAngles.y, gameObject.transform.eulerAngles.z);
            gameObject.transform.Rotate(Vector3.up, 30f);            
        }

       if (inited)
        {
             // At the default speed of 2, amount drops by 1 per second, so the dissolve takes 1 s.
             // After SpeedUp sets speed to 5, it takes 0.4 s.
             amount -= Time.deltaTime * 0.5f * speed;
            if (amount <= 0)
            {
                amount = 0;
                return;
            }

            foreach (SkinnedMeshRenderer r in rendererList)
            {
                for (int i = 0; i < r.materials.Length; i++)
                {
                    r.materials[i].SetFloat("_Amount", amount);
                }
            }
        }
    }

    /// <summary>
    /// Skips the remaining start delay and speeds up both the effect wait and the dissolve.
    /// </summary>
    public void SpeedUp()
    {
        delayTime = 0;
        speed = 5;
    }
}
