/*
 * Fills a character detail panel from one CharacterData and exposes its action buttons to callers.
 * Refresh writes the icon, the labels and the star rank. For each of seven stats it shows the
 * ability value, the character's own value and the bonus beyond it. It also decides which action
 * buttons and hint images are shown. The onTap properties only attach handlers, so the owning
 * screen wires actions once and calls Refresh whenever the shown character changes.
 */
using Libra;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

public class UICharacterEDUMain : BaseUGUI
{
   
    [SerializeField] private ComIcon m_ComAvatar;
    [SerializeField] private ComLabel m_ComPlus;
    [SerializeField] private ComLabel m_ComRace;
    [SerializeField] private Image m_ImgRace;
    [SerializeField] private ComLabel m_ComAtkType;
    [SerializeField] private Image m_ImgAtkType;
    [SerializeField] private ComName m_ComNickName;
    [SerializeField] private ComExp m_CharExp;
    [SerializeField] private ComStar m_ComStar;
    [SerializeField] private Text m_TxtMaxLv;
    [SerializeField] private ComAbility m_ComHp;
    [SerializeField] private Text m_TxtSelfHp;
    [SerializeField] private Text m_TxtHpInc;
    [SerializeField] private ComAbility m_ComMp;
    [SerializeField] private Text m_TxtSelfMp;
    [SerializeField] private Text m_TxtMpInc;
    [SerializeField] private ComAbility m_ComStr;
    [SerializeField] private Text m_TxtSelfStr;
    [SerializeField] private Text m_TxtStrInc;
    [SerializeField] private ComAbility m_ComDef;
    [SerializeField] private Text m_TxtSelfDef;
    [SerializeField] private Text m_TxtDefInc;
    [SerializeField] private ComAbility m_ComInt;
    [SerializeField] private Text m_TxtSelfInt;
    [SerializeField] private Text m_TxtIntInc;
    [SerializeField] private ComAbility m_ComRes;
    [SerializeField] private Text m_TxtSelfRes;
    [SerializeField] private Text m_TxtResInc;
    [SerializeField] private ComAbility m_ComSep;
    [SerializeField] private Text m_TxtSelfSep;
    [SerializeField] private Text m_TxtSepInc;
    [SerializeField] private Button m_BtnPlusUp;
    [SerializeField] private Button m_BtnEnchantUp;
    [SerializeField] private Button m_BtnEvolve;
    [SerializeField] private Button m_BtnLevelUp;
    [SerializeField] private Button m_BtnLock;
    [SerializeField] private GameObject m_ImgLockSign;
    [SerializeField] private GameObject m_ImgDisableLevelUp;
    [SerializeField] private GameObject m_ImgDisableEnchantUp;
    [SerializeField] private GameObject m_ImgDisableEvolve;
    [SerializeField] private GameObject m_ImgDisablePlusUp;
    [SerializeField] private GameObject m_GoEvolveEnableEffect;

    /// <summary>
    /// This property is write-only, and each assignment adds another listener instead of replacing
    /// the earlier ones, so assigning twice runs both handlers.
    /// </summary>
    public UnityEngine.Events.UnityAction onTapLevelUp
    {
        set
        {
            this.m_BtnLevelUp.onClick.AddListener(value);
        }
    }
    
    public UnityEngine.Events.UnityAction onTapEvolve
    {
        set
        {
            this.m_BtnEvolve.onClick.AddListener(value);
        }
    }
	
	public UnityEngine.Events.UnityAction onTapEnchantUp
    {
        set
        {
            this.m_BtnEnchantUp.onClick.AddListener(value);
        }
    }

    public UnityEngine.Events.UnityAction onTapPlusUp
    {
        set
        {
            this.m_BtnPlusUp.onClick.AddListener(value);
        }
    }

    public UnityEngine.Events.UnityAction onTapLock
    {
        set
        {
            this.m_BtnLock.onClick.AddListener(value);
        }
    }
    
