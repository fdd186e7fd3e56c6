/*
 * Shows the character manual filtered by element. Each element toggle, when switched on, builds a
 * new list of the manual entries whose element matches and passes it to the book page to redraw.
 * The "all" toggle passes the whole manual instead. The manual is fetched once in Awake and every
 * handler reuses that same reference. All listeners are attached before the "all" toggle is turned
 * on, so the first page is drawn the same way a user tap would draw it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIHandbook : MonoBehaviour
{
    [SerializeField]
    private Button m_BtnEsc;

    /// <summary>
    /// Page that redraws from whatever list a toggle handler passes to Refresh.
    /// </summary>
    [SerializeField]
    private ComBookPage m_ComBookPage;

    /// <summary>
    /// 全属性包含的Toggle.
    /// </summary>
    [SerializeField]
    private Toggle m_TglTypeAll;

    /// <summary>
    /// 火 属性包含的Toggle.
    /// </summary>
    [SerializeField]
    private Toggle m_TglTypeFire;

    /// <summary>
    /// 水 属性包含的Toggle.
    /// </summary>
    [SerializeField]
    private Toggle m_TglTypeWater;

    /// <summary>
    /// 风 属性包含的Toggle.
    /// </summary>
    [SerializeField]
    private Toggle m_TglTypeAir;

    /// <summary>
    ///  土属性包含的Toggle.
    /// </summary>
    [SerializeField]
    private Toggle m_TglTypeEarth;

    /// <summary>
    /// 光属性包含的Toggle.
    /// </summary>
    [SerializeField]
    private Toggle m_TglTypeLight;

    /// <summary>
    /// 黑暗属性包含的Toggle.
    /// </summary>
    [SerializeField]
    private Toggle m_TglTypeDarkness;

    /// <summary>
    /// Write-only property. Each assignment adds another click listener rather than replacing the
    /// previous one, so assigning twice makes a tap run both actions.
    /// </summary>
    public UnityAction onTapEsc
    {
        set { m_BtnEsc.onClick.AddListener(value); }
    }

    void Awake()
    {
        // Fetched once here and captured by every handler below; each filter walks this same
        // collection.
        var tableDataAll = GameData.GetInstance().GetCharacterManual();

        // Every handler acts only when its toggle turns on; a toggle turning off is ignored, so
        // only the newly chosen filter refreshes the page.
        m_TglTypeAll.onValueChanged.AddListener(isOn =>
        {
            if (isOn)
            {
                m_ComBookPage.Refresh(tableDataAll);
            }
        });

        m_TglTypeFire.onValueChanged.AddListener(isOn =>
        {
            if (isOn)
            {
                // A fresh list is built on each switch-on, keeping the manual's order; if no entry
                // is fire, the page is refreshed with an empty list.
                var tableDataFire = new System.Collections.Generic.List<CharacterData>();

                foreach (var tableData in tableDataAll)
                {
                    if (tableData.element == CharacterElement.FIRE)
                    {
                        tableDataFire.Add(tableData);
                    }
                }

                m_ComBookPage.Refresh(tableDataFire);
            }
        });

        // Same filtering as the fire handler, matching WATER.
        m_TglTypeWater.onValueChanged.AddListener(isOn =>
        {
            if (isOn)
            {
                var tableDataWater = new System.Collections.Generic.List<CharacterData>();

                foreach (var tableData in tableDataAll)
                {
                    if (tableData.element == CharacterElement.WATER)
                    {
                        tableDataWater.Add(tableData);
                    }
                }

                m_ComBookPage.Refresh(tableDataWater);
            }
        });

        m_TglTypeAir.onValueChanged.AddListener(isOn =>
        {
            if (isOn)
            {
                var tableDataAir = new System.Collections.Generic.List<CharacterData>();

                foreach (var tableData in tableDataAll)
                {
                    if (tableData.element == CharacterElement.AIR)
                    {
                        tableDataAir.Add(tableData);
                    }
                }

                m_ComBookPage.Refresh(tableDataAir);
            }
        });

        m_TglTypeEarth.onValueChanged.AddListener(isOn =>
        {
            if (isOn)
            {
                var tableDataEarth = new System.Collections.Generic.List<CharacterData>();

                foreach (var tableData in tableDataAll)
                {
                    if (tableData.element == CharacterElement.EARTH)
                    {
                        tableDataEarth.Add(tableData);
                    }
                }

                m_ComBookPage.Refresh(tableDataEarth);
            }
        });

        m_TglTypeLight.onValueChanged.AddListener(isOn =>
        {
            if (isOn)
            {
                var tableDataLight = new System.Collections.Generic.List<CharacterData>();

                foreach (var tableData in tableDataAll)
                {
                    if (tableData.element == CharacterElement.LIGHT)
                    {
                        tableDataLight.Add(tableData);
                    }
                }

                m_ComBookPage.Refresh(tableDataLight);
            }
        });

        // Same filtering again, for DARKNESS entries.
        m_TglTypeDarkness.onValueChanged.AddListener(isOn =>
        {
            if (isOn)
            {
                var tableDataDarkness = new System.Collections.Generic.List<CharacterData>();

                foreach (var tableData in tableDataAll)
                {
                    if (tableData.element == CharacterElement.DARKNESS)
                    {
                        tableDataDarkness.Add(tableData);
                    }
                }

                m_ComBookPage.Refresh(tableDataDarkness);
            }
        });

        // Unity's Toggle fires onValueChanged only when the value actually changes. If this toggle
        // starts off, setting it here draws the full manual through the handler above. If it is
        // already on in the scene, no refresh happens at this point.
        m_TglTypeAll.isOn = true;
    }
}
