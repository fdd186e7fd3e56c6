using System;
using UnityEngine;
using Libra;
using System.Collections.Generic;

public class HyperLinkProcessor
{
        public static void Process (string url)
        {
                if (url.Contains ("http")) {
                        // goto link
                        Application.OpenURL (url);
                } else if (url.Contains ("legend")) {
                        string internalLegendSchema = url.Replace ("legend://", string.Empty);
                        // Branches using Equals need the path to match exactly, while those using
                        // Contains accept a trailing "/id" segment; "gacha" matches any path
                        // containing that word.
                        if (internalLegendSchema.Contains ("gacha")) {
                                // goto gacha page
                                // legend://gacha/xxx
                                string[] split = internalLegendSchema.Split ('/');
                                if (split.Length > 1) {
                                        int gachaIndex = 1;
                                        Int32.TryParse (split [1], out gachaIndex);
                                        GameData.GetInstance ().selectedInitGacha = gachaIndex - 1;
                                }
                                // Without an id segment, the gacha page opens with the existing
                                // selection unchanged.
                                LegendRoot.GetInstance ().GotoGacha ();
                        } else if (internalLegendSchema.Equals ("eventDungeon")) {
                                // goto event dungeon
                                LegendRoot.GetInstance ().ActiveObj (new LogicDungeonActivityMainPanel ());
                        } else if (internalLegendSchema.Equals ("announcement")) {
                                // goto announcement
                                LegendRoot.GetInstance ().ActiveObj (new LogicAnnouncementList ());
                        } else if (internalLegendSchema.Contains ("announcementDetail")) {
                                // legend://announcementDetail/xxx
                                string[] split = internalLegendSchema.Split ('/');
                                if (split.Length > 1) {
                                        int selectID = 1;
                                        Int32.TryParse (split [1], out selectID);
                                        selectID--;
                                        List<AnnouncementData> adl = GameData.GetInstance ().GetAnnouncementDataList ();
                                        LegendRoot.GetInstance ().ActiveObj (new LogicAnnouncement (adl [selectID]));
                                }
                        } else if (internalLegendSchema.Equals ("store")) {
                                // goto store
                                LogicUIStoreList lusl = new LogicUIStoreList ();
                                LegendRoot.GetInstance ().ActiveObj (lusl);
                        }else if(internalLegendSchema.Contains("storeDetail")){
                            string[] split = internalLegendSchema.Split('/');
                            if(split.Length > 1){
                                int selectID = 1;
                                Int32.TryParse(split[1],out selectID);
                                selectID--;
                                var sl = new LogicUIStoreList();
                                // Uses the same 1-based to 0-based conversion as announcements;
                                // the store list is told which entry to open before it is
                                // activated.
                                sl.SetPreOpen(selectID,true);
                                LegendRoot.GetInstance().ActiveObj(sl);
                            }
                            
                        }else if(internalLegendSchema.Equals("activity")){
                            LegendRoot.GetInstance().ActiveObj(new LogicUIActivity());
                        }
                }
        }
}
