/*
 * Holds the options a diagnosis run starts from: whether every address or only a chosen list is
 * targeted, when data collection starts, and where output is written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IC_LEVFaultDiagnostics
{
    /// <summary>
    /// 診断設定情報
    /// </summary>
    public class DiagSettings
    {
        /// <summary>
        /// 全ての対象を選択しているか
        /// </summary>
        public bool IsAllAddressSelected { get; set; }

        /// <summary>
        /// 選択したアドレス
        /// </summary>
        public IEnumerable<int> SelectedAddresses { get; set; }

        /// <summary>
        /// データ取得開始日時
        /// </summary>
        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// 出力フォルダバス
        /// </summary>
        public string OutputFolderPath { get; set; }

        /// <summary>コンストラクタ</summary>
        public DiagSettings()
        {
            // Defaults are all addresses, an empty rather than null address list, the local
            // current time, and a folder named IC_LEV_FaultDiagnostics beside the running
            // executable.
            IsAllAddressSelected = true;
            SelectedAddresses = new List<int>();
            StartDateTime = DateTime.Now;
            //実行ファイルの場所とで出力データを保存するフォルダのパスを作成
            OutputFolderPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "IC_LEV_FaultDiagnostics");
        }
    }
}
