/*
 * Shows a world-space canvas label above a character model with name, rarity stars and an optional
 * 2D portrait. The static factories instantiate the prefab and then either call SetData, which
 * parents the label to the model or its Bip01 bone and creates a rotated helper point, or place it
 * once at a fixed height. Update follows that helper point every frame, so labels made by
 * CreateLabel, which never gets one, stay where they were put.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterNameLabel : MonoBehaviour
{
    [SerializeField]
    private ComLabel m_ComLabel;

    [SerializeField]
    private ComStar m_ComStar;

    [SerializeField]
    private Transform m_2dParent;

    /// <summary>
    /// Helper child of the character, yawed −30°, created by SetData; Update copies its rotation
    /// and x/z position, and does nothing while it is null.
    /// </summary>
    private Transform m_CharObjStylePointTrans;
    private Transform m_ModelTrans;
    private GameObject character2DImg = null;
    private bool fixPos = false;
    private bool fixRotation = false;
    private Transform posTrans;
    /// <summary>
    /// Character type id, passed to GetKV in Update to raise the label.
    /// </summary>
    public int charid = 0;
    /// <summary>
    /// 创建抽卡展示页面的Label
    /// </summary>
    public static void CreateDrawCardLabel(CharacterData characterData, Transform charObjTrans, bool fixPos, bool fixRotation, Camera camera = null)
    {
        GameObject go = Util3D.CreatePrefabGameObject("UI/CharacterNameLabel", string.Empty);
        go.name = "NameLabel";


        RectTransform panel = go.transform.FindChild("Pnl_Label").GetComponent<RectTransform>();
        panel.localScale = panel.localScale * 0.8f;

        CharacterNameLabel nameLabelCtrl = go.GetComponent<CharacterNameLabel>();
        nameLabelCtrl.charid = (int)characterData.characterType;
        nameLabelCtrl.SetData(characterData, charObjTrans, fixPos, fixRotation,camera);
        // Looked up after SetData; Update reparents the label to it every frame when fixRotation
        // is set, so a scene object named pos must exist.
        nameLabelCtrl.posTrans = GameObject.Find("pos").transform;
    }
    public static CharacterNameLabel CreateLabel(CharacterData characterData, Transform charObjTrans,Camera camera = null)
    {
        GameObject go = Util3D.CreatePrefabGameObject("UI/CharacterNameLabel", string.Empty);
        go.name = "NameLabel";
        RectTransform panel = go.transform.FindChild("Pnl_Label").GetComponent<RectTransform>();
        panel.localScale = panel.localScale * 0.8f;

        CharacterNameLabel nameLabelCtrl = go.GetComponent<CharacterNameLabel>();

        nameLabelCtrl.SetCamera(camera);
        nameLabelCtrl.charid = (int)characterData.characterType;
        nameLabelCtrl.m_ComStar.Set(characterData.rare);
        // Placed once 4.75 units above the model; with no helper point Update leaves it there.
        nameLabelCtrl.transform.position = charObjTrans.transform.position + Vector3.up * 4.75f;
        nameLabelCtrl.transform.localScale = new Vector3(0.02f, 0.02f, 0.02f);
        nameLabelCtrl.m_ComLabel.gameObject.SetActive(false);
        nameLabelCtrl.Set2D(characterData);
        return nameLabelCtrl;
    }

    public void Set2D(CharacterData charData)
    {

        if (Util3D.PrefabExist("HandBookChar2D/HandBookChar2D_" + charData.characterId, string.Empty))
        {

            // Removes any portrait from an earlier call before creating the new one.
            DestroyImmediate(character2DImg);
            character2DImg = Util3D.CreatePrefabGameObject("HandBookChar2D/HandBookChar2D_" + charData.characterId, string.Empty);

            Vector3 originalPos = character2DImg.transform.localPosition;
            Vector3 originalScale = character2DImg.transform.localScale;

            // SetParent keeps the world pose by default, so the prefab's local position and scale
            // are written back afterwards.
            character2DImg.transform.SetParent(m_2dParent);
            character2DImg.transform.localPosition = originalPos;
            character2DImg.transform.localScale = originalScale;

        }
    }

    public void Destroy()
    {
        Util3D.DestroyGameObject(this.gameObject, "UI/CharacterNameLabel");
    }


    public void SetStarColor(Color color)
    {
        m_ComStar.SetColor(color);
        // Expects Set2D to have created the portrait and the prefab to carry an Image.
        character2DImg.GetComponent<Image>().color = color;
    }
    public void SetData(string name, ConstantCharacterRare rare, Transform charObjTrans, bool fixPos, bool fixRotation, Camera camera = null)
    {
        this.fixPos = fixPos;
        this.fixRotation = fixRotation;
        m_ComLabel.SetLabel(name);
        m_ComStar.Set(rare);

        SetCamera(camera);

        if (fixPos)
        {
            m_ModelTrans = charObjTrans;

            // Fixed mode: the label hangs off the model root at a constant local offset, and the
            // negative x scale mirrors the canvas.
            this.transform.parent = m_ModelTrans;
            this.transform.localPosition = new Vector3(0.15f, 3.62f, 0);

            GameObject pointObj = new GameObject("CharObjStylePoint");
            m_CharObjStylePointTrans = pointObj.transform;
            m_CharObjStylePointTrans.parent = charObjTrans;
            m_CharObjStylePointTrans.localPosition = Vector3.zero;
            m_CharObjStylePointTrans.localEulerAngles = new Vector3(0, -30, 0);

            this.transform.localScale = new Vector3(-0.01f, 0.01f, 1.0f);
        }
        else
        {
            // Otherwise it follows the Bip01 bone, looked up directly or under Ctr01, and Update
            // overrides its position.
            m_ModelTrans = charObjTrans.FindChild("Bip01");

            if (m_ModelTrans == null)
            {
                m_ModelTrans = charObjTrans.FindChild("Ctr01/Bip01");
            }

            this.transform.parent = m_ModelTrans;


            GameObject pointObj = new GameObject("CharObjStylePoint");
            m_CharObjStylePointTrans = pointObj.transform;
            m_CharObjStylePointTrans.parent = charObjTrans;
            m_CharObjStylePointTrans.localPosition = Vector3.zero;
            m_CharObjStylePointTrans.localEulerAngles = new Vector3(0, -30, 0);

            this.transform.localScale = new Vector3(-0.015f, 0.015f, 1.0f);
        }
    }
    public void SetData(CharacterData characterData, Transform charObjTrans, bool fixPos, bool fixRotation, Camera camera = null)
    {
        this.SetData(characterData.name, characterData.rare, charObjTrans, fixPos, fixRotation, camera);
    }

    /// <summary>
    /// Requires a Canvas on this object; a null camera falls back to Camera.main.
    /// </summary>
    private void SetCamera(Camera camera)
    {
        Canvas canvas = this.transform.GetComponent<Canvas>();

        canvas.renderMode = RenderMode.WorldSpace;

        if (camera == null)
        {
            canvas.worldCamera = Camera.main;
        }
        else
        {
            canvas.worldCamera = camera;
        }
    }

    void Update()
    {
        if (m_CharObjStylePointTrans != null)
        {
            if (!fixPos)
            {
                var kv = GameApp.GetInstance().GetKV(charid);
                // Height above the bone grows 0.2 per unit of kv past 30, e.g. kv 40 gives 3.5 + 2
                // = 5.5.
                this.transform.position = new Vector3(m_CharObjStylePointTrans.position.x, m_ModelTrans.position.y, m_CharObjStylePointTrans.position.z) + Vector3.up * (3.5f+ (kv-30) * 0.2f);
            }
            if (!fixRotation)
            {
                this.transform.rotation = m_CharObjStylePointTrans.rotation;
            }
            // Reparented every frame, keeping the world pose, while fixRotation is set.
            if (fixRotation )
            {
                this.transform.parent = posTrans;
            }
        }
    }
}
