/*
 * Hosts one main IconView and any number of keyed sub views on a UI Graphic whose own alpha is
 * zeroed, and calls OnUpdate on each of them every frame. Until an instance has been built,
 * SetupIcon and AddSubView only stage views in temporary fields and queue the instance in a static
 * list. BuildIcon drains that list in order, applies each staged view and marks the instance
 * built. After that, the same calls apply views at once.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

namespace Libra.Unity.UI
{
    public class ComIcon : Graphic
    {
        /// <summary>
        /// The queue is shared by all instances, and the flag is true while BuildIcon drains it, so
        /// nested SetupIcon calls append to the queue and do not start a second drain.
        /// </summary>
        private static bool k_IsBuildIconStart = false;
        private static List<ComIcon> k_BuildIconList = new List<ComIcon>();

        /// <summary>
        /// Once true, SetupIcon, AddSubView and RemoveSubView act on live views instead of the
        /// staged ones.
        /// </summary>
        private bool m_IsIconBuildFinsh;

        private IconView m_CurrentIconView;
        private IconView m_TmpViewForBuild;

        private Dictionary<string, IconView> m_SubViewDic = new Dictionary<string, IconView>();
        private Dictionary<string, IconView> m_TmpSubViewDicForBuild = new Dictionary<string, IconView>();
        public static bool IsBuildIconFinish { get { return !k_IsBuildIconStart; } }

        public void AddSubView(string key, IconView subView)
        {
            if (m_IsIconBuildFinsh)
            {
                SetSubIcon(key, subView);
            }
            else
            {
                // While staging, the first view added for a key wins and later duplicates are
                // ignored; after the build, SetSubIcon replaces them.
                if (!m_TmpSubViewDicForBuild.ContainsKey(key))
                    m_TmpSubViewDicForBuild.Add(key, subView);
            }
        }

        public bool HasSubView(string key)
        {
            if (m_SubViewDic.ContainsKey(key))
            {
                return true;
            }
            return false;
        }

        public void RemoveSubView(string key)
        {
            if (m_IsIconBuildFinsh)
            {
                if (m_SubViewDic.ContainsKey(key))
                {
                    m_SubViewDic[key].OnDestroy();
                    m_SubViewDic.Remove(key);
                }
            }
            else
            {
                if (m_TmpSubViewDicForBuild.ContainsKey(key))
                {
                    m_TmpSubViewDicForBuild.Remove(key);
                }
            }
        }

        /// <summary>
        /// Only built sub views get OnDestroy; staged ones are simply dropped.
        /// </summary>
        public void ClearSubView()
        {
            foreach (var item in m_SubViewDic)
            {
                item.Value.OnDestroy();
            }
            m_SubViewDic.Clear();
            m_TmpSubViewDicForBuild.Clear();
        }

        public void SetupIcon(IconView iconView)
        {
            if (m_IsIconBuildFinsh)
            {
                SetIcon(iconView);
            }
            else
            {
                m_TmpViewForBuild = iconView;
                // An inactive object is not queued here; Start queues it when it first becomes
                // active.
                if (gameObject.activeInHierarchy)
                {
                    k_BuildIconList.Add(this);
                    if (!k_IsBuildIconStart)
                    {
                        BuildIcon();
                    }
                }
            }

        }

        public void ClearIcon()
        {
            if (m_CurrentIconView != null)
            {
                m_CurrentIconView.OnDestroy();
            }
            m_CurrentIconView = null;

            ClearSubView();
        }

        protected virtual void Awake()
        {
            var sr = GetComponent<CanvasRenderer>();
            if (sr == null)
            {
                gameObject.AddComponent<CanvasRenderer>();
            }
            // The host Graphic stays invisible, and only the views' children draw.
            color = new Color(color.r, color.g, color.b, 0);
        }

        protected virtual void Start()
        {
            if (!m_IsIconBuildFinsh)
            {
                // The Contains check stops a second queue entry when SetupIcon has already queued
                // this instance.
                if (!k_BuildIconList.Contains(this))
                    k_BuildIconList.Add(this);

                if (!k_IsBuildIconStart && k_BuildIconList.Count > 0)
                {
                    BuildIcon();
                }
            }
        }

        protected virtual void OnDestroy()
        {
            if (k_BuildIconList.Contains(this))
            {
                k_BuildIconList.Remove(this);
                // When the last queued icon is destroyed, the flag is cleared so later icons can
                // start a new drain.
                if (k_BuildIconList.Count == 0)
                {
                    k_IsBuildIconStart = false;
                }
            }
        }

        protected virtual void Update()
        {
            if (m_CurrentIconView != null)
                m_CurrentIconView.OnUpdate();
            foreach (var item in m_SubViewDic)
            {
                item.Value.OnUpdate();
            }
        }

        private void SetIcon(IconView iconView)
        {
            // A null view is ignored and the current view stays.
            if (iconView != null)
            {
                if (m_CurrentIconView != null)
                {
                    if (m_CurrentIconView == null || iconView == null || !object.Equals(m_CurrentIconView.GetType(), iconView.GetType()))
                    {
                        // A view of a different type destroys the current view and all sub views;
                        // a view of the same type replaces it without OnDestroy.
                        ClearIcon();
                    }
                }
                m_CurrentIconView = iconView;
                m_CurrentIconView.SetupComIcon(this);
            }
        }

        private void SetSubIcon(string key, IconView iconView)
        {
            if (m_SubViewDic.ContainsKey(key))
            {
                // The old view gets OnDestroy only when the new one has a different type.
                if (!m_SubViewDic[key].GetType().Equals(iconView.GetType()))
                    m_SubViewDic[key].OnDestroy();
                m_SubViewDic[key] = iconView;
            }
            else
            {
                m_SubViewDic.Add(key, iconView);
            }
            m_SubViewDic[key].SetupComIcon(this);
        }

        private void BuildIcon()
        {
            k_IsBuildIconStart = true;
            // Icons queued while this loop runs are taken in the same pass. An icon whose staged
            // view is null is still marked built.
            while (k_BuildIconList.Count > 0)
            {
                ComIcon icon = k_BuildIconList[0];
                icon.SetIcon(icon.m_TmpViewForBuild);
                foreach (var item in icon.m_TmpSubViewDicForBuild)
                {
                    icon.SetSubIcon(item.Key, item.Value);
                }
                icon.m_IsIconBuildFinsh = true;
                k_BuildIconList.RemoveAt(0);
            }
            k_IsBuildIconStart = false;
        }
    }
}
