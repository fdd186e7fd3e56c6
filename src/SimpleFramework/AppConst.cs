using System;
using System.Security.Cryptography;
using System.Text;

namespace SimpleFramework
{
    /// <summary>
    /// Settings of the framework and the device. Asset bundles stay off (UsePackaging false): assets
    /// load through Resources. The review flag picks the review or the official servers.
    /// </summary>
    public class AppConst
    {
        public static bool UsePackaging = false;

        /// <summary>
        /// Folder of the downloaded art bundles under persistentDataPath (the bundle download
        /// unpacks into "assTest").
        /// </summary>
        public static string ArtResourceUrl = "/assTest/";

        public static string AppPlatformName = "android";

        public static string OSP = "android";

        public static string OSVer = "6.0";

        public static string LoginLocFileName = string.Empty;

        private static bool m_IsReviewServer = false;

        private static string m_DeviceId = null;

        public static bool IsReviewServer
        {
            get { return m_IsReviewServer; }
        }

        /// <summary>
        /// The same id on every run on this machine.
        /// </summary>
        public static string DeviceId
        {
            get
            {
                if (m_DeviceId == null)
                {
                    byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    m_DeviceId = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return m_DeviceId;
            }
        }

        public static void SetToOfficialServer()
        {
            m_IsReviewServer = false;
        }

        public static void SetToReviewServer()
        {
            m_IsReviewServer = true;
        }
    }
}
