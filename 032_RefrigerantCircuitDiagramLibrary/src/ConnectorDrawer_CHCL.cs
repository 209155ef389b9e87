/*
 * Pipe drawing for diagrams whose first OC/OS unit carries a CH_CL connector: CanDraw tests that
 * first canvas, and both overrides run the CH_CL connection to the indoor units through base class
 * helpers at the liquid-pipe X position, with or without drawing the ICs.
 */
namespace RefrigerantCircuitDiagramLibrary
{
    using RefrigerantCircuitDiagramLibrary.Components;
    using System.Linq;
    using System.Windows.Controls;

    /// <summary>
    /// 中水ヒートポンプチラーユニット用接続処理
    /// </summary>
    public class ConnectorDrawer_CHCL : ConnectorDrawer
    {
        /// <summary>
        /// 配管描画可能判定
        /// </summary>
        /// <param name="map">Map情報</param>
        /// <returns>判定結果</returns>
        public static bool CanDraw(MapInfo map)
        {
            // An empty panel gives null, which IsChCl treats as false.
            return IsChCl(map.m_stackPanelOCOS.Children.OfType<rcCanvas>().FirstOrDefault());
        }

        /// <summary>
        /// 中水ヒートポンプチラーユニット判定
        /// </summary>
        /// <param name="canvas">Map情報</param>
        /// <returns>判定結果</returns>
        public static bool IsChCl(rcCanvas canvas)
        {
            // Any CH_CL connector on the canvas is enough.
            return canvas != null && canvas.GetConnectors(eConnectorID.CH_CL).Any();
        }

        /// <summary>
        /// OCへの接続処理
        /// </summary>
        protected override void connectOcToIc()
        {
            connectOcToIcSub(eConnectorID.CH_CL, eConnectorID.CH_CL, m_ptX_OCOS_BC_Liq);
        }

        /// <summary>
        /// ICを描画しない場合のOCへの接続処理
        /// </summary>
        protected override void connectOcToIcHalf()
        {
            connectOcToIcHalfSub(eConnectorID.CH_CL, m_ptX_OCOS_BC_Liq);
        }

    }
}
