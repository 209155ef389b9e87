/*
 * Holds a chart label paired with an image through plain get/set properties with no checks, so
 * either value may be null and nothing ties the label to the image's content.
 */
using System.Windows.Forms;
using System.Drawing;

namespace DataAnalysisSupport.Controls
{
    /// <summary>
    /// チャート画像
    /// </summary>
    public class ChartImage
    {
        private string chartLabel;
        /// <summary>
        /// チャートラベル
        /// </summary>
        public string ChartLabel
        {
            get { return chartLabel; }
            set { chartLabel = value; }
        }
        private Image image;
        /// <summary>
        /// チャート画像
        /// </summary>
        public Image Image
        {
            get { return image; }
            set { image = value; }
        }
    }
}
