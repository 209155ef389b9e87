/*
 * Draws the connecting pipes for a diagram that has a HU_IC_Water_supply connector on the BCBS
 * stack panel. drawToCanvas clears everything and then draws two layers. drawOC links OCOS
 * connectors to BCBS connectors on m_canvasOCtoBC. drawIC links BCBS connectors to IC connectors
 * on m_canvasBCtoIC through a center pipe. redrawOnScroll clears and redraws only the OCtoBC layer
 * and leaves the BCtoIC drawing as it is.
 */
using RefrigerantCircuitDiagramLibrary.Components;
using System.Linq;
using System.Windows.Controls;

namespace RefrigerantCircuitDiagramLibrary {
	public class ConnectorDrawer_HU : ConnectorDrawer {

		/// <summary>
		/// 本図で描かれるコネクタが存在するか？
		/// </summary>
		/// <param name="map"></param>
		/// <returns></returns>
		public static bool CanDraw(MapInfo map) {

			// 本図で対象
			// BC - IC - UT - 冷却側
			if (containsConnector((StackPanel)map.m_stackPanelBCBS, eConnectorID.HU_IC_Water_supply)) {
				return true;
			}

			// Any other diagram is left to other drawers, because it has no water-supply connector
			// on the BCBS panel.
			return false;
		}

		/// <summary>
		/// 本図でコネクタ将来配管対応の可否
		/// </summary>
		/// <param name="map"></param>
		public override void adjustUnitLocation(MapInfo map) {
		}

		protected override void drawToCanvas() {
			m_map.ClearCanvas();

			drawOC();
			drawIC();
		}

		protected override void redrawOnScroll() {
			m_map.ClearCanvas(m_map.m_canvasOCtoBC);

			drawOC();
		}

		private void drawOC() {

			// 冷却水の図
			drawCurve(
				m_map.m_stackPanelOCOS, eConnectorID.OCOS_IC_Liq, eConnectorID.OCOS_IC_Liq,
				1, 6);
			// 加熱湯の図
			drawCurve(
				m_map.m_stackPanelOCOS, eConnectorID.OCOS_IC_Gas, eConnectorID.OCOS_IC_Gas,
				2, 6);
		}

		private void drawCurve(
			StackPanel stackPanelFrom, 
			eConnectorID fromID, 
			eConnectorID toID, 
			int fromRelativeUnit,
			int baseRelativeUnit) {

			// 接続元
			var cninfoFrom = getConnectorInfo(stackPanelFrom, fromID);

			// 接続先
			var cninfoTo = getConnectorInfo(m_map.m_stackPanelBCBS, toID);

			// The step between neighbouring pairs is twice the gap between relative units 1 and 2.
			// For example, if getx gives 10 for unit 1 and 14 for unit 2, zureX is 8.
			double zureX = 2 * (getx(m_map.m_canvasOCtoBC, 2, baseRelativeUnit) - getx(m_map.m_canvasOCtoBC, 1, baseRelativeUnit));

			// In that example, fromRelativeUnit 2 places the pairs at x 14, 22 and 30. The liquid
			// lines (unit 1) fall at 10, 18 and 26, so the two sets interleave one unit apart.
			double baseX = getx(m_map.m_canvasOCtoBC, fromRelativeUnit, baseRelativeUnit);

			// Connectors are paired by position, and any surplus on the longer side is not drawn.
			for (int index = 0; index < cninfoFrom.Count() && index < cninfoTo.Count(); ++index) {
				connect(
					m_map.m_canvasOCtoBC,
					new ConnectorInfo[] { cninfoFrom.ElementAt(index) },
					new ConnectorInfo[] { cninfoTo.ElementAt(index) },
					baseX + zureX * index);
			}
		}

		private void drawIC() {
			// Supply and return share base unit 3, vertical offset 4 and move-back 7. They differ
			// only in the start unit (1 or 2) and the horizontal offset (5 or 6).
			drawCurve(
				m_map.m_stackPanelBCBS, eConnectorID.HU_IC_Water_supply, eConnectorID.HU_IC_Water_supply,
				1, 3, 4, 5,7);

			drawCurve(
				m_map.m_stackPanelBCBS, eConnectorID.HU_IC_Water_return, eConnectorID.HU_IC_Water_return,
				2, 3, 4, 6, 7);
		}

		private void drawCurve(
			StackPanel stackPanelFrom, 
			eConnectorID fromID, 
			eConnectorID toID,
			int fromRelativeUnit, 
			int baseRelativeUnit, 
			int vertOffSetUnit,
			int horzOffSetUnit,
			int toUnitMoveBack) {

			// 中継ユニットの構成
			var cninfoFrom = getConnectorInfo(stackPanelFrom, fromID);

			// 接続先の構成
			var cninfoTo = getConnectorInfo(m_map.m_stackPanelIC, toID);

			RefrigerantCircuitDiagramLibrary.Components.acConnectPoint baseFrom;
			RefrigerantCircuitDiagramLibrary.Components.acConnectPoint baseTo;

			// 中継ユニットから出るパイプは真下に進む。
			addCenterPipe(m_map.m_canvasBCtoIC, baseRelativeUnit, vertOffSetUnit, toUnitMoveBack, 
				cninfoFrom, fromID,
				cninfoTo, toID,
				out baseFrom, out baseTo);

			// These canvas lookups run after addCenterPipe returns. The source connectors join the
			// leftmost connector with fromID on m_canvasBCtoIC, and the rightmost connector with
			// toID joins the IC connectors.
			connect(
				m_map.m_canvasBCtoIC,
				cninfoFrom,
				new ConnectorInfo[] { getConnectorInfo(m_map.m_canvasBCtoIC, fromID).OrderBy(info => info.Pt.X).FirstOrDefault() },
				fromRelativeUnit,
				toUnitMoveBack);

			connect(
				m_map.m_canvasBCtoIC,
				new ConnectorInfo[] { getConnectorInfo(m_map.m_canvasBCtoIC, toID).OrderBy(info => info.Pt.X).LastOrDefault() },
				cninfoTo,
				horzOffSetUnit,
				toUnitMoveBack);
		}
	}
}