    /// <summary>
    /// Keeps no reference to charData; every call rewrites the whole panel from the given
    /// character.
    /// </summary>
    public void Refresh( CharacterData charData )
    {   
    	this.m_ComAvatar.SetupIcon( LegendCharIcon.Create( charData, true ) );

		// Shows the plus value in brackets, e.g. plus 3 shows "(+3)".
		this.m_ComPlus.SetLabel( "(+" + charData.plus + ")" );
		this.m_ComRace.SetLabel( charData.raceTxt );
		PNGs.SetImage( this.m_ImgRace, charData.raceSpriteName, true );
		this.m_ComAtkType.SetLabel( charData.atkTypeTxt );
		PNGs.SetImage( this.m_ImgAtkType, charData.atkTypeSpriteName, true );
		this.m_ImgRace.SetNativeSize();
		this.m_ComNickName.Set( charData );
		this.m_CharExp.SetCharacter( charData );
		this.m_ComStar.Set( charData.rare );

		this.m_TxtMaxLv.text = string.Empty + charData.maxlv;
		// Each stat shows its own value and the difference from its total, e.g. maxhp 1200 with
		// selfMaxhp 1000 shows 1000 and 200.
		this.m_ComHp.Set( charData.abilityHp );
		this.m_TxtSelfHp.text = string.Empty + charData.selfMaxhp;
		this.m_TxtHpInc.text = string.Empty + (charData.maxhp - charData.selfMaxhp);
		this.m_ComMp.Set( charData.abilityMp );
		this.m_TxtSelfMp.text = string.Empty + charData.selfMaxmp;
		this.m_TxtMpInc.text = string.Empty + (charData.maxmp - charData.selfMaxmp);
		this.m_ComStr.Set( charData.abilityStr );
		this.m_TxtSelfStr.text = string.Empty + charData.selfStr;
		this.m_TxtStrInc.text = string.Empty + (charData.str - charData.selfStr);
		this.m_ComDef.Set( charData.abilityDef );
		this.m_TxtSelfDef.text = string.Empty + charData.selfDef;
		this.m_TxtDefInc.text = string.Empty + (charData.def - charData.selfDef);
		this.m_ComInt.Set( charData.abilityInt );
		this.m_TxtSelfInt.text = string.Empty + charData.selfInt;
		this.m_TxtIntInc.text = string.Empty + (charData.inte - charData.selfInt);
		this.m_ComRes.Set( charData.abilityRes );
		this.m_TxtSelfRes.text = string.Empty + charData.selfRes;
		this.m_TxtResInc.text = string.Empty + (charData.res - charData.selfRes);
		// The Sep widgets display the spd fields.
		this.m_ComSep.Set( charData.abilitySpd );
		this.m_TxtSelfSep.text = string.Empty + charData.selfSpd;
		this.m_TxtSepInc.text = string.Empty + (charData.spd - charData.selfSpd);

		// The Evolve button and its disabled image depend on evolvedCharacter in opposite ways, so
		// exactly one of them shows; the enable effect needs both an evolved form and
		// isReachLvToPlus.
		CharacterData evolvedCharacter = charData.evolvedCharacter;
		this.m_BtnEvolve.gameObject.SetActive( evolvedCharacter != null );
		this.m_ImgDisableEvolve.SetActive( evolvedCharacter == null );
		this.m_GoEvolveEnableEffect.SetActive( evolvedCharacter != null && charData.isReachLvToPlus );

        //加+是否激活Tip
		this.m_BtnPlusUp.gameObject.SetActive( true );
        this.m_ImgDisablePlusUp.SetActive( false );

        //升级是否激活Tip
        this.m_ImgDisableLevelUp.SetActive(false);
        this.m_BtnLevelUp.gameObject.SetActive(true);


        //升阶是否激活Tip
		this.m_ImgDisableEnchantUp.SetActive( false );
		// As with plus-up and level-up above, the enchant-up button stays shown and its hint stays
		// hidden, whatever charData holds.
		this.m_BtnEnchantUp.gameObject.SetActive( true );

        // The lock sign follows charData.locked, while the lock button itself is never hidden
        // here.
        this.m_ImgLockSign.SetActive( charData.locked );
		

    }
}
