/*
 * Collects facts about the local machine from DNS and the socket layer: the logon user, machine
 * name, fully qualified host name and IPv4 addresses, plus the local address used to reach a given
 * destination. Any failure in a lookup is rethrown as NetInformationException, which carries a
 * fixed message and the original exception as its inner exception. Results come back as a
 * HostInformationType record, a comma-joined string or a single address string. The methods are
 * static, share no state and need no call order.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Network
{
	/// <summary>
	/// ネットワーク情報の取得に関するクラス
	/// </summary>
	public static class NetInformation
	{
		#region 定数
		/// <summary>
		/// エラーメッセージ用の定数（IPアドレスの取得している際に例外が発生した場合）
		/// </summary>
		private const string ErrorMessageGetIP = "IPアドレスの取得において、例外が発生しました。";

        /// <summary>
        /// エラーメッセージ用の定数（送信先IPアドレスの送信元IPアドレスを取得している際に例外が発生した場合）
        /// </summary>
        private const string ErrorMessageGetSrcIp = "送信元IPアドレスの取得において、例外が発生しました。";
		#endregion

        #region Publicメソッド
        /// <summary>
        /// パソコン情報を返す
        /// </summary>
        /// <returns>パソコン情報</returns>
        public static HostInformationType GetHostInformation()
        {
            HostInformationType hostInformation = new HostInformationType();

            hostInformation.CurrentUser = Environment.UserName;
            hostInformation.HostName = Environment.MachineName;

            IPHostEntry host;

            try
            {
                // Resolving the machine's own name gives both the full host name stored as FQDN
                // and the address list.
                host = Dns.GetHostEntry(Dns.GetHostName());
            }
            catch (Exception exc)
            {
                throw new NetInformationException(ErrorMessageGetIP, exc);
            }

            hostInformation.FQDN = host.HostName;

            List<string> listIp = new List<string>();

            for (int i = 0; i < host.AddressList.Length; i++)
            { 
                // Only IPv4 entries are kept and IPv6 ones are skipped, so IpAddress can end up as
                // an empty array.
                if (host.AddressList[i].AddressFamily == AddressFamily.InterNetwork)
                {
                    listIp.Add(host.AddressList[i].ToString());
                }
            }

            hostInformation.IpAddress = new string[listIp.Count];

            // The array keeps the order in which DNS returned the addresses.
            hostInformation.IpAddress = listIp.ToArray();

            return hostInformation;
        }

        /// <summary>
        /// IPアドレスを返す
        /// </summary>
        /// <returns>IPアドレス</returns>
        public static string GetIPAddress()
        {
            StringBuilder strIpAddress = new StringBuilder("");

            IPHostEntry host;

            try
            {
                host = Dns.GetHostEntry(Dns.GetHostName());
            }
            catch (Exception exc)
            {
                throw new NetInformationException(ErrorMessageGetIP, exc);
            }

            for (int i = 0; i < host.AddressList.Length; i++)
            {
                if (host.AddressList[i].AddressFamily == AddressFamily.InterNetwork)
                {
                    strIpAddress.Append(host.AddressList[i].ToString() + ",");
                }
            }

            // With no IPv4 address the builder is empty, so this check stops Remove from being
            // called with index -1, and an empty string is returned.
            if (strIpAddress.Length > 0)
            {
                strIpAddress.Remove(strIpAddress.Length - 1, 1);
            }

            return strIpAddress.ToString();
        }

        /// <summary>
        /// 送信先IPアドレスの送信元IPアドレスを返す
		/// バインドが成功したとして、LocalEndPointから取得する
        /// </summary>
        /// <param name="destIPAddr">接続先IPアドレス</param>
        /// <returns>IPアドレス</returns>
        public static string GetSrcIPAddress(string destIPAddr)
        {
            string result = "";

            try
            {
                // Connect on a UDP socket sends nothing; it only fixes the default remote end,
                // which makes the OS choose a route and bind a local address.
                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP))
				{
					//データグラムは実際には送信しないため、ポート番号は任意で良い
					socket.Connect(destIPAddr, 80);
					// LocalEndPoint is the address of the interface on that route; an unparsable
					// or unreachable destination throws and is wrapped below.
					result = (socket.LocalEndPoint as IPEndPoint).Address.ToString();
				}
            }
            catch (Exception exc)
            {
                throw new NetInformationException(ErrorMessageGetSrcIp, exc);
            }

            return result;
        }

        #endregion
	}

	/// <summary>
	/// パソコン情報を格納するクラス
	/// </summary>
	public class HostInformationType
	{
		public string HostName;		//パソコン名
		public string CurrentUser;		//ログオンユーザ名
		public string FQDN;			//ＦＱＤＮ情報
		public string[] IpAddress;		//IPアドレス
	}

	/// <summary>
	/// ネットワーク情報の取得に関するクラスが吐く例外のクラス
	/// </summary>
	public class NetInformationException : Exception
	{
		public NetInformationException(string errorMessage, Exception exception) : base(errorMessage, exception)
		{
		}
	}
}
