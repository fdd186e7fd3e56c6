/*
 * Holds one character shown on a UI, with an optional floating name label, plus an optional 2D
 * image from a prefab. Set3D starts Build3D, which waits until the UI root has a positive scale.
 * Build3D then creates the model through CharacterFactory3D, places and layers it, and applies any
 * color stored earlier by SetColor. Destroy3D returns the model to the factory and clears both
 * references.
 */
#region

using System.Collections;
using System.Collections.Generic;
using static g.txt.TXTFactory;
using legend.battle.logic;
using com.tellaren.legend.net.protocol;
using UnityEngine;

#endregion

public class ComCharacter3D : MonoBehaviour
{
    private CharacterNameLabel m_NameLabel;
    private GameObject m_Character3D;
    private Color m_TargetColor;
    private bool m_SetColor;
    private int m_CharacterId;
    private GameObject character2DImg;
    private static string[] TextureNameInShader =
    {
        "_MainTex",
        "_BumpMap",
        "_Mask",
        "_texBase",
        "_texLightmap",
        "_tex2",
        "_DetailTex",
        "_Tex",
        "_Ramp"
    };

    public GameObject Get3D()
    {
        return m_Character3D;
    }

    public void Destroy3D()
    {
        if (m_Character3D != null)
        {
            CharacterFactory3D.GetInstance().DestroyCharacterBattleObject(m_Character3D, (CharacterType) m_CharacterId);
        }

        m_Character3D = null;

        if (m_NameLabel != null)
        {
            m_NameLabel.Destroy();
        }

        m_NameLabel = null;
    }

    /// <summary>
    /// The color is remembered even when no model exists yet, so Build3D applies it once the model
    /// is built. Reading renderer.materials gives each renderer its own material instances.
    /// </summary>
    public void SetColor(Color color)
    {
        m_SetColor = true;
        m_TargetColor = color;
        if (m_Character3D != null)
        {
            Renderer[] rs = m_Character3D.GetComponentsInChildren<Renderer>();
            foreach (var renderer in rs)
            {
                foreach (var m in renderer.materials)
                {
                    m.SetColor("_Color", color);
                    m.SetColor("_TintColor", color);
                    m.SetColor("_SpecColor", color);
                }
            }
        }

        if (m_NameLabel != null)
        {
            m_NameLabel.SetStarColor(color);
        }
    }

    public void Set2D(CharacterData charData, Transform parent)
    {
        // The coroutine runs on LegendRoot rather than this component, so disabling this object
        // does not stop it.
        LegendRoot.GetInstance().StartCoroutine(Build2D(charData, parent));
    }

    private IEnumerator Build2D(CharacterData charData,Transform parent)
    {
        yield return 0;
        // Nothing happens when no prefab exists for this character id. Otherwise the previous
        // image is destroyed before the new one is made.
        if (Util3D.PrefabExist("HandBookChar2D/HandBookChar2D_" + charData.characterId, string.Empty))
        {
            GameObject.DestroyImmediate(character2DImg);
            character2DImg = Util3D.CreatePrefabGameObject("HandBookChar2D/HandBookChar2D_" + charData.characterId, string.Empty);
            // The prefab's local position and scale are saved before reparenting and restored
            // after. This keeps its authored layout under the new parent.
            Vector3 oriPos = character2DImg.transform.localPosition;
            Vector3 oriScale = character2DImg.transform.localScale;
            character2DImg.transform.SetParent(parent);
            character2DImg.transform.localPosition = oriPos;
            character2DImg.transform.localScale = oriScale;
            ComTapObject comTap = ComTapObject.SetupTouch(character2DImg.gameObject, false);

            comTap.onTap = delegate (GameObject go)
            {
                // Taps are switched off while the opened 2D view is alive and switched back on
                // when it is destroyed. This stops a second view from opening.
                comTap.ModifyTouchEventTapEnable(false);
                LogicCharacter2D obj = new LogicCharacter2D(character2DImg);
                LegendRoot.GetInstance().ActiveObj(obj);
                obj.onObjDestroy = delegate ()
                {
                    comTap.ModifyTouchEventTapEnable(true);
                };
            };
        }
    }

    public void Set3D(PCharacter character, bool enableShadow = true, string layerName = "", bool enableStar = false,
        Camera camera = null)
    {
        // The view angle comes from the angle table, keyed by the id cast to short. The overload
        // below takes an explicit angle instead.
        var angle = AngleReader.GetInstance().GetAngle((short) character.characterId);
        StartCoroutine(Build3D(character.characterId, angle, enableShadow, layerName, enableStar, camera));
    }

    public void Set3D(CharacterData charData, bool enableShadow = true, string layerName = "", bool enableStar = false,
        Camera camera = null)
    {
        var angle = AngleReader.GetInstance().GetAngle((short) charData.characterId);
        StartCoroutine(Build3D(charData.characterId, angle, enableShadow, layerName, enableStar, camera));
    }

    public void Set3D(CharacterData charData, float angle, bool enableShadow = true, string layerName = "", bool enableStar = false,
        Camera camera = null)
    {
        StartCoroutine(Build3D(charData.characterId, angle, enableShadow, layerName, enableStar, camera));
    }

    private IEnumerator Build3D(int characterId, float angle, bool enableShadow, string layerName, bool enableStar = false, Camera camera = null)
    {
        // Waits while the UI root is scaled to zero or below on either axis. Only after that is
        // the model created and placed under this transform.
        while (base.transform.root.localScale.x <= 0 || base.transform.root.localScale.y <= 0)
        {
            yield return 0;
        }
        m_CharacterId = characterId;
        TXTcharacter txtCharacter = CharacterReader.GetInstance().GetTable(characterId);
        m_Character3D = CharacterFactory3D.GetInstance().CreateCharacterBattleObject((CharacterType) characterId);

        if (m_Character3D != null)
        {
            m_Character3D.transform.SetParent(transform);
            m_Character3D.transform.localPosition = Vector3.zero;
            m_Character3D.transform.localEulerAngles = new Vector3(0f, angle, 0f);
            m_Character3D.transform.localScale = Vector3.one;
            // The name label is created one frame after the model is placed. With enableStar, the
            // label is built for the table id at level 1, and the model itself is hidden.
            yield return 0;
            if (enableStar)
            {
                CharacterData characterData = new CharacterData(txtCharacter.id,(short)1,CharacterOwnership.Self,0);
                m_NameLabel = CharacterNameLabel.CreateLabel(characterData ,m_Character3D.transform,camera);
                m_Character3D.SetActive(false);
            }

            Transform shadowTrans = m_Character3D.transform.FindChild("Shadow");
            if (shadowTrans != null)
            {
                shadowTrans.gameObject.SetActive(enableShadow);
            }

            if (string.IsNullOrEmpty(layerName))
            {
                layerName = "Default";
            }

            Transform[] trans = m_Character3D.GetComponentsInChildren<Transform>();
            foreach (var t in trans)
            {
                // Every descendant is moved to the named layer, or to "Default" when none is
                // given, so cameras that cull by layer see the whole model.
                t.gameObject.layer = LayerMask.NameToLayer(layerName);
            }

            if (m_SetColor)
            {
                SetColor(m_TargetColor);
            }
        }
    }
}
