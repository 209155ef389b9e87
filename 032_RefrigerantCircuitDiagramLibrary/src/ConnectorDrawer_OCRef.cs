/*
 * Pipe drawing for diagrams whose first OC/OS unit has an OCOSref_IC_Liq connector. Liquid and gas
 * lines are each run to the indoor units through the base class, liquid at the liquid-pipe X
 * position and gas at the gas-pipe X position. After each full connection, bindProperties ties
 * every OC-to-IC pipe of that kind to the single OC-side pipe, so they change whenever it does.
 * The half drawing without ICs skips that binding.
 */
namespace RefrigerantCircuitDiagramLibrary
{
    using RefrigerantCircuitDiagramLibrary.Components;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;

    /// <summary>
    /// ヒートポンプチラーユニット用接続処理
    /// </summary>
    public class ConnectorDrawer_OCRef : ConnectorDrawer
    {
        /// <summary>
        /// 配管描画可能判定
        /// </summary>
        /// <param name="map">Map情報</param>
        /// <returns>判定結果</returns>
        public static bool CanDraw(MapInfo map)
        {
            // An empty panel gives null, which IsOCRef treats as false.
            return IsOCRef(map.m_stackPanelOCOS.Children.OfType<rcCanvas>().FirstOrDefault());
        }

        /// <summary>
        /// ヒートポンプチラーユニット判定
        /// </summary>
        /// <param name="canvas">Map情報</param>
        /// <returns>判定結果</returns>
        public static bool IsOCRef(rcCanvas canvas)
        {
            // The liquid connector alone decides; the gas connector is not checked.
            return canvas != null && canvas.GetConnectors(eConnectorID.OCOSref_IC_Liq).Any();
        }

        /// <summary>
        /// OCへの接続処理
        /// </summary>
        protected override void connectOcToIc()
        {
            connectOcToIcSub(eConnectorID.OCOSref_IC_Liq, eConnectorID.OCOSref_IC_Liq, m_ptX_OCOS_BC_Liq);
            // Binding follows the connection so the IC-side pipes it binds already exist.
            bindProperties(eConnectorID.OCOSref_IC_Liq);
            connectOcToIcSub(eConnectorID.OCOSref_IC_Gas, eConnectorID.OCOSref_IC_Gas, m_ptX_OCOS_BC_Gas);
            bindProperties(eConnectorID.OCOSref_IC_Gas);
        }

        /// <summary>
        /// ICを描画しない場合のOCへの接続処理
        /// </summary>
        protected override void connectOcToIcHalf()
        {
            connectOcToIcHalfSub(eConnectorID.OCOSref_IC_Liq, m_ptX_OCOS_BC_Liq);
            connectOcToIcHalfSub(eConnectorID.OCOSref_IC_Gas, m_ptX_OCOS_BC_Gas);
        }

        // プロパティをバインドする
        void bindProperties(eConnectorID id)
        {
            // OC間の配管を取得
            var ocOcPipe = getConnectorInfo(m_map.m_stackPanelOCOS, id);

            // ガス・液どちらかのみ、かつ1本のみ接続されている場合
            if (ocOcPipe.Count() != 1)
            {
                // With zero or several OC connectors of this kind, there is no single source pipe
                // and nothing is bound.
                return;
            }

            // OC-OC間の配管
            var firstOcOcPipe = ocOcPipe.FirstOrDefault().Pipe;

            // OC-IC間の配管
            var ocIcPipeArr = getConnectorInfo(m_map.m_stackPanelIC, id);

            // バインドすればOC間のプロパティが変更される度に、OC-IC間のプロパティも変更される
            foreach (var icOcPipe in ocIcPipeArr)
            {
                // Each IC-side pipe gets the same source pipe.
                icOcPipe.Pipe.BindProperties(new List<Components.acPipeBase>() { firstOcOcPipe });
            }
        }

    }
}
