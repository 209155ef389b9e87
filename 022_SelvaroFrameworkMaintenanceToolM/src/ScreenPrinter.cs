/*
 * Captures Windows Forms controls as bitmaps and either copies them to the clipboard or prints
 * them. CaptureObject grabs one control by PrintWindow, by DrawToBitmap, by a screen copy on OS
 * version 5.0, or, for a PictureBox, by raising the paint events for subscribers. GetCaptureImage
 * stacks several captures into one image. CapturePrint stores the image and resets the page
 * counters that the PrintPage handlers read and advance from page to page; single-control printing
 * shrinks onto one page, while multi-control printing slices the image across pages.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    // 画面を印刷するクラスです。
    public class ScreenPrinter
    {
        /// <summary>
        /// Image being printed and the page-slicing state; CapturePrint resets all four before each
        /// job, and the handlers advance them page by page.
        /// </summary>
        private Bitmap PrintImage { get; set; }
        private int CntPrintPage { get; set; }
        private int LastSrcLeft { get; set; }
        private int LastSrcTop { get; set; }

        public delegate void InvokePaintBackgroundDelegate(Control c, PaintEventArgs e);
        /// <summary>
        /// Laid out in the Win32 RECT field order left, top, right, bottom for GetWindowRect.
        /// </summary>
        private struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
        /// <summary>
        /// PrintWindow renders the window into the given device context, here the capture bitmap's.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool PrintWindow(IntPtr hWnd, IntPtr hdcBlt, uint nFlags);
        [DllImport("User32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);
        /// <summary>
        /// Subscribers paint a PictureBox onto the capture; both this event and InvokePaint need a
        /// subscriber whenever a PictureBox is captured.
        /// </summary>
        public event InvokePaintBackgroundDelegate InvokePaintBackground;

        public delegate void InvokePaintDelegate(Control c, PaintEventArgs e);
        public event InvokePaintDelegate InvokePaint;

        /// <summary>
        /// クリップボードにコピーする
        /// </summary>
        public bool CopyToCripboard(Control ctrl)
        {
            bool ret = false;
            // Captured in place, without moving the control to the origin; any clipboard failure
            // becomes false instead of an exception.
            using (var bm = CaptureObject(ctrl, false))
            {
                if (bm != null)
                {
                    try
                    {
                        Clipboard.SetImage(bm);
                        ret = true;
                    }
                    catch { }
                }
            }

            return ret;
        }
        
        /// <summary>
        /// クリップボードにコピーする
        /// </summary>
        public bool CopyToCripboard(Control[] ctrls, bool useDrawToBitmap = false)
        {
            // useDrawToBitmap picks DrawToBitmap over PrintWindow for every control; a null
            // capture or any clipboard error gives false.
            using (Bitmap bm = GetCaptureImage(ctrls, useDrawToBitmap))
            {
                if (bm == null)
                {
                    return false;
                }
                try
                {
                    Clipboard.SetImage(bm);
                }
                catch
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 印刷する
        /// </summary>
        public bool Print(Control ctrl)
        {
            bool ret = false;
            // A single control is printed with adjust set, so it is scaled to fit one page.
            using (var bm = CaptureObject(ctrl, false))
            {
                if (bm != null)
                {
                    ret = CapturePrint(bm, true);
                }
            }
            return ret;
        }

        /// <summary>
        /// 印刷する
        /// </summary>
        public bool Print(Control[] ctrls, bool useDrawToBitmap = false)
        {
            // Several controls are printed without adjust, so the stacked image may run over
            // several pages.
            using (Bitmap bm = GetCaptureImage( ctrls, useDrawToBitmap ))
            {
                if (bm == null)
                {
                    return false;
                }
                return CapturePrint(bm);
            }
        }

        /// <summary>
        /// 画面のキャプチャを新しいビットマップへコピーして返します。
        /// </summary>
        public Bitmap GetCaptureImage(Control[] ctrls, bool isAll=false)
        {
            // The canvas is as wide as the widest control and as tall as all heights added;
            // controls of 300x100 and 200x50 give 300x150.
            Size canvasSize = CaluculateSize(ctrls);
            Bitmap bm = new Bitmap(canvasSize.Width, canvasSize.Height);
            if (bm == null)
            {
                return null;
            }
            bool isOK = true;
            using (Graphics g = Graphics.FromImage(bm))
            {
                // The background fill shows wherever a control is narrower than the canvas.
                g.FillRectangle(SystemBrushes.AppWorkspace, new Rectangle(0, 0, canvasSize.Width, canvasSize.Height));
                Point drawPos = new Point(0, 0);
                foreach (Control ctrl in ctrls)
                {
                    using (Bitmap tmpBm = CaptureObject(ctrl, true, isAll))
                    {
                        if (tmpBm == null)
                        {
                            isOK = false; break;
                        }
                        g.DrawImage(tmpBm, drawPos);
                        // Each capture goes at the left edge below the previous one; in the
                        // example, the second control is drawn at y = 100.
                        drawPos = new Point(0, drawPos.Y + tmpBm.Height);
                    }
                }
            }
            // One failed capture discards the whole canvas, so callers get either a full image or
            // null.
            if (!isOK)
            {
                bm.Dispose(); return null;
            }

            return bm;
        }

        /// <summary>
        /// すべてのコントロールを表示するのに必要なサイズを計算します。
        /// </summary>
        private static Size CaluculateSize(Control[] ctrls)
        {
            int maxWidth = 0;
            int neededHeight = 0;
            foreach (Control ctrl in ctrls)
            {
                if (ctrl.Width > maxWidth) { maxWidth = ctrl.Width; }
                neededHeight = neededHeight + ctrl.Height;
            }

            return new Size(maxWidth, neededHeight);
        }

        /// <summary>
        /// transfer moves a non-PictureBox control to (0, 0) during capture, and all picks
        /// DrawToBitmap over PrintWindow; the caller owns and disposes the returned bitmap, and
        /// null means the capture failed.
        /// </summary>
        private Bitmap CaptureObject(Control ctrl, bool transfer, bool all=false)
        {
            Bitmap b = new Bitmap(ctrl.Width, ctrl.Height);
            // On OS version 5.0, pixels are copied from the screen at the control's Bounds, so
            // that branch ignores transfer and all.
            if (Environment.OSVersion.Version.Major == 5
            && Environment.OSVersion.Version.Minor == 0)
            {
                Rectangle rect = ctrl.Bounds;
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.CopyFromScreen(rect.X, rect.Y, 0, 0, rect.Size, CopyPixelOperation.SourceCopy);
                }
            }
            else
            {
                if (!(ctrl is PictureBox))
                {
                    // The old location is restored in finally, so even the early null returns
                    // leave the control where it was.
                    Point oldLocation = ctrl.Location;
                    if (transfer)
                    {
                        ctrl.Location = new System.Drawing.Point(0, 0);
                    }
                    try
                    {
                        using (Graphics g = Graphics.FromImage(b))
                        {
                            if (!all)
                            {
                                IntPtr imgDC;
                                try
                                {
                                    // If GetHdc throws, the bitmap is disposed and null returned.
                                    imgDC = g.GetHdc();
                                }
                                catch
                                {
                                    b.Dispose(); return null;
                                }
                                bool ok = PrintWindow(ctrl.Handle, imgDC, 0);
                                // The device context must be released before g is used or
                                // disposed; flags 0 asks PrintWindow for the whole window.
                                g.ReleaseHdc(imgDC);
                                if (!ok)
                                {
                                    b.Dispose(); return null;
                                }
                            }
                            else
                            {
                                ctrl.DrawToBitmap(b, new System.Drawing.Rectangle(0, 0, ctrl.Width, ctrl.Height));
                            }
                        }
                    }
                    finally
                    {
                        if (transfer)
                        {
                            ctrl.Location = new System.Drawing.Point(oldLocation.X, oldLocation.Y);
                        }
                    }
                }
                else
                {
                    var rect = ctrl.ClientRectangle;
                    var g = Graphics.FromImage(b);
                    var pe = new PaintEventArgs(g, rect);
                    // Background is painted first and then the foreground, both into the bitmap
                    // through pe.
                    InvokePaintBackground(ctrl, pe);
                    InvokePaint(ctrl, pe);
                }
            }

            return b;
        }

        private bool CapturePrint(Bitmap bm, bool adjust = false)
        {
            // The counters are reset before printing because the handlers continue from their last
            // values; stale values would start the job partway into the image.
            CntPrintPage = 0;
            LastSrcLeft = 0;
            LastSrcTop = 0;
            PrintImage = bm;
            PrintDocument pd = new PrintDocument();
            // Landscape is chosen when the image is wider than tall, so a square image prints in
            // portrait.
            pd.DefaultPageSettings.Landscape = bm.Width > bm.Height;
            pd.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            pd.PrinterSettings.PrintRange = PrintRange.AllPages;
            if (adjust)
            {
                // adjust selects the one-page fit handlers; otherwise the slicing handlers are
                // used, each matched to the orientation.
                pd.PrintPage +=
                    pd.DefaultPageSettings.Landscape
                        ? new PrintPageEventHandler(PaitPageAdjustLandscape)
                        : new PrintPageEventHandler(PaitPageAdjust);
            }
            else
            {
                pd.PrintPage +=
                    pd.DefaultPageSettings.Landscape
                        ? new PrintPageEventHandler(PaitPageLandscape)
                        : new PrintPageEventHandler(PaitPage);
            }
            try
            {
                // Print raises PrintPage once per page until a handler leaves HasMorePages false;
                // any printing error becomes false.
                pd.Print();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the scale that fits imgSize into paperSize without ever enlarging: 1000 into 760
        /// gives 0.76, and 500 into 760 gives 1.0.
        /// </summary>
        private double GetZoomRatio(double imgSize, double paperSize)
        {
            double zoom = 1.0;
            if (imgSize > paperSize)
            {
                zoom = paperSize / imgSize;
            }

            return zoom;
        }

        /// <summary>
        /// Fits the image into 95% of the margin area, keeping its aspect ratio, by shrinking to
        /// the width first and then, if still too tall, to the height; HasMorePages is never set,
        /// so everything goes on one page.
        /// </summary>
        private void PaitPageAdjustLandscape(object sender, PrintPageEventArgs ev)
        {
            var MARGIN = 0.95; //95%
            var printMaxWidth = (int)(ev.MarginBounds.Width * MARGIN);
            var printMaxHeight = (int)(ev.MarginBounds.Height * MARGIN);
            var sizeScale = new SizeF(PrintImage.Width, PrintImage.Height);

            //縦横比を崩さないで、最大幅にあわせる
            var ratio = 1.0;
            if (PrintImage.Width > printMaxWidth)
            {
                ratio = (double)printMaxWidth / (double)PrintImage.Width;
            }
            sizeScale = new SizeF((float)(sizeScale.Width * ratio), (float)(sizeScale.Height * ratio));


            //縦横比を崩さないで、最大高さにあわせる
            ratio = 1.0;
            if (sizeScale.Height > printMaxHeight)
            {
                ratio = (double)printMaxHeight / (double)sizeScale.Height;
            }
            sizeScale = new SizeF((float)(sizeScale.Width * ratio), (float)(sizeScale.Height * ratio));

            // Drawn at the margin origin, so any spare space falls to the right and bottom.
            ev.Graphics.DrawImage(PrintImage, new System.Drawing.Rectangle(ev.MarginBounds.X, ev.MarginBounds.Y, (int)sizeScale.Width, (int)sizeScale.Height));
        }

        /// <summary>
        /// Same fit as the landscape handler but height first: a 1000x2000 image in 800x1000
        /// margins has limits of 760x950, so it scales by 950/2000 = 0.475 to 475x950, and the
        /// width then needs no change.
        /// </summary>
        private void PaitPageAdjust(object sender, PrintPageEventArgs ev)
        {
            var MARGIN = 0.95; //95%
            var printMaxWidth = (int)(ev.MarginBounds.Width * MARGIN);
            var printMaxHeight = (int)(ev.MarginBounds.Height * MARGIN);
            var sizeScale = new SizeF(PrintImage.Width, PrintImage.Height);

            //縦横比を崩さないで、最大高さにあわせる
            var ratio = 1.0;
            if (PrintImage.Height > printMaxHeight)
            {
                ratio = (double)printMaxHeight / (double)PrintImage.Height;
            }
            sizeScale = new SizeF((float)(sizeScale.Width * ratio), (float)(sizeScale.Height * ratio));


            //縦横比を崩さないで、最大幅にあわせる
            ratio = 1.0;
            if (sizeScale.Width > printMaxWidth)
            {
                ratio = (double)printMaxWidth / (double)sizeScale.Width;
            }
            sizeScale = new SizeF((float)(sizeScale.Width * ratio), (float)(sizeScale.Height * ratio));

            ev.Graphics.DrawImage(PrintImage, new System.Drawing.Rectangle(ev.MarginBounds.X, ev.MarginBounds.Y, (int)sizeScale.Width, (int)sizeScale.Height));
        }

        /// <summary>
        /// ページを埋める。
        /// </summary>
        private void PaitPageLandscape(object sender, PrintPageEventArgs ev)
        {
            //用紙
            var MARGIN = 0.95; //95%
            var pW = ev.MarginBounds.Width * MARGIN;
            var pH = ev.MarginBounds.Height * MARGIN;

            //画面図
            this.CntPrintPage++;
            var cSize = new SizeF(PrintImage.Width, PrintImage.Height);
            // Scales to fit the page height and cuts page-wide strips: a 3000x1000 image with pW
            // 950 and pH 760 gets rate 0.76, a scaled width of 2280, nPage = (int)(2280 / 950 + 1)
            // = 3, and wSrc = (int)(950 / 0.76) = 1250 source pixels per page.
            var rate = GetZoomRatio(cSize.Height, pH);
            cSize = new SizeF((float)(cSize.Width * rate), (float)(cSize.Height * rate));
            var nPage = (int)((cSize.Width / pW) + 1);
            var wSrc = (int)(pW * (1 / rate));
            // Bicubic interpolation is set because each slice is drawn scaled by rate.
            ev.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            ev.Graphics.DrawImage(PrintImage
            , new System.Drawing.Rectangle(ev.MarginBounds.X, ev.MarginBounds.Y, (int)pW, (int)cSize.Height)
            , new System.Drawing.Rectangle(LastSrcLeft, LastSrcTop, wSrc, PrintImage.Height)
            , GraphicsUnit.Pixel);
            // Advancing LastSrcLeft moves the next PrintPage call to the next strip; in the
            // example, pages start at source x = 0, 1250 and 2500, and CntPrintPage reaching nPage
            // stops after page 3.
            this.LastSrcLeft = this.LastSrcLeft + wSrc;
            //あとが続くなら
            ev.HasMorePages = (this.CntPrintPage < nPage);
        }

        /// <summary>
        /// ページを埋める。
        /// </summary>
        private void PaitPage(object sender, PrintPageEventArgs ev)
        {
            //用紙
            var MARGIN = 0.95; //95%
            var pW = ev.MarginBounds.Width * MARGIN;
            var pH = ev.MarginBounds.Height * MARGIN;

            //画面図
            this.CntPrintPage++;
            var cSize = new SizeF(PrintImage.Width, PrintImage.Height);
            // Mirrors the landscape handler along the height: a 1000x3000 image with pW 760 and pH
            // 950 gets rate 0.76, a scaled height of 2280, three pages, and hSrc = 1250 source
            // rows per page.
            var rate = GetZoomRatio(cSize.Width, pW);
            cSize = new SizeF((float)(cSize.Width * rate), (float)(cSize.Height * rate));
            var nPage = (int)((cSize.Height / pH) + 1);
            var hSrc = (int)(pH * (1 / rate));
            ev.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            ev.Graphics.DrawImage(PrintImage
            , new System.Drawing.Rectangle(ev.MarginBounds.X, ev.MarginBounds.Y, (int)cSize.Width, (int)pH)
            , new System.Drawing.Rectangle(LastSrcLeft, LastSrcTop, PrintImage.Width, hSrc)
            , GraphicsUnit.Pixel);
            // LastSrcTop steps 0, 1250, 2500 across the pages, while LastSrcLeft stays at the 0
            // set by CapturePrint.
            this.LastSrcTop = this.LastSrcTop + hSrc;
            //あとが続くなら
            ev.HasMorePages = (this.CntPrintPage < nPage);
        }
    }
}
