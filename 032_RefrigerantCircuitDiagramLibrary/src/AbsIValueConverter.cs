/*
 * Gives value converters a base class to inherit. Both Convert and ConvertBack throw
 * NotImplementedException unless a subclass overrides them, so a binding that uses a direction the
 * subclass did not override throws when it converts.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using RefrigerantCircuitDiagramLibrary.Components;

namespace RefrigerantCircuitDiagramLibrary
{
#pragma warning disable 1591
    #region 値変換用インターフェイスの実装用抽象クラス(中身が空)


    public class AbsIValueConverter : IValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion

}
#pragma warning restore 1591
