/*
 * Cooling-water control valve icon: its visual is loaded from XAML when it is built, and it adds
 * no behaviour of its own beyond a default style key and a lightweight clone.
 */
using System.Windows;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// 冷却水制御弁を扱うコントロール。
    /// </summary>
    public class acIcon_WaterControlValve2 : acIconBase
    {
        /// <summary><see cref="acIcon_WaterControlValve2"/>クラスの初期化</summary>
        static acIcon_WaterControlValve2()
        {
            // Makes WPF pick the style keyed by this type, not acIconBase's.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(acIcon_WaterControlValve2),
                new FrameworkPropertyMetadata(typeof(acIcon_WaterControlValve2)));
        }

        /// <summary>acIcon_WaterControlValve2オブジェクトのインスタンスを初期化します</summary>
        public acIcon_WaterControlValve2()
        {
            InitializeFromXaml((string)ek.ajg());
        }

        /// <summary>自身の複製を可能な限り軽量に行ったインスタンスを返す。</summary>
        /// <returns>自身の複製</returns>
        public override object CloneLight()
        {
            // A fresh instance is built, which loads its XAML, and Copy then brings this icon's
            // settings across.
            acIcon_WaterControlValve2 obj = new acIcon_WaterControlValve2();
            Copy(obj);
            return obj;
        }
    }
}
