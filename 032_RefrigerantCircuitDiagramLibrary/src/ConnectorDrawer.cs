/*
 * Draws the refrigerant pipes that join unit canvases on a circuit map, and shifts unit canvases
 * so that linked ones line up. The static entry points choose a drawer, give it the map with
 * setMap, and then run the virtual drawing step. setMap has to run first: it stores the root
 * element that every coordinate conversion uses, and it derives the hook X positions from the
 * widths of the gap canvases. Drawing collects ConnectorInfo records for one connector kind, and
 * connectInfo sorts them by Y and routes them into a vertical run at a hook X with horizontal
 * stubs. Each new pipe is built from root-coordinate points, placed on a gap canvas, and bound to
 * the existing pipes it joins, when there are any.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using RefrigerantCircuitDiagramLibrary.Resources;
using RefrigerantCircuitDiagramLibrary.Components;

namespace RefrigerantCircuitDiagramLibrary
{
	/// <summary>
	/// Base drawer. The static methods create a fresh instance for each call, so the fields set in
	/// setMap never carry over from one map to the next.
	/// </summary>
	public class ConnectorDrawer
	{
		#region const values...
		/// <summary>
		/// Each gap canvas is split into this many equal parts. A hook X is the canvas width minus
		/// idx parts, counted from the right edge. For example, a BCtoIC width of 600 with div 6
		/// gives High (idx 2) = 600 - 100*2 = 400.
		/// </summary>
		private const int div_OCtoBC = 3, div_BCtoBS = 4, div_BCtoIC = 6;
		private const int idx_OCOS_BC_Liq = 1, idx_OCOS_BC_Gas = 2;
		private const int idx_BCBS_High = 1, idx_BCBS_Middle = 2, idx_BCBS_Low = 3;
		private const int idx_BCIC_Middle = 1, idx_BCIC_High = 2, idx_BCIC_Middle_A = 3, idx_BCIC_Low = 4, idx_BCIC_Middle_B = 5;
		/// <summary>
		/// Vertical gap in layout units. AdjustBcIcLocation puts it after the first pair, and
		/// drawToCanvas_Middle_BcBsIc adds it below the lowest unit when placing the joint
		/// connectors.
		/// </summary>
		private const double spaceCanvasNear = 60;
		#endregion

		#region protected variables...
		/// <summary>現在の機器を格納するマップ情報</summary>
		protected MapInfo m_map;
		/// <summary>0と3等分された点を分ける1つ目の分点</summary>
		protected double m_ptX_OCOS_BC_Liq;
		/// <summary>0と3等分された点を分ける2つ目の分点</summary>
		protected double m_ptX_OCOS_BC_Gas;
		#endregion

		#region private variables...
		/// <summary>
		/// Hook X positions in the BCtoBS canvas, filled by setMap. A width of 400 gives High 300,
		/// Middle 200 and Low 100.
		/// </summary>
		private double m_ptX_BCBS_High, m_ptX_BCBS_Middle, m_ptX_BCBS_Low;
		/// <summary>
		/// Hook X positions in the BCtoIC canvas, filled by setMap. A width of 600 gives Middle
		/// 500, High 400, Middle_A 300, Low 200 and Middle_B 100.
		/// </summary>
		private double m_ptX_BCIC_Middle, m_ptX_BCIC_High, m_ptX_BCIC_Middle_A, m_ptX_BCIC_Low, m_ptX_BCIC_Middle_B;
		#endregion

		/// <summary>接続金具（ConnectPoint）の中心を求めるのに使用するオフセット。Floatの精度に注意。</summary>
		protected static double ms_connectorXofs;
		/// <summary>
		/// Holds half the connector height, so that a connector placed at (pt - offset) is centred
		/// on pt.
		/// </summary>
		protected static double ms_connectorYofs;
		/// <summary>
		/// Runs once per type. It reads the Width and Height setters of the generic acConnectPoint
		/// style, so that style must define both as double values for the casts to succeed.
		/// </summary>
		static ConnectorDrawer()
		{
			var connectorStyle = ResUtil.MakeGenericResourceDictionary()[typeof(acConnectPoint)] as Style;
			var setters = connectorStyle.Setters.OfType<Setter>();
			var connectorWidth = (double)(setters.FirstOrDefault(_ => _.Property == FrameworkElement.WidthProperty ).Value);
			var connectorHeight = (double)(setters.FirstOrDefault(_ => _.Property == FrameworkElement.HeightProperty).Value);
			ms_connectorXofs = connectorWidth / 2;
			ms_connectorYofs = connectorHeight / 2;
		}

		/// <summary>
		/// Protected, so instances come only from getDrawer or from subclasses.
		/// </summary>
		protected ConnectorDrawer()
		{
		}

		/// <summary>ドロワが持っている描画する図形を指定した場所に追加する</summary>
		public static void DrawToCanvas(MapInfo map)
		{
			// The full redraw clears the map and rebuilds both sides.
			var drawer = getDrawer(map);
			drawer.setMap(map);
			drawer.drawToCanvas();
		}

		/// <summary>ドロワが持っている描画する図形を指定した場所に追加する</summary>
		public static void RedrawOnScroll(MapInfo map)
		{
			// A scroll redraw rebuilds only the OCtoBC canvas and keeps the pipes and connectors
			// already on the other canvases.
			var drawer = getDrawer(map);
			drawer.setMap(map);
			drawer.redrawOnScroll();
		}

		/// <summary>
		/// Does not call setMap. The base adjustUnitLocation uses only the map argument and no
		/// coordinate conversion.
		/// </summary>
		public static void AdjustUnitLocation(MapInfo map)
		{
			getDrawer(map).adjustUnitLocation(map);
		}

		/// <summary>
		/// The subclass checks run in a fixed order, and the first whose CanDraw accepts the map
		/// wins. A map that more than one would accept therefore always gets the earliest of them.
		/// </summary>
		private static ConnectorDrawer getDrawer(MapInfo map)
		{
			if(ConnectorDrawer_HB.CanDraw(map))
			{
				return new ConnectorDrawer_HB();
			}
			else if(ConnectorDrawer_HU.CanDraw(map))
			{
				return new ConnectorDrawer_HU();
			}
			else if(ConnectorDrawer_OCRef.CanDraw(map))
			{
				return new ConnectorDrawer_OCRef();
			}
			else if(ConnectorDrawer_CHCL.CanDraw(map))
			{
				return new ConnectorDrawer_CHCL();
			}
			else
			{
				return new ConnectorDrawer();
			}
		}


		/// <summary>
		/// Coordinate root for toGlobalPoint and fromGlobalPoint. It is assigned in setMap, so
		/// those helpers work only after setMap has run.
		/// </summary>
		private UIElement m_root;
		/// <summary>
		/// Converts a point from c's local coordinates into root coordinates. All ConnectorInfo.Pt
		/// values and pipe routing points use this space.
		/// </summary>
		protected Point toGlobalPoint(UIElement c, Point t)
		{
			return c.TranslatePoint(t, m_root);
		}

		protected Point fromGlobalPoint(UIElement c, Point t)
		{
			return m_root.TranslatePoint(t, c);
		}

		/// <summary>
		/// Works from Width, not ActualWidth. With a BCtoBS width of 400: High 300, Middle 200, Low
		/// 100.
		/// </summary>
		private void setMap(MapInfo map)
		{
			m_map = map;
			m_root = map.m_root;

			// With an OCtoBC width of 300 the part is 100, so Liq = 200 and Gas = 100.
			var widthOCtoBC = map.m_canvasOCtoBC.Width / div_OCtoBC;
			m_ptX_OCOS_BC_Liq = map.m_canvasOCtoBC.Width - widthOCtoBC * idx_OCOS_BC_Liq;
			m_ptX_OCOS_BC_Gas = map.m_canvasOCtoBC.Width - widthOCtoBC * idx_OCOS_BC_Gas;

			var widthBCtoBS = map.m_canvasBCtoBS.Width / div_BCtoBS;
			m_ptX_BCBS_High      = map.m_canvasBCtoBS.Width - widthBCtoBS * idx_BCBS_High;
			m_ptX_BCBS_Middle    = map.m_canvasBCtoBS.Width - widthBCtoBS * idx_BCBS_Middle;
			m_ptX_BCBS_Low       = map.m_canvasBCtoBS.Width - widthBCtoBS * idx_BCBS_Low;

			var widthBCtoIC = map.m_canvasBCtoIC.Width / div_BCtoIC;
			m_ptX_BCIC_Middle   = map.m_canvasBCtoIC.Width - widthBCtoIC * idx_BCIC_Middle;
			m_ptX_BCIC_High     = map.m_canvasBCtoIC.Width - widthBCtoIC * idx_BCIC_High;
			m_ptX_BCIC_Middle_A = map.m_canvasBCtoIC.Width - widthBCtoIC * idx_BCIC_Middle_A;
			m_ptX_BCIC_Low      = map.m_canvasBCtoIC.Width - widthBCtoIC * idx_BCIC_Low;
			m_ptX_BCIC_Middle_B = map.m_canvasBCtoIC.Width - widthBCtoIC * idx_BCIC_Middle_B;
		}

		/// <summary>
		/// With no OC/OS canvases, only the clear happens. With no BC/BS canvases, OC is routed
		/// straight to IC through the BCtoBS canvas instead of drawing both sides.
		/// </summary>
		protected virtual void drawToCanvas()
		{
			m_map.ClearCanvas();

			if(exists_LH(m_map.m_stackPanelOCOS))
			{
				if(exists_LH(m_map.m_stackPanelBCBS))
				{
					drawToCanvas_LH(m_map.m_canvasOCtoBC);
					drawToCanvas_RH(m_map.m_canvasBCtoIC, m_map.m_canvasBCtoBS);
				}
				else
				{
					connectOcToIc();
				}
			}
		}

		protected virtual void redrawOnScroll()
		{
			redrawOnScroll_LH();
		}

		/// <summary>
		/// DisposeComponents runs before Children.Clear, while the components are still reachable
		/// through the canvas.
		/// </summary>
		private void redrawOnScroll_LH()
		{
			m_map.m_canvasOCtoBC.DisposeComponents();
			m_map.m_canvasOCtoBC.Children.Clear();

			if(exists_LH(m_map.m_stackPanelOCOS))
			{
				if(exists_LH(m_map.m_stackPanelBCBS))
				{
					drawToCanvas_LH(m_map.m_canvasOCtoBC);
				}
				else
				{
					// The half variant reuses the bridge connectors that the last full draw left
					// on BCtoBS. It does not draw a new bridge.
					connectOcToIcHalf();
				}
			}
		}


		/// <summary>
		/// A null panel, or one with no nested rcCanvas, counts as absent.
		/// </summary>
		private bool exists_LH(Panel a)
		{
			return a != null && getAllCanvas(a).Any();
		}

		#region 接続図描画(左サイド)

		// 左サイドを描画
		private void drawToCanvas_LH(rcCanvas a)
		{
			// OCOS_BC_Low is routed at the Liq hook and OCOS_BC_High at the Gas hook. The same id
			// is looked up on both the OC/OS side and the BC/BS side.
			drawToCanvas_LH_HighLowSub(a, eConnectorID.OCOS_BC_Low, eConnectorID.OCOS_BC_Low, m_ptX_OCOS_BC_Liq);
			drawToCanvas_LH_HighLowSub(a, eConnectorID.OCOS_BC_High, eConnectorID.OCOS_BC_High, m_ptX_OCOS_BC_Gas);
		}

		/// <summary>
		/// True when any canvas nested in the panel has at least one connector of that kind.
		/// </summary>
		protected static bool containsConnector(Panel panel, eConnectorID id)
		{
			return getAllCanvas(panel).Any(_ => _.GetConnectors(id).Any());
		}

		protected virtual void connectOcToIc()
		{
			connectOcToIcSub(eConnectorID.OCOS_IC_Liq, eConnectorID.OCOS_IC_Liq, m_ptX_OCOS_BC_Liq);
			connectOcToIcSub(eConnectorID.OCOS_IC_Gas, eConnectorID.OCOS_IC_Gas, m_ptX_OCOS_BC_Gas);
		}

		/// <summary>
		/// Returns without drawing unless both sides have connectors. It first draws a bridge pipe
		/// across BCtoBS at the height of the topmost IC connector, then joins OC to its left end
		/// and its right end to IC. Both joins use the same hook X.
		/// </summary>
		protected void connectOcToIcSub(eConnectorID idOc, eConnectorID idIc, double connectorHookLocationX)
		{
			var connectorsOC = getConnectorInfo(m_map.m_stackPanelOCOS, idOc);
			var connectorsIC = getConnectorInfo(m_map.m_stackPanelIC, idIc);
			if(!connectorsOC.Any() || !connectorsIC.Any())
			{
				return;
			}

			// Only Y matters here. The topmost IC connector's root Y becomes a local Y on BCtoBS,
			// so the bridge lies level with it.
			var ptTop = fromGlobalPoint(m_map.m_canvasBCtoBS, new Point(0, connectorsIC.Min(_ => _.Pt.Y)));

			drawToCanvas_Middle_OCIC(m_map.m_canvasBCtoBS, connectorsOC, idOc, idIc, ptTop.Y);
			// Callers pass the same id for idOc and idIc, so both new bridge connectors are found
			// under idOc. The smallest X selects the left end and the largest X the right end.
			var connectorsBs = getConnectorInfo(m_map.m_canvasBCtoBS, idOc);
			var pointsMin = connectorsBs.Where(_ => _.Pt.X == connectorsBs.Min(v => v.Pt.X));
			var pointsMax = connectorsBs.Where(_ => _.Pt.X == connectorsBs.Max(v => v.Pt.X));
			connect(m_map.m_canvasOCtoBC, connectorsOC, pointsMin, connectorHookLocationX);
			connect(m_map.m_canvasBCtoIC, pointsMax, connectorsIC, connectorHookLocationX);
		}

		protected virtual void connectOcToIcHalf()
		{
			connectOcToIcHalfSub(eConnectorID.OCOS_IC_Liq, m_ptX_OCOS_BC_Liq);
			connectOcToIcHalfSub(eConnectorID.OCOS_IC_Gas, m_ptX_OCOS_BC_Gas);
		}

		/// <summary>
		/// Like connectOcToIcSub, but draws only the OC-to-bridge half on OCtoBC. If BCtoBS has no
		/// idOc connectors, pointsMin is empty and only the OC points are routed.
		/// </summary>
		protected void connectOcToIcHalfSub(eConnectorID idOc, double connectorHookLocationX)
		{
			var connectorsOC = getConnectorInfo(m_map.m_stackPanelOCOS, idOc);
			var connectorsBs = getConnectorInfo(m_map.m_canvasBCtoBS, idOc);
			var pointsMin = connectorsBs.Where(_ => _.Pt.X == connectorsBs.Min(v => v.Pt.X));
			connect(m_map.m_canvasOCtoBC, connectorsOC, pointsMin, connectorHookLocationX);
		}

		/// <summary>
		/// The bridge spans the full ActualWidth of the canvas, from local X 0. The connectors it
		/// creates are found again later by kind, so the out values go unused here.
		/// </summary>
		private void drawToCanvas_Middle_OCIC(rcCanvas canvas, IEnumerable<ConnectorInfo> bindPoints, eConnectorID idLeft, eConnectorID idRight, double y)
		{
			acConnectPoint leftConnector, rightConnector;
			addCenterPipe(canvas, 0.0, y, canvas.ActualWidth, bindPoints, idLeft, idRight, out leftConnector, out rightConnector);
		}

		private void drawToCanvas_LH_HighLowSub(rcCanvas a, eConnectorID b, eConnectorID c, double d)
		{
			var connectorsOC = getConnectorInfo(m_map.m_stackPanelOCOS, b);
			var connectorsBC = getConnectorInfo(m_map.m_stackPanelBCBS, c);
			connect(a, connectorsOC, connectorsBC, d);
		}

		#endregion

		#region 接続図描画(右サイド)

		private void drawToCanvas_RH(rcCanvas a, rcCanvas b)
		{
			// The layout depends on whether the first BC/BS canvas has a BCBS_Middle connector. If
			// it does, Middle gets its own BS link and Middle_A runs only between BC and IC. If
			// not, Middle_A takes the BS Middle link. In both cases Middle_B runs only between BC
			// and IC.
			if(IsSeparateHbcB())
			{
				drawToCanvas_Horizontal(a, eConnectorID.BCBS_Middle, eConnectorID.BCBS_Middle, m_ptX_BCIC_Middle, b, eConnectorID.BCBS_Middle, m_ptX_BCBS_Middle);
				drawToCanvas_Horizontal(a, eConnectorID.BCBS_IC_High, eConnectorID.BCBS_IC_High, m_ptX_BCIC_High, b, eConnectorID.BCBS_High, m_ptX_BCBS_High);
				drawToCanvas_Middle_IC(a, eConnectorID.BCBS_IC_Middle_A, eConnectorID.BCBS_IC_Middle_A, m_ptX_BCIC_Middle_A);
				drawToCanvas_Horizontal(a, eConnectorID.BCBS_IC_Low, eConnectorID.BCBS_IC_Low, m_ptX_BCIC_Low, b, eConnectorID.BCBS_Low, m_ptX_BCBS_Low);
				drawToCanvas_Middle_IC(a, eConnectorID.BCBS_IC_Middle_B, eConnectorID.BCBS_IC_Middle_B, m_ptX_BCIC_Middle_B);
			}
			else
			{
				drawToCanvas_Horizontal(a, eConnectorID.BCBS_IC_High, eConnectorID.BCBS_IC_High, m_ptX_BCIC_High, b, eConnectorID.BCBS_High, m_ptX_BCBS_High);
				drawToCanvas_Horizontal(a, eConnectorID.BCBS_IC_Middle_A, eConnectorID.BCBS_IC_Middle_A, m_ptX_BCIC_Middle_A, b, eConnectorID.BCBS_Middle, m_ptX_BCBS_Middle);
				drawToCanvas_Horizontal(a, eConnectorID.BCBS_IC_Low, eConnectorID.BCBS_IC_Low, m_ptX_BCIC_Low, b, eConnectorID.BCBS_Low, m_ptX_BCBS_Low);
				drawToCanvas_Middle_IC(a, eConnectorID.BCBS_IC_Middle_B, eConnectorID.BCBS_IC_Middle_B, m_ptX_BCIC_Middle_B);
			}
		}

		/// <summary>
		/// Only the first BC/BS canvas is checked, and an empty panel gives false.
		/// </summary>
		private bool IsSeparateHbcB()
		{
			var a = getAllCanvas(m_map.m_stackPanelBCBS);
			return a.Any() && a.First().GetConnectors(eConnectorID.BCBS_Middle).Any();
		}

		/// <summary>
		/// Builds the BC/BS-to-IC map. A BS link (bcToBsDict) is requested only when there are at
		/// least two BC/BS canvases and a BCtoBS canvas is given. It then maps the first BC/BS
		/// canvas to all the others, and the other entries fall back to a plain BC-IC connection.
		/// </summary>
		private void drawToCanvas_Horizontal(rcCanvas a, eConnectorID ca, eConnectorID cb, double c, rcCanvas d, eConnectorID ea, double f)
		{
			var dict = GetBcToIcConnection(m_map.m_stackPanelBCBS, m_map.m_stackPanelIC);

			bool doesDrawBCBSConnector = dict.Count >= 2 && d != null;

			var dictRightToLeft = new Dictionary<rcCanvas, List<rcCanvas>>();
			if(doesDrawBCBSConnector)
			{
				dictRightToLeft[dict.Keys.First()] = dict.Keys.Skip(1).ToList();
			}

			// f is passed as both the BS hook X and the value that drawToCanvas_Middle_BcBsIc uses
			// for its Y offset.
			connectBcBsIc(a, ca, cb, c, d, ea, f, f, dict, dictRightToLeft);
		}

		/// <summary>
		/// Handles each key canvas with its value canvases in turn. With no BS partners for the
		/// key, the key's idBc connectors are joined to the values' idIc connectors at the hook X.
		/// Otherwise a joint of two connectors is added on canvas_bcbs first, the BS side is bused
		/// to it, the BC side is routed including the joint, and the new pipes are bound together.
		/// </summary>
		protected void connectBcBsIc(rcCanvas canvas_bcic, eConnectorID idBc, eConnectorID idIc, double connectorHookLocationX, rcCanvas canvas_bcbs, eConnectorID idBs, double bcbsConnectorHookLocationX, double bcbsConnectorHookLocationY, Dictionary<rcCanvas, List<rcCanvas>> bcBsToIcDict, Dictionary<rcCanvas, List<rcCanvas>> bcToBsDict)
		{
			foreach(var icToBcs in bcBsToIcDict)
			{
				var icCanvas = icToBcs.Key;
				var bcBsCanvasGroup = icToBcs.Value;
				var icConnectors = getConnectorInfo(icCanvas, idBc);

				var bcConnectors = bcBsCanvasGroup.SelectMany<rcCanvas, ConnectorInfo>(_ => getConnectorInfo(_, idIc)).ToList();
				if(bcToBsDict.ContainsKey(icCanvas) && bcToBsDict[icCanvas].Any())
				{
					var bsCanvasGroup = bcToBsDict[icCanvas];
					var bsConnectors = bsCanvasGroup.SelectMany<rcCanvas, ConnectorInfo>(_ => getConnectorInfo(_, idBs));

					acConnectPoint addedConnectorBc, addedConnectorBs;
					drawToCanvas_Middle_BcBsIc(canvas_bcic, idBc, canvas_bcbs, idBs, icCanvas, bcBsCanvasGroup, bcbsConnectorHookLocationY, out addedConnectorBc, out addedConnectorBs);

					Dictionary<ConnectorInfo, acPipeBase> bsPipes;
					// The joint connector is found by identity among the idBs connectors now on
					// canvas_bcbs. Its root centre is what the BS bus routes to.
					var pointAdded = getConnectorInfo(canvas_bcbs, idBs).FirstOrDefault(_ => _.ConnectPoint.Equals(addedConnectorBs));
					drawToCanvas_Middle_BcBs(canvas_bcbs, pointAdded, bsConnectors, bcbsConnectorHookLocationX, out bsPipes);

					// Adds the joint's idBc connector to the key's connectors. Passing true as
					// lrFlag then makes it the point where the vertical runs meet.
					icConnectors = icConnectors.Concat(getConnectorInfo(canvas_bcbs, idBc).Where(_ => _.ConnectPoint.Equals(addedConnectorBc)));

					Dictionary<ConnectorInfo, acPipeBase> bcPipes;
					connect(canvas_bcic, icConnectors, bcConnectors, connectorHookLocationX, out bcPipes, true);

					bindBcBsPipes(bsPipes, bcPipes, icConnectors.FirstOrDefault(), bsConnectors, bcConnectors);
				}
				else
				{
					connect(canvas_bcic, icConnectors, bcConnectors, connectorHookLocationX);
				}
			}
		}

		/// <summary>
		/// Binds the newly drawn pipes of both sides into a chain ordered by connector Y, then by
		/// pipe location Y. BC-side pipes whose connector is at or above bcPoint are dropped. Entry
		/// i is bound with entry i-1 (or bcPoint's pipe when i is 0), entry i+1, its connector's
		/// pipe and the existing connector pipes sorted from lowest to highest on screen. The last
		/// entry gets no binder.
		/// </summary>
		private void bindBcBsPipes(Dictionary<ConnectorInfo, acPipeBase> bsPipes, Dictionary<ConnectorInfo, acPipeBase> bcPipes, ConnectorInfo bcPoint, IEnumerable<ConnectorInfo> bindBsConnectors, IEnumerable<ConnectorInfo> bindIcConnectors)
		{
			var bsicPoints = bindBsConnectors.Concat(bindIcConnectors).Select(_ => _.Pipe).Where(_ => _ != null).OrderByDescending(_ => toGlobalPoint(_.GetParentCanvas(), _.Location).Y).OfType<acPipeBase>().ToArray();
			var connectorAddedPipes = bsPipes.Concat(bcPipes).OrderBy(_ => _.Key.Pt.Y).ThenBy(_ => toGlobalPoint(_.Value.GetParentCanvas(), _.Value.Location).Y).ToList();
			foreach(var b in bcPipes.Where(_ => _.Key.Pt.Y <= bcPoint.Pt.Y))
			{
				connectorAddedPipes.Remove(b);
			}
			for(int i = 0; i < connectorAddedPipes.Count() - 1; i++)
			{
				var pipeBcForOrder = (i == 0) ? bcPoint.Pipe: connectorAddedPipes[i - 1].Value;
				var s = new PipeStateBinder_BcBs(connectorAddedPipes[i].Value, pipeBcForOrder, connectorAddedPipes[i + 1].Value, connectorAddedPipes[i].Key.Pipe, bcPoint.Pipe, bsicPoints);
				connectorAddedPipes[i].Value.BindProperties(s);
			}
		}

		/// <summary>
		/// A BC-IC connection only. With no BCtoBS canvas, drawToCanvas_Horizontal requests no BS
		/// link, so the id and hook passed here are never used.
		/// </summary>
		private void drawToCanvas_Middle_IC(rcCanvas a, eConnectorID ca, eConnectorID cb, double c)
		{
			drawToCanvas_Horizontal(a, ca, cb, c, null, eConnectorID.OCOS_BC_Low, 0);
		}

		/// <summary>bc側の配管が複数のbsに接続している場合それらの対になる配管を探す</summary>
		public static Dictionary<rcCanvas, List<rcCanvas>> GetBcToIcConnection(Panel pnlBcbss, Panel pnlIcs)
		{
			var relation = new Dictionary<rcCanvas, List<rcCanvas>>();
			var canvasesBcbs = getAllCanvas(pnlBcbss);
			if(canvasesBcbs.Any())
			{
				var bcAddrs = canvasesBcbs.Where(_ => _.IsSeparateHBC == false).Select(_ => _.Address).ToArray();
				var canvasesIcs = getAllCanvas(pnlIcs);

				var icAds = canvasesIcs.GroupBy(_ => Util.GetConnectedBcBsAddress(_.Address, bcAddrs));

				foreach(var bcbs in canvasesBcbs)
				{
					List<rcCanvas> parentCanvasIc = new List<rcCanvas>();
					var icAd = icAds.FirstOrDefault(_ => _.Key == bcbs.Address);
					if(icAd != null)
					{
						parentCanvasIc.AddRange(icAd);
					}
					relation.Add(bcbs, new List<rcCanvas>(parentCanvasIc));
				}
			}
			return relation;
		}

		/// <summary>
		/// Places the idBc and idBs connectors at the same point on canvas_bcbs. X is the left edge
		/// of canvas_bcic. Y is the lowest bottom among the key canvas and its values, plus
		/// spaceCanvasNear, minus the hook value, with both distances scaled through canvas_bcic.
		/// For example, a bottom of 500, hook 100 and no scaling give Y = 500 + 60 - 100 = 460.
		/// </summary>
		private void drawToCanvas_Middle_BcBsIc(rcCanvas canvas_bcic, eConnectorID idBc, rcCanvas canvas_bcbs, eConnectorID idBs, rcCanvas icPanel, IEnumerable<rcCanvas> bcBsPanels, double bcbsConnectorHookLocationY, out acConnectPoint connectorBc, out acConnectPoint connectorBs)
		{
			var a = toGlobalPoint(canvas_bcic, new Point(0, 0));
			var hookX = a.X;

			var icBound = bcBsPanels.Concat(new[] { icPanel }).Max(_ => getBottomY(_));
			var bsbounds = toGlobalPoint(canvas_bcic, new Point(0, spaceCanvasNear));
			var cicbounds = toGlobalPoint(canvas_bcic, new Point());
			var offsetBcBs = (bsbounds - cicbounds).Y;
			var offsetIc = toGlobalPoint(canvas_bcic, new Point(0, bcbsConnectorHookLocationY)) - toGlobalPoint(canvas_bcic, new Point());
			var connectorYScreenDelta = icBound + offsetBcBs - offsetIc.Y;
			var localPointPanel = fromGlobalPoint(canvas_bcbs, new Point(hookX, connectorYScreenDelta));
			// Moves the top-left corner back by half the connector size, so that the connector's
			// centre lands on the computed point.
			localPointPanel.Offset(-ms_connectorXofs, -ms_connectorYofs);

			connectorBc = new acConnectPoint { Kind = idBc };
			canvas_bcbs.ArrangeComponent(connectorBc, localPointPanel);

			connectorBs = new acConnectPoint { Kind = idBs };
			canvas_bcbs.ArrangeComponent(connectorBs, localPointPanel);
		}

		/// <summary>
		/// Buses the joint point and the BS connectors together at the BS hook X, with all points
		/// treated as right points. Two points give one bent pipe. With three or more, the bottom
		/// edge is drawn first, then the vertical runs, then a bent pipe from the top point down to
		/// its neighbour, then the remaining stubs.
		/// </summary>
		private void drawToCanvas_Middle_BcBs(rcCanvas connectorPanelBcBs, ConnectorInfo bcPoint, IEnumerable<ConnectorInfo> connectorBs, double connectorHookLocationX, out Dictionary<ConnectorInfo, acPipeBase> addedPipes)
		{
			var connectors = new Dictionary<ConnectorInfo, acPipeBase>();
			addedPipes = connectors;
			var rightPoints = new List<ConnectorInfo> { bcPoint };
			rightPoints.AddRange(connectorBs);
			var connectInfo = new connectInfo(this, connectorPanelBcBs, new List<ConnectorInfo>(), rightPoints, connectorHookLocationX);
			if(!connectInfo.Has2Points)
			{
				return;
			}

			// 追加点が2つ
			if(!connectInfo.Has3Points)
			{
				var pipe = drawPipeByPoints(connectInfo.Canvas
					, connectInfo.ptMaxY.Pipe
					, connectInfo.ptMaxY.Pt
					, new Point(connectInfo.hookXScreen, connectInfo.ptMaxY.Pt.Y)
					, new Point(connectInfo.hookXScreen, connectInfo.ptMinY.Pt.Y)
					, connectInfo.ptMinY.Pt
					);
				connectors[connectInfo.ptMaxY] = pipe;
				return;
			}

			// 追加点が3つ以上
			connectInfo.ConnectEdge(connectInfo.ptMaxY, connectInfo.nextMax, ref connectors);
			connectInfo.ConnectVertical(ref connectors);
			var targetPipes = new acPipeBase[] { connectInfo.nextMin.Pipe, connectors.Last().Value }.Where(_ => _ != null);
			// The top segment is bound to the pipe of the second-highest point and to the last
			// entry in connectors, leaving out whichever is null.
			var minPipe = drawPipeByPoints(connectorPanelBcBs, targetPipes, connectInfo.ptMinY.Pt, new Point(connectInfo.hookXScreen, connectInfo.ptMinY.Pt.Y), new Point(connectInfo.hookXScreen, connectInfo.nextMin.Pt.Y));
			connectors[connectInfo.nextMin] = minPipe;

			connectInfo.ConnectHorizontal(connectInfo.PointsOrderedByY.Where(_ => _.Pt.Y != connectInfo.ptMinY.Pt.Y && _.Pt.Y != connectInfo.ptMaxY.Pt.Y));
		}

		// 配管を表示しない場合のつなげ方
		protected void connectLeftToRightByDictionary(rcCanvas canvas, eConnectorID idLeft, eConnectorID idRight, Dictionary<rcCanvas, List<rcCanvas>> dict, int idx, int div)
		{
			var hookPointX = getx(canvas, idx, div);
			foreach(var icbc in dict)
			{
				var icCanvas = icbc.Key;
				var bcCanvases = icbc.Value;
				var leftConnectInfos = getConnectorInfo(icCanvas, idLeft);
				var rightConnectInfos = bcCanvases.SelectMany(_ => getConnectorInfo(_, idRight)).ToList();
				connect(canvas, leftConnectInfos, rightConnectInfos, hookPointX);
			}
		}

		/// <summary>
		/// Pairs the direct rcCanvas children by position and stops at the shorter list. Nested
		/// canvases are not included here, unlike getAllCanvas.
		/// </summary>
		protected Dictionary<rcCanvas, List<rcCanvas>> makeOneByOneRelation(Panel pnlA, Panel pnlB)
		{
			var relation = new Dictionary<rcCanvas, List<rcCanvas>>();
			var canvasesA = pnlA.Children.OfType<rcCanvas>().ToArray();
			var canvasesB = pnlB.Children.OfType<rcCanvas>().ToArray();

			for(int index = 0; index < canvasesA.Count() && index < canvasesB.Count(); index++)
			{
				relation[canvasesA[index]] = new List<rcCanvas> { canvasesB[index] };
			}
			return relation;
		}

		#endregion

		#region 接続配管計算処理
		// 横棒がcanvasの真横にある時に、その点の座標を計算して返す
		protected double getx(rcCanvas canvas, int idx, int div)
		{
			return getx(canvas.ActualWidth, idx, div);
		}
		// 横棒がcanvasの真横にある時に、その点の座標を計算して返す
		protected double getx(double width, int idx, int div)
		{
			var width_cur = width / div;
			return width - width_cur * idx;
		}
		#endregion

		#region private & protected メソッド

		// 機器間の距離を計算し、canvas端に寄せて描画するメソッド
		protected void connect(rcCanvas canvas, IEnumerable<ConnectorInfo> leftPoints, IEnumerable<ConnectorInfo> rightPoints, int idx, int div)
		{
			connect(canvas, leftPoints, rightPoints, getx(canvas, idx, div));
		}

		// 機器間の距離を計算し、canvas端に寄せて描画するメソッド
		protected void connect(rcCanvas canvas, IEnumerable<ConnectorInfo> leftPoints, IEnumerable<ConnectorInfo> rightPoints, double connectorHookLocationX)
		{
			Dictionary<ConnectorInfo, acPipeBase> addedPipes;
			connect(canvas, leftPoints, rightPoints, connectorHookLocationX, out addedPipes);
		}

		// 機器間の距離を計算し、canvas端に寄せて描画するメソッド
		private void connect(rcCanvas canvas, IEnumerable<ConnectorInfo> leftPoints, IEnumerable<ConnectorInfo> rightPoints, double connectorHookLocationX, out Dictionary<ConnectorInfo, acPipeBase> addedPipes, bool? lrFlag = null)
		{
			var connectInfo = new connectInfo(this, canvas, leftPoints, rightPoints, connectorHookLocationX);
			var connectors = new Dictionary<ConnectorInfo, acPipeBase>();
			addedPipes = connectors;
			if(!connectInfo.Has2Points)
			{
				return;
			}

			// 追加点が2つ 
			if(!connectInfo.Has3Points)
			{
				//1本の法線を引く
				var pipe = drawPipeByPoints(connectInfo.Canvas
					, connectInfo.ptMaxY.Pipe
					, connectInfo.ptMaxY.Pt
					, new Point(connectInfo.hookXScreen, connectInfo.ptMaxY.Pt.Y)
					, new Point(connectInfo.hookXScreen, connectInfo.ptMinY.Pt.Y)
					, connectInfo.ptMinY.Pt
					);
				connectors[connectInfo.ptMaxY] = pipe;
			}
			// 追加点が3つ以上
			else
			{
				connectInfo.ConnectEdge(connectInfo.ptMinY, connectInfo.nextMin, ref connectors);
				connectInfo.ConnectEdge(connectInfo.ptMaxY, connectInfo.nextMax, ref connectors);
				connectInfo.ConnectVertical(ref connectors, lrFlag);
				connectInfo.ConnectHorizontal(connectInfo.PointsOrderedByY.Where(_ => _.Pt.Y != connectInfo.ptMinY.Pt.Y && _.Pt.Y != connectInfo.ptMaxY.Pt.Y));
			}
		}

		/// <summary>
		/// A water pipe is chosen if any bound pipe is one. A null entry never matches.
		/// </summary>
		protected Type getPipeType(IEnumerable<acPipeBase> bindPipes)
		{
			if(bindPipes.Any(_ => _ is acWaterPipe))
			{
				return typeof(acWaterPipe);
			}
			return typeof(acFreePipe);
		}

		// 横方向の配管を描画する
		private acFreePipe drawHorizontalPipe(rcCanvas canvas, IEnumerable<acPipeBase> bindPipes, double y, double x1, double x2)
		{
			var pipe = createPipe(canvas, getPipeType(bindPipes), new Point(x1, y), new Point(x2, y));
			setCombination(pipe, bindPipes.ToArray());
			return pipe;
		}

		// 縦方向の配管を描画する
		private acFreePipe drawVerticalPipe(rcCanvas canvas, IEnumerable<acPipeBase> bindPipes, double x, double y1, double y2)
		{
			var pipe = createPipe(canvas, getPipeType(bindPipes), new Point(x, y1), new Point(x, y2));
			setCombination(pipe, bindPipes.ToArray());
			return pipe;
		}

		/// <summary>
		/// Wraps the single pipe in an array. A null pipe there makes setCombination skip binding.
		/// </summary>
		protected acFreePipe drawPipeByPoints(rcCanvas bgCanvas, acPipeBase bindPipe, params Point[] args)
		{
			return drawPipeByPoints(bgCanvas, new acPipeBase[] { bindPipe }, args);
		}

		protected acFreePipe drawPipeByPoints(rcCanvas bgCanvas, IEnumerable<acPipeBase> bindPipes, params Point[] args)
		{
			var pipe = createPipe(bgCanvas, getPipeType(bindPipes), args);
			setCombination(pipe, bindPipes.ToArray());
			return pipe;
		}

		// グローバル座標の点列から配管を生成してcanvasに配置する
		protected acFreePipe createPipe(rcCanvas bgCanvas, Type pipeType, params Point[] args)
		{
			var location = fromGlobalPoint(bgCanvas, args[0]);
			acFreePipe pipe;
			if(pipeType == typeof(acWaterPipe))
			{
				pipe = new acWaterPipe();
			}
			else
			{
				pipe = new acFreePipe();
			}
			bgCanvas.ArrangeComponent(pipe, location);

			var points = new List<Point>();
			var relativePoints = new List<Point> { new Point(0, 0) };
			for(int i = 1; i < args.Length; i++)
			{
				var relative = (Point)(args[i] - args[0]);
				if(((Vector)relative).Length > 1)
				{
					relativePoints.Add(relative);
				}
			}

			var origin = fromGlobalPoint(pipe, relativePoints.First());
			foreach(var pt in relativePoints)
			{
				points.Add((Point)(fromGlobalPoint(pipe, pt) - origin));
			}
			pipe.SetPoints(points);
			pipe.AfterUpdatePoint();
			return pipe;
		}

		/// <summary>接続情報</summary>
		private class connectInfo
		{
			private ConnectorDrawer m_drawer;
			public bool Has2Points => PointsOrderedByY.Count() >= 2;
			public bool Has3Points => PointsOrderedByY.Count() >= 3;
			public rcCanvas Canvas { get; private set; }
			public IEnumerable<ConnectorInfo> LeftPoints { get; private set; }
			public IEnumerable<ConnectorInfo> RightPoints { get; private set; }
			public IEnumerable<ConnectorInfo> PointsOrderedByY { get; private set; }
			public ConnectorInfo ptMinY { get; private set; }
			public ConnectorInfo ptMaxY { get; private set; }
			public ConnectorInfo nextMin { get; private set; }
			public ConnectorInfo nextMax { get; private set; }
			public double hookXScreen { get; private set; }

			public connectInfo(ConnectorDrawer drawer, rcCanvas canvas, IEnumerable<ConnectorInfo> leftPoints, IEnumerable<ConnectorInfo> rightPoints, double connectorHookLocationX, bool doesDrawBCBSConnector = false)
			{
				m_drawer = drawer;
				Canvas = canvas;
				LeftPoints = leftPoints.Where(_ => _ != null).ToArray();
				RightPoints = rightPoints.Where(_ => _ != null).ToArray();
				var allPoints = new List<ConnectorInfo>();
				allPoints.AddRange(LeftPoints);
				allPoints.AddRange(RightPoints);
				PointsOrderedByY = allPoints.OrderBy(_ => _.Pt.Y).ToArray();

				// hookXScreen is the canvas's right edge minus the scaled hook distance. Because
				// setMap counts hooks from the right, this lands idx parts from the left edge. For
				// example, a canvas at X 1000 with width 300 and hook 200 gives 1300 - 200 = 1100.
				var hookPoint = m_drawer.toGlobalPoint(canvas, new Point(connectorHookLocationX, 0));
				var core = hookPoint - m_drawer.toGlobalPoint(canvas, new Point());
				var hookPointWidth = m_drawer.toGlobalPoint(canvas, new Point(canvas.Width, 0));
				hookXScreen = hookPointWidth.X - core.X;

				if(!PointsOrderedByY.Any())
				{
					return;
				}

				ptMinY = PointsOrderedByY.First();
				ptMaxY = PointsOrderedByY.Last();

				// ConnectorInfo keeps the default identity equality, so these are the second and
				// second-to-last entries, even when their Y equals the extreme.
				nextMin = PointsOrderedByY.FirstOrDefault(findConnectMin);
				nextMax = PointsOrderedByY.LastOrDefault(findConnectMax);
			}

			/// <summary>
			/// minmaxの引数1つめで渡した方と同じ辺にある点と折れ線で接続する。
			/// </summary>
			public void ConnectEdge(ConnectorInfo minmax, ConnectorInfo nextMinmax, ref Dictionary<ConnectorInfo, acPipeBase> addedPipes)
			{
				acFreePipe newComponent;

				//2点が同じ高さ
				if(minmax.Pt.Y == nextMinmax.Pt.Y)
				{
					//1本の直線を引く
					newComponent = m_drawer.drawPipeByPoints(Canvas, minmax.Pipe, minmax.Pt, new Point(hookXScreen, minmax.Pt.Y));
					addedPipes[minmax] = newComponent;
					newComponent = m_drawer.drawPipeByPoints(Canvas, nextMinmax.Pipe, nextMinmax.Pt, new Point(hookXScreen, nextMinmax.Pt.Y));
					addedPipes[nextMinmax] = newComponent;
					return;
				}

				//一番端の機器と接続
				newComponent = m_drawer.drawPipeByPoints(Canvas, minmax.Pipe, minmax.Pt, new Point(hookXScreen, minmax.Pt.Y), new Point(hookXScreen, nextMinmax.Pt.Y));
				addedPipes[minmax] = newComponent;
			}

			/// <summary>
			/// Draws the vertical segments between nextMin and nextMax. Two chains start from the
			/// pipes already drawn for the first and last points and meet at a junction index. That
			/// index is the single left or right point's position (lrFlag true picks the first left
			/// point, false the first right one, and a single right point wins if both sides are
			/// single), clamped to 1 .. Count-2. For example, with 5 points and the junction at 2,
			/// segments 3-2 and 1-2 are drawn.
			/// </summary>
			public void ConnectVertical(ref Dictionary<ConnectorInfo, acPipeBase> addedPipes, bool? lrFlag = null)
			{
				var topMargin = 0.0;
				var butomMargin = 0.0;
				// When two or more points share the top or bottom Y, the vertical run is shortened
				// by half a pipe thickness less the border line there.
				if(PointsOrderedByY.Count(isMinY) >= 2)
				{
					topMargin = ptMinY.Pipe.Thickness / 2 - acPipeBase.BorderLineThickness;
				}
				if(PointsOrderedByY.Count(isMaxY) >= 2)
				{
					butomMargin = ptMaxY.Pipe.Thickness / 2 - acPipeBase.BorderLineThickness;
				}

				var connectorIndexForAdded = 0;
				if(LeftPoints.Any() && RightPoints.Any())
				{
					if(lrFlag != null)
					{
						connectorIndexForAdded = PointsOrderedByY.ToList().IndexOf(lrFlag == true ? LeftPoints.First() : RightPoints.First());
					}
					else
					{
						if(LeftPoints.Count() == 1)
						{
							connectorIndexForAdded = PointsOrderedByY.ToList().IndexOf(LeftPoints.First());
						}
						if(RightPoints.Count() == 1)
						{
							connectorIndexForAdded = PointsOrderedByY.ToList().IndexOf(RightPoints.First());
						}
					}
				}

				if(connectorIndexForAdded <= 0)
				{
					connectorIndexForAdded = 1;
				}

				if(connectorIndexForAdded >= PointsOrderedByY.Count() - 1)
				{
					connectorIndexForAdded = PointsOrderedByY.Count() - 2;
				}

				var connectorIndexMax = PointsOrderedByY.Count() - 2;
				// A chain runs only if its end point already has a pipe, for example one drawn by
				// ConnectEdge. Each segment is bound to the segment before it.
				if(addedPipes.ContainsKey(PointsOrderedByY.Last()))
				{
					var lastPipe = addedPipes[PointsOrderedByY.Last()];
					for(int i = connectorIndexMax; i > connectorIndexForAdded; i--)
					{
						var before = PointsOrderedByY.ElementAt(i);
						var before2 = PointsOrderedByY.ElementAt(i - 1);
						lastPipe = toDrawHorizontal(topMargin, butomMargin, before, before2, lastPipe);
						addedPipes[before] = lastPipe;
					}
				}

				var connectorIndexMin = 1;
				if(addedPipes.ContainsKey(PointsOrderedByY.First()))
				{
					var firstPipe = addedPipes[PointsOrderedByY.First()];
					for(int i = connectorIndexMin; i < connectorIndexForAdded; i++)
					{
						var current = PointsOrderedByY.ElementAt(i);
						var next = PointsOrderedByY.ElementAt(i + 1);
						firstPipe = toDrawHorizontal(topMargin, butomMargin, current, next, firstPipe);
						addedPipes[current] = firstPipe;
					}
				}
			}

			/// <summary>
			/// Draws a vertical segment at the hook X. An end at the top Y moves down by minMargin
			/// and an end at the bottom Y moves up by maxMargin. The segment is bound to the
			/// point's pipe and the previous segment, skipping nulls.
			/// </summary>
			acPipeBase toDrawHorizontal(double minMargin, double maxMargin, ConnectorInfo curinfo, ConnectorInfo nextinfo, acPipeBase addedPipe)
			{
				var currentY = curinfo.Pt.Y;
				var nextY = nextinfo.Pt.Y;
				if (nextY == ptMinY.Pt.Y)
				{
					nextY += minMargin;
				}

				if (currentY == ptMaxY.Pt.Y)
				{
					currentY -= maxMargin;
				}

				var target = new acPipeBase[] { curinfo.Pipe, addedPipe }.Where(_ => _ != null);
				return m_drawer.drawVerticalPipe(Canvas, target, hookXScreen, currentY, nextY);
			}

			/// <summary>
			/// 指定した各点から縦配管の位置まで横配管を引く。
			/// </summary>
			public IEnumerable<acFreePipe> ConnectHorizontal(IEnumerable<ConnectorInfo> targetConnectors)
			{
				var addedPipes = new List<acFreePipe>();
				if(targetConnectors.Any())
				{
					var thickness = targetConnectors.First().Pipe.Thickness / 2 - acPipeBase.BorderLineThickness;
					foreach(var item in targetConnectors)
					{
						var to = hookXScreen;
						if(LeftPoints.Contains(item))
						{
							to -= thickness;
						}
						else
						{
							to += thickness;
						}
						var addedPipe = m_drawer.drawHorizontalPipe(Canvas, new[] { item.Pipe }, item.Pt.Y, item.Pt.X, to);
						addedPipes.Add(addedPipe);
					}
				}
				return addedPipes;
			}

			/// <summary>
			/// y座標の値が最小の点ではないかを調べる
			/// </summary>
			private bool findConnectMin(ConnectorInfo target)
			{
				return !target.Equals(ptMinY);
			}

			/// <summary>
			/// y座標の値が最大の点ではないかを調べる
			/// </summary>
			private bool findConnectMax(ConnectorInfo target)
			{
				return !target.Equals(ptMaxY);
			}

			private bool isMinY(ConnectorInfo target)
			{
				return target.Pt.Y == ptMinY.Pt.Y;
			}

			private bool isMaxY(ConnectorInfo target)
			{
				return target.Pt.Y == ptMaxY.Pt.Y;
			}
		}

		#endregion

		#region 機器と配管の接続場所を調べる処理
		// 機器と配管の位置関係を調べ保存しておくクラス
		protected class ConnectorInfo
		{
			public acConnectPoint ConnectPoint { get; set; }
			public Point Pt { get; set; }
			public rcCanvas Canvas { get; set; }
			public acPipeBase Pipe { get; set; }

			public ConnectorInfo(rcCanvas c, acConnectPoint cp, Point pt, acPipeBase p)
			{
				Canvas = c;
				ConnectPoint = cp;
				Pt = pt;
				Pipe = p;
			}

			public static ConnectorInfo Clone(ConnectorInfo o)
			{
				return new ConnectorInfo(o.Canvas, o.ConnectPoint, o.Pt, o.Pipe);
			}
		}

		private static IEnumerable<rcCanvas> getAllCanvas(Panel a)
		{
			return Util.GetAllChildren<rcCanvas>(a);
		}

		/// <summary>
		/// Collects the connectors of every rcCanvas nested in the panel, in the order getAllCanvas
		/// returns the canvases.
		/// </summary>
		protected IEnumerable<ConnectorInfo> getConnectorInfo(Panel pnl, eConnectorID id)
		{
			var result = new List<ConnectorInfo>();
			foreach(var canvas in getAllCanvas(pnl))
			{
				result.AddRange(getConnectorInfo(canvas, id));
			}
			return result;
		}

		// Canvasからつながっている機器を返す
		protected IEnumerable<ConnectorInfo> getConnectorInfo(rcCanvas canvas, eConnectorID id)
		{
			// 機器とつないでいるパイプの情報を保存するリスト
			List<ConnectorInfo> list = new List<ConnectorInfo>();
			foreach(var connector in canvas.GetConnectors(id))
			{
				// The centre is converted to root coordinates, so points from different canvases
				// can be compared and routed together.
				list.Add(new ConnectorInfo(canvas, connector, toGlobalPoint(canvas, connector.GetCenter()), getConnectedPipe(canvas, connector.GetRect())));
			}
			return list;
		}

		// 重なっているpipeを返す
		private static acFreePipe getConnectedPipe(rcCanvas a, Rect b)
		{
			return a.GetComponents().OfType<acFreePipe>().FirstOrDefault(_ => _.IntersectsWith(b));
		}
		#endregion

		#region ConnectPointを、Pipeのプロパティ変更に反応するよう設定する

		/// <summary>
		/// Does nothing when every entry is null, and binds only the non-null pipes.
		/// </summary>
		private static void setCombination(acFreePipe a, params acPipeBase[] b)
		{
			if(b.Where(_ => _ != null).Any() == false)
			{
				return;
			}

			a.BindProperties(b.Where(_ => _ != null));
		}

		#endregion

		/// <summary>機器間の配管を描画する。線上にヘッダーがあるパターンで使用。</summary>
		protected RefrigerantCircuitDiagramLibrary.Components.acPipeBase addCenterPipe(rcCanvas canvas
			, int idxLeft, int idxRight, int div
			, IEnumerable<ConnectorInfo> leftPoints, eConnectorID idLeft
			, IEnumerable<ConnectorInfo> rightPoints, eConnectorID idRight
			, out acConnectPoint leftConnector, out acConnectPoint rightConnector)
		{
			leftConnector = rightConnector = null;
			if(!rightPoints.Any())
			{
				return null;
			}

			var xLeft = canvas.Width - getx(canvas, idxLeft, div);
			var width = canvas.Width - getx(canvas, idxRight, div) - xLeft;

			var min = fromGlobalPoint(canvas, new Point(0, rightPoints.Min(_ => _.Pt.Y))).Y;
			acConnectPoint connectorLeft;
			acConnectPoint connectorRight;

			return addCenterPipe(canvas, xLeft, min, width, leftPoints, idLeft, idRight, out leftConnector, out rightConnector);
		}

		// 中央に配管追加しているもの
		protected acPipeBase addCenterPipe(rcCanvas canvas
			, double x, double y, double width
			, IEnumerable<ConnectorInfo> bindPoints, eConnectorID idLeft, eConnectorID idRight
			, out acConnectPoint leftConnector, out acConnectPoint rightConnector)
		{
			var pt1 = new Point(x, y);
			var pt2 = new Point(x + width, y);

			var global1 = toGlobalPoint(canvas, pt1);
			var global2 = toGlobalPoint(canvas, pt2);
			var pipe = drawHorizontalPipe(canvas, bindPoints.Select(_ => _.Pipe), global1.Y, global1.X, global2.X);
			if(bindPoints.Any())
			{
				var isBindLeft = bindPoints.First().Pt.X < global1.X;
				var list = bindPoints.Select(isNearLastPoint)
					.Select(_ => _ == isBindLeft)
					.ToList();

				pipe.BindProperties(bindPoints.Select(_ => _.Pipe).OfType<acPipeBase>().ToList()
					, list);
			}

			leftConnector = new acConnectPoint { Kind = idLeft };
			canvas.ArrangeComponent(leftConnector
				, new Point(pt1.X - ms_connectorXofs, pt1.Y - ms_connectorYofs));

			rightConnector = new acConnectPoint { Kind = idRight };
			canvas.ArrangeComponent(rightConnector
				, new Point(pt2.X - ms_connectorXofs, pt2.Y - ms_connectorYofs));

			return pipe;
		}

		private bool isNearLastPoint(ConnectorInfo a)
		{
			return isNearLastPoint(a.Pt, a.Pipe);
		}

		/// <summary>
		/// True when the point is closer to the pipe's last routing point than to its first, with
		/// both compared in root coordinates.
		/// </summary>
		private bool isNearLastPoint(Point a, acPipeBase b)
		{
			var dist1 = (a - toGlobalPoint(b.GetParentCanvas(), b.Points.First())).Length;
			var dist2 = (a - toGlobalPoint(b.GetParentCanvas(), b.Points.Last())).Length;
			return dist1 > dist2;
		}

		/// <summary>
		/// Returns the root Y of the canvas's bottom edge, measured with ActualHeight.
		/// </summary>
		private double getBottomY(rcCanvas a)
		{
			var bottom = toGlobalPoint(a, new Point(0, a.ActualHeight));
			return bottom.Y;
		}

		/// <summary>繋がっている機械同士が重なるのを防ぐために調整する。</summary>
		public virtual void adjustUnitLocation(MapInfo map)
		{
			var connections = GetBcToIcConnection(map.m_stackPanelBCBS, map.m_stackPanelIC);
			AdjustBcIcLocation(connections);
		}

		/// <summary>繋がっている機械同士が重なるのを防ぐために調整する。</summary>
		public static void AdjustBcIcLocation(Dictionary<rcCanvas, List<rcCanvas>> bcToIc, bool isBcConnection = true)
		{
			double rightMargin = 0.0, leftMargin = 0.0;
			bool isBcConnection2 = isBcConnection;

			foreach(var e in bcToIc)
			{
				var bc = e.Key;
				var icGroup = e.Value;

				bc.Margin = new Thickness(0, rightMargin, 0, 0);
				// A key with no group leaves leftMargin unreset, so its whole height adds to the
				// next group's offset.
				if(icGroup.Any())
				{
					icGroup.First().Margin = new Thickness(0, leftMargin, 0, 0);
					foreach(var ic in icGroup.Skip(1))
					{
						ic.Margin = new Thickness();
					}
					leftMargin = 0.0;
				}

				rightMargin = 0.0;
				if(isBcConnection2)
				{
					rightMargin = spaceCanvasNear;
					leftMargin += spaceCanvasNear;
					isBcConnection2 = false;
				}

				// The key uses ActualHeight and the group uses declared Height, so the group's
				// heights must be set for the difference to be right.
				if(bc.ActualHeight > icGroup.Sum(_ => _.Height))
				{
					leftMargin += bc.ActualHeight - icGroup.Sum(_ => _.Height);
				}
				else
				{
					rightMargin += icGroup.Sum(_ => _.Height) - bc.ActualHeight;
				}
			}
		}
	}
}
