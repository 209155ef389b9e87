using System;
using System.Globalization;
using System.Windows.Forms;

namespace DataAnalysisSupport.Controls
{
    /// <summary>
    /// Text box for a number between MinValue and MaxValue (missing from the checkout): it takes only
    /// digits, a sign and a decimal point, and on leaving puts a value outside the range back to the
    /// nearest bound.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        public double MinValue { get; set; } = double.MinValue;

        public double MaxValue { get; set; } = double.MaxValue;

        public double Value
        {
            get
            {
                double value;
                return double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : 0D;
            }
            set { Text = value.ToString(CultureInfo.CurrentCulture); }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            var separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '-' && e.KeyChar.ToString() != separator)
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            double value;
            if (Text.Length > 0 && double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                if (value < MinValue) Value = MinValue;
                else if (value > MaxValue) Value = MaxValue;
            }
            base.OnValidating(e);
        }
    }
}
