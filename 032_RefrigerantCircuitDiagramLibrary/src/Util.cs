/*
 * Collects static helpers used across the library: mouse and keyboard state checks, menu item
 * creation, searches of the logical tree, reflection lookups of public instance properties,
 * tolerant point and segment tests, an address lookup, rounding, data path resolution and a
 * dispatcher pump. The geometry helpers share NEquals, which counts coordinates less than 5 units
 * apart as equal. Because of this, Equals2 and IntersectWith match points within that distance
 * rather than exactly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using RefrigerantCircuitDiagramLibrary.Components;

namespace RefrigerantCircuitDiagramLibrary
{
    public static class Util
    {
        public static bool IsLeftDown(MouseButtonEventArgs e)
        {
            return e.ChangedButton == MouseButton.Left && e.ButtonState == MouseButtonState.Pressed;
        }

        public static bool IsLeftUp(MouseButtonEventArgs e)
        {
            return e.ChangedButton == MouseButton.Left && e.ButtonState == MouseButtonState.Released;
        }

        public static bool IsRightDown(MouseButtonEventArgs e)
        {
            return e.ChangedButton == MouseButton.Right && e.ButtonState == MouseButtonState.Pressed;
        }

        public static bool IsMultiSelecting()
        {
            // The non-short-circuit | reads both keys, which gives the same result as || here.
            return IsCtrlPressed() | IsShiftPressed();
        }

        public static bool IsRulerUsed()
        {
            // KeyStates.Down is bit 1 and Toggled is bit 2, so OR-ing the four key states and
            // testing bit 1 asks whether any Alt or Ctrl key is held; the toggle bit is ignored.
            // Holding LeftCtrl gives 1, so the result is false.
            byte alts = (byte)((byte)Keyboard.GetKeyStates(Key.LeftAlt)
            | (byte)Keyboard.GetKeyStates(Key.RightAlt)
            | (byte)Keyboard.GetKeyStates(Key.LeftCtrl)
            | (byte)Keyboard.GetKeyStates(Key.RightCtrl));
            return (alts & 1) == 0;
        }

        public static bool IsCtrlPressed()
        {
            return Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
        }

        public static bool IsShiftPressed()
        {
            return Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
        }

        /// <summary>
        /// 名称を文字列で指定してメニューアイテムを取得します
        /// </summary>
        /// <param name="name">名称</param>
        public static MenuItem makeMenuItem(string name, RoutedEventHandler eh)
        {
            var mi = new MenuItem() { Header = name };
            mi.Click += (sender, e) => eh(sender, e);
            return mi;
        }

        /// <summary>
        /// 数値が正常かを判定する.
        /// </summary>
        public static bool IsNum(this double d)
        {
            // Returns true only for finite values, so NaN and both infinities are rejected.
            return !Double.IsNaN(d) && !Double.IsInfinity(d);
        }

        public static IEnumerable<T> GetAllChildren<T>(FrameworkElement elm) where T : FrameworkElement
        {
            // Direct children of type T come first, then each child's descendants in order. An
            // element is added only at its parent's level, so none appears twice, and children
            // that are not FrameworkElements are not searched further.
            var result = new List<T>();
            //設定された直接の子要素の格納
            result.AddRange(LogicalTreeHelper.GetChildren(elm).OfType<T>());
            //子要素が持っている子要素を判定
            foreach (var fwe in LogicalTreeHelper.GetChildren(elm).OfType<FrameworkElement>())
            {
                result.AddRange(GetAllChildren<T>(fwe));
            }
            return result;
        }
        
        public static IEnumerable<PropertyInfo> GetProperties(object obj)
        {
            return obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
        }

        public static PropertyInfo GetPropertyInfo(string name, object obj)
        {
            return obj.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
        }
        public static IEnumerable<PropertyInfo> GetEditableProperties(object obj)
        {
            // Passing true means attributes inherited from base properties also count, as do
            // attributes derived from EditablePropertyBaseAttribute.
            return GetProperties(obj).Where(a => a.IsDefined(typeof(EditablePropertyBaseAttribute), true));
        }
        public static bool Equals2(this Point pt, Point other)
        {
            return pt.X.NEquals(other.X) && pt.Y.NEquals(other.Y);
        }

        public static bool NEquals(this double a, double b)
        {
            // The comparison is strict: 3 and 7.9 are equal, but 3 and 8 are not.
            return Math.Abs(a - b) < 5;
        }


        public static bool IntersectWith(this Point p, Point from, Point to)
        {
            // The segment is treated as axis-aligned. Any vertical extent makes it count as
            // vertical, using from.X only, and the range test on the other axis is exact with no
            // tolerance. For example, p (3,5) hits the segment from (0,0) to (0,10), and a
            // zero-length segment becomes a point comparison.
            var v = to - from;
            if (v.Y != 0)
            {
                return from.X.NEquals(p.X) && p.Y.Between(from.Y, to.Y);
            }
            else if (v.X != 0)
            {
                return from.Y.NEquals(p.Y) && p.X.Between(from.X, to.X);
            }
            return Util.Equals2(p, from);
        }
        public static bool Between(this double p, double from, double to)
        {
            // Inclusive at both ends, with from and to in either order.
            return Math.Min(from, to) <= p && p <= Math.Max(from, to);
        }

        /// <summary>
        /// ICが属するBCのうち一番近いアドレスのものを返す
        /// </summary>
        public static int? GetConnectedBcBsAddress(int icAddress, IEnumerable<int> bcAddresses)
        {
            // Picks the largest address at or below icAddress+50, or the smallest address if none
            // qualify, and returns null for an empty list. With addresses 100, 200 and 300: ic 120
            // gives 100, ic 260 gives 300, and ic 10 gives 100 by fallback.
            var bs = bcAddresses.OrderBy(s => s).ToArray();
            var l = bs.Where(a => a <= icAddress+50);
            if (l.Any()) { return l.Last(); }
            return bs.Length > 0 ? bs[0] : (int?)null;
        }

        /// <summary>
        /// インデントなどで使うため0.05単位に丸める.
        /// </summary>
        public static double Round(this double v)
        {
            // Doubling, rounding to one decimal place and halving gives steps of 0.05. For
            // example, 1.23 becomes 2.46, then 2.5, then 1.25. The decimal cast throws
            // OverflowException for NaN, infinities and huge values. Math.Round uses banker's
            // rounding, so 1.025 becomes 2.05, then 2.0, then 1.0.
            return (double)(Math.Round((decimal)v * 2, 1) / 2);
        }


        /// <summary>
        /// アセンブリの配置先にあるプログラム個別の作業用ディレクトリへのパスを取得する.
        /// </summary>
        public static string GetMyRootPath()
        {
            // An empty myDataRootDirName makes Combine return the assembly's own folder.
            return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Settings.myDataRootDirName);
        }

        /// <summary>
        /// WPFにおける擬似的なDoEvents.
        /// </summary>
        public static void DoEvents()
        {
            var frame = new DispatcherFrame();
            // The callback runs at Background priority, so every queued item of higher priority
            // (input, layout, rendering) runs before the frame is told to stop.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback((obj) => { ((DispatcherFrame)obj).Continue = false; return null; }), frame);
            // PushFrame runs a nested message loop and returns only after the callback sets
            // Continue to false.
            Dispatcher.PushFrame(frame);
        }
    
        public static object FindByName(FrameworkElement uc, string name)
        {
            // A depth-first search that returns the first element whose Name matches. Children
            // that are not FrameworkElements become null and are skipped.
            if (uc != null)
            {
                if (uc.Name == name)
                {
                    return uc;
                }
                foreach (var item in LogicalTreeHelper.GetChildren(uc))
                {
                    var res = FindByName(item as FrameworkElement, name);
                    if (res != null)
                    {
                        return res;
                    }
                }
            }
            return null;
        }

    }
}
