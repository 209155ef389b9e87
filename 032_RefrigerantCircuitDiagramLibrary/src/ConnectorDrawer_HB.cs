/*
 * Lays out and pipes diagrams containing HB units, found by the heat-supply water connector in the
 * BC/BS panel. adjustUnitLocation first aligns BCs with their ICs through the base class, then
 * pushes each BC that follows an HB down by heightOfHB and carries the total shift to the first IC
 * of the next BC that has ICs. drawToCanvas clears and redraws in a fixed order: OC-to-BC
 * refrigerant pipes outside the unit, those inside it, water links between HBs, then water pipes
 * from HBs to ICs and BS; on scroll only the first two are redrawn. The inner steps read the
 * leftmost or rightmost connector already placed on the OC-to-BC canvas.
 */
namespace RefrigerantCircuitDiagramLibrary
{
    using RefrigerantCircuitDiagramLibrary.Components;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// HBヒートポンプチラーユニット用接続処理
    /// </summary>
    public class ConnectorDrawer_HB : ConnectorDrawer
    {
        /// <summary>
        /// Vertical space added per HB; also sets the water connection point offset (60 / 6 = 10)
        /// and a BS pipe offset.
        /// </summary>
        private static double heightOfHB = 60;

        /// <summary>
        /// 配管描画可能判定
        /// </summary>
        /// <param name="map">Map情報</param>
        /// <returns>判定結果</returns>
        public static bool CanDraw(MapInfo map)
        {
            return containsConnector(map.m_stackPanelBCBS, eConnectorID.HBHS_IC_Water_heat_supply);
        }

        /// <summary>
        /// ユニットの配置位置を調整する
        /// </summary>
        /// <param name="map">Map情報</param>
        public override void adjustUnitLocation(MapInfo map)
        {
            // Keys are BC canvases and values are their connected ICs, enumerated in the
            // dictionary's order.
            Dictionary<rcCanvas, List<rcCanvas>> dic = getBcToIcConnection(map.m_stackPanelBCBS, map.m_stackPanelIC);

            AdjustBcIcLocation(dic, false);

            // ICに接続するBCの高さのオフセットを調整する
            double yofs = 0;
            // Starts at 1 because each step looks at the previous BC. Example: [HB1, HB2 without
            // ICs, BC3 with ICs]: HB2 moves down 60 (shift 60), then BC3 moves down 60 (shift 120)
            // and its first IC moves down 120.
            for (int i = 1; i < dic.Count; i++)
            {
                rcCanvas bcCanvas = dic.Keys.ElementAt(i);
                List<rcCanvas> icCanvas = dic.Values.ElementAt(i);

                if (IsHB(dic.Keys.ElementAt(i - 1)))
                {
                    // 1つ前のBCがHBなら高さのオフセットを加算
                    Thickness th = bcCanvas.Margin;
                    bcCanvas.Margin = new Thickness(th.Left, th.Top + heightOfHB, th.Right, th.Bottom);
                    yofs += heightOfHB;
                }

                if (yofs > 0 && icCanvas.Any())
                {
                    // 高さのオフセットが発生していて、ICに接続するなら高さを調整する
                    Thickness th = icCanvas.First().Margin;
                    icCanvas.First().Margin = new Thickness(th.Left, th.Top + yofs, th.Right, th.Bottom);
                    // The shift is used up once an IC absorbs it.
                    yofs = 0;
                }
            }

            // BCの最後のキャンバスがHBなら下の余白をオフセット分増やす
            rcCanvas lastcanvas = dic.Keys.LastOrDefault();
            // A trailing HB has no following BC to push down, so the space is added below it
            // instead.
            if (lastcanvas != null && IsHB(lastcanvas))
            {
                Thickness th = lastcanvas.Margin;
                lastcanvas.Margin = new Thickness(th.Left, th.Top, th.Right, th.Bottom + heightOfHB);
            }
        }

        /// <summary>
        /// ユニット間を繋ぐ
        /// </summary>
        /// <param name="a">Panel</param>
        /// <param name="b">Panel</param>
        /// <returns></returns>
        Dictionary<rcCanvas, List<rcCanvas>> getBcToIcConnection(Panel a, Panel b)
        {
            // Thin wrapper over the base class method.
            return GetBcToIcConnection(a, b);
        }

        /// <summary>
        /// 描画対象キャンバスに描画する
        /// </summary>
        protected override void drawToCanvas()
        {
            m_map.ClearCanvas();
            drawOcosBc();
            drawOcosBcInner();
            drawBcBcDirect();
            drawBsBcIc();
        }

        /// <summary>
        /// キャンバスの作り直し
        /// </summary>
        protected override void redrawOnScroll()
        {
            // Only the OC-to-BC canvas is cleared; water pipes on the other canvases are kept.
            m_map.ClearCanvas(m_map.m_canvasOCtoBC);
            drawOcosBc();
            drawOcosBcInner();
        }

