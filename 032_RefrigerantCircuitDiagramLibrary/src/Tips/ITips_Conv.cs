using System.Windows;

namespace RefrigerantCircuitDiagramLibrary.Tips
{
    /// <summary>
    /// バルーンチップス変換インターフェイス
    /// </summary>
    public interface ITips_Conv
    {
        /// <summary>
        /// Convert情報を取得する
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="clientPt">クライアント座標</param>
        /// <param name="convInfo">Convert情報</param>
        /// <returns>true: 成功, false: 失敗</returns>
        bool GetConvInfo(object sender, Point clientPt, out TipsConvInfo convInfo);
    }
}
