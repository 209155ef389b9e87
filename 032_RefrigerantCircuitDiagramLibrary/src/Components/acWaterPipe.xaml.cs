/*
 * Water pipe drawn with a white base and a dashed coloured stripe, where the colours come from a
 * shared table keyed by PipeState. makeAnimationPathVisual builds the dashed path from
 * PatternSize, shifts its dash offset when Direction is Reverse, and keeps the unextended geometry
 * in m_path. updateVisual then clips the child grid to that geometry widened by the outline pen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>配管を表すコンポーネント。</summary>
    public class acWaterPipe : acFreePipe
    {
        /// <summary>
        /// Index 0 is the base colour and index 1 the stripe colour; only the five states listed
        /// have entries, and any other state fails the lookup in updateColorsFromPipeState.
        /// </summary>
        public static Dictionary<ePipeState, Color[]> PipeColors;

        /// <summary>
        /// Static and shared, so changing it changes PatternSize for every water pipe.
        /// </summary>
        public static double ms_waterPipePtnSize;

        /// <summary>acWaterPipeクラスの初期化メソッド</summary>
        static acWaterPipe()
        {
            var colors = new Dictionary<ePipeState, Color[]>();
            colors.Add(ePipeState.High, new Color[] { Colors.White, Colors.Red, });
            colors.Add(ePipeState.High2, new Color[] { Colors.White, Color.FromRgb(255, 100, 100), });
            colors.Add(ePipeState.Middle, new Color[] { Colors.White, Colors.Orange, });
            colors.Add(ePipeState.Low, new Color[] { Colors.White, Colors.Blue, });
            colors.Add(ePipeState.Stop, new Color[] { Colors.White, Colors.Gray, });
            PipeColors = colors;

            ms_waterPipePtnSize = 40;

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(acWaterPipe),
                new FrameworkPropertyMetadata(typeof(acWaterPipe)));
        }

        /// <summary><see cref="PipeState"/>に合わせて色を変える</summary>
        protected override void updateColorsFromPipeState(ePipeState c)
        {
            this.Color1 = PipeColors[c][0];
            this.Color2 = PipeColors[c][1];
        }

        /// <summary>
        /// <see cref="acPipeBase.updateVisual()"/>
        /// </summary>
        protected override void updateVisual(bool force = false)
        {
            base.updateVisual(force);
            // The clip is set after the base update so it uses the current m_path and
            // m_outlinePen; content outside the widened outline is hidden.
            this.m_childGrid.Clip = this.m_path.GetWidenedPathGeometry(m_outlinePen);
        }

        /// <summary>配管の状態の定義
        /// <para>
        ///   ※配管の状態とは方向を含みますので冷媒の流れ方向を想像しながら記載してください。
        /// </para>
        /// </summary>
        [PipeStatePropertyEnum(ePipeState.High2)]
        public override ePipeState PipeState
        {
            get { return (ePipeState)GetValue(PipeStateProperty); }
            set { this.SetValue(PipeStateProperty, value); }
        }

        public override double PatternSize { get => ms_waterPipePtnSize; }

        protected override Path makeAnimationPathVisual()
        {
            double pSize = this.PatternSize;
            // div is both the stroke thickness and the dash unit: with pSize 40, ptn is 16, giving
            // dashes of 11.2 on and 4.8 off. Because WPF measures dashes in stroke thicknesses,
            // that is 28 + 12 = 40 units, one pattern per pSize.
            double div = 2.5;
            double ptn = pSize / div;
            double[] dashes = { ptn * 0.7, ptn * 0.3 };
            double offset = 0;

            if (this.Direction == eDirection.Reverse)
            {
                double length = this.calcPathLength();
                // E.g. length 100: 100 % 40 = 20, (40 − 20) / 2.5 = 8, and 8 − 4.8 gives an offset
                // of 3.2 dash units.
                offset = (pSize - length % pSize) / div - dashes[1];
            }

            var visual = new Path()
            {
                StrokeThickness = div,
                Stroke = new SolidColorBrush(this.Color2),
                StrokeDashArray = new DoubleCollection(dashes),
                StrokeDashOffset = offset
            };
            // The dash unit and starting offset are passed on so the animation uses the same
            // values as the visual.
            updateAnimationParam(ptn, offset);

            // With no points no Data is set, and m_path keeps whatever geometry it held before.
            if (this.Points.Any())
            {
                // The dashed visual uses points extended by pSize; contracting them before m_path
                // is rebuilt keeps the clip geometry on the original points.
                this.extendPoints(pSize);
                visual.Data = this.createGeometry();
                this.contractPoints(pSize);
                this.m_path = createGeometry();
            }

            return visual;
        }

        /// <summary>自身の複製を可能な限り軽量に行ったインスタンスを返す。</summary>
        /// <returns>自身の複製</returns>
        public override object CloneLight()
        {
            acWaterPipe obj = new acWaterPipe();
            Copy(obj);
            return obj;
        }
    }
}
