using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace DataAnalysisSupport.Forms
{
    /// <summary>
    /// Print preview of bitmaps, one per page, scaled to fit the page (missing from the checkout).
    /// The flag chooses landscape pages. The preview's own print button sends the pages to the printer.
    /// </summary>
    public class SelectPrintPreviewForm : PrintPreviewDialog
    {
        readonly List<Bitmap> bitmaps;
        int page;

        public SelectPrintPreviewForm(List<Bitmap> bitmaps, bool landscape)
        {
            this.bitmaps = bitmaps ?? new List<Bitmap>();
            var document = new PrintDocument();
            document.DefaultPageSettings.Landscape = landscape;
            document.BeginPrint += (s, e) => page = 0;
            document.PrintPage += PrintPage;
            Document = document;
            Width = 800;
            Height = 600;
        }

        /// <summary>Draws the next bitmap into the margins, keeping its aspect ratio.</summary>
        void PrintPage(object sender, PrintPageEventArgs e)
        {
            if (page < bitmaps.Count)
            {
                var bitmap = bitmaps[page];
                var area = e.MarginBounds;
                double scale = Math.Min((double)area.Width / bitmap.Width, (double)area.Height / bitmap.Height);
                e.Graphics.DrawImage(bitmap, area.X, area.Y, (float)(bitmap.Width * scale), (float)(bitmap.Height * scale));
            }
            page++;
            e.HasMorePages = page < bitmaps.Count;
        }
    }
}
