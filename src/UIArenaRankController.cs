/*
 * Loads the arena ranking one page at a time for UIArenaRank, either from a per-player local cache
 * when it is fresh or from the server, and answers formation queries for listed rivals. OnCreate
 * sets the prefab, passes itself to the view, loads the current page and registers the two
 * response handlers, which OnDestroy cancels. Pages sent to the server are queued in pendingPages,
 * so each rank response is stored under the page it was asked for. A formation query for a pid
 * marked as an NPC opens locally; any other goes to the server and opens when its response
 * arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using Libra.Unity.UI;
using Libra.Unity;
using g.save;
using g.utils;
using legend.ConstantEnum;
using com.tellaren.legend.net.protocol;
using g.txt;
using g.formula;

public class UIArenaRankController : LIBUnityUIObj<UIArenaRank>
{
    public PArena arena;
    /// <summary>
    /// Zero-based page index, changed by PageTuring and PageTurningStartOrEnd before each load.
    /// </summary>
    public int page;
    /// <summary>
    /// Page numbers waiting for rank responses, matched to responses oldest first.
    /// </summary>
    private Queue<int> pendingPages = new Queue<int>();
    public UIArenaRankController()
    {
        page = 0;
    }
    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Arena/UIArenaRank");
        // Runs before GetData because a cache hit calls RefreshUI at once, which needs the lists
        // that SetController creates.
        UIScript.SetController(this);
        GetData();
        NetworkManager.GetHandler().RegisterResponseReceiver((int)ProtocolConstant.PROTOCOL_ARENA_GET_RANK, OnGetArenaRank);
        NetworkManager.GetHandler().RegisterResponseReceiver((int)ProtocolConstant.PROTOCOL_ARENA_GET_ENEMY_FORMATION, OnGetFormation);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver((int)ProtocolConstant.PROTOCOL_ARENA_GET_RANK, OnGetArenaRank);
        NetworkManager.GetHandler().CancelResponseReceiver((int)ProtocolConstant.PROTOCOL_ARENA_GET_ENEMY_FORMATION, OnGetFormation);
    }

    /// <summary>
    /// The cache key is "ArenaRank" plus the page number, stored per player pid. A cached page is
    /// shown if its version stamp (seconds, times 1000 for milliseconds) is within 600000 ms (ten
    /// minutes) of network time in either direction. Otherwise the page is requested again, sending
    /// the cached version, or version 0 when nothing is cached.
    /// </summary>
    private void GetData()
    {
        GByteBuf gb = null;
        if (SaveDataByKeyValue.GetBytesWithPid("ArenaRank" + page) != null)
        {
            gb = new GByteBuf(SaveDataByKeyValue.GetBytesWithPid("ArenaRank" + page));
            PArena myarena = new PArena();
            myarena.read(gb);

            long versionTimeStamp = myarena.ver;

            Debug.LogError(versionTimeStamp * 1000);
            Debug.LogError(NetworkManager.GetHandler().GetServerTimeStamp());

            System.DateTime versionTime = TimeUtil.CalTimeByStamp(versionTimeStamp * 1000); //添加缓存的排行榜的时间戳（dateTime格式）
            Debug.LogError(versionTime);
            Debug.LogError(TimeUtil.GetNetworkTime());
            Debug.Log(TimeUtil.GetDeltaWithNetWorkTime(versionTime));
            if (System.Math.Abs(TimeUtil.GetDeltaWithNetWorkTime(versionTime)) < 600000L)
            {
                Debug.Log("本地存在");
                Debug.Log(myarena.arenaEnemies.Length);
                Debug.Log(myarena.arenaEnemies[0].name + " " + myarena.arenaEnemies[0].lv + " " + myarena.arenaEnemies[0].ranking);
                arena = myarena;
                UIScript.RefreshUI(page, arena);
            }
            else
            {
                pendingPages.Enqueue(page);
                NetworkManager.GetHandler().SendRequest(new GetArenaRankRequest(myarena.ver, page));
            }
        }
        else
        {
            pendingPages.Enqueue(page);
            NetworkManager.GetHandler().SendRequest(new GetArenaRankRequest(0, page));
        }
    }

    /// <summary>
    /// Moves page by one with no bounds check of its own, then loads through GetData.
    /// </summary>
    public void PageTuring(bool isLeft)
    {
        if (isLeft)
        {
            page--;
        }
        else
        {
            page++;
        }
        GetData();
    }

    /// <summary>
    /// The last page comes from the formula count divided by 7. Example: a count of 100 gives 14
    /// with remainder 2, so page 14. A count of 98 gives exactly 14, so it steps back to page 13,
    /// because a full last page must not be followed by an empty one.
    /// </summary>
    public void PageTurningStartOrEnd(bool isStart)
    {
        if (isStart)
        {
            page = 0;
        }
        else
        {
            page = (int)GFormula.runFormula(ConstantData.Frm_ArenaRankListNum) / 7;
            if ((int)GFormula.runFormula(ConstantData.Frm_ArenaRankListNum) % 7 == 0)
            {
                page--;
            }
        }
        GetData();
    }

    public void OnHandleClose()
    {
        this.Finish();
    }

    /// <summary>
    /// A pid whose first two bytes are zero is treated as an NPC, whose formation opens locally
    /// from the id packed in the pid without a server call.
    /// </summary>
    public void SendGetFormation(sbyte[] target)
    {
        if (target[0] == 0 && target[1] == 0)
        {
            int npcid = GetNpcIdByPid(target);

            PActorContent p = new PActorContent();
            p.npcid = npcid;
            OpenQueryFormation(p);

            return;
        }

        NetworkManager.GetHandler().SendRequest(new GetArenaEnemyFormationRequset(target));
    }

    private int GetNpcIdByPid(sbyte[] b)
    {
        // Reads the first four bytes as a big-endian int; the & 0xFF stops sign extension of
        // negative sbytes. Example: {0,0,1,2} gives 258.
        return ((b[3] & 0xFF) | ((b[2] & 0xFF) << 8) | ((b[1] & 0xFF) << 16) | ((b[0] & 0xFF) << 24));
    }

    LogicArenaQueryRankFormation logicArenaQueryRankFormation;
    private void OpenQueryFormation(PActorContent actorContent)
    {
        logicArenaQueryRankFormation = new LogicArenaQueryRankFormation(actorContent);
        LegendRoot.GetInstance().ActiveObj(logicArenaQueryRankFormation);
    }

    /// <summary>
    /// Opens the formation view straight from the content in the server's response.
    /// </summary>
    private void OnGetFormation(LResponse response)
    {
        GetArenaEnemyFormationResponse r = response as GetArenaEnemyFormationResponse;

        OpenQueryFormation(r.PActorContent);
    }

    private void OnGetArenaRank(LResponse resopnse)
    {
        GetArenaRankResponse r = resopnse as GetArenaRankResponse;
        // Dequeued before the null check, so a null response still uses up its page's slot in the
        // queue; with an empty queue the current page is used.
        int requestPage = pendingPages.Count > 0 ? pendingPages.Dequeue() : page;
        if (r.Arena == null)
        {
            Debug.LogError("null");
            return;
        }
        Debug.Log(r.Arena);
        Debug.Log(TimeUtil.CalTimeByStamp(r.Arena.ver * 1000));
        GByteBuf gb = new GByteBuf();
        r.Arena.write(gb);
        // The response is cached under the page it was requested for and is shown only if that
        // page is still the current one.
        SaveDataByKeyValue.SetBytesWithPid("ArenaRank" + requestPage, gb.GetBytes());
        if (requestPage == page)
        {
            arena = r.Arena;
            UIScript.RefreshUI(page, arena);
        }
    }

}
