/*
 * Cooling-water purge valve icon whose look comes from XAML loaded in the constructor; apart from
 * that it only sets its style key and clones itself.
 */
using System.Windows;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// 冷却水パージ弁を扱うコントロール。
    /// </summary>
    public class acIcon_WaterPurgeValve : acIconBase
    {
        /// <summary><see cref="acIcon_WaterPurgeValve"/>クラスの初期化</summary>
        static acIcon_WaterPurgeValve()
        {
            // Without this override WPF would apply the base type's default style to this control.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(acIcon_WaterPurgeValve),
                new FrameworkPropertyMetadata(typeof(acIcon_WaterPurgeValve)));
        }

        /// <summary>acIcon_WaterPurgeValveオブジェクトのインスタンスを初期化します</summary>
        public acIcon_WaterPurgeValve()
        {
            InitializeFromXaml((string)ek.aji());
        }

        /// <summary>自身の複製を可能な限り軽量に行ったインスタンスを返す。</summary>
        /// <returns>自身の複製</returns>
        public override object CloneLight()
        {
            // Cloning builds a new control, so the XAML is loaded again, and then copies settings
            // onto it with Copy.
            acIcon_WaterPurgeValve obj = new acIcon_WaterPurgeValve();
            Copy(obj);
            return obj;
        }
    }
}
