/*
 * Owner-drawn combo box that lets the user pick one of twenty preset colors, showing each entry as
 * a filled color swatch instead of text. The constructor fills a static list of ColorStyle entries
 * and adds one empty string item per entry, so an item index is also an index into that list.
 * Drawing and selection both read colors by index, and Alpha decides whether swatches are drawn
 * semi-transparent. Because the list is static, every instance and the static GetColorStyle share
 * it, and each new instance clears and rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace DataAnalysisSupport.Controls
{
    public class ColorComboBox : ComboBox
    {
        public class ColorStyle
        {
            private Color _color;
            private string _name;

            public Color Color
            {
                get { return _color; }
                set { _color = value; }
            }
            public string Name
            {
                get { return _name; }
				set { _name = value; }
			}
		}

        /// <summary>
        /// Values are used directly as the ARGB alpha byte: ON gives 100 (partly transparent) and
        /// OFF gives 255 (opaque).
        /// </summary>
        public enum AlphaColor
        {
            ON = 100,
            OFF = 255,
        };

        private AlphaColor _alpha;

        public AlphaColor Alpha
        {
            get { return _alpha; }
            set { _alpha = value; }
        }

		public ColorComboBox()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			// The shared list is cleared first so that constructing another instance does not
			// append a second set of twenty colors.
			colors.Clear();

            colors.Add(CreateStyle(Color.Gold));
            colors.Add(CreateStyle(Color.DarkBlue));
            colors.Add(CreateStyle(Color.DarkGreen));
            colors.Add(CreateStyle(Color.DeepPink));
            colors.Add(CreateStyle(Color.DarkRed));
            colors.Add(CreateStyle(Color.Tomato));
            colors.Add(CreateStyle(Color.DarkCyan));
            colors.Add(CreateStyle(Color.DarkViolet));
            colors.Add(CreateStyle(Color.Plum));
            colors.Add(CreateStyle(Color.DarkGoldenrod));
            colors.Add(CreateStyle(Color.DarkTurquoise));
            colors.Add(CreateStyle(Color.DarkSeaGreen));
            colors.Add(CreateStyle(Color.DarkMagenta));
            colors.Add(CreateStyle(Color.DarkSlateBlue));
            colors.Add(CreateStyle(Color.DarkOrange));
            colors.Add(CreateStyle(Color.Olive));
            colors.Add(CreateStyle(Color.DarkKhaki));
            colors.Add(CreateStyle(Color.DarkSalmon));
            colors.Add(CreateStyle(Color.DarkOliveGreen));
            colors.Add(CreateStyle(Color.Black));

            Items.Clear();
            // Items carry no text because OnDrawItem paints them, and their count must match
            // colors so every drawn index has a color.
            colors.ForEach(style => Items.Add(""));
		}

        private ColorStyle CreateStyle(Color color)
        {
            return new ColorStyle { Color = color, Name = color.Name };
        }

		public int GetColorCount()
		{
			return colors.Count;
		} 
		/// <summary>
		/// Returns null when no instance has filled the list yet. With alpha ON it builds a new
		/// style, e.g. Gold (255,215,0) becomes ARGB (100,255,215,0); otherwise it returns the
		/// stored ColorStyle object itself, so changes to it alter the shared list.
		/// </summary>
		public static ColorStyle GetColorStyle(int index, AlphaColor alpha)
		{
			ColorStyle colorStyle = new ColorStyle();
			if (colors.Count == 0) 
                return null;

			//透過度切り替え
			if (alpha == AlphaColor.ON)
			{
				Color colorStyleColor = colors[index].Color;
				Color newColorStyleColor = Color.FromArgb((int)alpha, colorStyleColor.R, colorStyleColor.G, colorStyleColor.B);
				colorStyle.Color = newColorStyleColor;
				colorStyle.Name = colors[index].Name;
            }
			else
				colorStyle = colors[index];

			return colorStyle;
		}

		/// <summary>
		/// With no selection (SelectedIndex -1) it returns White rather than indexing the list.
		/// </summary>
		public Color GetColor()
		{
			//選択されたコントロールの色を取得
			if (SelectedIndex >= 0)
				return colors[SelectedIndex].Color;
			return Color.White;
		}

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            //選択されたインデックスが変更されたらコントロールの背景色にもセット
            BackColor = GetColor();      
            base.OnSelectedIndexChanged(e);
        }
		
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			BackColor = Color.White;
			if (e.Index < 0)
			{
				e.DrawBackground();
				return;
			}

			// 描画する矩形の色
			Color drawColor = colors[e.Index].Color;
			
			// 描画する矩形の色を変更する
			if (Alpha == AlphaColor.ON)
				drawColor = Color.FromArgb((int)Alpha, drawColor.R,drawColor.G,drawColor.B);

			// A selected entry is first filled with the highlight color, then with the swatch
			// color, so a semi-transparent swatch lets the highlight show through.
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				// ドロップダウンされたコンボボックスの項目
				using (SolidBrush brush = new SolidBrush(e.BackColor))
					e.Graphics.FillRectangle(brush, e.Bounds);
				using (SolidBrush brush = new SolidBrush(drawColor))
					e.Graphics.FillRectangle(brush, e.Bounds);
			}
			else
				// ドロップダウンしていないときの描画
				e.DrawBackground();

			// アイテムの矩形を描く
			using (SolidBrush brush = new SolidBrush(drawColor))
			{
				Rectangle rc = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
				e.Graphics.FillRectangle(brush, rc);
			}
			// フォーカスがあるときは枠で囲む
			e.DrawFocusRectangle();
		}

        private static List<ColorStyle> colors = new List<ColorStyle>();
	}
}
