/*
 * Holds one unit's data for the refrigerant system diagram: its address, representative address,
 * attribute code, table row name and the path of its XAML diagram. It also builds that unit's
 * rcCanvas on demand. RcDispModel either calls CreateContents here or clones another unit's canvas
 * into Content.
 */
using RefrigerantCircuitDiagramLibrary;
using System.Windows;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// ユニット毎のドロップダウンメニュー画像と、システム図画像情報を格納するクラス
    /// </summary>
    public class RcDispUnitInfoModel
    {
        // Model

        /// <summary>
        /// アドレス.-1は特別な機器で未指定
        /// </summary>
        public int Address { get; set; }

        /// <summary>
        /// 音、個別画面や冷媒システム図で代表になった機器
        /// 室内機等多対1ユニットでは冷媒図の複製を行っており、アドレスが一致する機器を探さないといけない。
        /// だが再描画方法によってはターゲットのユニットと違うシステムの機器を探してしまう。
        /// これを防止するため、複製した際に元ユニットのアドレスを引き継がせる
        /// </summary>
        public int RepresentativeAdrs { get; set; }

        /// <summary>
        /// 属性コード
        /// </summary>
        public int AttributeCode { get; set; }

        /// <summary>
        /// 表を表示する際のユニット属性
        /// </summary>
        public string TableAttributeName { get; set; }

        /// <summary>
        /// Content取得する場合に参照するファイルパス
        /// </summary>
        public string ContentFilePath { get; set; }

        /// <summary>
        /// ContentFilePathからInitialzingした冷媒システム図
        /// </summary>
        public rcCanvas Content { get; set; }

        // Properties
        /// <summary>
        /// 室内機の制御、外気付加演算で室内機熱源分離型が1台の場合に
        /// 熱源機を室内機熱源分離型の位置関係にして、室内機と熱源機を分けて新設したい
        /// 冷回機は対象外
        /// </summary>
        public bool IsSeparateHBC { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="unitAttr"></param>
        /// <param name="repUnitAddress"></param>
        /// <param name="contentPath"></param>
        public RcDispUnitInfoModel(UnitAttribute unitAttr, int repUnitAddress, string contentPath)
        {
            // The representative address comes from the caller; the unit's own address and
            // attribute come from unitAttr.
            this.ContentFilePath = contentPath;

            this.RepresentativeAdrs = repUnitAddress;

            this.Address = unitAttr.Address;
            this.AttributeCode = unitAttr.AttributeCode;
            this.TableAttributeName = unitAttr.TableAttributeName;
            // Only this constructor sets IsSeparateHBC; the raw-value constructor leaves it false.
            this.IsSeparateHBC = unitAttr.IsHbcVerticalSeparate();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="add"></param>
        /// <param name="attr"></param>
        public RcDispUnitInfoModel(int add, int attr, string tblAttr, int repUnitAddress, string contentPath)
        {
            // Takes raw values instead of a UnitAttribute, and does not compute the HBC separation
            // flag.
            this.ContentFilePath = contentPath;

            this.RepresentativeAdrs = repUnitAddress;

            this.Address = add;
            this.AttributeCode = attr;
            this.TableAttributeName = tblAttr;
        }

        /// <summary>
        /// 冷媒システム図を作成する
        /// </summary>
        public void CreateContents()
        {
            // Loads the diagram from ContentFilePath, then loads its animation data before the
            // unit values are stamped on.
            this.Content = rcCanvas.LoadFromXaml(ContentFilePath, false);
            this.Content.LoadAnimationMaster2();
            // Address and the HBC flag are copied onto the canvas at build time, so later changes
            // to this model reach the canvas only after CreateContents runs again.
            this.Content.Address = this.Address;
            this.Content.IsSeparateHBC = this.IsSeparateHBC;
        }
    }
}
