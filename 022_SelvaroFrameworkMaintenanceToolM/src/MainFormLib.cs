/*
 * Builds the rows of the per-unit list on the main form: one array of header texts and, for each
 * unit, one array of display strings in the same column order. GetIndividualInfo reads a
 * UnitAttribute, checks which interfaces and unit classes it belongs to, and formats each column.
 * A cell is left null or empty when the unit lacks that value or reports 999. Both arrays are
 * sized by UnitInfoViewDGV_ArrayNumModel. The capacity heading and values follow the display type
 * held in the shared MainteToolNetLibrary, and the operation columns depend on its current operate
 * mode.
 */
using Microsoft.VisualBasic;
using Selvaro.Framework.CommunicationEngine.Mnet;
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// メインフォームのLib関数
    /// </summary>
    public class MainFormLib
    {
        /// <summary>
        /// いろいろなクラスを使用可能とするためのパック
        /// </summary>
        private MainteToolNetLibrary _mtNetPack;

        /// <summary>
        /// DataGrindViewの列数情報
        /// </summary>
        private UnitInfoViewDGV_ArrayNumModel _arrayModel = new UnitInfoViewDGV_ArrayNumModel();

        public MainFormLib(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// 個別一覧の項目名取得
        /// </summary>
        public string[] GetIndividualInfoTitle()
        {
            // The indices 0 to 18 written below must match the ones GetIndividualInfo fills.
            // _arrayModel.Length has to be at least 19, or the last assignment throws
            // IndexOutOfRangeException, and any extra slots stay null.
            string[] tmp = new string[_arrayModel.Length];
            tmp[0] = Properties.Resources.IndividualInfo_Address;
            tmp[1] = Properties.Resources.IndividualInfo_Attribute;
            tmp[2] = Properties.Resources.IndividualInfo_Model;
            tmp[3] = Properties.Resources.IndividualInfo_SerialNo;
            tmp[4] = Properties.Resources.IndividualInfo_Ver;
            tmp[5] = Properties.Resources.IndividualInfo_G_No;
            // The capacity heading switches to its UL model variant under the same condition that
            // makes GetIndividualInfo convert IC unit capacities, so header and values stay
            // consistent.
            tmp[6] = _mtNetPack.ValueDispType.CapacityDispType == ValueDisplayTypeModel.CapacityDisplayType.UL_ModelNumber ? Properties.Resources.IndividualInfo_CapacityULM : Properties.Resources.IndividualInfo_Capacity;
            tmp[7] = Properties.Resources.IndividualInfo_Branch_Pair;
            tmp[8] = Properties.Resources.IndividualInfo_On_Off;
            tmp[9] = Properties.Resources.IndividualInfo_Mode;
            tmp[10] = Properties.Resources.IndividualInfo_Intake;
            tmp[11] = Properties.Resources.IndividualInfo_Set;
            tmp[12] = Properties.Resources.IndividualInfo_ErrorCode;
            tmp[13] = Properties.Resources.IndividualInfo_PowerOutage;
            tmp[14] = Properties.Resources.IndividualInfo_AttributeCode;
            tmp[15] = Properties.Resources.IndividualInfo_ModelCode;
            tmp[16] = Properties.Resources.IndividualInfo_PlaceCode;
            tmp[17] = Properties.Resources.IndividualInfo_MSpec;
            tmp[18] = Properties.Resources.IndividualInfo_TypeCode;

            return tmp;
        }

        /// <summary>
        /// 個別一覧の配列情報取得
        /// </summary>
        /// <param name="addr">取得する機器アドレス</param>
        public string[] GetIndividualInfo(int addr)
        {
            // Looks the unit up by address in the shared UnitAttributeInfo and formats it with the
            // overload below.
            return GetIndividualInfo(_mtNetPack.UnitAttributeInfo[addr]);
        }

        /// <summary>
        /// 個別一覧の配列情報取得
        /// </summary>
        /// <param name="unitAttr">取得する機器情報</param>
        public string[] GetIndividualInfo(UnitAttribute unitAttr)
        {
            // Cells that no branch below assigns stay null, for example the G/No cell of a unit
            // that is neither IIndoorSeries nor UnitAttributeVD.
            string[] tmp = new string[_arrayModel.Length];

            #region アドレス

            // アドレス
            tmp[0] = unitAttr.Address.ToString();

            #endregion

            #region 機種区分

            // An empty attribute name gives an empty cell. A UnitAttributeUNKNOWN shows its
            // attribute code, as the AttributeCodes member name when one is defined and formatted
            // with tv.HEX_FORMAT otherwise. Any other unit shows its own name.
            if (unitAttr.AttributeName != "")
            {
                if (unitAttr is UnitAttributeUNKNOWN)
                {
                    if (Enum.IsDefined(typeof(AttributeCodes), unitAttr.AttributeCode))
                    {
                        tmp[1] = Enum.GetName(typeof(AttributeCodes), unitAttr.AttributeCode);
                    }
                    else
                    {
                        tmp[1] = unitAttr.AttributeCode.ToString(tv.HEX_FORMAT);
                    }
                }
                else
                {
                    tmp[1] = unitAttr.AttributeName;
                }
            }
            else
            {
                tmp[1] = "";
            }

            #endregion

            #region 機種名

            tmp[2] = unitAttr.ProductBrandUnitTypeName;

            #endregion

            #region シリアル

            tmp[3] = unitAttr.SerialNumber;

            #endregion

            #region ソフトウェアバージョン

            string ver = unitAttr.SoftwareVersion;

            // Conversion.Val reads only the leading digits, so a version of all zeros, or one with
            // no leading digits, leaves the cell empty. For example, "0123" gives Val("01") = 1
            // and Mid(ver, 3, 2) = "23", shown as "1.23".
            if (Conversion.Val(ver) != 0)
            {
                tmp[4] = string.Format($"{Conversion.Val(Strings.Left(ver, 2)).ToString()}.{Strings.Mid(ver, 3, 2)}");
            }
            else
            {
                tmp[4] = "";
            }

            #endregion

            #region G/No

            // IIndoorSeries is tested first, so a unit that is both IIndoorSeries and
            // UnitAttributeVD takes its group number from the first branch. A value of 999 leaves
            // the cell null.
            if (unitAttr is IIndoorSeries)
            {
                var info = unitAttr as IIndoorSeries;
                var gNo = info.GroupNo;

                if (gNo != 999)
                {
                    tmp[5] = gNo.ToString();
                }
            }
            else if (unitAttr is UnitAttributeVD)
            {
                var info = unitAttr as UnitAttributeVD;
                var gNo = info.GroupNo;
                // 999は使用不可だが未使用発生時は空白とする
                if (gNo != 999)
                {
                    tmp[5] = gNo.ToString();
                }
            }

            #endregion

            #region 容量

            // Only IOperationStatus units get a capacity cell; for other units tmp[6] stays null.
            // A capacity of 999 gives an empty string instead.
            if (unitAttr is IOperationStatus)
            {
                var info = unitAttr as IOperationStatus;
                var cap = info.Capacity;

                if (cap != 999)
                {
                    if (unitAttr is UnitAttributeCH)
                    {
                        // Inverter chillers show the value converted by ConvCHCapa, and other
                        // chillers show the raw number.
                        if (((UnitAttributeCH)unitAttr).IsInverterChiller)
                        {
                            tmp[6] = unitAttr.ConvCHCapa(cap);
                        }
                        else
                        {
                            tmp[6] = info.Capacity.ToString();
                        }
                    }

                    else if (unitAttr is UnitAttributeIC)
                    {
                        //ULモデル表示の場合は容量を換算する
                        if (_mtNetPack.ValueDispType.CapacityDispType == ValueDisplayTypeModel.CapacityDisplayType.UL_ModelNumber)
                        {
                            // A new ValueDisplayType is created on each call to convert the
                            // capacity into the UL model number.
                            var dm = new ValueDisplayType(_mtNetPack);
                            tmp[6] = dm.ConvertCapacityValueCapaToULModel(info.Capacity).ToString();
                        }
                        else
                        {
                            tmp[6] = info.Capacity.ToString();
                        }
                    }

                    else if (unitAttr is UnitAttributeDU)
                    {
                        // DU は今のところ設定できない
                        tmp[6] = "";
                    }
                    else
                    {
                        tmp[6] = info.Capacity.ToString();
                    }
                }
                else
                {
                    tmp[6] = "";
                }
            }

            #endregion

            #region ブランチ/ペア

            // Only IIndoorSeries units have a branch number. A value of 999, or any other unit
            // type, leaves the cell null.
            if (unitAttr is IIndoorSeries)
            {
                //ブランチ
                var info = unitAttr as IIndoorSeries;
                var br = info.BranchNo;

                if (br != 999)
                {
                    tmp[7] = br.ToString();
                }
            }

            #endregion

            // The operation columns 8 to 13 are filled only in the second mode (offline). In other modes they
            // stay null, while the code columns 14 to 18 are always filled.
            if (_mtNetPack.OpeMode.OnOffModeInfo == OperateMode.OnOffModeInfomation.OfflineMode)
            {
                // The on/off and mode cells come from IIndoorSeries. BU and WH units read their
                // mode through the chiller table, because their mode codes 0x90 to 0x94 are not in
                // the general one.
                if (unitAttr is IIndoorSeries)
                {
                    var info = unitAttr as IIndoorSeries;
                    //ON/OFF
                    tmp[8] = MainDisplayString.ToString(info.OnOff);

                    //チラーユニット情報
                    if (unitAttr is UnitAttributeBU || unitAttr is UnitAttributeWH)
                    {
                        //モード
                        tmp[9] = MainDisplayString.ToChillerModeString(info.Mode);
                    }
                    else
                    {
                        //モード
                        tmp[9] = MainDisplayString.ToString(info.Mode);
                    }
                }

                if (unitAttr is IIndoorSeries)
                {
                    var info = unitAttr as IIndoorSeries;

                    //吸込温度
                    if (info.TempAirIntake < 999)
                    {
                        tmp[10] = info.GetTempAirIntake().ToString(tv.F1_FORMAT);
                    }

                    //設定温度
                    if (info.CanDispTempAirSet())
                    {
                        tmp[11] = info.GetTempAirSet().ToString(tv.F1_FORMAT);
                    }
                }

                //エラーコード
                if (unitAttr is IOperationStatus)
                {
                    var info = unitAttr as IOperationStatus;
                    tmp[12] = info.ErrorCode;

                }
                else if (unitAttr is UnitAttributeVD)
                {
                    var info = unitAttr as UnitAttributeVD;
                    tmp[12] = info.ErrorCode;
                }

                //停電
                tmp[13] = MainDisplayString.ToString(unitAttr.UnitPowerStatus);
            }

            {
                //属性コード
                tmp[14] = unitAttr.AttributeCode.ToString(tv.HEX_FORMAT);
                //機種コード
                tmp[15] = unitAttr.KisyuCode.ToString(tv.HEX_FORMAT);
                //場所コード
                tmp[16] = unitAttr.FactoryPlaceCode.ToString(tv.HEX_FORMAT);
            }

            //M仕様
            if (unitAttr.MSpec != 999)
            {
                // M spec and type code also use 999 as the empty value. M spec is shown in
                // decimal, while type code uses tv.HEX_FORMAT like the codes above.
                tmp[17] = unitAttr.MSpec.ToString();
            }

            //型式
            if (unitAttr.TypeCode != 999)
            {
                tmp[18] = unitAttr.TypeCode.ToString(tv.HEX_FORMAT);
            }

            // The array is returned with nulls where no value applied, so callers displaying it
            // must accept null cells.
            return tmp;

        }

    }

}
