using System;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// チラーコンプレッサモニタモデルクラス
    /// </summary>
    public class ChillerCompMonitorModel
    {
        #region プロパティ
        /// <summary>
        /// 依頼ID
        /// </summary>
        public string RequestID { get; set; }

        /// <summary>
        /// ユニットアドレス
        /// </summary>
        public int UnitAdr { get; set; }

        /// <summary>
        /// ユニットアトリビュート
        /// </summary>
        public int UnitAtr { get; set; }

        /// <summary>
        /// 1コンプ運転時間積算
        /// </summary>
        public string No1CompOperatingTime { get; set; }

        /// <summary>
        /// 1コンプ起動回数
        /// </summary>
        public string No1CompStartupCount { get; set; }

        /// <summary>
        /// 2コンプ運転時間積算
        /// </summary>
        public string No2CompOperatingTime { get; set; }

        /// <summary>
        /// 2コンプ起動回数
        /// </summary>
        public string No2CompStartupCount { get; set; }

        /// <summary>
        /// 3コンプ運転時間積算
        /// </summary>
        public string No3CompOperatingTime { get; set; }

        /// <summary>
        /// 3コンプ起動回数
        /// </summary>
        public string No3CompStartupCount { get; set; }

        /// <summary>
        /// 4コンプ運転時間積算
        /// </summary>
        public string No4CompOperatingTime { get; set; }

        /// <summary>
        /// 4コンプ起動回数
        /// </summary>
        public string No4CompStartupCount { get; set; }

        /// <summary>
        /// 5コンプ運転時間積算
        /// </summary>
        public string No5CompOperatingTime { get; set; }

        /// <summary>
        /// 5コンプ起動回数
        /// </summary>
        public string No5CompStartupCount { get; set; }

        /// <summary>
        /// 監視日時
        /// </summary>
        public DateTime MonitorDate { get; set; }

        /// <summary>
        /// 備考
        /// </summary>
        public string Comment { get; set; }
        #endregion
    }
}