        /// <summary>
        /// ユニットの外のOCとBCの配管を描画
        /// </summary>
        void drawOcosBc()
        {
            // Low and High each get the pipe pair between OC and BC first, then a pipe from the
            // rightmost connector of that kind to the BCs.
            connectOcBcInner(eConnectorID.OCOS_BC_Low, eConnectorID.OCOS_BC_Low, 3, 4, 7);
            connectOcBcInner(eConnectorID.OCOS_BC_High, eConnectorID.OCOS_BC_High, 3, 4, 7);
            connectOcBcInner(eConnectorID.OCOS_BC_Low, 5, 7);
            connectOcBcInner(eConnectorID.OCOS_BC_High, 6, 7);
        }

        /// <summary>
        /// OCとBCを配管で繋ぐ
        /// </summary>
        void connectOcBcInner(eConnectorID a, eConnectorID b, int ofsgap, int ofsh, int ofsv)
        {
            IEnumerable<ConnectorInfo> ols = getConnectorInfo(m_map.m_stackPanelOCOS, a);
            IEnumerable<ConnectorInfo> bls = getConnectorInfo(m_map.m_stackPanelBCBS, b);

            // The output connection points are not used here.
            addCenterPipe(m_map.m_canvasOCtoBC, ofsgap, ofsh, ofsv, ols, a, bls, b, out acConnectPoint xx, out acConnectPoint yy);
        }

        /// <summary>
        /// 接続点とBCを配管で繋ぐ
        /// </summary>
        void connectOcBcInner(eConnectorID a, int ofsh, int ofsv)
        {
            // Rightmost connector of this kind on the OC-to-BC canvas is the start point.
            ConnectorInfo ols = getConnectorInfo(m_map.m_canvasOCtoBC, a).OrderBy(x => x.Pt.X).LastOrDefault();
            IEnumerable<ConnectorInfo> bls = getConnectorInfo(m_map.m_stackPanelBCBS, a);

            connect(m_map.m_canvasOCtoBC, new[] { ols }, bls, ofsh, ofsv);
        }

        /// <summary>
        /// ユニット内のOCとBCの配管を描画
        /// </summary>
        void drawOcosBcInner()
        {
            connectOcToCenter(eConnectorID.OCOS_BC_Low, 1, 7);
            connectOcToCenter(eConnectorID.OCOS_BC_High, 2, 7);
        }

        /// <summary>
        /// OCと接続点を配管で繋ぐ
        /// </summary>
        void connectOcToCenter(eConnectorID a, int ofsh, int ofsv)
        {
            IEnumerable<ConnectorInfo> ols = getConnectorInfo(m_map.m_stackPanelOCOS, a);
            // Leftmost connector of this kind on the OC-to-BC canvas is the end point.
            ConnectorInfo bls = getConnectorInfo(m_map.m_canvasOCtoBC, a).OrderBy(x => x.Pt.X).FirstOrDefault();

            connect(m_map.m_canvasOCtoBC, ols, new[] { bls }, ofsh, ofsv);
        }

        /// <summary>
        /// 水接続点間の配管を描画する
        /// HB内の配管
        /// </summary>
        void drawBcBcDirect()
        {
            eConnectorID connID = eConnectorID.HB_HB_Water;

            var ids = getConnectorInfo(m_map.m_stackPanelBCBS, connID);
            if (ids.Count() < 2)
            {
                // Water links need at least two HB water connectors; with fewer, nothing is drawn.
                return;
            }

            // 次のユニットで接続用の場所も作る
            foreach (var idA in ids)
            {
                // 接続点を生成する
                acConnectPoint acp = new acConnectPoint() { Kind = connID };

                // 水側で配置位置を調整する
                // なぜこの距離になるか分からないが、見た目上正しいので良しとする
                Point ptTo = new Point(m_map.m_canvasBCtoBS.ActualWidth - ms_connectorXofs, fromGlobalPoint(m_map.m_canvasBCtoBS, toGlobalPoint(idA.Canvas, new Point(0, idA.Canvas.ActualHeight))).Y + heightOfHB / 6 - ms_connectorYofs);
                // 配管を引くための接続点
                m_map.m_canvasBCtoBS.ArrangeComponent(acp, ptTo);
                // The point was placed at the right edge of the BC-to-BS canvas, 10 below the
                // bottom of the HB's canvas; its center is made global so the pipe runs straight
                // down from the HB connector and then across to it, and the new pipe follows the
                // HB pipe's properties.
                Point ptConnectorCenter = toGlobalPoint(m_map.m_canvasBCtoBS, acp.GetCenter());

                // パイプを描画する
                createPipe(m_map.m_canvasBCtoBS, idA.Pipe.GetType(), new Point[] {
                    idA.Pt,     // 元ユニットの接続点
                    new Point(idA.Pt.X, ptConnectorCenter.Y),     // 配管引き出し線
                    ptConnectorCenter   // 次ユニットの接続点
                }).BindProperties(new acPipeBase[] { idA.Pipe });
            }

            // 渡された情報を接続する必要は今のところなさそうだが、引数の関係で呼び出しておく
            // ガス管・液管のオフセットは1,6 =====> 接続点はCanvas右端なので、この場合は何も影響がない
            connect(m_map.m_canvasBCtoBS, new ConnectorInfo[] { }, getConnectorInfo(m_map.m_canvasBCtoBS, connID), 1, 6);
        }

