using System;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 圧縮機監視機能の抽象クラス
    /// </summary>
    public abstract class AbstractCompMonitor
    {
        /// <summary>
        /// ユーザによる監視中断処理がされたかを記録する変数
        /// </summary>
        protected volatile bool _isUserCancel; 
                                
        /// <summary>
        /// A new monitor always starts uncancelled.
        /// </summary>
        public AbstractCompMonitor()
        {
            ClearCancelFlg();
        }

        /// <summary>
        /// 圧縮機監視を中断する
        /// </summary>
        public void CancelSendMonitor()
        {
            // The flag is volatile so a worker thread running SendMonitor sees a cancel set from
            // the UI thread; implementations must poll _isUserCancel to honour it.
            this._isUserCancel = true;
        }

        /// <summary>
        /// 圧縮機監視の中断処理を解除する
        /// </summary>
        public void ClearCancelFlg()
        {
            // Call this before starting a new monitoring run, or a previous cancel will stop it
            // immediately.
            this._isUserCancel = false;
        }

        /// <summary>
        /// 圧縮機監視を全グループに一斉に送信する
        /// </summary>
        /// <param name="inputComment">思い出メモ欄に記入された文字列</param>
        /// <returns>記録された圧縮機監視情報</returns>
        public abstract AbstractCompMonitorModel SendMonitor(string inputComment);

        /// <summary>
        /// 圧縮機監視を特定のアドレスに送信する
        /// </summary>
        /// <param name="inputComment">思い出メモ欄に記入された文字列</param>
        /// <param name="targetAdrs">送信先アドレス</param>
        /// <returns>記録された圧縮機監視情報</returns>
        public abstract AbstractCompMonitorModel SendMonitor(string inputComment, IEnumerable<int> targetAdrs);

        /// <summary>
        /// 圧縮機監視操作を行う
        /// </summary>
        /// <param name="address">設定したいアドレスを指定する</param>
        /// <param name="cmpTime">圧縮機運転時間欄に表示する値を返却する</param>
        /// <returns>圧縮機監視操作ができたかどうか</returns>
        public abstract bool CompressorOperatingDataMonitor(int address, out CompTotalTime cmpTime);

        /// <summary>
        /// 圧縮機監視操作を行う
        /// </summary>
        /// <param name="address">設定したいアドレスを指定する</param>
        /// <param name="cmpCount">圧縮機起動回数欄に表示する値を返却する</param>
        /// <returns>圧縮機監視操作ができたかどうか</returns>
        public abstract bool CompressorStartupNumberMonitor(int address, out CompTotalCount cmpCount);

        /// <summary>
        /// 圧縮機監視操作を行う
        /// </summary>
        /// <param name="address">設定したいアドレスを指定する</param>
        /// <param name="cmpTime">圧縮機運転時間欄に表示する値を渡す</param>
        /// <returns>圧縮機監視操作ができたかどうか</returns>
        public abstract bool CompressorOperatingDataSetting(int address, CompTotalTime cmpTime);

        /// <summary>
        /// 圧縮機監視操作を行う
        /// </summary>
        /// <param name="address">設定したいアドレスを指定する</param>
        /// <param name="cmpCount">圧縮機起動回数欄に表示する値を渡す</param>
        /// <returns>圧縮機監視操作ができたかどうか</returns>
        public abstract bool CompressorStartupNumberSetting(int address, CompTotalCount cmpCount);

        /// <summary>
        /// 指定の圧縮機監視情報を削除する
        /// </summary>
        /// <param name="requestID">監視情報のリクエストID</param>
        /// <returns>DB操作に成功した件数</returns>
        public abstract int DeleteRecord(string requestID);

        /// <summary>
        /// 圧縮機監視情報をすべてデータベースから取得する
        /// </summary>
        /// <param name="compMonitorDataList">保存されている圧縮機監視情報を返却する</param>
        /// <returns>データベースから取得した情報の件数</returns>
        public abstract int GetListFromDatabase(out List<AbstractCompMonitorModel> compMonitorDataList);

        /// <summary>
        /// 圧縮機監視情報をデータベースに保存する
        /// </summary>
        /// <param name="compMonitorData">保存したい圧縮機監視情報</param>
        public abstract void StoreDataBase(AbstractCompMonitorModel compMonitorData);

        /// <summary>
        /// 圧縮機監視の中断が試みられた際に、圧縮機監視の中断が可能かどうかを返却する
        /// </summary>
        /// <returns>圧縮機監視の中断が可能かどうか</returns>
        public abstract bool isWaitCancelEnable();

        /// <summary>
        /// 圧縮機監視情報をCSVに出力する
        /// </summary>
        /// <param name="filePath">出力先CSVファイルパス</param>
        /// <param name="requestID">出力対象監視情報のリクエストID</param>
        public abstract void OutputCsv(string filePath, string requestID);

        /// <summary>
        /// 圧縮機監視の対象となるユニットかどうかを返却する
        /// </summary>
        /// <param name="unitAttr">ユニット属性</param>
        /// <returns>監視対象のユニットかどうか</returns>
        public abstract bool IsTargetUnit(UnitAttribute unitAttr);
    }


    /// <summary>
    /// 圧縮機監視情報を保持するモデルクラスの抽象
    /// </summary>
    public abstract class AbstractCompMonitorModel
    {
        public DateTime MonitorDate; // 監視日時
        public string Comment;       // 思い出メモ
        public string RequestId;     // リクエストID

        /// <summary>
        /// 保持する圧縮機監視情報の数を返却する
        /// </summary>
        /// <returns>圧縮機監視情報の数</returns>
        public abstract int GetListCount();
    }
}
