/*
 * Straight-line icon that can be stretched in width and height separately but not proportionally,
 * and whose size does not follow the display scale, so it can be resized while being drawn. Scale,
 * Height and Width are redeclared with new: Scale is hidden from designer serialization, and the
 * two sizes are limited to 1–1000 by EditablePropertyNumber.
 */
using System.Windows;
using System.ComponentModel;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// 直線を表すコントロール。
    /// </summary>
    public class acIcon_Line : acIconBase
    {
        /// <summary>
        /// スケール変更を可能とするか
        /// </summary>
        public override bool CanResizeHeight
        {
            get { return true; }
        }

        /// <summary>
        /// スケール変更を可能とするか
        /// </summary>
        public override bool CanResizeWidth
        {
            get { return true; }
        }

        /// <summary>
        /// スケール変更を可能とするか
        /// </summary>
        public override bool CanResizeWidthHeight
        {
            // Proportional resizing is off, while width and height can each be resized on their
            // own.
            get { return false; }
        }

        /// <summary>
        /// 表示倍率
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new double Scale
        {
            get => base.Scale;
            set => base.Scale = value;
        }

        /// <summary>
        /// 縦幅
        /// </summary>
        [EditablePropertyNumber(1, 1000)]
        public new double Height
        {
            get => base.Height;
            set => base.Height = value;
        }

        /// <summary>
        /// 横幅
        /// </summary>
        [EditablePropertyNumber(1, 1000)]
        public new double Width
        {
            get => base.Width;
            set => base.Width = value;
        }


        /// <summary><see cref="acIcon_Line"/>クラスの初期化</summary>
        static acIcon_Line()
        {
            // Registers this type as its own default style key, so WPF looks up the style for
            // acIcon_Line and not the base class's style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(acIcon_Line),
                new FrameworkPropertyMetadata(typeof(acIcon_Line)));
        }

        /// <summary><see cref="acIcon_Line"/>ユーザーコントロールクラスのインスタンスを初期化します。</summary>
        public acIcon_Line()
        {
            // After the visual is loaded from XAML, the starting size comes from m_originalSize,
            // because updateSizeByScale is disabled and will not set it.
            InitializeFromXaml((string)ek.ajh());
            Height = m_originalSize.Height;
            Width = m_originalSize.Width;
        }

        /// <summary>
        /// 表示倍率に合わせてサイズを変更する。
        /// </summary>
        /// <remarks>
        /// 直線コンポーネントは作図中にサイズを変更できなければならないため、
        /// <see cref="acIconBase.updateSizeByScale"/>は使用しない。
        /// </remarks>
        /// <param name="scale">表示倍率</param>
        protected override void updateSizeByScale(double scale)
        {
            // Doing nothing here keeps Width and Height as the user set them when Scale changes.
            return;
        }
        
        /// <summary>自身の複製を可能な限り軽量に行ったインスタンスを返す。</summary>
        /// <returns>自身の複製</returns>
        public override object CloneLight()
        {
            acIcon_Line clone = new acIcon_Line();
            // The new instance has already loaded its own XAML in its constructor; Copy then
            // carries this control's settings across to it.
            Copy(clone);
            return clone;
        }
    }
}
