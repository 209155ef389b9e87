/*
 * Provides a C1FlexGrid base for the grids with two shared helpers. One is a typed cell read that
 * falls back to a default value instead of failing. The other fits a column with a ColorComboBox
 * editor whose committed choice restyles the current cell.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Windows.Forms;
using DataAnalysisSupport.Managers;

namespace DataAnalysisSupport.Controls.FlexGrids
{
    /// <summary>基本FlexGrid</summary>
    public class AbstractFlexGrid : C1FlexGrid
    {
        /// <summary>指定された行、列番の値を取得する</summary>
        /// <typeparam name="T">値の型</typeparam>
        /// <param name="row">行番</param>
        /// <param name="col">列番</param>
        /// <param name="defaultValue">デフォルト値</param>
        /// <returns>指定された行、列番の値</returns>
        protected T GetData<T>(int row, int col, T defaultValue)
        {
            try
            {
                // Negative indices return the default without touching the grid.
                if (row >= 0 && col >= 0)
                {
                    object value = this[row, col];
                    // A null cell gives the default. A cell of another type makes the cast throw;
                    // the catch logs the message and returns the default.
                    return value == null ? defaultValue : (T)value;
                }
                return defaultValue;
            }
            catch (Exception e)
            {
                LogManager.Error(e.Message);
                return defaultValue;
            }
        }

        /// <summary>色コンボボックスを初期化する</summary>
        /// <param name="col">対象の列番</param>
        /// <param name="alpha">アルファ値</param>
        protected void InitializeColorComboBox(int col, ColorComboBox.AlphaColor alpha)
        {
            var cmb = new ColorComboBox { Alpha = alpha, DropDownStyle = ComboBoxStyle.DropDownList };
            cmb.SelectionChangeCommitted += new EventHandler((sender, e) =>
            {
                // Runs when a choice is committed and applies the named style for the chosen index
                // to the cell at the current Row and Col.
                this.SetCellStyle(this.Row, this.Col, ColorComboBox.GetColorStyle(cmb.SelectedIndex, alpha).Name);
            });
            this.Cols[col].Editor = cmb;
            this.Cols[col].DataType = typeof(ColorComboBox);
        }
    }
}
