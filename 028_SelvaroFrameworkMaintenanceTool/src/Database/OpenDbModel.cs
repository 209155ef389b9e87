using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>運転情報のモデル
    /// </summary>
    public class OperationMonitorDataInfoModel
    {
        /// <summary>開始時間
        /// </summary>
        public DateTime StartDateTime { get; set; }

        /// <summary>終了時間
        /// </summary>
        public DateTime EndDateTime { get; set; }

        /// <summary>ユニット数
        /// </summary>
        public int UnitCount { get; set; }

        /// <summary>分類数
        /// </summary>
        public int BlockCount { get; set; }

        /// <summary>サイクル周期
        /// </summary>
        public int CycleInterval { get; set; }

        /// <summary>要求番号
        /// </summary>
        public string RequestID { get; set; }

        /// <summary>監視名
        /// </summary>
        public string MonitorName { get; set; }

        /// <summary>メール送信元アドレス
        /// </summary>
        public string G50MailFrom { get; set; }

        /// <summary>コメント
        /// </summary>
        public string Comment { get; set; }

        /// <summary>地区名（収集対象）
        /// </summary>
        public string AreaName { get; set; }

        /// <summary>社名（収集対象）
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>システム名（収集対象）
        /// </summary>
        public string SystemName { get; set; }
    }

    /// <summary>ユニットデータのモデル
    /// </summary>
    public class OperationMonitorUnitInfoModel
    {
        /// <summary>プロトコルアドレス
        /// </summary>
        public byte Address { get; set; }

        /// <summary>属性
        /// </summary>
        public short AttributeCode { get; set; }

        /// <summary>機種
        /// </summary>
        public short KisyuCode { get; set; }

        /// <summary>設置場所
        /// </summary>
        public short PlaceCode { get; set; }

        /// <summary>形
        /// </summary>
        public short MSpec { get; set; }

        /// <summary>形式
        /// </summary>
        public short TypeCode { get; set; }

        /// <summary>容量
        /// </summary>
        public short Capacity { get; set; }

        /// <summary>グループ番号(使用不可)
        /// </summary>
        public short GroupNo { get; set; }

        /// <summary>分類番号
        /// </summary>
        public short BranchNo { get; set; }

        /// <summary>画面番号(使用不可)
        /// </summary>
        public short FrameCount { get; set; }

        /// <summary>バージョン
        /// </summary>
        public string Version { get; set; }

        /// <summary>補バージョン
        /// </summary>
        public string SubVersion { get; set; }

        /// <summary>補番号
        /// </summary>
        public string SubNumber { get; set; }

        /// <summary>形式名称
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>接続情報
        /// </summary>
        public string ConnectInfo { get; set; }
    }

    /// <summary>データ名称のモデル
    /// </summary>
    public class OperationMonitorDataNameInfoModel
    {
        /// <summary>プロトコルアドレス
        /// </summary>
        public byte Address { get; set; }

        /// <summary>データ名称
        /// </summary>
        public string ItemName { get; set; }

        /// <summary>画面並びNo
        /// </summary>
        public short DispPosIndex { get; set; }

        /// <summary>色番号
        /// </summary>
        public short DispIndex { get; set; }

        /// <summary>データ位置

        /// </summary>
        public int ColName { get; set; }
    }
    
    /// <summary>機種名と機種コードのモデル
    /// </summary>
    public class UnitAttributeInfoModel
    {
        /// <summary>属性ｺｰﾄﾞ
        /// </summary>
        public short AttributeCode { get; set; }

        /// <summary>属性名
        /// </summary>
        public string AttributeName { get; set; }
    }

    /// <summary>データ名称のモデル
    /// </summary>
    public class OperationMonitorDispPatternInfoModel
    {
        /// <summary>表示切替えID
        /// </summary>
        public short DispPattern { get; set; }

        /// <summary>表示名称
        /// </summary>
        public string PatternName { get; set; }

        /// <summary>パターン値
        /// </summary>
        public short PatternValue { get; set; }
    }

    /// <summary>監視日時のモデル
    /// </summary>
    public class MonitorDateTimeInfoModel
    {
        /// <summary>監視日時
        /// </summary>
        public DateTime MonDateTime { get; set; }

        /// <summary>レコードNo
        /// </summary>
        public int RecordNo { get; set; }
    }
    
    /// <summary>ユニットデータのモデル
    /// </summary>
    public class OperationMonitorDataModel
    {
        /// <summary>データ項目リストクラス
        /// </summary>
        public class DataElement
        {
            /// <summary>データ項目No
            /// </summary>
            public int No { get; set; }

            /// <summary>データ値
            /// </summary>
            public float? ItemValue { get; set; }
        }

        /// <summary>機種アドレス
        /// </summary>
        public int Address { get; set; }

        /// <summary>レコード番号
        /// </summary>
        public int RecordNo { get; set; }

        /// <summary>本システム使用できデータ項目リスト
        /// </summary>
        public List<DataElement> Item { get; set; }
    }

    /// <summary>データ表示テーブルのモデル
    /// </summary>
    public class DispTableItemModel
    {
        /// <summary>データ項目No
        /// </summary>
        public int ItemNo { get; set; }

        /// <summary>表示名称
        /// </summary>
        public string ItemValue { get; set; }
    }

    /// <summary>DBのモデル
    /// </summary>
    public class DBSetModel
    {
        /// <summary>更新SQLパラメータモデル
        /// </summary>
        public class SQLParameterModel
        {
            /// <summary>更新SQL
            /// </summary>
            public string SQL { get; set; }

            /// <summary>更新パラメータ
            /// </summary>
            public DbParameter[] DbParameter { get; set; }
        }

        /// <summary>DBファイル名
        /// </summary>
        public string DBFileName { get; set; }

        /// <summary>テーブル名リスト
        /// </summary>
        public List<string> TableNameList { get; set; }

        /// <summary>更新SQLパラレータリスト
        /// </summary>
        public List<SQLParameterModel> SQLList { get; set; }
    }

    /// <summary>三社DB管理テーブルのモデルクラス
    /// </summary>
    public class OpenDBRecordMasterModel
    {
        /// <summary>三社DB登録ファイルパス
        /// </summary>
        public string OpenDBFilePath { get; set; }

        /// <summary>開始日時
        /// </summary>
        public DateTime StartDateTime { get; set; }

        /// <summary>終了日時
        /// </summary>
        public DateTime EndDateTime { get; set; }

        /// <summary>レコード番号
        /// </summary>
        public int RecordNo { get; set; }

        /// <summary>レコード数
        /// </summary>
        public int RecordCount { get; set; }
    }
}
