/*
 * Shared Mnet helpers: the per-address buffer size, a millisecond tick clock kept non-negative
 * with a difference that tolerates its wrap, and a check on whether every frame of a multi-frame
 * response has arrived. IsMultiFrameCommandComplate matches the request against the request
 * patterns in MnetRegularExpression, keeps the distinct received frames matching the corresponding
 * response pattern, reads a count from the frameNum group of the first one and compares it with
 * the number of distinct frames. The out timeout is 500 ms, or 3000 ms for lump monitor requests,
 * and is set whatever the result.
 */
using Selvaro.Framework.CommunicationEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
	/// <summary>
	/// Mnet共通クラス
	/// </summary>
	public static class MnetCommon
	{
		#region 定数
		/// <summary>
		/// バッファ、コマンドキュー最大数
		/// </summary>
		public const int BUF_ADDRESS_MAX = byte.MaxValue + 1;
		/// <summary>
		/// 複数フレームにGを返すコマンド受信待ち最大時間
		/// </summary>
		public const int LAST_RECV_WAIT_MULTIFRAME = 500;
		/// <summary>
		/// ユニット情報ロングモニタコマンド受信待ち最大時間
		/// </summary>
		public const int LAST_RECV_WAIT_LUMPMON_INFO = 3000;
		#endregion

		#region メソッド
		/// <summary>
		/// 現在のタイムスタンプ値を取得する
		/// Windows(R)が起動してからの経過時間(int.MaxValue == 2147483647より大きな値はint.MaxValueで除算)を返却する
		/// </summary>
		/// <returns>Windows(R)が起動してからの経過時間(int.MaxValue == 2147483647より大きな値はint.MaxValueで除算)</returns>
		public static int GetTickTime()
		{
			// Masking off the sign bit keeps the value in 0..int.MaxValue even after
			// Environment.TickCount wraps negative, roughly 24.9 days after boot.
			return Environment.TickCount & int.MaxValue;
		}

		/// <summary>
		/// GetTickTimeメソッドで取得したタイムスタンプ値より経過時間を計算する
		/// </summary>
		/// <param name="lastTickCount">経過時間取得したい前回のタイムスタンプ値</param>
		/// <returns>前回のタイムスタンプ値から現在までの経過時間</returns>
		/// <remarks>前回のタイムスタンプ値が計算値を超えればint.MaxValueで除算して計算している。(※Overflow Exception対策)</remarks>
		public static int GetTickDifference(int lastTickCount)
		{
			int tickCount = GetTickTime() - lastTickCount;
			if (tickCount < 0)
			{
				// A negative raw difference means the masked clock passed int.MaxValue and
				// restarted at 0; for example last = 2147483600 and now = 50 gives -2147483550 +
				// 2147483647 = 97.
				tickCount += int.MaxValue;
			}

			return tickCount;
		}

		/// <summary>
		/// 複数フレームにGを返すコマンドの場合、
		/// 指定されたコマンドを受信しているかどうかを調べる
		/// </summary>
		/// <param name="reqCommand">要求コマンド</param>
		/// <param name="rcvCommands">受信したコマンド群</param>
		/// <param name="rcvTimeout">
		/// 次のコマンド受信待ち最大時間(msec)
		/// ユニット情報モニタに対してFETにより受信待ち最大時間が長く設定できれば有効
		/// </param>
		/// <returns>完了または、受信待ち最大時間を過ぎたらtrue</returns>
		public static bool IsMultiFrameCommandComplate(string reqCommand, ICollection<string> rcvCommands, out int rcvTimeout)
		{
			// 受信待ち最大時間を指定
			rcvTimeout = LAST_RECV_WAIT_MULTIFRAME;
			// Starting at int.MaxValue means no matching frames returns false; a failed parse sets
			// count to 0, which cannot equal a non-empty result count either.
			int count = int.MaxValue;

			List<string> results = new List<string>();

			// 期待する応答を取得とパターンを作成
			if (Regex.IsMatch(reqCommand, MnetRegularExpression.LumpMonitorReq, RegexOptions.IgnoreCase))
			{
				//
				// ユニット情報・ロング・モニタ
				//
				string responsePattern = string.Format(MnetRegularExpression.LumpMonitorResFormat, reqCommand.Substring(4, 2));

				// 受信待ち最大時間を変更
				rcvTimeout = LAST_RECV_WAIT_LUMPMON_INFO;

				//受信したコマンドから応答コマンドのみ抽出
				results = rcvCommands.Where(rcvCommand =>
					!string.IsNullOrEmpty(rcvCommand) && Regex.IsMatch(rcvCommand, responsePattern, RegexOptions.IgnoreCase))
					.Distinct().ToList();

				if (results.Count > 0)
				{
					int.TryParse(Regex.Match(results[0], responsePattern, RegexOptions.IgnoreCase).Groups["frameNum"].Value, out count);
				}
			}
			else if (Regex.IsMatch(reqCommand, MnetRegularExpression.UnitNameMonitorReq, RegexOptions.IgnoreCase))
			{
				//
				// ローカル・ユニット記号
				//

				//受信したコマンドから応答コマンドのみ抽出
				results = rcvCommands.Where(rcvCommand =>
					!string.IsNullOrEmpty(rcvCommand) && Regex.IsMatch(rcvCommand, MnetRegularExpression.UnitNameMonitorRes, RegexOptions.IgnoreCase))
					.Distinct().ToList();

				if (results.Count > 0)
				{
					// The frameNum digit is parsed as hex and only its low four bits are kept; for
					// example 'A' gives 10, so ten distinct matching frames complete the set.
					if (int.TryParse(Regex.Match(results[0], MnetRegularExpression.UnitNameMonitorRes, RegexOptions.IgnoreCase).Groups["frameNum"].Value,
						System.Globalization.NumberStyles.AllowHexSpecifier, null, out count))
					{
						count &= 0x0f;
					}
				}
			}

			// Because of Distinct() above, a frame received twice counts only once.
			return count == results.Count;
		}
		#endregion
	}
}
