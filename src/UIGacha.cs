/*
 * Drives the gacha screen on top of UIDrawCardBase. The Refresh coroutine turns a list of
 * GachaData banners into banner icons, skips banners that can no longer be played, and marks the
 * initially selected one. Selecting a banner stores it in m_CurrentSelectedGacha and calls
 * RefreshCurrentGachaPanel, which fills either the character/item offer panel or the ticket panel.
 * Play buttons wired in Start go through _ComfirmPlay, which checks currency and asks for
 * confirmation before onTapPlay. RefreshAfterBuy and RefreshBanner bring the offers and the banner
 * list up to date after a draw.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Libra.Unity.UI;
using Drarador.Unity.UI;

/// <summary>
/// Gacha view whose shared state is m_CurrentSelectedGacha; the rule panel, the play buttons and
/// the refresh methods all read the banner it holds.
/// </summary>
public class UIGacha : UIDrawCardBase
{
    [Header("Common")]
    [SerializeField]
    private UnityEngine.UI.Text m_TxtName;
    [SerializeField]
    private UnityEngine.UI.Text m_TxtLevel;
    [SerializeField]
    private UnityEngine.UI.Image m_ImgExp;
    [SerializeField]
    private UnityEngine.UI.Text m_TxtBattlePoint;
    [SerializeField]
    private GameObject m_ObjLabelCharacter;
    [SerializeField]
    private GameObject m_ObjLabelItem;
    [SerializeField]
    private GameObject m_ObjLabelTicket;
    [SerializeField]
    private ComIconLayoutGroup m_CharacterLayoutGroup;
    [SerializeField]
    private ComIconLayoutGroup m_ItemLayoutGroup;
    [SerializeField]
    private ComIconLayoutGroup m_TicketLayoutGroup;
    [SerializeField]
    private GameObject m_ObjCharacterAndItemPanel;
    [SerializeField]
    private GameObject m_ObjTicketPanel;
    [SerializeField]
    private GameObject m_ObjGachaPanel;
    [SerializeField]
    private GameObject m_ObjRulePanel;

    [Header("Character&Item")]
    [SerializeField]
    private UnityEngine.UI.Text m_TxtPlay1;
    [SerializeField]
    private UnityEngine.UI.Text m_TxtPlay10;
    [SerializeField]
    private UnityEngine.UI.Text m_TxtPlayStep;
    [SerializeField]
    private UnityEngine.UI.Text m_TxtStepInfo;
    [SerializeField]
    private ComGachaPlay m_ComPlay1;
    [SerializeField]
    private ComGachaPlay m_ComPlay10;
    [SerializeField]
    private ComGachaPlay m_ComPlaySpecial;
    [SerializeField]
    private ComGachaPlay m_ComPlayStepup;
    [SerializeField]
    private ComIconLayoutGroup m_DetailLayoutGroup;
    [SerializeField]
    private ScrollRectHorizontalSnap m_ScrollRectHorizontalSnap;
    [SerializeField]
    private LayoutGroupUGUI m_PointLayout;
    [SerializeField]
    private Button m_BtnGotoToRule;

    [Header("Ticket")]
    [SerializeField]
    private ComIconLayoutGroup m_TicketListLayoutGroup;
    [SerializeField]
    private GameObject m_ObjNoTicketPanel;
    [SerializeField]
    private GameObject m_ObjHasTicketPanel;

    [Header("Rule")]
    [SerializeField]
    private Button m_BtnGoToGacha;
    [SerializeField]
    private ComIconLayoutGroup m_RateLayoutGroup;
    [SerializeField]
    private UnityEngine.UI.Text m_Txt5Rate;
    [SerializeField]
    private UnityEngine.UI.Text m_Txt4Rate;
    [SerializeField]
    private UnityEngine.UI.Text m_Txt3Rate;
    [SerializeField]
    private UnityEngine.UI.Text m_Txt5Rate4Up;
    [SerializeField]
    private UnityEngine.UI.Text m_Txt4Rate4Up;
    [SerializeField]
    private RichText m_Txt4Rate4UpTitleLabel;
    [SerializeField]
    private GameObject m_Rate4UpTitlePanel;
    [SerializeField]
    private GameObject m_Rate4UpPanel;

    [Header("Legacy")]
    [SerializeField]
    private GameObject m_ObjUI;

    /// <summary>
    /// Holds one page-indicator toggle per detail entry of the current banner. It is rebuilt on
    /// every character/item refresh and indexed by the snap scroller's page index.
    /// </summary>
    private List<Toggle> m_PointToggleList;

    /// <summary>
    /// Is null until a banner icon is selected or RefreshBanner picks one.
    /// RefreshCurrentGachaPanel, RefreshAfterBuy, the rule button and the play buttons dereference
    /// it without a check, so a banner must be selected first.
    /// </summary>
    private GachaData m_CurrentSelectedGacha;

    /// <summary>
    /// These default to no-op lambdas, so the icon views can invoke them even when no handler has
    /// been assigned.
    /// </summary>
    public UnityEngine.Events.UnityAction<CharacterData/**/> onTapDetail = _ => { };
    public UnityEngine.Events.UnityAction<NormalItemData/**/> onUseTicket = _ => { };

    /// <summary>
    /// Each assignment adds another listener to the escape button rather than replacing the earlier
    /// one, so assigning twice makes both handlers run.
    /// </summary>
    public UnityEngine.Events.UnityAction onTapEsc
    {
        set
        {
            m_BtnEsc.onClick.AddListener(value);
        }
    }

    /// <summary>
    /// Shows the panel for the current banner's type: character/item banners get detail pages, page
    /// dots and play offers, and ticket banners get the owned-ticket list. A banner of any other
    /// type leaves both panels untouched.
    /// </summary>
    public void RefreshCurrentGachaPanel()
    {
        var gachaData = m_CurrentSelectedGacha;

        if (gachaData.gachaType == GachaData.GachaType.CharacterAndItems)
        {
            m_ObjCharacterAndItemPanel.SetActive(true);
            m_ObjTicketPanel.SetActive(false);

            var detailList = gachaData.gachaDetailList;
            var detailViewList = new List<IconView>();
            foreach (var item in detailList)
            {
                var detailView = new LegendGachaDetailIcon(item);
                detailView.onTapDetail = onTapDetail;
                detailViewList.Add(detailView);
            }
            m_DetailLayoutGroup.SetIconData(detailViewList);
            m_DetailLayoutGroup.Build();

            // The dots are recreated to match the detail count, so their count always equals the
            // number of swipe pages built just above.
            m_PointLayout.ClearAllItems();
            m_PointToggleList = new List<Toggle>();
            for (int i = 0; i < detailList.Count; ++i)
            {
                var obj = m_PointLayout.CreateItem();
                var toggle = obj.GetComponent<Toggle>();
                m_PointToggleList.Add(toggle);
            }

            // The scroller reports the page it snapped to, and this turns on the matching dot. The
            // toggles are expected to sit in a group so that only one dot stays on.
            m_ScrollRectHorizontalSnap.onSwipeIndex = index => m_PointToggleList[index].isOn = true;

            // A newly selected banner always starts on its first page. The dot is set by hand
            // because jumping only when the index is nonzero may not fire onSwipeIndex.
            if (m_ScrollRectHorizontalSnap.Index != 0)
            {
                m_ScrollRectHorizontalSnap.GotoIndex(0);
            }
            if (m_PointToggleList.Count > 0)
            {
                m_PointToggleList[0].isOn = true;
            }

            m_ComPlay1.Refresh(gachaData.gachaPlay1);
            m_ComPlay10.Refresh(gachaData.gachaPlay10);
            m_ComPlaySpecial.Refresh(gachaData.gachaPlaySpecial);
            // Step-up offers cycle through the step array using the play count stored on step 0.
            // For example, 3 steps with 7 plays gives 7 % 3 = 1, so the second step is offered.
            if (gachaData.m_GachaPlayStep != null)
            {
                int count = gachaData.m_GachaPlayStep[0].GetPlayTimes();
                count = count % gachaData.m_GachaPlayStep.Length;
                m_ComPlayStepup.Refresh(gachaData.m_GachaPlayStep[count]);
            }
            else
            {
                m_ComPlayStepup.Refresh(null);
            }
        }
        else if (gachaData.gachaType == GachaData.GachaType.GachaTicket)
        {
            m_ObjCharacterAndItemPanel.SetActive(false);
            m_ObjTicketPanel.SetActive(true);

            // The ticket panel lists the tickets the player owns, not the banner's own data. With
            // no tickets it shows the empty-state panel instead.
            var ticketList = GameData.GetInstance().GetGachaTickets();
            if (ticketList.Count > 0)
            {
                m_ObjNoTicketPanel.SetActive(false);
                m_ObjHasTicketPanel.SetActive(true);

                var ticketViewList = new List<IconView>();
                foreach (var item in ticketList)
                {
                    var ticketView = new LegendGachaTicketIcon(item);
                    ticketView.onUseTicket = onUseTicket;
                    ticketViewList.Add(ticketView);
                }
                m_TicketListLayoutGroup.SetIconData(ticketViewList);
                m_TicketListLayoutGroup.Build();
            }
            else
            {
                m_ObjNoTicketPanel.SetActive(true);
                m_ObjHasTicketPanel.SetActive(false);
            }
        }
    }
    
    [SerializeField]
    private Image bg_image;
    [SerializeField]
    private GameObject bg_leftImage;
    [SerializeField]
    private GameObject bg_rightImage;
    [SerializeField]
    private GameObject bg_btn_shop;

    /// <summary>
    /// This also hides the rule button and the shop button along with the background art. Refresh
    /// uses it to strip the screen down while the draw-card tutorial runs.
    /// </summary>
    public void SetBgImageVisible(bool bVisible)
    {
        bg_image.enabled = bVisible;
        bg_leftImage.SetActive(bVisible);
        bg_rightImage.SetActive(bVisible);
        m_BtnGotoToRule.gameObject.SetActive(bVisible);
        bg_btn_shop.SetActive(bVisible);
    }
    
    /// <summary>
    /// Re-reads every offer after a draw, since play counts and limits may have changed. When the
    /// offer matches the play type held by m_ComPlayAgain, it also reloads that again-play data and
    /// keeps it hidden.
    /// </summary>
    public void RefreshAfterBuy()
    {
        var gachaData = m_CurrentSelectedGacha;

        // The step index is computed again with the new play count, so after a purchase the next
        // step is shown. For example, with 3 steps the count moves from 1 to 2.
        if (gachaData.m_GachaPlayStep != null)
        {
            int count = gachaData.m_GachaPlayStep[0].GetPlayTimes();
            count = count % gachaData.m_GachaPlayStep.Length;
            m_ComPlayStepup.Refresh(gachaData.m_GachaPlayStep[count]);
            // Only the play type currently loaded in m_ComPlayAgain is refreshed, so a repeat draw
            // uses the updated price and step.
            if (m_ComPlayAgain.GetPlayData().playType == GachaPlayData.PlayType.PlayStep)
            {
                m_ComPlayAgain.Refresh(gachaData.m_GachaPlayStep[count]);
                m_ComPlayAgain.gameObject.SetActive(false);
            }
        }
        else
        {
            m_ComPlayStepup.Refresh(null);
        }
        if (m_ComPlaySpecial != null)
        {
            m_ComPlaySpecial.Refresh(gachaData.gachaPlaySpecial);
            if (m_ComPlayAgain.GetPlayData().playType == GachaPlayData.PlayType.PlaySpecial)
            {
                m_ComPlayAgain.Refresh(gachaData.gachaPlaySpecial);
                m_ComPlayAgain.gameObject.SetActive(false);
            }
        }
        if (m_ComPlay1 != null)
        {
            m_ComPlay1.Refresh(gachaData.gachaPlay1);
            if (m_ComPlayAgain.GetPlayData().playType == GachaPlayData.PlayType.Play1)
            {
                m_ComPlayAgain.Refresh(gachaData.gachaPlay1);
                m_ComPlayAgain.gameObject.SetActive(false);
            }
        }
        if (m_ComPlay10 != null)
        {
            m_ComPlay10.Refresh(gachaData.gachaPlay10);
            if (m_ComPlayAgain.GetPlayData().playType == GachaPlayData.PlayType.Play10)
            {
                m_ComPlayAgain.Refresh(gachaData.gachaPlay10);
                m_ComPlayAgain.gameObject.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Decides whether the banner list must be rebuilt. That happens when the selected banner has
    /// run out or force is set. With no banner selected, only force triggers a rebuild.
    /// </summary>
    public void RefreshBanner(List<GachaData/**/> gachaList, bool force)
    {
        var needToReafhList = false;
        if (m_CurrentSelectedGacha != null)
        {
            if (m_CurrentSelectedGacha.m_GachaPlayStep != null)
            {
                var play = m_CurrentSelectedGacha.m_GachaPlayStep[0];
                // A step-up banner that does not cycle is used up once its play count reaches
                // totalTimes. Cycling step-ups are never treated as used up here.
                if (!play.isCycle && play.GetPlayTimes() >= play.totalTimes)
                {
                    needToReafhList = true;
                    foreach(var item in gachaList)
                    {
                        // The fallback is the first banner that has a single-draw offer and is not
                        // fully out of limit. If no banner matches, the selection stays on the
                        // used-up banner.
                        if (item.gachaPlay1 != null
                            && !item.AllGachaOutOfLimit())
                        {
                            m_CurrentSelectedGacha = item;
                            RefreshCurrentGachaPanel();
                            break;
                        }
                    }
                }
            }
            else
            {
                // Banners without steps need a rebuild once all their offers have hit their
                // limits.
                needToReafhList = m_CurrentSelectedGacha.AllGachaOutOfLimit();
            }
        }

        // The rebuild runs as a coroutine because Refresh waits one frame between clearing and
        // rebuilding each icon group.
        if (needToReafhList || force)
        {
            StartCoroutine(Refresh(gachaList));
        }
    }

    /// <summary>
    /// Rebuilds the banner icon groups and decides which icon starts selected, using
    /// GameData.selectedInitGacha as a position in gachaList. Skipped banners still count toward
    /// that position.
    /// </summary>
    public System.Collections.IEnumerator Refresh(List<GachaData/**/> gachaList)
    {
        // The ticket label and group are shown only while the player owns at least one gacha
        // ticket. This is decided before the banner loop runs.
        var gachaTicketList = GameData.GetInstance().GetGachaTickets();
        if (gachaTicketList.Count > 0)
        {
            m_ObjLabelTicket.gameObject.SetActive(true);
            m_TicketLayoutGroup.gameObject.SetActive(true);
        }
        else
        {
            m_ObjLabelTicket.gameObject.SetActive(false);
            m_TicketLayoutGroup.gameObject.SetActive(false);
        }

        // selectedNO is the banner's position in gachaList, and it advances for every entry,
        // including skipped ones.
        int selectedNO = 0;
        var m_CharacterViewList = new List<IconView>();
        var m_ItemViewList = new List<IconView>();
        var m_TicketViewList = new List<IconView>();

        foreach (var gachaData in gachaList)
        {
            if (gachaData.m_GachaPlayStep != null)
            {
                var play = gachaData.m_GachaPlayStep[0];
                if (!play.isCycle && play.GetPlayTimes() >= play.totalTimes)
                {
                    // If the wanted banner is skipped, the selection moves to the next position.
                    // For example, with selectedInitGacha 0 and banner 0 used up, it becomes 1 and
                    // banner 1 is selected. A run of skipped banners pushes it further each time.
                    if (GameData.GetInstance().selectedInitGacha == selectedNO)
                    {
                        GameData.GetInstance().selectedInitGacha++;
                    }
                    selectedNO++;
                    continue;
                }
            }
            else
            {
                if (gachaData.AllGachaOutOfLimit())
                {
                    Debug.LogError("gachaData.AllGachaOutOfLimit()");
                    if (GameData.GetInstance().selectedInitGacha == selectedNO)
                    {
                        GameData.GetInstance().selectedInitGacha++;
                    }
                    selectedNO++;
                    continue;
                }
            }

            // Picking an icon makes its banner current and redraws the offer panel from it.
            var iconView = new LegendGachaIcon(gachaData);
            iconView.onSelectGacha = data =>
            {
                m_CurrentSelectedGacha = data;
                RefreshCurrentGachaPanel();
            };
            // Only character/item and ticket banners get an icon. A banner of any other type is
            // not listed, but it still counts in selectedNO.
            switch (gachaData.gachaType)
            {
                case GachaData.GachaType.CharacterAndItems:
                    m_CharacterViewList.Add(iconView);
                    break;
                case GachaData.GachaType.GachaTicket:
                    m_TicketViewList.Add(iconView);
                    break;
            }

            // The marked icon starts selected once it is built, which presumably calls
            // onSelectGacha and fills the current panel.
            if (selectedNO == GameData.GetInstance().selectedInitGacha)
            {
                iconView.InitSelectBeforeInit();
            }
            selectedNO++;

        }

        // The requested start position is reset after use, so later rebuilds start on the first
        // banner unless a caller sets it again.
        GameData.GetInstance().selectedInitGacha = 0;

        // Each group is cleared, then one frame passes before the new icons are set and built. A
        // group with no icons keeps its old items, and only its label is hidden.
        if (m_CharacterViewList.Count > 0)
        {
            m_CharacterLayoutGroup.ClearAllItems();
            yield return 0;
            m_ObjLabelCharacter.SetActive(true);
            m_CharacterLayoutGroup.SetIconData(m_CharacterViewList);
            m_CharacterLayoutGroup.Build();
        }
        else
        {
            m_ObjLabelCharacter.SetActive(false);
        }

        if (m_ItemViewList.Count > 0)
        {
            m_ItemLayoutGroup.ClearAllItems();
            yield return 0;
            m_ObjLabelItem.SetActive(true);
            m_ItemLayoutGroup.SetIconData(m_ItemViewList);
            m_ItemLayoutGroup.Build();
        }
        else
        {
            m_ObjLabelItem.SetActive(false);
        }

        // Ticket banners are built even when the player owns no tickets, but the ticket label then
        // stays in the state set at the top.
        if (m_TicketViewList.Count > 0)
        {
            m_TicketLayoutGroup.ClearAllItems();
            yield return 0;
            if (gachaTicketList.Count > 0)
            {
                m_ObjLabelTicket.SetActive(true);
            }
            m_TicketLayoutGroup.SetIconData(m_TicketViewList);
            m_TicketLayoutGroup.Build();
        }
        else
        {
            m_ObjLabelTicket.SetActive(false);
        }
        // During the draw-card tutorial the background, rule button and shop button are hidden
        // after every rebuild.
        if(TutorialManagerHelper.IsTutorialRunning(TutorialType.DrawCard))
        {
            SetBgImageVisible(false);
        }
    }


    /// <summary>
    /// The first screen shows the main UI but hides the back button and the again-play offer until
    /// a draw has happened.
    /// </summary>
    public override void EnableFirstUI()
    {
        base.EnableFirstUI();
        m_ObjUI.SetActive(true);
        m_BtnBack.gameObject.SetActive(false);
        m_ComPlayAgain.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the main UI together with the back button and the again-play offer.
    /// </summary>
    public override void DisableUI()
    {
        base.DisableUI();
        m_ObjUI.SetActive(false);
        m_BtnBack.gameObject.SetActive(false);
        m_ComPlayAgain.gameObject.SetActive(false);
    }

    /// <summary>
    /// After a draw the back button and the again-play offer, which _ComfirmPlay loaded with the
    /// last play, become visible.
    /// </summary>
    public override void EnableDraw1AgainUI()
    {
        base.EnableDraw1AgainUI();
        m_BtnBack.gameObject.SetActive(true);
        m_ComPlayAgain.gameObject.SetActive(true);
    }

    public override void EnableDraw10AgainUI()
    {
        base.EnableDraw10AgainUI();
        m_BtnBack.gameObject.SetActive(true);
        m_ComPlayAgain.gameObject.SetActive(true);
    }

    /// <summary>
    /// This view always draws with coins, and the shop button starts hidden until
    /// SetBgImageVisible(true) is called.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        coinDraw = true;
        bg_btn_shop.SetActive(false);
    }

    /// <summary>
    /// Sorts the list in place, in descending order of a rank key, with ties broken by higher rate
    /// first. It compares every pair and swaps when the later entry ranks higher. Note that the
    /// names are crossed: rareI and rateI describe index j.
    /// </summary>
    protected void SortRateList(List<GachaRateData> rateDataList)
    {
        for (int i = 0; i < rateDataList.Count - 1; i++)
        {
            for (int j = i + 1; j < rateDataList.Count; j++)
            {
                int rareI = 0;
                int rareJ = 0;
                float rateI = rateDataList[j].rate;
                float rateJ = rateDataList[i].rate;
                if (rateDataList[j].character != null)
                {
                    // The character key is rare*100 + 101, plus 5 for Deity or 4 for Human. With
                    // rare cast to 3, a Deity scores 406, which beats an item of rare 4 at 400.
                    rareI = (int)rateDataList[j].character.rare * 100 + 101;
                    if (rateDataList[j].character.race == CharacterRace.Deity)
                    {
                        rareI += 5;
                    }
                    if (rateDataList[j].character.race == CharacterRace.Human)
                    {
                        rareI += 4;
                    }
                }
                // If an entry has both a character and an item, the item key overwrites the
                // character key. An entry with neither scores 0 and sinks to the end.
                if (rateDataList[j].item != null)
                {
                    rareI = (int)rateDataList[j].item.rare * 100;
                }

                if (rateDataList[i].character != null)
                {
                    rareJ = (int)rateDataList[i].character.rare * 100 + 101;
                    if (rateDataList[i].character.race == CharacterRace.Deity)
                    {
                        rareJ += 5;
                    }
                    if (rateDataList[i].character.race == CharacterRace.Human)
                    {
                        rareJ += 4;
                    }
                }
                if (rateDataList[i].item != null)
                {
                    rareJ = (int)rateDataList[i].item.rare * 100;
                }

                if ((rareI > rareJ) || (rareI == rareJ && rateI > rateJ))
                {
                    GachaRateData temp = rateDataList[i];
                    rateDataList[i] = rateDataList[j];
                    rateDataList[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// Fills the static labels and player summary and wires the button handlers. Handlers read
    /// m_CurrentSelectedGacha when clicked, not when wired.
    /// </summary>
    void Start()
    {
        m_TxtPlay1.text = LocalizationManager.GetInstance().GetString("${UI_SUM_13}",1);
        m_TxtPlay10.text = LocalizationManager.GetInstance().GetString("${UI_SUM_13}", 10);
        m_Txt4Rate4UpTitleLabel.SetRichText(LocalizationManager.GetInstance().GetString("${UI_SUM_30}"));

        m_ObjGachaPanel.SetActive(true);

        m_TxtName.text = GameData.GetInstance().playerName;
        m_TxtLevel.text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}") + GameData.GetInstance().playerLv;
        // The experience bar fills to exp/maxExp, for example 30 of 120 gives 0.25. The float cast
        // avoids integer division.
        m_ImgExp.fillAmount = GameData.GetInstance().playerExp / (float)GameData.GetInstance().playerMaxExp;

        // When no player object is loaded, the battle point is shown empty rather than queried.
        if (GameData.GetInstance().Player == null)
        {
            m_TxtBattlePoint.text = string.Empty;
        }
        else
        {
            m_TxtBattlePoint.text = string.Empty + GameData.GetInstance().GetDefaultFormationBattlePoint();
        }

        //rule logic
        m_BtnGotoToRule.onClick.AddListener(() => 
        {
            // rate5 and rate4 add up the entry rates of the top two rarities, and rate5_4up adds
            // up their rate4Up values. The rates are treated as percentages of 100.
            float rate5 = 0f;
            float rate4 = 0f;
            float rate5_4up = 0f;

            m_ObjRulePanel.SetActive(true);
            m_ObjGachaPanel.SetActive(false);

            var rateViewList = new List<IconView>();
            // By default the banner-wide rate list is used. SortRateList reorders this list in
            // place, so the banner's own list stays sorted afterwards.
            var rateDataList = m_CurrentSelectedGacha.gachaRateList;

            if (m_CurrentSelectedGacha.m_GachaPlayStep != null)
            {
                // Like the offer display, this wraps by the step array length, so the rates match
                // the step offered.
                var times = m_CurrentSelectedGacha.m_GachaPlayStep[0].GetPlayTimes() % m_CurrentSelectedGacha.m_GachaPlayStep.Length;
                rateDataList = m_CurrentSelectedGacha.m_GachaPlayStep[times].gachaRateList;
            }
            SortRateList(rateDataList);

            // Characters count as 5-star when UltraRare and 4-star when SuperRare, and items count
            // as 5-star when Legend and 4-star when Epic. Every entry gets a rate row whatever its
            // rarity.
            foreach (var item in rateDataList)
            {
                if (item.character != null)
                {
                    if (item.character.rare == ConstantCharacterRare.UltraRare)
                    {
                        rate5 += item.rate;
                        rate5_4up += item.rate4Up;
                    }
                    if (item.character.rare == ConstantCharacterRare.SuperRare)
                    {
                        rate4 += item.rate;
                    }
                }
                else if (item.item != null)
                {
                    if (item.item.rare == ConstantItemRare.Legend)
                    {
                        rate5 += item.rate;
                        rate5_4up += item.rate4Up;
                    }
                    if (item.item.rare == ConstantItemRare.Epic)
                    {
                        rate4 += item.rate;
                    }
                }
                rateViewList.Add(new LegendGachaRateIcon(item));
            }
            m_RateLayoutGroup.SetIconData(rateViewList);
            m_RateLayoutGroup.Build();

            m_Txt5Rate.text = rate5.ToString("0.00") + "%";
            m_Txt4Rate.text = rate4.ToString("0.00") + "%";
            // The 3-star share is the remainder, so with rate5 2.5 and rate4 17.5 it shows 80.00%.
            m_Txt3Rate.text = (100f - rate5 - rate4).ToString("0.00") + "%";
            m_Txt5Rate4Up.text = rate5_4up.ToString("0.00") + "%";
            // The guaranteed slot shows the 5-star chance as rate5_4up, and the rest of 100 as the
            // 4-star chance.
            m_Txt4Rate4Up.text = (100f - rate5_4up).ToString("0.00") + "%";
            // The guaranteed-4-star panels are hidden for banners without the guarantee and shown
            // again for the others.
            if (m_CurrentSelectedGacha.gachaPlay10 != null && !m_CurrentSelectedGacha.gachaPlay10.ensure4Star)
            {
                m_Rate4UpTitlePanel.SetActive(false);
                m_Rate4UpPanel.SetActive(false);
            }
            else
            {
                m_Rate4UpTitlePanel.SetActive(true);
                m_Rate4UpPanel.SetActive(true);
            }
        });
        // Returns from the rule panel to the gacha panel. The rate rows are rebuilt each time the
        // rule button is pressed.
        m_BtnGoToGacha.onClick.AddListener(() => 
        {
            m_ObjRulePanel.SetActive(false);
            m_ObjGachaPanel.SetActive(true);
        });

        // Each button passes the current banner's offer of its kind at click time.
        m_ComPlay1.gameObject.GetComponent<Button>().onClick.AddListener(() => _ComfirmPlay(m_CurrentSelectedGacha.gachaPlay1));
        m_ComPlay10.gameObject.GetComponent<Button>().onClick.AddListener(() => _ComfirmPlay(m_CurrentSelectedGacha.gachaPlay10));
        m_ComPlaySpecial.gameObject.GetComponent<Button>().onClick.AddListener(() => _ComfirmPlay(m_CurrentSelectedGacha.gachaPlaySpecial));
        // The step-up button computes the step index the same way as the offer display, so the
        // step played matches the one shown.
        m_ComPlayStepup.gameObject.GetComponent<Button>().onClick.AddListener(() => 
        {
            var count = m_CurrentSelectedGacha.m_GachaPlayStep[0].GetPlayTimes();
            count = count % m_CurrentSelectedGacha.m_GachaPlayStep.Length;
            _ComfirmPlay(m_CurrentSelectedGacha.m_GachaPlayStep[count]);
        });
    }

    /// <summary>
    /// Only confirmed plays that the player can afford reach onTapPlay. Otherwise a message is
    /// shown that depends on which currency the offer needs.
    /// </summary>
    private void _ComfirmPlay(GachaPlayData playData)
    {
        if (_CheckGemEnough(playData))
        {
            // The again-play offer is preloaded with this play and kept hidden until
            // EnableDraw1AgainUI or EnableDraw10AgainUI shows it.
            m_ComPlayAgain.Refresh(playData);
            m_ComPlayAgain.gameObject.SetActive(false);

            if (TutorialManagerHelper.IsTutorialRunning(TutorialType.DrawCard))
            {
                // 教程期间不弹出二次确认弹框
                onTapPlay(playData);
            }
            else
            {
                LegendRoot.GetInstance().PopUserDefinedDialog(new GachaPlayAlertView(playData), (alertDialog, whichButton, dialogId) =>
                {
                    // Only button 1 starts the draw, and the dialog is closed whichever button was
                    // pressed.
                    if (whichButton == 1)
                    {
                        onTapPlay(playData);
                    }
                    alertDialog.Cancel();
                });
            }
        }
        else if (playData.onlyGemPay)
        {
            // Offers that accept only paid gems get their own message. All other shortfalls share
            // the general warning below.
            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${90}"));
        }
        else
        {
            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_5}"));
        }
    }

    /// <summary>
    /// Offers that only accept paid gems are checked against gempay, and all others against gem. A
    /// balance equal to the price counts as enough.
    /// </summary>
    private bool _CheckGemEnough(GachaPlayData gachaPlayData)
    {
        GameData gameData = GameData.GetInstance();
        if (gachaPlayData.onlyGemPay)
        {
            return gameData.gempay >= gachaPlayData.price;
        }
        else
        {
            return gameData.gem >= gachaPlayData.price;
        }
    }
}