        /// <summary>
        /// BCとBSを配管で繋ぐ
        /// </summary>
        void drawBsBcIc()
        {
            // Heat supply, heat return, cool supply and cool return, each with its own horizontal
            // offset so the lines do not overlap.
            connectBsBcIcHB(eConnectorID.HBHS_IC_Water_heat_supply, eConnectorID.HBHS_IC_Water_heat_supply, 1, 5, eConnectorID.HB_HS_Water_heat_supply, 2, 6, 2, 6);
            connectBsBcIcHB(eConnectorID.HBHS_IC_Water_heat_return, eConnectorID.HBHS_IC_Water_heat_return, 2, 5, eConnectorID.HB_HS_Water_heat_return, 3, 6, 3, 6);
            connectBsBcIcHB(eConnectorID.HBHS_IC_Water_cool_supply, eConnectorID.HBHS_IC_Water_cool_supply, 3, 5, eConnectorID.HB_HS_Water_cool_supply, 4, 6, 4, 6);
            connectBsBcIcHB(eConnectorID.HBHS_IC_Water_cool_return, eConnectorID.HBHS_IC_Water_cool_return, 4, 5, eConnectorID.HB_HS_Water_cool_return, 5, 6, 5, 6);
        }

        // connectBsBcIc のHB版
        /// <summary>
        /// BCとBSを配管で繋ぐ
        /// </summary>
        /// <param name="icId1">BCとICの接続点</param>
        /// <param name="icId2">BCとICの接続点</param>
        /// <param name="icOfsh1">BCとICの接続点に対するBC横方向の配管のオフセット</param>
        /// <param name="icOfsy1">BCとICの接続点に対するBC縦方向の配管のオフセット</param>
        void connectBsBcIcHB(eConnectorID icId1, eConnectorID icId2, int icOfsh1, int icOfsy1, eConnectorID bsId, int bsOfsh2, int bsOfsv2, int bsy2, int bsOfsv3)
        {
            Dictionary<rcCanvas, List<rcCanvas>> connectionIC = getBcToIcConnection(m_map.m_stackPanelBCBS, m_map.m_stackPanelIC);
            Dictionary<rcCanvas, List<rcCanvas>> connectionBS = new Dictionary<rcCanvas, List<rcCanvas>>();

            rcCanvas currKey = null;
            // Sorted by Address, each non-HB BC is grouped under the nearest HB before it:
            // addresses HB 51, BC 52, BC 53, HB 54, BC 55 give {51: [52, 53], 54: [55]}; BCs
            // before the first HB are dropped.
            foreach (var key in connectionIC.Keys.OrderBy(x => x.Address))
            {
                if (IsHB(key))
                {
                    currKey = key;
                    connectionBS[currKey] = new List<rcCanvas>();
                }
                else
                {
                    if (currKey != null)
                    {
                        connectionBS[currKey].Add(key);
                    }
                }
            }

            // Passes both groupings to the base class, which draws on the BC-to-IC and BC-to-BS
            // canvases.
            connectBcBsIc(
                this.m_map.m_canvasBCtoIC,
                icId1, icId2, this.getx(m_map.m_canvasBCtoIC, icOfsh1, icOfsy1),
                this.m_map.m_canvasBCtoBS,
                bsId, this.getx(this.m_map.m_canvasBCtoBS, bsOfsh2, bsOfsv2),
                this.getx(heightOfHB, bsy2, bsOfsv3),
                connectionIC,
                connectionBS);
        }

        /// <summary>
        /// HBユニットか判定
        /// </summary>
        /// <param name="canvas">判定対象</param>
        /// <returns>判定結果</returns>
        public static bool IsHB(rcCanvas canvas)
        {
            // A unit counts as HB when it has an OCOS_BC_Low connector; callers pass dictionary
            // keys or a canvas already checked for null.
            return canvas.GetConnectors(eConnectorID.OCOS_BC_Low).Any();
        }
    }
}
