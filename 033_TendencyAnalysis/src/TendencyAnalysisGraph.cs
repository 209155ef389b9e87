/*
 * Holds preset chart settings for C1Chart: the abstract base declares the shared fields, and each
 * subclass constructor fills them with fixed values for a bar, XY scatter or pie chart.
 */
namespace TendencyAnalysis
{
    //共通パラメータクラス
    abstract class GraphParameter{
        public bool Legent_Visible;
        public bool Header_Visible;
        public C1.Win.C1Chart.Chart2DTypeEnum type;
        public int X_AnnotationRotation;
        public C1.Win.C1Chart.TickMarksEnum X_tickminor;
        public bool zoom;
        public bool tag;
    }

    //棒グラフパラメータクラス
    class BarGraphParameter:GraphParameter{
        public BarGraphParameter()
        {
            this.Legent_Visible = false;
            this.Header_Visible = false;
            this.type = C1.Win.C1Chart.Chart2DTypeEnum.Bar;
            // Bar and scatter rotate X-axis labels by -90; pie uses 0.
            this.X_AnnotationRotation = -90;
            this.X_tickminor = C1.Win.C1Chart.TickMarksEnum.None;
            this.zoom = false;
            this.tag = false;
        }

    }

    //散布図パラメータクラス
    class ScatterGraphParameter:GraphParameter{
        public ScatterGraphParameter()
        {
            this.Legent_Visible = false;
            this.Header_Visible = false;
            this.type = C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;
            this.X_AnnotationRotation = -90;
            this.X_tickminor = C1.Win.C1Chart.TickMarksEnum.None;
            // Scatter is the only preset with zoom and tag set to true.
            this.zoom = true;
            this.tag = true;
        }
    }

    //円グラフパラメータクラス
    class CircleGraphParameter:GraphParameter{
        public CircleGraphParameter()
        {
            // Pie is the only preset with legend and header shown and with outside minor X ticks.
            this.Legent_Visible = true;
            this.Header_Visible = true;
            this.type = C1.Win.C1Chart.Chart2DTypeEnum.Pie;
            this.X_AnnotationRotation = 0;
            this.X_tickminor = C1.Win.C1Chart.TickMarksEnum.Outside;
            this.zoom = false;
            this.tag = false;
        }
    }
}
