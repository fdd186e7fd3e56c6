/*
 * Provides a lazily created, scene-persistent MonoBehaviour that fronts a pluggable
 * INetworkProcess and routes its responses to registered callbacks. GetHandler creates a
 * GameObject named Network with a NetworkProccess on first use and returns that instance
 * afterwards. Connecting, sending and time queries are forwarded to the process given to
 * SetNetworkProcess. Until a process is set they do nothing, and the time queries return 0. Each
 * Update pops at most one response and calls the receivers registered under its ResponseID.
 */
using Libra;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Libra.Unity
{
    public class NetworkManager
    {
        public interface INetworkHandler
        {
            void SetNetworkProcess(INetworkProcess process);
            void StartToConnect();
            void CloseConection();
            void SendRequest(LRequest request);
            long GetServerTimeStamp();
            int GetOffsetMillisecond();
            void RegisterResponseReceiver(short responseID, UnityAction<LResponse> onReceive);
            void CancelResponseReceiver(short responseID, UnityAction<LResponse> onReceive);
            void RegisterResponseReceiver(ushort responseID, UnityAction<LResponse> onReceive);
            void CancelResponseReceiver(ushort responseID, UnityAction<LResponse> onReceive);
        }

        /// <summary>
        /// Cached instance shared by every GetHandler caller.
        /// </summary>
        private static NetworkProccess k_NetworkProcess;

        public static INetworkHandler GetHandler()
        {
            // Unity's overloaded null check also treats a destroyed component as null, so a new
            // Network object is created if the old one was destroyed.
            if (k_NetworkProcess == null)
            {
                GameObject networkProcessParent = new GameObject();
                networkProcessParent.name = "Network";

                k_NetworkProcess = networkProcessParent.AddComponent<NetworkProccess>();
            }

            return k_NetworkProcess;
        }
    }

    class NetworkProccess : MonoBehaviour, NetworkManager.INetworkHandler
    {
        private INetworkProcess m_Process;
        /// <summary>
        /// Maps a response ID to its receivers in registration order; an entry exists only while
        /// its list is non-empty.
        /// </summary>
        private Dictionary<short, List<UnityAction<LResponse>>> m_RespReceiverDic = new Dictionary<short, List<UnityAction<LResponse>>>();

        public void SetNetworkProcess(INetworkProcess process)
        {
            this.m_Process = process;
        }

        public void StartToConnect()
        {
            if (m_Process != null)
            {
                m_Process.OnStartToConnect();
            }
        }

        public void CloseConection()
        {
            if (m_Process != null)
            {
                m_Process.OnCloseConnection();
            }
        }

        public void SendRequest(LRequest request)
        {
            if (m_Process != null)
            {
                m_Process.OnSendRequest(request);
            }
        }

        public long GetServerTimeStamp()
        {
            if (m_Process != null)
            {
                return m_Process.OnGetServerTimeStamp();
            }
            return 0;
        }

        public int GetOffsetMillisecond()
        {
            if (m_Process != null)
            {
                return m_Process.OnGetOffsetMillisecond();
            }
            return 0;
        }

        public void RegisterResponseReceiver(short responseID, UnityAction<LResponse> voidDelegate)
        {
            // Creates the list on first registration and skips a delegate that is already listed,
            // so registering the same callback twice still calls it once per response.
            if (!m_RespReceiverDic.ContainsKey(responseID))
                m_RespReceiverDic.Add(responseID, new List<UnityAction<LResponse>>());
            if (!m_RespReceiverDic[responseID].Contains(voidDelegate))
                m_RespReceiverDic[responseID].Add(voidDelegate);
        }

        public void RegisterResponseReceiver(ushort responseID, UnityAction<LResponse> voidDelegate)
        {
            // The ushort overloads reinterpret the ID as short, so in the default unchecked
            // context 65535 maps to -1 and shares receivers with short ID -1.
            RegisterResponseReceiver((short)responseID, voidDelegate);
        }

        public void CancelResponseReceiver(ushort responseID, UnityAction<LResponse> voidDelegate)
        {
            CancelResponseReceiver((short)responseID, voidDelegate);
        }

        public void CancelResponseReceiver(short responseID, UnityAction<LResponse> voidDelegate)
        {
            if (m_RespReceiverDic.ContainsKey(responseID))
            {
                if (m_RespReceiverDic[responseID].Contains(voidDelegate))
                    m_RespReceiverDic[responseID].Remove(voidDelegate);
                // Drops the ID entry once its last receiver is removed, so the dictionary holds no
                // empty lists.
                if (m_RespReceiverDic[responseID].Count == 0)
                    m_RespReceiverDic.Remove(responseID);
            }
        }

        void Awake()
        {
            // Keeps the Network object, and with it every registration, across scene loads.
            DontDestroyOnLoad(this.gameObject);
        }

        void Update()
        {
            if (m_Process != null)
            {
                // Only one response is popped per frame, so a burst of N queued responses takes N
                // frames to deliver.
                LResponse response = m_Process.PopResponse();
                if (response != null)
                {
                    // A popped response whose ID has no receivers is not delivered anywhere.
                    if (m_RespReceiverDic.ContainsKey(response.ResponseID))
                    {
                        // Iterates over a copy so a receiver can register or cancel receivers for
                        // this ID during the callback without breaking the enumeration.
                        foreach (UnityAction<LResponse> voidDelegate in new List<UnityAction<LResponse>>(m_RespReceiverDic[response.ResponseID]))
                            voidDelegate(response);
                    }
                }
            }
        }

        void OnDestroy()
        {

        }
    }
}
