// Stand-in for the ComponentOne FlexGrid for WinForms (C1.Win.C1FlexGrid), which no package registry
// serves. A WinForms control that holds rows, columns, cell values, cell styles and check states as
// 001 DataAnalysisSupport sets them, paints them, lets the user pick, check and edit cells, and calls
// the overridable hooks its callers use (OnEnterCell, OnStartEdit, OnAfterEdit, OnCellButtonClick,
// CellChecked). Only the members that the callers use are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public enum AllowSortingEnum { None, Free, SingleColumn, MultiColumn }
    public enum AllowDraggingEnum { None, Columns, Rows, Both }
    public enum SelectionModeEnum { Default, Cell, CellRange, Row, RowRange, Column, ColumnRange, ListBox }
    public enum FocusRectEnum { None, Light, Heavy, Solid, Inset, Raised }
    public enum BorderStyleEnum { None, FixedSingle, Fixed3D, Light3D, Flat, XpThemes }
    public enum CheckEnum { None, Checked, Unchecked, TSChecked, TSUnchecked, TSGrayed }

    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col) { Row = row; Col = col; }
        public int Row { get; }
        public int Col { get; }
        public bool Cancel { get; set; }
    }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);

    /// <summary>Named look of a cell: back colour, data type and a drop-down list ("a|b|c", or "..." for a button).</summary>
    public class CellStyle
    {
        internal CellStyle(string name) { Name = name; }
        public string Name { get; }
        public Color BackColor { get; set; } = Color.Empty;
        public Type DataType { get; set; }
        public string ComboList { get; set; }
    }

    public class CellStyleCollection
    {
        readonly Dictionary<string, CellStyle> styles = new Dictionary<string, CellStyle>();

        /// <summary>Adds a style, or returns the one already held under that name.</summary>
        public CellStyle Add(string name)
        {
            if (!styles.TryGetValue(name, out var style))
                styles[name] = style = new CellStyle(name);
            return style;
        }

        public CellStyle this[string name] => name != null && styles.TryGetValue(name, out var s) ? s : null;

        public int Count => styles.Count;
    }

    public class Row
    {
        internal readonly C1FlexGrid Grid;
        internal Row(C1FlexGrid grid) { Grid = grid; }
        public int Index => Grid.Rows.IndexOf(this);
        public bool AllowEditing { get; set; } = true;
        public bool Visible { get; set; } = true;
        public object UserData { get; set; }
        public int Height { get; set; } = -1;
        public int HeightDisplay => Visible ? (Height < 0 ? Grid.Rows.DefaultSize : Height) : 0;

        public object this[int col]
        {
            get => Grid[Index, col];
            set => Grid[Index, col] = value;
        }
    }

    public class Column
    {
        internal readonly C1FlexGrid Grid;
        internal Column(C1FlexGrid grid) { Grid = grid; }
        public int Index => Grid.Cols.IndexOf(this);
        public int Width { get; set; } = -1;
        public int WidthDisplay => Visible ? (Width < 0 ? Grid.Cols.DefaultSize : Width) : 0;
        public bool Visible { get; set; } = true;
        public bool AllowEditing { get; set; } = true;
        public Control Editor { get; set; }
        public Type DataType { get; set; }
        public string Format { get; set; }
        public CellStyle Style { get; set; }
        public string Name { get; set; }
        public string Caption
        {
            get => Convert.ToString(Grid[0, Index]);
            set => Grid[0, Index] = value;
        }
    }

    /// <summary>Rows or columns of the grid; Count grows or cuts the list, Fixed counts the header lines.</summary>
    public abstract class RowColCollection<T> : IEnumerable
    {
        protected readonly C1FlexGrid Grid;
        internal readonly List<T> Items = new List<T>();
        int fix = 1;

        internal RowColCollection(C1FlexGrid grid) { Grid = grid; }

        protected abstract T Create();

        public int Count
        {
            get => Items.Count;
            set
            {
                while (Items.Count < value) Items.Add(Create());
                if (Items.Count > value) Items.RemoveRange(value, Items.Count - value);
                Grid.OnShapeChanged();
            }
        }

        public int Fixed
        {
            get => fix;
            set
            {
                fix = value;
                if (Count < value) Count = value;
                Grid.Invalidate();
            }
        }

        public int DefaultSize { get; set; }

        public T this[int index] => Items[index];

        public int IndexOf(T item) => Items.IndexOf(item);

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class RowCollection : RowColCollection<Row>
    {
        internal RowCollection(C1FlexGrid grid) : base(grid) { DefaultSize = 18; }
        protected override Row Create() => new Row(Grid);
    }

    public class ColumnCollection : RowColCollection<Column>
    {
        internal ColumnCollection(C1FlexGrid grid) : base(grid) { DefaultSize = 75; }
        protected override Column Create() => new Column(Grid);
    }

    public class C1FlexGrid : Control, System.ComponentModel.ISupportInitialize
    {
        readonly Dictionary<(Row, Column), object> data = new Dictionary<(Row, Column), object>();
        readonly Dictionary<(Row, Column), CellStyle> cellStyles = new Dictionary<(Row, Column), CellStyle>();
        readonly Dictionary<(Row, Column), CheckEnum> checks = new Dictionary<(Row, Column), CheckEnum>();
        readonly HScrollBar hScroll = new HScrollBar();
        readonly VScrollBar vScroll = new VScrollBar();
        int updating;
        int row = -1, col = -1, rowSel = -1, colSel = -1;
        Control editor;
        int editRow, editCol;

        public C1FlexGrid()
        {
            Rows = new RowCollection(this);
            Cols = new ColumnCollection(this);
            // Styles starts empty in this stub, so built-in names such as "Normal" or "Fixed" give
            // null, unlike the real grid, which holds its built-in styles from the start.
            Styles = new CellStyleCollection();
            Rows.Count = 50;
            Cols.Count = 10;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw |
                     ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            hScroll.Dock = DockStyle.Bottom;
            vScroll.Dock = DockStyle.Right;
            hScroll.Scroll += (s, e) => Invalidate();
            vScroll.Scroll += (s, e) => Invalidate();
            Controls.Add(hScroll);
            Controls.Add(vScroll);
        }

        public event RowColEventHandler CellChecked;

        public RowCollection Rows { get; }
        public ColumnCollection Cols { get; }
        public CellStyleCollection Styles { get; }

        /// <summary>
        /// AllowSorting, AllowDragging, FocusRect, ShowSort and BorderStyle are only stored in this
        /// stub. Header clicks never sort, drags never move rows or columns, and no border is
        /// drawn, unlike the real grid.
        /// </summary>
        public AllowSortingEnum AllowSorting { get; set; }
        public AllowDraggingEnum AllowDragging { get; set; }
        public SelectionModeEnum SelectionMode { get; set; }
        public FocusRectEnum FocusRect { get; set; }
        public bool AllowEditing { get; set; } = true;
        public bool ShowSort { get; set; }
        /// <summary>
        /// StyleInfo is only stored here; the real grid reads and writes its style definitions
        /// through this string.
        /// </summary>
        public string StyleInfo { get; set; }
        public new BorderStyleEnum BorderStyle { get; set; } = BorderStyleEnum.Fixed3D;

        public int Row { get => row; set => Select(value, col); }
        public int Col { get => col; set => Select(row, value); }
        public int RowSel { get => rowSel; set { rowSel = value; Invalidate(); } }
        public int ColSel { get => colSel; set { colSel = value; Invalidate(); } }
        public int MouseRow { get; private set; } = -1;
        public int MouseCol { get; private set; } = -1;

        /// <summary>Negative offsets of the scrollable part, as the real grid gives them.</summary>
        public Point ScrollPosition
        {
            get => new Point(-hScroll.Value, -vScroll.Value);
            set
            {
                hScroll.Value = Math.Max(hScroll.Minimum, Math.Min(hScroll.Maximum, -value.X));
                vScroll.Value = Math.Max(vScroll.Minimum, Math.Min(vScroll.Maximum, -value.Y));
                Invalidate();
            }
        }

        public object this[int r, int c]
        {
            get => GetData(r, c);
            set => SetData(r, c, value);
        }

        public object GetData(int r, int c) => data.TryGetValue((Rows[r], Cols[c]), out var v) ? v : null;

        /// <summary>Stores a value; a column with a DataType gets the value converted to it where that can be done.</summary>
        public bool SetData(int r, int c, object value)
        {
            var type = Cols[c].DataType;
            if (value != null && type != null && r >= Rows.Fixed && !type.IsInstanceOfType(value))
            {
                try
                {
                    value = type.IsEnum ? Enum.Parse(type, value.ToString()) : Convert.ChangeType(value, type);
                }
                catch (Exception)
                {
                    if (type.IsValueType && !(value is string s && s.Length == 0)) return false;
                    value = value is string t && t.Length == 0 && type.IsValueType ? null : value;
                }
            }
            data[(Rows[r], Cols[c])] = value;
            Redraw();
            return true;
        }

        public CellStyle GetCellStyle(int r, int c) => cellStyles.TryGetValue((Rows[r], Cols[c]), out var s) ? s : null;

        /// <summary>Gives a cell the style of that name; an unknown or empty name clears it.</summary>
        public void SetCellStyle(int r, int c, string name)
        {
            var style = Styles[name];
            if (style == null) cellStyles.Remove((Rows[r], Cols[c]));
            else cellStyles[(Rows[r], Cols[c])] = style;
            Redraw();
        }

        public void SetCellStyle(int r, int c, CellStyle style)
        {
            if (style == null) cellStyles.Remove((Rows[r], Cols[c]));
            else cellStyles[(Rows[r], Cols[c])] = style;
            Redraw();
        }

        public CheckEnum GetCellCheck(int r, int c)
        {
            if (checks.TryGetValue((Rows[r], Cols[c]), out var v)) return v;
            if (Cols[c].DataType == typeof(bool) && GetData(r, c) is bool b) return b ? CheckEnum.Checked : CheckEnum.Unchecked;
            return CheckEnum.None;
        }

        public void SetCellCheck(int r, int c, CheckEnum check)
        {
            checks[(Rows[r], Cols[c])] = check;
            if (Cols[c].DataType == typeof(bool)) data[(Rows[r], Cols[c])] = check == CheckEnum.Checked;
            Redraw();
        }

        public void Select(int r, int c)
        {
            bool changed = r != row || c != col;
            row = rowSel = r;
            col = colSel = c;
            if (changed) OnEnterCell(EventArgs.Empty);
            EnsureVisible(r, c);
            Invalidate();
        }

        public void AutoSizeRow(int r)
        {
            using (var g = CreateGraphics())
            {
                int h = Rows.DefaultSize;
                for (int c = 0; c < Cols.Count; c++)
                {
                    var text = Convert.ToString(GetData(r, c)) ?? "";
                    var size = g.MeasureString(text, Font, Math.Max(1, Cols[c].WidthDisplay));
                    h = Math.Max(h, (int)Math.Ceiling(size.Height) + 4);
                }
                Rows[r].Height = h;
            }
            Redraw();
        }

        public void BeginUpdate() => updating++;

        public void BeginInit() => BeginUpdate();

        public void EndInit() => EndUpdate();

        public void EndUpdate()
        {
            if (updating > 0) updating--;
            Redraw();
        }

        /// <summary>
        /// This is empty in this stub, so no EnterCell event is raised; the real grid raises
        /// EnterCell from this method.
        /// </summary>
        protected virtual void OnEnterCell(EventArgs e) { }

        /// <summary>
        /// This is empty in this stub, so no CellButtonClick event is raised, unlike the real grid.
        /// </summary>
        protected virtual void OnCellButtonClick(RowColEventArgs e) { }

        /// <summary>
        /// This is empty in this stub; the real grid raises StartEdit here, so a handler can set
        /// Cancel.
        /// </summary>
        protected virtual void OnStartEdit(RowColEventArgs e) { }

        /// <summary>
        /// This is empty in this stub, so no AfterEdit event is raised, unlike the real grid.
        /// </summary>
        protected virtual void OnAfterEdit(RowColEventArgs e) { }

        protected virtual void OnCellChecked(RowColEventArgs e) => CellChecked?.Invoke(this, e);

        internal void OnShapeChanged()
        {
            if (row >= Rows.Count) row = rowSel = Rows.Count - 1;
            if (col >= Cols.Count) col = colSel = Cols.Count - 1;
            Redraw();
        }

        void Redraw()
        {
            if (updating > 0) return;
            UpdateScrollBars();
            Invalidate();
        }

        int FixedWidth() { int w = 0; for (int c = 0; c < Math.Min(Cols.Fixed, Cols.Count); c++) w += Cols[c].WidthDisplay; return w; }
        int FixedHeight() { int h = 0; for (int r = 0; r < Math.Min(Rows.Fixed, Rows.Count); r++) h += Rows[r].HeightDisplay; return h; }

        void UpdateScrollBars()
        {
            int w = 0, h = 0;
            for (int c = Cols.Fixed; c < Cols.Count; c++) w += Cols[c].WidthDisplay;
            for (int r = Rows.Fixed; r < Rows.Count; r++) h += Rows[r].HeightDisplay;
            int viewW = Math.Max(1, ClientSize.Width - vScroll.Width - FixedWidth());
            int viewH = Math.Max(1, ClientSize.Height - hScroll.Height - FixedHeight());
            hScroll.Maximum = Math.Max(0, w); hScroll.LargeChange = viewW; hScroll.SmallChange = 20;
            vScroll.Maximum = Math.Max(0, h); vScroll.LargeChange = viewH; vScroll.SmallChange = Rows.DefaultSize;
            hScroll.Visible = w > viewW;
            vScroll.Visible = h > viewH;
        }

        /// <summary>Cell bounds in client coordinates (fixed rows and columns stay put, the rest scroll).</summary>
        public Rectangle GetCellRect(int r, int c)
        {
            int x = 0, y = 0;
            for (int i = 0; i < c; i++) x += Cols[i].WidthDisplay;
            for (int i = 0; i < r; i++) y += Rows[i].HeightDisplay;
            if (c >= Cols.Fixed) x -= hScroll.Value;
            if (r >= Rows.Fixed) y -= vScroll.Value;
            return new Rectangle(x, y, Cols[c].WidthDisplay, Rows[r].HeightDisplay);
        }

        void HitTest(Point p, out int r, out int c)
        {
            r = c = -1;
            for (int i = 0; i < Rows.Count && r < 0; i++)
            {
                var rect = GetCellRect(i, 0);
                if (Rows[i].Visible && p.Y >= rect.Top && p.Y < rect.Bottom && (i < Rows.Fixed || rect.Top >= FixedHeight())) r = i;
            }
            for (int i = 0; i < Cols.Count && c < 0; i++)
            {
                var rect = GetCellRect(0, i);
                if (Cols[i].Visible && p.X >= rect.Left && p.X < rect.Right && (i < Cols.Fixed || rect.Left >= FixedWidth())) c = i;
            }
        }

        void EnsureVisible(int r, int c)
        {
            if (r < Rows.Fixed || c < 0 || r >= Rows.Count || c >= Cols.Count || !vScroll.Visible) return;
            var rect = GetCellRect(r, c);
            if (rect.Top < FixedHeight()) vScroll.Value = Math.Max(0, vScroll.Value - (FixedHeight() - rect.Top));
            else if (rect.Bottom > ClientSize.Height - hScroll.Height)
                vScroll.Value = Math.Min(vScroll.Maximum, vScroll.Value + rect.Bottom - (ClientSize.Height - hScroll.Height));
        }

        static string CellText(object value, string format)
        {
            if (value == null) return "";
            if (!string.IsNullOrEmpty(format) && value is IFormattable f) return f.ToString(format, null);
            return value.ToString();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(BackColor);
            using (var gridPen = new Pen(SystemColors.ControlDark))
            using (var fore = new SolidBrush(ForeColor))
            {
                for (int pass = 0; pass < 2; pass++)
                    for (int r = 0; r < Rows.Count; r++)
                    {
                        if (!Rows[r].Visible || (r < Rows.Fixed) != (pass == 1)) continue;
                        for (int c = 0; c < Cols.Count; c++)
                        {
                            if (!Cols[c].Visible) continue;
                            var rect = GetCellRect(r, c);
                            if (rect.Right < 0 || rect.Bottom < 0 || rect.Left > ClientSize.Width || rect.Top > ClientSize.Height) continue;
                            bool isFixed = r < Rows.Fixed || c < Cols.Fixed;
                            var style = GetCellStyle(r, c) ?? Cols[c].Style;
                            var back = isFixed ? SystemColors.Control : (style != null && !style.BackColor.IsEmpty ? style.BackColor : BackColor);
                            if (!isFixed && IsSelected(r, c)) back = SystemColors.Highlight;
                            using (var b = new SolidBrush(back)) g.FillRectangle(b, rect);
                            g.DrawRectangle(gridPen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                            var check = GetCellCheck(r, c);
                            if (check == CheckEnum.Checked || check == CheckEnum.Unchecked)
                            {
                                var box = new Rectangle(rect.X + (rect.Width - 13) / 2, rect.Y + (rect.Height - 13) / 2, 13, 13);
                                ControlPaint.DrawCheckBox(g, box, check == CheckEnum.Checked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
                                continue;
                            }
                            var text = CellText(GetData(r, c), Cols[c].Format);
                            TextRenderer.DrawText(g, text, Font, rect, IsSelected(r, c) && !isFixed ? SystemColors.HighlightText : ForeColor,
                                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.WordBreak);
                        }
                    }
            }
        }

        bool IsSelected(int r, int c)
        {
            if (row < 0) return false;
            bool inRows = r >= Math.Min(row, rowSel) && r <= Math.Max(row, rowSel);
            if (SelectionMode == SelectionModeEnum.Row || SelectionMode == SelectionModeEnum.RowRange) return inRows;
            return inRows && c >= Math.Min(col, colSel) && c <= Math.Max(col, colSel);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBars();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            HitTest(e.Location, out var r, out var c);
            MouseRow = r;
            MouseCol = c;
            if (e.Button == MouseButtons.Left && r >= Rows.Fixed && c >= Cols.Fixed && SelectionMode != SelectionModeEnum.Cell)
            {
                rowSel = r;
                colSel = c;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            HitTest(e.Location, out var r, out var c);
            MouseRow = r;
            MouseCol = c;
            if (r >= Rows.Fixed && c >= Cols.Fixed)
            {
                FinishEdit();
                if ((ModifierKeys & Keys.Shift) != 0 && row >= 0) { rowSel = r; colSel = c; Invalidate(); }
                else Select(r, c);
                var check = GetCellCheck(r, c);
                if ((check == CheckEnum.Checked || check == CheckEnum.Unchecked) && CanEdit(r, c))
                {
                    SetCellCheck(r, c, check == CheckEnum.Checked ? CheckEnum.Unchecked : CheckEnum.Checked);
                    OnCellChecked(new RowColEventArgs(r, c));
                }
                else if (IsButtonCell(c) && e.Clicks == 1 && CanEdit(r, c) && e.X >= GetCellRect(r, c).Right - 18)
                {
                    OnCellButtonClick(new RowColEventArgs(r, c));
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (row >= Rows.Fixed && col >= Cols.Fixed && GetCellCheck(row, col) == CheckEnum.None) StartEditing(row, col);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || row < 0) return;
            int r = row, c = col;
            // Only the arrow keys, F2 and Enter are handled in this stub. The real grid also moves
            // on Tab, Page Up, Page Down, Home and End, and starts editing when a character is
            // typed.
            switch (e.KeyCode)
            {
                case Keys.Up: r = Math.Max(Rows.Fixed, r - 1); break;
                case Keys.Down: r = Math.Min(Rows.Count - 1, r + 1); break;
                case Keys.Left: c = Math.Max(Cols.Fixed, c - 1); break;
                case Keys.Right: c = Math.Min(Cols.Count - 1, c + 1); break;
                case Keys.F2:
                case Keys.Enter: StartEditing(row, col); return;
                default: return;
            }
            Select(r, c);
            e.Handled = true;
        }

        bool IsButtonCell(int c) => (Cols[c].Style?.ComboList ?? "").Contains("...");

        bool CanEdit(int r, int c) => AllowEditing && Rows[r].AllowEditing && Cols[c].AllowEditing;

        void StartEditing(int r, int c)
        {
            if (!CanEdit(r, c)) return;
            if (IsButtonCell(c)) { OnCellButtonClick(new RowColEventArgs(r, c)); return; }
            var args = new RowColEventArgs(r, c);
            OnStartEdit(args);
            if (args.Cancel) return;
            editor = Cols[c].Editor;
            var list = Cols[c].Style?.ComboList;
            if (editor == null && !string.IsNullOrEmpty(list))
            {
                var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                combo.Items.AddRange(list.Split('|'));
                editor = combo;
            }
            if (editor == null) editor = new TextBox();
            editRow = r;
            editCol = c;
            var value = GetData(r, c);
            if (editor is ComboBox cb)
            {
                int index = value == null ? -1 : cb.Items.IndexOf(value);
                if (index < 0 && value != null)
                    for (int i = 0; i < cb.Items.Count; i++) if (cb.Items[i].ToString() == value.ToString()) index = i;
                if (cb.DropDownStyle == ComboBoxStyle.DropDownList) cb.SelectedIndex = index;
                else cb.Text = value?.ToString() ?? "";
            }
            else editor.Text = CellText(value, Cols[c].Format);
            editor.Bounds = GetCellRect(r, c);
            editor.Leave += EditorLeave;
            editor.KeyDown += EditorKeyDown;
            if (!Controls.Contains(editor)) Controls.Add(editor);
            editor.Visible = true;
            editor.BringToFront();
            editor.Focus();
        }

        void EditorLeave(object sender, EventArgs e) => FinishEdit();

        void EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) { FinishEdit(); Focus(); e.Handled = true; }
            else if (e.KeyCode == Keys.Escape) { CloseEditor(); Focus(); e.Handled = true; }
        }

        /// <summary>Writes the editor's value back to the cell and calls OnAfterEdit.</summary>
        public void FinishEdit()
        {
            if (editor == null) return;
            var ed = editor;
            object value = ed is ComboBox cb && cb.DropDownStyle == ComboBoxStyle.DropDownList ? cb.SelectedItem : ed.Text;
            CloseEditor();
            if (ed is ComboBox && value == null) return;
            SetData(editRow, editCol, value);
            OnAfterEdit(new RowColEventArgs(editRow, editCol));
        }

        void CloseEditor()
        {
            if (editor == null) return;
            var ed = editor;
            editor = null;
            ed.Leave -= EditorLeave;
            ed.KeyDown -= EditorKeyDown;
            ed.Visible = false;
        }
    }
}

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    // The callers import this namespace without using anything from it.
    internal static class NamespaceAnchor { }
}
