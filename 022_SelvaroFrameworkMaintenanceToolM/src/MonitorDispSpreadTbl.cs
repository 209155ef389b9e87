namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// モニタ表示用スプレッド用テーブル
    /// </summary>
    /// <remarks>
    /// MainteToolMon側で表示チェック用に使用する
    /// </remarks>
    public class MonitorDispSpreadTbl
    {
        /// <summary>
        /// モニタ表示テーブルの変換テーブルファイルNo.
        /// </summary>
        /// <remarks>
        /// 計15個
        /// RefrgntCycle.dat : 変換No1
        /// CoolingFrequency.dat : 変換No2
        /// HeatingFrequency.dat : 変換No3
        /// ValveStatus.dat : 変換No4
        /// ThermoStatus.dat : 変換No5
        /// ProtectionControl.dat : 変換No6
        /// OtherControl.dat : 変換No7
        /// Temperature.dat : 変換No8
        /// FanSpeed.dat : 変換No9
        /// FanOperationStatus.dat : 変換No10
        /// RequestSensorStatus.dat : 変換No11
        /// PulseSensorStatus.dat : 変換No12
        /// Airflow.dat : 変換No13
        /// Airflow.dat : 変換No14
        /// Abnormal.dat : 変換No15
        /// </remarks>
        public int TableNo;

        /// <summary>
        /// 変換内の表示番号
        /// </summary>
        public int ItemNo;

        /// <summary>
        /// 表示名
        /// </summary>
        public string ItemName;

        /// <summary>
        /// 表示する値
        /// </summary>
        public string ItemValue;

        /// <summary>
        /// モニタ種別
        /// </summary>
        public MonitorDispTbl.DispTypes DispType;


        /// <summary>
        /// 指定したテーブルの情報でプロパティを設定するコンストラクタ
        /// </summary>
        /// <param name="dispTbl">モニタ表示テーブル</param>
        public MonitorDispSpreadTbl(MonitorDispTbl dispTbl)
        {
            // Spread用リストの初期化
            this.TableNo = dispTbl.ConvTableFileNo;
            // This copies the values once. Later changes to dispTbl are not reflected here, except
            // through the shared ItemValue string reference, which cannot be changed in place
            // anyway.
            this.ItemNo = dispTbl.ItemNo;
            // TableNo takes the conversion file number (1 to 15 in the list above). Both 13 and 14
            // name Airflow.dat, so a file name alone does not identify the table number.
            this.ItemName = dispTbl.ItemName;
            this.ItemValue = dispTbl.ItemValue;
            // A null dispTbl throws NullReferenceException on the first read, before any field is
            // set.
            this.DispType = dispTbl.DispType;
        }
    }
}
