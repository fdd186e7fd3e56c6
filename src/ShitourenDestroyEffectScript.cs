/*
 * Runs a dissolve effect on this object's mesh renderers and can undo it. SetDestroy saves a copy
 * of every material and switches each one to the shader and dissolve textures of a reference
 * material. It then starts Update, which raises the _Amount shader value each frame. SetOriginal
 * puts the saved copies back and stops the animation.
 */
using UnityEngine;

public class ShitourenDestroyEffectScript : MonoBehaviour {
    /// <summary>
    /// Filled by SetDestroy; SetOriginal does nothing until it is set.
    /// </summary>
    private MeshRenderer [] rendererList;
    public float amount = 0f;
    protected bool inited = false;
    protected float speed = 2.0f;
    protected int rendererId = 0;
    /// <summary>
    /// One entry per renderer, in rendererList order, each holding copies of that renderer's
    /// materials.
    /// </summary>
    protected OriginalRenderer[] origRenderers;
	// Use this for initialization
	void Start () {
        
	}

    public void SetDestroy()
    {
        rendererList = gameObject.GetComponents<MeshRenderer>();

        // The reference material comes from the MeshRenderer of the scene object found by that
        // name, which must exist.
        Material destroyMat = GameObject.Find("m").GetComponent<MeshRenderer>().material;
        origRenderers = new OriginalRenderer[rendererList.Length];
        rendererId = 0;
        foreach (Renderer rend in rendererList)
        {
            origRenderers[rendererId] = new OriginalRenderer();

            origRenderers[rendererId].origMaterials = new Material[rend.materials.Length];
            for (int i = 0; i < rend.materials.Length; i++)
            {
                origRenderers[rendererId].origMaterials[i] = new Material(rend.materials[i]);
                rend.materials[i] = new Material(rend.materials[i]);

                // The main texture is read before the shader swap and set again afterwards, so the
                // object keeps its own texture under the dissolve shader.
                Texture texture  = rend.materials[i].mainTexture;
                rend.materials[i].shader = destroyMat.shader;
                rend.materials[i].mainTexture = texture;

                rend.materials[i].SetTexture("_DissolveSrc", destroyMat.GetTexture("_DissolveSrc"));
                rend.materials[i].SetTexture("_DissolveSrcBump", destroyMat.GetTexture("_DissolveSrcBump"));
                rend.materials[i].SetFloat("_Amount", amount);
            }
            rendererId++;
        }

        inited = true;
    }

    public void SetOriginal()
    {
        if (rendererList != null)
        {
            rendererId = 0;
            foreach (Renderer rend in rendererList)
            {
                Material[] mats = rend.materials;
                for (int i = 0; i < mats.Length; i++)
                {
                    // Indexed by rendererId so that each renderer gets back its own saved
                    // materials.
                    mats[i] = origRenderers[rendererId].origMaterials[i];
                    mats[i].shader = origRenderers[rendererId].origMaterials[i].shader;
                }
                rend.materials = mats;
                rendererId++;
            }

            amount = 0f;
            inited = false;
        }
    }

	// Update is called once per frame
	void Update () {
        if (inited)
        {
            // With speed 2 the value rises by deltaTime each frame, so a dissolve from 0 to 1
            // takes about one second.
            amount += Time.deltaTime * 0.5f * speed;

            if (amount >= 1f)
            {
                amount = 1f;
                return;
            }

            foreach (MeshRenderer rend in rendererList)
            {
                for (int i = 0; i < rend.materials.Length; i++)
                {
                    rend.materials[i].SetFloat("_Amount", amount);
                }
            }
        }
	}
}
