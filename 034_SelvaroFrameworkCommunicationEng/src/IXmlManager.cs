using System.Collections.Generic;
namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
    /// <summary>
    /// 要求した機能固有の機能コード
    /// </summary>
    public enum G50FunctionControlIndex
    {
        /// <summary>
        /// 代理店向け
        /// </summary>
        Distributer = 0x07,

        /// <summary>
        /// 高度化制御
        /// </summary>
        Advanced = 0x0A,

        /// <summary>
        /// MNET gateway (BM editions; MainteToolNetLibrary.CreateMnet). Value chosen past the last
        /// function index of the G-50 XML; G50FunctionControl reads it from the Mainte record.
        /// </summary>
        MNETGateway = 0x16,

        /// <summary>
        /// Normal Ether-MNET (other editions; MainteToolNetLibrary.CreateMnet). Value chosen likewise.
        /// </summary>
        NormalEtherMnet = 0x17,
    }


    /// <summary>
    /// 有効期限状態
    /// </summary>
    public enum G50FunctionControlStatus
    {
        /// <summary>
        /// 有効
        /// </summary>
        Enable = 0,
        /// <summary>
        /// 無効
        /// </summary>
        Disable = 1,
        /// <summary>
        /// トライアル
        /// </summary>
        Trial = 2,
        /// <summary>
        /// 予約
        /// </summary>
        Reserved = 3
    }

    /// <summary>
    /// 送信優先レベル
    /// </summary>
    public enum G50AlarmListPriorityLevel
    {
        /// <summary>
        /// Numeric values are the priority codes carried by the alarm list command; UnitError is
        /// the highest at 2 and CommError the lowest at 0.
        /// </summary>
        UnitError = 2,

        /// <summary>
        /// Sits between unit errors and communication errors in priority.
        /// </summary>
        UnitErrorDelay = 1,

        /// <summary>
        /// Zero is the lowest priority and also the default value of this enum type.
        /// </summary>
        CommError = 0,
    }
    /// <summary>
    /// IXmlManagerインターフェース
    /// </summary>
    public interface IXmlManager
    {
        /// <summary>
        /// XmlCommManager変更
        /// </summary>
        /// <param name="xmlCommManager"></param>
        void SetXmlCommManager(IXmlCommManager xmlCommManager);
        /// <summary>
        /// G50Base生成
        /// </summary>
        /// <returns></returns>
        bool CreateG50Base(float g50Version);
        /// <summary>
        /// GetAuthTokenData
        /// </summary>
        /// <returns></returns>
        string GetAuthTokenData(int getSpan);
        /// <summary>
        /// GetToken
        /// </summary>
        event System.EventHandler<System.EventArgs> GetToken;
        /// <summary>
        /// SendToken
        /// </summary>
        string SendToken { get; }
        /// <summary>
        /// DisposeAuthTimer
        /// </summary>
        void DisposeAuthTimer();
        /// <summary>
        /// G-50システム関連情報取得
        /// </summary>
        /// <returns></returns>
        G50SystemDataModel GetG50SystemData();
        /// <summary>
        /// ユーザータイプ別ライセンス情報取得
        /// </summary>
        /// <param name="userType">機能コード</param>
        /// <returns></returns>
        G50FunctionControlDataModel GetG50FunctionControlData(G50FunctionControlIndex userType);
        /// <summary>
        /// G-50アラームリスト情報取得
        /// </summary>
        /// <returns></returns>
        G50AlarmListDataModel GetAlarmListData();
        /// <summary>
        /// G-50アラームリスト登録
        /// </summary>
        /// <param name="priorityLevel"></param>
        /// <returns></returns>
        bool SetAlarmListCommand(G50AlarmListPriorityLevel priorityLevel);
        /// <summary>
        /// G-50時刻情報取得
        /// </summary>
        /// <returns></returns>
        G50ClockDataModel GetClockData();
        /// <summary>
        /// G-50時刻設定
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        bool SetClockData(G50ClockDataModel data);
        /// <summary>
        /// G-50 フリー接点情報取得(欧州向け)
        /// </summary>
        /// <param name="addr"></param>
        /// <returns></returns>
        G50FreeContactModel GetFreeContactState(int addr);
        /// <summary>
        /// G-50 フリー接点状態設定(欧州向け)
        /// </summary>
        /// <param name="addr"></param>
        /// <param name="outContactNo"></param>
        /// <param name="isOn"></param>
        /// <returns></returns>
        bool SetFreeContactState(int addr, int outContactNo, bool isOn);
        /// <summary>
        /// 監視機器ステータス・制御機器有無情報取得(軽量版)
        /// </summary>
        /// <param name="startAddress"></param>
        /// <param name="endAddress"></param>
        /// <returns></returns>
        List<G50MnetDataModel> GetG50MnetMinimumData(int startAddress, int endAddress);
        /// <summary>
        /// 監視機器ステータス・制御機器有無情報取得
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        List<G50MnetDataModel> GetG50MnetData(int[] address);
    }
}
