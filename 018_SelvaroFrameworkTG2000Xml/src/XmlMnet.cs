//-------------------------------------------------------------------------------
// G50-XML通信管理クラス　MNET対象機種
//-------------------------------------------------------------------------------
/// <summary>
/// G50-XML通信管理クラス　MNET対象機種
///  </summary>
/// <seealso cref="XmlBase"/>
/// <remarks>
/// MNET対象機種のXMLコマンドの管理を行うクラス
/// XMLコマンドの作成処理、XMLコマンド引数属性の抽出処理を行う
/// 以下の属性値を格納するデータ構造を持つ
/// ・エアコンを識別する属性
/// ・エアコンの機器属性
/// ・エアコンのセンサー情報
/// ・リモコン設定状態
/// </remarks>

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Linq;


namespace Selvaro.Framework.TG_2000.Xml
{
   /// <summary>
   /// Holds the XML wire form of MNET group and unit data. The element name is both the tag this
   /// class writes and the only tag it reads back, so changing it affects sending and parsing at
   /// the same time.
   /// </summary>
   public sealed class XmlMnet : XmlBase
   {
      #region static readonly変数

      /// <summary>
      /// Written in place of the enum name when Model.UNKNOWN is sent. ConvertToValue maps this
      /// exact text back to Model.UNKNOWN before it tries Enum.Parse, so both sides must keep using
      /// this same constant.
      /// </summary>
      static readonly string TAG_NAME = XmlFactory.Xml_Mnet;
      static readonly string MDL_STR_UNKOWN = "UNKWON";
      /// <summary>
      /// The multi-stage constants are the concatenated names of the stages a unit supports.
      /// FanSpeedSwToString writes them and ConvertToValue compares against them, so each string
      /// and its reverse check in ConvertToValue must change together.
      /// </summary>
      static readonly string FANSPD_STR_2 = "MID1MID2";      // 2段階の風速
      static readonly string FANSPD_STR_3 = "MID1MID2HIGH";  // 3段階の風速
      /// <summary>
      /// Shared by FanSpeedSW._4STAGES and AirStageSW._4STAGES, so this one text stands for four
      /// stages in both the fan-speed and the air-stage attributes.
      /// </summary>
      static readonly string FANSPD_STR_4 = "MID0MID1MID2HIGH";  // 4段階の風速
      static readonly string AIRSTG_STR_5 = "VERTICALMID0MID1MID2HORIZONTAL";   // 5段階の風向

      #endregion


      #region static変数

      // 属性の有効判定（基底クラスの判定処理）
      private static IsAttributeEnabled isEnabled_;

      // 属性ごとの型と有効判定
      private static XmlMnetAttrData[] attrTable_ = new XmlMnetAttrData[]
      {
         new XmlMnetAttrData(MnetAttr.Group, typeof(int), attr => true),
         new XmlMnetAttrData(MnetAttr.Drive, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.Mode, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.ModeStatus, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.SetTemp, typeof(double), attr => true),
         new XmlMnetAttrData(MnetAttr.InletTemp, typeof(double), attr => true),
         new XmlMnetAttrData(MnetAttr.AirDirection, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.FanSpeed, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.RemoCon, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.DriveItem, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.ModeItem, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.SetTempItem, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.FilterItem, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.CheckWaterItem, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.FilterSign, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.SetbackControl, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.Ventilation, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.VentiDrive, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.VentiFan, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.ErrorSign, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.CheckWater, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.TempLimitCool, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.TempLimitHeat, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.TempLimit, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.CoolMin, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.CoolMax, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.HeatMin, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.HeatMax, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.AutoMin, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.AutoMax, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.Address, typeof(int), attr => true),
         new XmlMnetAttrData(MnetAttr.Model, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.AlarmCode, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.IcKind, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.AutoModeSW, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.DryModeSW, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.FanModeSW, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.FanSpeedSW, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.FanAutoSW, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.FanExLowSW, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.AirDirectionSW, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.AirStageSW, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.AirAutoSW, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.SwingSW, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.VentilationSW, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.BypassSW, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.LcAutoSW, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.HeatRecoverySW, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.MidTempSW, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.HeatingSW, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.HeatingEcoSW, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.HotWaterSW, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.AntiFreezeSW, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.CoolingSW, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.TempDetail, typeof(string), IsBaseEnabled),
         new XmlMnetAttrData(MnetAttr.AttributeCode, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.ModelCode, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.LocationCode, typeof(string), attr => true),
         new XmlMnetAttrData(MnetAttr.CapacityCode, typeof(int), attr => true),
      };

      #endregion


      #region 変数

      /// <summary>
      /// Holds one template per row of attrTable_, in the same order. Each template has the
      /// attribute, its value type, its use flag and its valid flag, but no value. The indexer,
      /// SelectAttributes, AddKeyValue and CreateXmlFromString all work on these objects.
      /// </summary>
      private List<XmlData> xmlData_;                 // 属性の雛形
      /// <summary>
      /// Each inner list becomes one XML element in CreateGetCommand and CreateSetCommand, and one
      /// MnetValue in GetAllValues. The lists are replaced only by InitData; the Add and parse
      /// methods append to them.
      /// </summary>
      private List<List<XmlData>> xmlDataList_;       // 送受信する属性値の一覧

      // 一括運転状態モニター
      private MnetAttr[] monitorAttrs_ = new MnetAttr[]
      {
         MnetAttr.Group, MnetAttr.Drive, MnetAttr.Mode, MnetAttr.ModeStatus, MnetAttr.SetTemp, MnetAttr.InletTemp,
         MnetAttr.AirDirection, MnetAttr.FanSpeed, MnetAttr.DriveItem, MnetAttr.ModeItem, MnetAttr.SetTempItem,
         MnetAttr.FilterItem, MnetAttr.Ventilation, MnetAttr.RemoCon, MnetAttr.CheckWaterItem, MnetAttr.SetbackControl,
         MnetAttr.CheckWater, MnetAttr.TempLimitCool, MnetAttr.TempLimitHeat, MnetAttr.TempLimit, MnetAttr.CoolMin,
         MnetAttr.CoolMax, MnetAttr.HeatMin, MnetAttr.HeatMax, MnetAttr.AutoMin, MnetAttr.AutoMax, MnetAttr.TempDetail
      };

      // 一括運転状態モニター（温度）
      private MnetAttr[] tempMonitorAttrs_ = new MnetAttr[]
      {
         MnetAttr.Group, MnetAttr.RemoCon, MnetAttr.CheckWaterItem, MnetAttr.SetbackControl, MnetAttr.CheckWater,
         MnetAttr.TempLimitCool, MnetAttr.TempLimitHeat, MnetAttr.TempLimit, MnetAttr.CoolMin, MnetAttr.CoolMax,
         MnetAttr.HeatMin, MnetAttr.HeatMax, MnetAttr.AutoMin, MnetAttr.AutoMax, MnetAttr.TempDetail
      };

      // 一括運転状態設定
      private MnetAttr[] settingAttrs_ = new MnetAttr[] { MnetAttr.Group, MnetAttr.Drive };

      // 異常リセット
      private MnetAttr[] errorResetAttrs_ = new MnetAttr[] { MnetAttr.Group, MnetAttr.ErrorSign };

      // グループ機種情報
      private MnetAttr[] modelAttrs_ = new MnetAttr[]
      {
         MnetAttr.Group, MnetAttr.Model, MnetAttr.IcKind, MnetAttr.AutoModeSW, MnetAttr.DryModeSW, MnetAttr.FanModeSW,
         MnetAttr.FanSpeedSW, MnetAttr.FanAutoSW, MnetAttr.FanExLowSW, MnetAttr.AirDirectionSW, MnetAttr.AirStageSW,
         MnetAttr.AirAutoSW, MnetAttr.SwingSW, MnetAttr.VentilationSW, MnetAttr.BypassSW, MnetAttr.LcAutoSW,
         MnetAttr.HeatRecoverySW, MnetAttr.MidTempSW, MnetAttr.HeatingSW, MnetAttr.HeatingEcoSW, MnetAttr.HotWaterSW,
         MnetAttr.AntiFreezeSW, MnetAttr.CoolingSW, MnetAttr.TempDetail
      };

      // グループ機種情報（復旧用）
      private MnetAttr[] modelRecovAttrs_ = new MnetAttr[]
      {
         MnetAttr.Group, MnetAttr.Model, MnetAttr.IcKind, MnetAttr.AutoModeSW, MnetAttr.DryModeSW, MnetAttr.FanSpeedSW,
         MnetAttr.AirDirectionSW, MnetAttr.SwingSW, MnetAttr.VentilationSW, MnetAttr.BypassSW, MnetAttr.LcAutoSW,
         MnetAttr.HeatRecoverySW, MnetAttr.MidTempSW
      };

      // ユニット機種
      private MnetAttr[] unitModelAttrs_ = new MnetAttr[] { MnetAttr.Address, MnetAttr.Model };

      // ユニット能力
      private MnetAttr[] unitCapacityAttrs_ = new MnetAttr[] { MnetAttr.Address, MnetAttr.CapacityCode };

      // メンテナンス（グループ）
      private MnetAttr[] mainteGroupAttrs_ = new MnetAttr[]
      {
         MnetAttr.Group, MnetAttr.Drive, MnetAttr.Mode, MnetAttr.SetTemp, MnetAttr.FanSpeed
      };

      // メンテナンス（ユニット）
      private MnetAttr[] mainteUnitAttrs_ = new MnetAttr[]
      {
         MnetAttr.Address, MnetAttr.Model, MnetAttr.AttributeCode, MnetAttr.ModelCode, MnetAttr.LocationCode, MnetAttr.AlarmCode
      };

      #endregion


      #region コンストラクタ

      /// <summary>
      /// Uses the default SCType, which is the enum's zero value. With that value AddEcAttribute
      /// writes no extension-controller attribute.
      /// </summary>
      internal XmlMnet()
         : this(default(XmlFactory.SCType))
      {
      }

      /// <summary>
      /// Passes filters that accept every attribute and every value. With these, every
      /// IsBaseEnabled row of attrTable_ comes out valid, and AddCheckedData never drops a value.
      /// </summary>
      internal XmlMnet(XmlFactory.SCType scType)
         : this(scType, attr => true, (Enum attr, ref XmlValue value) => true)
      {
      }

      /// <summary>
      /// Keeps the caller's filters but uses the default SCType. The attribute and value checks are
      /// then applied in InitData and AddCheckedData.
      /// </summary>
      internal XmlMnet(IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled)
         : this(default(XmlFactory.SCType), isEnabled, isValueEnabled)
      {
      }

      internal XmlMnet(XmlFactory.SCType scType, IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled)
         : base(scType, isEnabled, isValueEnabled)
      {
         // The static isEnabled_ is shared by all instances, so InitData stores this instance's
         // filter in it again before it evaluates the IsBaseEnabled rows to fill validAttribute.
         isEnabled_ = IsEnabled;
         InitData();
      }

      #endregion


      #region publicメソッド

      //----------------------------------------
      // メソッド名：SetMode
      // 処　理　概　要：通信モードに応じた使用属性の設定
      //----------------------------------------
      public void SetMode(MnetMode mode)
      {
         // Resetting first discards any previously added or parsed lists, so SetMode must come
         // before the AddKeyValue, AddAllValues or AddStringAllValues calls that build a request.
         // Those methods only add attributes whose template is marked in use.
         InitData();
         // A mode without an entry in GetModeAttributes gives null. In that case every template
         // stays unused after InitData, and later Add calls add nothing.
         MnetAttr[] attrs = GetModeAttributes(mode);
         if (attrs != null)
         {
            SelectAttributes(attrs);
         }
      }

      //----------------------------------------
      // メソッド名：SetMode
      // 処　理　概　要：通信モードの属性のうち指定属性のみを使用する
      //----------------------------------------
      public void SetMode(MnetMode mode, MnetAttr[] attrs)
      {
         // Resets the lists and templates just like the one-argument overload. attrs must not be
         // null, because the inner loop enumerates it.
         InitData();
         MnetAttr[] modeAttrs = GetModeAttributes(mode);
         if (modeAttrs != null)
         {
            List<MnetAttr> selected = new List<MnetAttr>();
            // The result is the intersection of the two arrays, in the mode's order. For example,
            // mode GroupDrvStatusSetting (Group, Drive) with attrs {Drive, Model} selects only
            // Drive. Group then stays unused, so a later AddKeyValue(Group, n) adds nothing.
            foreach (MnetAttr modeAttr in modeAttrs)
            {
               foreach (MnetAttr attr in attrs)
               {
                  if (modeAttr == attr)
                  {
                     selected.Add(attr);
                  }
               }
            }
            // When attrs shares nothing with the mode, SelectAttributes is skipped. Every template
            // keeps the false use flag set by InitData, so no attribute can be added. A duplicate
            // in attrs is added twice here, which only marks the same template twice.
            if (selected.Count > 0)
            {
               SelectAttributes(selected.ToArray());
            }
         }
      }

      //----------------------------------------
      // メソッド名：GetAllValues
      // 処　理　概　要：全属性値の取得
      //----------------------------------------
      public List<MnetValue> GetAllValues()
      {
         // Returns one MnetValue per stored list, in list order, so index i matches the i-th
         // element added or parsed. A list whose entries are all unused or invalid still yields a
         // default struct.
         List<MnetValue> values = new List<MnetValue>();
         MnetValue value;
         foreach (List<XmlData> dataList in xmlDataList_)
         {
            // ConvertToValue starts from default(MnetValue). Any attribute missing from the list
            // is left at zero, null or the enum's zero member.
            ConvertToValue(dataList, out value);
            values.Add(value);
         }
         return values;
      }

      //----------------------------------------
      // メソッド名：GetAllValues
      // 処　理　概　要：キー（グループ、アドレス）に一致する属性値の取得
      //----------------------------------------
      public void GetAllValues(MnetAttr attr, int key, out MnetValue values)
      {
         // When no list matches, or attr is neither Group nor Address, the caller receives this
         // default struct. Its Group and Address are 0.
         values = default(MnetValue);
         switch (attr)
         {
            // Only the two key attributes can be searched. For any other attr the switch falls
            // through, and values stays default.
            case MnetAttr.Group:
            case MnetAttr.Address:
               foreach (List<XmlData> dataList in xmlDataList_)
               {
                  foreach (XmlData data in dataList)
                  {
                     // Returns the first list whose key entry is in use, valid and equal to key.
                     // For example, after parsing elements with Group 3 and Group 5, key 5 returns
                     // the second element's values. A later list with the same key is never
                     // reached.
                     if (data.atttibuteType == attr && data.value.int32Val == key && data.validAttribute && data.useAttribute)
                     {
                        ConvertToValue(dataList, out values);
                        return;
                     }
                  }
               }
               break;
         }
      }

      //----------------------------------------
      // メソッド名：AddKeyValue
      // 処　理　概　要：キー（グループ、アドレス）の追加
      //----------------------------------------
      public void AddKeyValue(MnetAttr attr, int key)
      {
         // Builds a get-request row: the key carries the given number and every other attribute is
         // only named. Any attr other than Group or Address is ignored.
         switch (attr)
         {
            case MnetAttr.Group:
            case MnetAttr.Address:
               // The indexer returns null when this instance marks the attribute invalid. Together
               // with the use-flag test, this means the key must be valid and selected by SetMode
               // before a row is created.
               XmlData keyData = this[attr];
               if (keyData != null && keyData.useAttribute)
               {
                  // Starts from the template's value so that valType is already int. ToValueString
                  // then writes the key as a number.
                  XmlValue xmlValue = keyData.value;
                  xmlValue.int32Val = key;
                  List<XmlData> dataList = new List<XmlData>();
                  // The value filter may reject the key. In that case dataList stays empty, and no
                  // row is added at all.
                  AddCheckedData(dataList, keyData, xmlValue);
                  if (dataList.Count > 0)
                  {
                     // The non-key entries are the template objects themselves, not new XmlData
                     // instances, so their use and valid flags are read from the templates when
                     // the command is built. CreateGetCommand writes a fixed request text for
                     // these entries instead of a value.
                     foreach (XmlData data in xmlData_)
                     {
                        // Both key attributes are excluded here, so a row never carries the other
                        // key as a bare template. With unitModelAttrs_, for example, the row holds
                        // the Address key plus the Model template.
                        if (data.atttibuteType != MnetAttr.Group && data.atttibuteType != MnetAttr.Address)
                        {
                           dataList.Add(data);
                        }
                     }
                     // Each call appends one row. Calling it for groups 1, 2 and 3 yields three
                     // elements in one get command.
                     xmlDataList_.Add(dataList);
                  }
               }
               break;
         }
      }

      //----------------------------------------
      // メソッド名：AddAllValues
      // 処　理　概　要：全属性値の追加
      //----------------------------------------
      public void AddAllValues(ref MnetValue value)
      {
         // Converts the struct into one list of typed entries. Every field goes through the same
         // check: the template must be valid and in use, and the value must pass the base value
         // filter. Fields outside the current mode are skipped.
         List<XmlData> dataList = new List<XmlData>();

         // Entries are added in the fixed order of these calls, and that order becomes the
         // attribute order of the XML element. For example, after SetMode(GroupDrvStatusSetting),
         // a value with Group 3 and Drive ON yields Group "3" then Drive "ON".
         AddIntData(dataList, MnetAttr.Group, value.Group);
         // Enum fields are sent by member name through ToString. Renaming an enum member therefore
         // changes the text on the wire, and ConvertToValue parses the same names back.
         AddStringData(dataList, MnetAttr.Drive, value.Drive.ToString());
         AddStringData(dataList, MnetAttr.Mode, value.Mode.ToString());
         AddStringData(dataList, MnetAttr.ModeStatus, value.ModeStatus.ToString());
         AddDoubleData(dataList, MnetAttr.SetTemp, value.SetTemp);
         AddDoubleData(dataList, MnetAttr.InletTemp, value.InletTemp);
         AddStringData(dataList, MnetAttr.AirDirection, value.AirDirection.ToString());
         AddStringData(dataList, MnetAttr.FanSpeed, value.FanSpeed.ToString());
         AddStringData(dataList, MnetAttr.RemoCon, value.RemoCon.ToString());
         AddStringData(dataList, MnetAttr.DriveItem, value.DriveItem.ToString());
         AddStringData(dataList, MnetAttr.ModeItem, value.ModeItem.ToString());
         AddStringData(dataList, MnetAttr.SetTempItem, value.SetTempItem.ToString());
         AddStringData(dataList, MnetAttr.FilterItem, value.FilterItem.ToString());
         AddStringData(dataList, MnetAttr.CheckWaterItem, value.CheckWaterItem.ToString());
         AddStringData(dataList, MnetAttr.FilterSign, value.FilterSign.ToString());
         AddStringData(dataList, MnetAttr.SetbackControl, value.SetbackControl.ToString());
         AddStringData(dataList, MnetAttr.Ventilation, value.Ventilation.ToString());
         AddStringData(dataList, MnetAttr.VentiDrive, value.VentiDrive.ToString());
         AddStringData(dataList, MnetAttr.VentiFan, value.VentiFan.ToString());
         AddStringData(dataList, MnetAttr.ErrorSign, value.ErrorSign.ToString());
         AddStringData(dataList, MnetAttr.CheckWater, value.CheckWater.ToString());
         AddStringData(dataList, MnetAttr.TempLimitCool, value.TempLimitCool);
         AddStringData(dataList, MnetAttr.TempLimitHeat, value.TempLimitHeat);
         AddStringData(dataList, MnetAttr.TempLimit, value.TempLimit);
         AddStringData(dataList, MnetAttr.CoolMin, value.CoolMin);
         AddStringData(dataList, MnetAttr.CoolMax, value.CoolMax);
         AddStringData(dataList, MnetAttr.HeatMin, value.HeatMin);
         AddStringData(dataList, MnetAttr.HeatMax, value.HeatMax);
         AddStringData(dataList, MnetAttr.AutoMin, value.AutoMin);
         AddStringData(dataList, MnetAttr.AutoMax, value.AutoMax);
         AddIntData(dataList, MnetAttr.Address, value.Address);
         // Model.UNKNOWN is written as the MDL_STR_UNKOWN text rather than its enum name. Every
         // other model is written by its member name.
         AddStringData(dataList, MnetAttr.Model, (value.Model == Model.UNKNOWN) ? MDL_STR_UNKOWN : value.Model.ToString());
         AddStringData(dataList, MnetAttr.AlarmCode, value.AlarmCode);
         AddStringData(dataList, MnetAttr.IcKind, value.IcKind.ToString());
         AddStringData(dataList, MnetAttr.AutoModeSW, value.AutoModeSW.ToString());
         AddStringData(dataList, MnetAttr.DryModeSW, value.DryModeSW.ToString());
         AddStringData(dataList, MnetAttr.FanModeSW, value.FanModeSW.ToString());
         // FanSpeedSW stage values are sent as the concatenated stage names; see
         // FanSpeedSwToString. NONE is sent as its own member name.
         AddStringData(dataList, MnetAttr.FanSpeedSW, FanSpeedSwToString(value.FanSpeedSW));
         AddStringData(dataList, MnetAttr.FanAutoSW, value.FanAutoSW.ToString());
         AddStringData(dataList, MnetAttr.FanExLowSW, value.FanExLowSW.ToString());
         AddStringData(dataList, MnetAttr.AirDirectionSW, value.AirDirectionSW.ToString());
         // AirStageSW is converted the same way through AirStageSwToString.
         AddStringData(dataList, MnetAttr.AirStageSW, AirStageSwToString(value.AirStageSW));
         AddStringData(dataList, MnetAttr.AirAutoSW, value.AirAutoSW.ToString());
         AddStringData(dataList, MnetAttr.SwingSW, value.SwingSW.ToString());
         AddStringData(dataList, MnetAttr.VentilationSW, value.VentilationSW.ToString());
         AddStringData(dataList, MnetAttr.BypassSW, value.BypassSW.ToString());
         AddStringData(dataList, MnetAttr.LcAutoSW, value.LcAutoSW.ToString());
         AddStringData(dataList, MnetAttr.HeatRecoverySW, value.HeatRecoverySW.ToString());
         AddStringData(dataList, MnetAttr.MidTempSW, value.MidTempSW.ToString());
         AddStringData(dataList, MnetAttr.HeatingSW, value.HeatingSW.ToString());
         AddStringData(dataList, MnetAttr.HeatingEcoSW, value.HeatingEcoSW.ToString());
         AddStringData(dataList, MnetAttr.HotWaterSW, value.HotWaterSW.ToString());
         AddStringData(dataList, MnetAttr.AntiFreezeSW, value.AntiFreezeSW.ToString());
         AddStringData(dataList, MnetAttr.CoolingSW, value.CoolingSW.ToString());
         AddStringData(dataList, MnetAttr.TempDetail, value.TempDetail.ToString());
         AddStringData(dataList, MnetAttr.AttributeCode, value.AttributeCode);
         AddStringData(dataList, MnetAttr.ModelCode, value.ModelCode);
         AddStringData(dataList, MnetAttr.LocationCode, value.LocationCode);
         AddIntData(dataList, MnetAttr.CapacityCode, value.CapacityCode);

         // When the mode selects none of these attributes, or the filters reject all of them, no
         // empty row is stored. CreateSetCommand would then still throw if no other rows exist.
         if (dataList.Count > 0)
         {
            xmlDataList_.Add(dataList);
         }
      }

      //----------------------------------------
      // メソッド名：GetAllStringValues
      // 処　理　概　要：全属性値を文字列で取得
      //----------------------------------------
      [Obsolete("推奨されていません。明示的に型を指定する GetAllValues() を使用するようにしてください。")]
      public List<Dictionary<MnetAttr, string>> GetAllStringValues()
      {
         // One dictionary is reused until it receives an entry; a new one is created only after it
         // is added. Lists with no in-use, valid entries are skipped, so the result index need not
         // match the index in xmlDataList_.
         List<Dictionary<MnetAttr, string>> values = new List<Dictionary<MnetAttr, string>>();
         Dictionary<MnetAttr, string> dic = new Dictionary<MnetAttr, string>();
         foreach (List<XmlData> dataList in xmlDataList_)
         {
            foreach (XmlData data in dataList)
            {
               // Only attributes that are both in use and valid are returned. This is the same
               // test used by ConvertToValue and by command building.
               if (data.validAttribute && data.useAttribute)
               {
                  // Dictionary.Add throws ArgumentException if one list holds the same attribute
                  // twice. Numbers go through ToValueString, so doubles follow the current
                  // culture's format.
                  dic.Add(data.atttibuteType, ToValueString(data.value));
               }
            }
            // The check is on the dictionary, not the source list. A row made only of unused
            // templates produces nothing here.
            if (dic.Count > 0)
            {
               values.Add(dic);
               dic = new Dictionary<MnetAttr, string>();
            }
         }
         return values;
      }

      //----------------------------------------
      // メソッド名：AddStringAllValues
      // 処　理　概　要：文字列で指定した全属性値の追加
      //----------------------------------------
      [Obsolete("推奨されていません。明示的に型を指定する SetKeyValue() または、SetAllValues() を使用してください。")]
      public void AddStringAllValues(Dictionary<MnetAttr, string> values)
      {
         // Builds one row from text values. Each text is parsed to the template's type, and the
         // row is appended only if at least one entry survives.
         List<XmlData> dataList = new List<XmlData>();
         foreach (MnetAttr attr in values.Keys)
         {
            // Keys that are invalid for this instance or not selected by the current mode are
            // dropped without any error.
            XmlData baseData = this[attr];
            if (baseData != null && baseData.useAttribute)
            {
               XmlValue xmlValue = default(XmlValue);
               // The target type comes from the template, which is set from attrTable_. For
               // example, a Group text "12" becomes int 12, while a text "abc" fails TryParse and
               // is skipped.
               if (baseData.value.valType == typeof(int))
               {
                  int intVal;
                  // Parse failures are silent here. Only entries whose text converts are passed on
                  // to the value filter.
                  if (int.TryParse(values[attr], out intVal))
                  {
                     xmlValue.valType = typeof(int);
                     xmlValue.int32Val = intVal;
                     AddCheckedData(dataList, baseData, xmlValue);
                  }
               }
               else if (baseData.value.valType == typeof(double))
               {
                  double doubleVal;
                  if (double.TryParse(values[attr], out doubleVal))
                  {
                     xmlValue.valType = typeof(double);
                     xmlValue.doubleVal = doubleVal;
                     AddCheckedData(dataList, baseData, xmlValue);
                  }
               }
               else if (baseData.value.valType == typeof(bool))
               {
                  bool boolVal;
                  if (bool.TryParse(values[attr], out boolVal))
                  {
                     xmlValue.valType = typeof(bool);
                     xmlValue.boolVal = boolVal;
                     AddCheckedData(dataList, baseData, xmlValue);
                  }
               }
               else
               {
                  // Any type not handled above is stored as the raw text, without checking that it
                  // names a valid enum member.
                  xmlValue.valType = typeof(string);
                  xmlValue.stringVal = values[attr];
                  AddCheckedData(dataList, baseData, xmlValue);
               }
            }
         }
         if (dataList.Count > 0)
         {
            xmlDataList_.Add(dataList);
         }
      }

      //----------------------------------------
      // メソッド名：CreateXmlFromString
      // 処　理　概　要：XML文字列から属性値を抽出する
      //----------------------------------------
      public override void CreateXmlFromString(string xmlString)
      {
         // Appends one row per matching element to the existing lists. This method does not call
         // InitData, so rows added earlier stay in front of the parsed ones.
         XmlTextReader reader = null;
         string attrValue;
         XmlFactory.SCType scType;
         XmlData data = null;
         try
         {
            // Reads the XML text forward only. Elements with TAG_NAME are handled wherever they
            // appear in the document.
            reader = new XmlTextReader(new StringReader(xmlString));
            // A document containing a DTD makes Read throw XmlException. That exception is
            // reported through the XmlException catch below.
            reader.DtdProcessing = DtdProcessing.Prohibit;
            while (reader.Read())
            {
               // The element name comparison is exact. An element with a different name, or with
               // the same name in different case, is skipped along with its attributes.
               if (reader.NodeType == XmlNodeType.Element && TAG_NAME == reader.Name)
               {
                  // ScType changes only when the extension-controller attribute is present and
                  // ConvertEcType accepts it. Otherwise the value from the constructor or an
                  // earlier element is kept.
                  attrValue = reader.GetAttribute(XmlFactory.xmlAtr_Ec);
                  if (attrValue != null && ConvertEcType(attrValue, out scType))
                  {
                     ScType = scType;
                  }
                  List<XmlData> dataList = new List<XmlData>();
                  // Each template is looked up by its MnetAttr name as an XML attribute name, so
                  // parsing follows attrTable_ order, not the attribute order in the text.
                  foreach (XmlData baseData in xmlData_)
                  {
                     // GetAttribute returns null for an absent attribute. Only attributes actually
                     // present produce entries.
                     attrValue = reader.GetAttribute(baseData.atttibuteType.ToString());
                     if (attrValue == null)
                     {
                        // The template's use flag is overwritten for each element. After the read,
                        // the flags reflect the attributes found on the last matching element,
                        // which also affects rows from AddKeyValue that share these template
                        // objects.
                        baseData.useAttribute = false;
                     }
                     else
                     {
                        baseData.useAttribute = true;
                        data = new XmlData();
                        data.atttibuteType = baseData.atttibuteType;
                        data.useAttribute = baseData.useAttribute;
                        data.validAttribute = baseData.validAttribute;
                        data.value.valType = baseData.value.valType;
                        // The text is parsed to the template's type with the throwing Parse
                        // methods. A Group of "abc" raises FormatException, which ends the whole
                        // read through the general catch. double.Parse uses the current culture.
                        if (baseData.value.valType == typeof(int))
                        {
                           data.value.int32Val = int.Parse(attrValue);
                        }
                        else if (baseData.value.valType == typeof(double))
                        {
                           data.value.doubleVal = double.Parse(attrValue);
                        }
                        else if (baseData.value.valType == typeof(bool))
                        {
                           data.value.boolVal = bool.Parse(attrValue);
                        }
                        else
                        {
                           data.value.stringVal = attrValue;
                        }
                        dataList.Add(data);
                     }
                  }
                  // An element with none of the known attributes adds no row.
                  if (dataList.Count > 0)
                  {
                     xmlDataList_.Add(dataList);
                  }
               }
            }
         }
         catch (ArgumentNullException e)
         {
            // Parse failures end the read and are reported to the caller as G50XmlException.
            throw new G50XmlException(StringTable.GetStringAt830(), e);
         }
         catch (XmlException e)
         {
            // Malformed XML, including a prohibited DTD, is wrapped with its own message.
            throw new G50XmlException(StringTable.GetStringAt804(), e);
         }
         catch (Exception e)
         {
            // Any other failure is wrapped with a general message, for example FormatException or
            // OverflowException from the Parse calls. Rows appended before the failure remain in
            // xmlDataList_.
            throw new G50XmlException(StringTable.GetStringAt0(), e);
         }
      }

      #endregion


      #region protectedメソッド

      //----------------------------------------
      // メソッド名：GetTargetTagName
      // 処　理　概　要：対象タグ名の取得
      //----------------------------------------
      protected override string GetTargetTagName()
      {
         // The base class uses this name as the target tag when it builds or reads commands.
         return TAG_NAME;
      }

      //----------------------------------------
      // メソッド名：CreateGetCommand
      // 処　理　概　要：取得コマンドの要素作成
      //----------------------------------------
      protected override List<XmlElement> CreateGetCommand(XmlDocument doc)
      {
         // A get command needs at least one row, normally from AddKeyValue. Calling it right after
         // SetMode, with no rows, throws.
         if (xmlDataList_.Count == 0)
         {
            throw new G50XmlException(StringTable.GetStringAt2392(), new InvalidOperationException());
         }
         List<XmlElement> elements = new List<XmlElement>();
         XmlElement element;
         XmlAttribute attr;
         foreach (List<XmlData> dataList in xmlDataList_)
         {
            element = doc.CreateElement(TAG_NAME);
            // Each element gets the extension-controller attribute first, and only when ScType is
            // 1 to 3.
            AddEcAttribute(doc, element);
            foreach (XmlData data in dataList)
            {
               // Both flags are checked when the element is built. A template shared into an
               // AddKeyValue row is therefore included or left out according to its current flags.
               if (data.useAttribute && data.validAttribute)
               {
                  attr = doc.CreateAttribute(data.atttibuteType.ToString());
                  // Only the key attributes carry a value. Every other in-use attribute is sent
                  // with one fixed text from StringTable, and is only a request for that
                  // attribute.
                  if (data.atttibuteType == MnetAttr.Group || data.atttibuteType == MnetAttr.Address)
                  {
                     attr.Value = ToValueString(data.value);
                  }
                  else
                  {
                     // The same StringTable text is used for every non-key attribute.
                     attr.Value = StringTable.GetStringAt828();
                  }
                  element.Attributes.Append(attr);
               }
            }
            // One element is produced per row, even if no attribute passed the test. In that case
            // the element may hold only the extension-controller attribute or nothing.
            elements.Add(element);
         }
         return elements;
      }

      //----------------------------------------
      // メソッド名：CreateSetCommand
      // 処　理　概　要：設定コマンドの要素作成
      //----------------------------------------
      protected override List<XmlElement> CreateSetCommand(XmlDocument doc)
      {
         // A set command with no rows is rejected with its own message, before any element is
         // created.
         if (xmlDataList_.Count == 0)
         {
            throw new G50XmlException(StringTable.GetStringAt242(), new InvalidOperationException());
         }
         List<XmlElement> elements = new List<XmlElement>();
         XmlElement element;
         XmlAttribute attr;
         foreach (List<XmlData> dataList in xmlDataList_)
         {
            element = doc.CreateElement(TAG_NAME);
            AddEcAttribute(doc, element);
            foreach (XmlData data in dataList)
            {
               if (data.useAttribute && data.validAttribute)
               {
                  attr = doc.CreateAttribute(data.atttibuteType.ToString());
                  // Unlike the get command, every in-use, valid entry writes its real value. For
                  // example, a Drive entry of "ON" is written as Drive="ON", and a SetTemp of 25.5
                  // as text formatted by the current culture.
                  attr.Value = ToValueString(data.value);
                  element.Attributes.Append(attr);
               }
            }
            elements.Add(element);
         }
         return elements;
      }

      #endregion


      #region privateメソッド

      //----------------------------------------
      // メソッド名：IsBaseEnabled
      // 処　理　概　要：基底クラスの判定処理による属性の有効判定
      //----------------------------------------
      private static bool IsBaseEnabled(Enum attr)
      {
         // Returns false while no filter has been stored. Otherwise it delegates to the filter
         // last stored by InitData or the constructor, which is the filter of whichever instance
         // ran most recently.
         return isEnabled_ != null && isEnabled_(attr);
      }

      //----------------------------------------
      // メソッド名：InitData
      // 処　理　概　要：属性の雛形と属性値一覧の初期化
      //----------------------------------------
      private void InitData()
      {
         // This discards all added or parsed lists and rebuilds the templates with every
         // useAttribute false. validAttribute is evaluated once here, using this instance's
         // filter, stored in isEnabled_ first.
         xmlDataList_ = new List<List<XmlData>>();
         // These lists are new objects. Rows built earlier by AddKeyValue still point to the
         // previous templates, which are no longer changed.
         xmlData_ = new List<XmlData>();
         isEnabled_ = IsEnabled;
         // One template is made per attrTable_ row, in table order. Rows with attr => true are
         // always valid, and rows using IsBaseEnabled depend on this instance's IsEnabled filter.
         Array.ForEach(attrTable_, delegate(XmlMnetAttrData attrData)
                                   {
                                      XmlData xmlData = new XmlData();
                                      xmlData.atttibuteType = attrData.attr;
                                      xmlData.useAttribute = false;
                                      // The valid flag is fixed for this template set. A change in
                                      // the filter's answer takes effect only at the next
                                      // InitData, which means the next SetMode.
                                      xmlData.validAttribute = attrData.isEnabled(attrData.attr);
                                      xmlData.value.valType = attrData.type;
                                      xmlData_.Add(xmlData);
                                   });
      }

      //----------------------------------------
      // メソッド名：AddEcAttribute
      // 処　理　概　要：拡張コントローラ番号属性の付加
      //----------------------------------------
      private void AddEcAttribute(XmlDocument doc, XmlElement element)
      {
         // ScType is read as its integer value. Only 1, 2 or 3 produce an attribute, so ScType 2
         // yields the value "2", while the default zero value, or any value outside 1 to 3, adds
         // nothing.
         int ecNo = (int)ScType;
         if (ecNo >= 1 && ecNo <= 3)
         {
            XmlAttribute ecAttr = doc.CreateAttribute(XmlFactory.xmlAtr_Ec);
            ecAttr.Value = ecNo.ToString();
            element.Attributes.Append(ecAttr);
         }
      }

      //----------------------------------------
      // メソッド名：GetModeAttributes
      // 処　理　概　要：通信モードで使用する属性の取得
      //----------------------------------------
      private MnetAttr[] GetModeAttributes(MnetMode mode)
      {
         // Maps each mode to its fixed attribute array. Any mode without a case, such as
         // Distribution or MultiRequest, yields null, and both SetMode overloads treat null as
         // selecting nothing.
         MnetAttr[] attrs = null;
         switch (mode)
         {
            case MnetMode.GroupDrvStatusMonitor:
               attrs = monitorAttrs_;
               break;
            case MnetMode.GroupDrvStatusTempMonitor:
               attrs = tempMonitorAttrs_;
               break;
            case MnetMode.GroupDrvStatusSetting:
               attrs = settingAttrs_;
               break;
            case MnetMode.GroupErrorReset:
               attrs = errorResetAttrs_;
               break;
            case MnetMode.GroupModel:
               attrs = modelAttrs_;
               break;
            case MnetMode.GroupModelRecov:
               attrs = modelRecovAttrs_;
               break;
            case MnetMode.UnitModel:
               attrs = unitModelAttrs_;
               break;
            case MnetMode.unitModelCapacity:
               attrs = unitCapacityAttrs_;
               break;
            case MnetMode.MainteModeGroup:
               attrs = mainteGroupAttrs_;
               break;
            case MnetMode.MainteModeUnit:
               attrs = mainteUnitAttrs_;
               break;
         }
         // The arrays returned are the instance's own fields. They are only read by the callers
         // here.
         return attrs;
      }

      //----------------------------------------
      // メソッド名：SelectAttributes
      // 処　理　概　要：指定属性のみ使用する
      //----------------------------------------
      private void SelectAttributes(MnetAttr[] attrs)
      {
         // Clearing every flag first makes the selection exact. Attributes from an earlier
         // selection do not stay in use.
         foreach (XmlData data in xmlData_)
         {
            data.useAttribute = false;
         }
         Array.ForEach(attrs, delegate(MnetAttr attr)
                              {
                                 // The indexer skips invalid templates. An attribute that is
                                 // listed for the mode but invalid for this instance therefore
                                 // stays unused.
                                 XmlData targetData = this[attr];
                                 if (targetData != null)
                                 {
                                    targetData.useAttribute = true;
                                 }
                              });
      }

      //----------------------------------------
      // メソッド名：AddCheckedData
      // 処　理　概　要：値の判定を通過した属性値を一覧に追加する
      //----------------------------------------
      private void AddCheckedData(List<XmlData> dataList, XmlData baseData, XmlValue xmlValue)
      {
         // The base filter receives the value by ref, so it can inspect or change it before it is
         // stored. An entry is added only when the filter returns true.
         if (base.IsAttributeEnabled(baseData.atttibuteType, ref xmlValue))
         {
            XmlData data = new XmlData();
            data.atttibuteType = baseData.atttibuteType;
            // The flags are copied from the template at this moment. Later SetMode or parse calls
            // do not change this new entry.
            data.useAttribute = baseData.useAttribute;
            data.validAttribute = baseData.validAttribute;
            data.value = xmlValue;
            dataList.Add(data);
         }
      }

      //----------------------------------------
      // メソッド名：AddIntData
      // 処　理　概　要：整数の属性値を追加する
      //----------------------------------------
      private void AddIntData(List<XmlData> dataList, MnetAttr attr, int val)
      {
         // Like AddDoubleData and AddStringData, this adds nothing when the attribute is invalid
         // or not selected by the current mode.
         XmlData baseData = this[attr];
         if (baseData != null && baseData.useAttribute)
         {
            // Starting from the template value keeps valType at int, which ToValueString and
            // ConvertToValue rely on to read int32Val.
            XmlValue xmlValue = baseData.value;
            xmlValue.int32Val = val;
            AddCheckedData(dataList, baseData, xmlValue);
         }
      }

      //----------------------------------------
      // メソッド名：AddDoubleData
      // 処　理　概　要：実数の属性値を追加する
      //----------------------------------------
      private void AddDoubleData(List<XmlData> dataList, MnetAttr attr, double val)
      {
         // Keeps valType at double, so SetTemp and InletTemp are formatted and read back through
         // doubleVal.
         XmlData baseData = this[attr];
         if (baseData != null && baseData.useAttribute)
         {
            XmlValue xmlValue = baseData.value;
            xmlValue.doubleVal = val;
            AddCheckedData(dataList, baseData, xmlValue);
         }
      }

      //----------------------------------------
      // メソッド名：AddStringData
      // 処　理　概　要：文字列の属性値を追加する
      //----------------------------------------
      private void AddStringData(List<XmlData> dataList, MnetAttr attr, string val)
      {
         // Any string, including null from an unset struct field, is stored as is. ToValueString
         // returns it unchanged.
         XmlData baseData = this[attr];
         if (baseData != null && baseData.useAttribute)
         {
            XmlValue xmlValue = baseData.value;
            xmlValue.stringVal = val;
            AddCheckedData(dataList, baseData, xmlValue);
         }
      }

      //----------------------------------------
      // メソッド名：FanSpeedSwToString
      // 処　理　概　要：風速段数の属性値文字列への変換
      //----------------------------------------
      private static string FanSpeedSwToString(FanSpeedSW fanSpeedSW)
      {
         // For example, FanSpeedSW._3STAGES gives "MID1MID2HIGH". NONE and any value without a
         // case give the enum's own ToString text.
         switch (fanSpeedSW)
         {
            case FanSpeedSW._2STAGES:
               return FANSPD_STR_2;
            case FanSpeedSW._3STAGES:
               return FANSPD_STR_3;
            case FanSpeedSW._4STAGES:
               return FANSPD_STR_4;
            default:
               return fanSpeedSW.ToString();
         }
      }

      //----------------------------------------
      // メソッド名：AirStageSwToString
      // 処　理　概　要：風向段数の属性値文字列への変換
      //----------------------------------------
      private static string AirStageSwToString(AirStageSW airStageSW)
      {
         // AirStageSW._5STAGES gives the five-stage text. A value outside the enum gives its
         // ToString text, which is the number.
         switch (airStageSW)
         {
            case AirStageSW._4STAGES:
               // Four air stages reuse the four-stage fan-speed text. The ConvertToValue check for
               // AirStageSW compares against the same constant.
               return FANSPD_STR_4;
            case AirStageSW._5STAGES:
               return AIRSTG_STR_5;
            default:
               return airStageSW.ToString();
         }
      }

      //----------------------------------------
      // メソッド名：ToValueString
      // 処　理　概　要：属性値の文字列への変換
      //----------------------------------------
      private static string ToValueString(XmlValue value)
      {
         // The branch is chosen by valType, not by the attribute. For example, a Group entry
         // holding 7 gives "7".
         if (value.valType == typeof(int))
         {
            return value.int32Val.ToString();
         }
         else if (value.valType == typeof(double))
         {
            // The default double ToString uses the current culture. In a culture with a decimal
            // comma, 25.5 becomes "25,5".
            return value.doubleVal.ToString();
         }
         else if (value.valType == typeof(bool))
         {
            return value.boolVal.ToString();
         }
         // Strings, and any entry whose valType is not set, fall through to stringVal, which may
         // be null.
         return value.stringVal;
      }

      //----------------------------------------
      // メソッド名：ParseEnum
      // 処　理　概　要：文字列を列挙値に変換する（失敗時はメッセージを出力）
      //----------------------------------------
      private static void ParseEnum<T>(string text, string message, ref T target) where T : struct
      {
         try
         {
            // Enum.Parse is case-sensitive and also accepts numeric text. For example, "1" for
            // Drive gives Drive.ON.
            target = (T)Enum.Parse(typeof(T), text);
         }
         catch (ArgumentException e)
         {
            // On failure the target keeps its previous value, which in ConvertToValue is the
            // struct default. The message is used as a format string with text as its first
            // argument, so the bad value can appear in the console line.
            Console.WriteLine(message + e.Message, text);
         }
      }

      //----------------------------------------
      // メソッド名：ConvertToValue
      // 処　理　概　要：属性値一覧を属性値構造体に変換する
      //----------------------------------------
      private void ConvertToValue(List<XmlData> dataList, out MnetValue value)
      {
         // Fields with no matching entry keep their defaults: numbers 0, strings null, and enums
         // their zero member, for example Drive.OFF rather than Drive.None.
         value = default(MnetValue);
         foreach (XmlData data in dataList)
         {
            // Entries that are unused or invalid are skipped, so a parsed but invalid attribute
            // never reaches the struct.
            if (data.validAttribute && data.useAttribute)
            {
               // The text is read for every entry, but only the string and enum cases use it. Int
               // and double cases read int32Val or doubleVal.
               string text = data.value.stringVal;
               switch (data.atttibuteType)
               {
                  case MnetAttr.Group:
                     value.Group = data.value.int32Val;
                     break;
                  case MnetAttr.Drive:
                     ParseEnum(text, StringTable.GetStringAt1980(), ref value.Drive);
                     break;
                  case MnetAttr.Mode:
                     ParseEnum(text, StringTable.GetStringAt86(), ref value.Mode);
                     break;
                  case MnetAttr.ModeStatus:
                     ParseEnum(text, StringTable.GetStringAt1044(), ref value.ModeStatus);
                     break;
                  case MnetAttr.SetTemp:
                     value.SetTemp = data.value.doubleVal;
                     break;
                  case MnetAttr.InletTemp:
                     value.InletTemp = data.value.doubleVal;
                     break;
                  case MnetAttr.AirDirection:
                     ParseEnum(text, StringTable.GetStringAt1774(), ref value.AirDirection);
                     break;
                  case MnetAttr.FanSpeed:
                     ParseEnum(text, StringTable.GetStringAt2486(), ref value.FanSpeed);
                     break;
                  case MnetAttr.RemoCon:
                     ParseEnum(text, StringTable.GetStringAt306(), ref value.RemoCon);
                     break;
                  case MnetAttr.DriveItem:
                     ParseEnum(text, StringTable.GetStringAt1110(), ref value.DriveItem);
                     break;
                  case MnetAttr.ModeItem:
                     ParseEnum(text, StringTable.GetStringAt1918(), ref value.ModeItem);
                     break;
                  case MnetAttr.SetTempItem:
                     ParseEnum(text, StringTable.GetStringAt1918(), ref value.SetTempItem);
                     break;
                  case MnetAttr.FilterItem:
                     ParseEnum(text, StringTable.GetStringAt2868(), ref value.FilterItem);
                     break;
                  case MnetAttr.CheckWaterItem:
                     ParseEnum(text, StringTable.GetStringAt488(), ref value.CheckWaterItem);
                     break;
                  case MnetAttr.FilterSign:
                     ParseEnum(text, StringTable.GetStringAt914(), ref value.FilterSign);
                     break;
                  case MnetAttr.SetbackControl:
                     ParseEnum(text, StringTable.GetStringAt1560(), ref value.SetbackControl);
                     break;
                  case MnetAttr.Ventilation:
                     ParseEnum(text, StringTable.GetStringAt2102(), ref value.Ventilation);
                     break;
                  case MnetAttr.VentiDrive:
                     ParseEnum(text, StringTable.GetStringAt2744(), ref value.VentiDrive);
                     break;
                  case MnetAttr.VentiFan:
                     ParseEnum(text, StringTable.GetStringAt426(), ref value.VentiFan);
                     break;
                  case MnetAttr.ErrorSign:
                     ParseEnum(text, StringTable.GetStringAt1188(), ref value.ErrorSign);
                     break;
                  case MnetAttr.CheckWater:
                     ParseEnum(text, StringTable.GetStringAt2036(), ref value.CheckWater);
                     break;
                  case MnetAttr.TempLimitCool:
                     value.TempLimitCool = text;
                     break;
                  case MnetAttr.TempLimitHeat:
                     value.TempLimitHeat = text;
                     break;
                  case MnetAttr.TempLimit:
                     value.TempLimit = text;
                     break;
                  case MnetAttr.CoolMin:
                     value.CoolMin = text;
                     break;
                  case MnetAttr.CoolMax:
                     value.CoolMax = text;
                     break;
                  case MnetAttr.HeatMin:
                     value.HeatMin = text;
                     break;
                  case MnetAttr.HeatMax:
                     value.HeatMax = text;
                     break;
                  case MnetAttr.AutoMin:
                     value.AutoMin = text;
                     break;
                  case MnetAttr.AutoMax:
                     value.AutoMax = text;
                     break;
                  case MnetAttr.Address:
                     value.Address = data.value.int32Val;
                     break;
                  case MnetAttr.Model:
                     // Reverses the AddAllValues mapping. Only the exact MDL_STR_UNKOWN text
                     // becomes Model.UNKNOWN; any other text goes through Enum.Parse.
                     if (text == MDL_STR_UNKOWN)
                     {
                        value.Model = Model.UNKNOWN;
                     }
                     else
                     {
                        ParseEnum(text, StringTable.GetStringAt858(), ref value.Model);
                     }
                     break;
                  case MnetAttr.AlarmCode:
                     value.AlarmCode = text;
                     break;
                  case MnetAttr.IcKind:
                     ParseEnum(text, StringTable.GetStringAt2810(), ref value.IcKind);
                     break;
                  case MnetAttr.AutoModeSW:
                     ParseEnum(text, StringTable.GetStringAt668(), ref value.AutoModeSW);
                     break;
                  case MnetAttr.DryModeSW:
                     ParseEnum(text, StringTable.GetStringAt1388(), ref value.DryModeSW);
                     break;
                  case MnetAttr.FanModeSW:
                     ParseEnum(text, StringTable.GetStringAt2310(), ref value.FanModeSW);
                     break;
                  case MnetAttr.FanSpeedSW:
                     // Reverses FanSpeedSwToString. The exact stage texts become the stage values,
                     // and anything else, such as "NONE", is parsed by name.
                     if (text == FANSPD_STR_2)
                     {
                        value.FanSpeedSW = FanSpeedSW._2STAGES;
                     }
                     else if (text == FANSPD_STR_3)
                     {
                        value.FanSpeedSW = FanSpeedSW._3STAGES;
                     }
                     else if (text == FANSPD_STR_4)
                     {
                        value.FanSpeedSW = FanSpeedSW._4STAGES;
                     }
                     else
                     {
                        ParseEnum(text, StringTable.GetStringAt20(), ref value.FanSpeedSW);
                     }
                     break;
                  case MnetAttr.FanAutoSW:
                     ParseEnum(text, StringTable.GetStringAt604(), ref value.FanAutoSW);
                     break;
                  case MnetAttr.FanExLowSW:
                     ParseEnum(text, StringTable.GetStringAt1452(), ref value.FanExLowSW);
                     break;
                  case MnetAttr.AirDirectionSW:
                     ParseEnum(text, StringTable.GetStringAt2236(), ref value.AirDirectionSW);
                     break;
                  case MnetAttr.AirStageSW:
                     // Reverses AirStageSwToString. The four-stage fan-speed text means
                     // AirStageSW._4STAGES here, and the five-stage text means _5STAGES.
                     if (text == FANSPD_STR_4)
                     {
                        value.AirStageSW = AirStageSW._4STAGES;
                     }
                     else if (text == AIRSTG_STR_5)
                     {
                        value.AirStageSW = AirStageSW._5STAGES;
                     }
                     else
                     {
                        ParseEnum(text, StringTable.GetStringAt20(), ref value.AirStageSW);
                     }
                     break;
                  case MnetAttr.AirAutoSW:
                     ParseEnum(text, StringTable.GetStringAt2618(), ref value.AirAutoSW);
                     break;
                  case MnetAttr.SwingSW:
                     ParseEnum(text, StringTable.GetStringAt366(), ref value.SwingSW);
                     break;
                  case MnetAttr.VentilationSW:
                     ParseEnum(text, StringTable.GetStringAt1252(), ref value.VentilationSW);
                     break;
                  case MnetAttr.BypassSW:
                     ParseEnum(text, StringTable.GetStringAt1712(), ref value.BypassSW);
                     break;
                  case MnetAttr.LcAutoSW:
                     ParseEnum(text, StringTable.GetStringAt2682(), ref value.LcAutoSW);
                     break;
                  case MnetAttr.HeatRecoverySW:
                     ParseEnum(text, StringTable.GetStringAt1844(), ref value.HeatRecoverySW);
                     break;
                  case MnetAttr.MidTempSW:
                     ParseEnum(text, StringTable.GetStringAt980(), ref value.MidTempSW);
                     break;
                  case MnetAttr.HeatingSW:
                     ParseEnum(text, StringTable.GetStringAt1634(), ref value.HeatingSW);
                     break;
                  case MnetAttr.HeatingEcoSW:
                     ParseEnum(text, StringTable.GetStringAt2548(), ref value.HeatingEcoSW);
                     break;
                  case MnetAttr.HotWaterSW:
                     ParseEnum(text, StringTable.GetStringAt140(), ref value.HotWaterSW);
                     break;
                  case MnetAttr.AntiFreezeSW:
                     ParseEnum(text, StringTable.GetStringAt734(), ref value.AntiFreezeSW);
                     break;
                  case MnetAttr.CoolingSW:
                     ParseEnum(text, StringTable.GetStringAt1324(), ref value.CoolingSW);
                     break;
                  case MnetAttr.TempDetail:
                     ParseEnum(text, StringTable.GetStringAt2170(), ref value.TempDetail);
                     break;
                  case MnetAttr.AttributeCode:
                     value.AttributeCode = text;
                     break;
                  case MnetAttr.ModelCode:
                     value.ModelCode = text;
                     break;
                  case MnetAttr.LocationCode:
                     value.LocationCode = text;
                     break;
                  case MnetAttr.CapacityCode:
                     value.CapacityCode = data.value.int32Val;
                     break;
               }
            }
         }
      }

      #endregion


      #region プロパティ

      //----------------------------------------
      // プロパティ名：this
      // 処　理　概　要：指定属性のXmlDataの取得
      //----------------------------------------
      private XmlData this[MnetAttr attr_]
      {
         get
         {
            // Returns the first template for the attribute that is also valid, or null. Invalid
            // attributes therefore look absent to every caller, and each attribute appears only
            // once in attrTable_.
            return xmlData_.Find(delegate(XmlData data) 
                                          {
                                             if (data.atttibuteType == attr_ && data.validAttribute == true)
                                             {
                                                return true;
                                             }
                                             return false;
                                          });
         
         }
      }
      #endregion


      #region 内部クラス

      // 属性値データ
      private class XmlData
      {
         /// <summary>
         /// Marks whether the attribute belongs to the current mode or was present in the parsed
         /// element. Entries that are not in use are never written or converted.
         /// </summary>
         public bool useAttribute;
         /// <summary>
         /// Fixed by the attribute filter when the template is created. It is false when the
         /// instance filter rejects an IsBaseEnabled row.
         /// </summary>
         public bool validAttribute;
         /// <summary>
         /// The enum name of this field is used directly as the XML attribute name when writing and
         /// reading.
         /// </summary>
         public MnetAttr atttibuteType;
         /// <summary>
         /// Only the member that matches valType is meaningful for a given entry.
         /// </summary>
         public XmlValue value;
      }

      // 属性の型と有効判定
      private class XmlMnetAttrData
      {
         /// <summary>
         /// The attribute a row of attrTable_ describes.
         /// </summary>
         public MnetAttr attr;
         /// <summary>
         /// Decides how the value is parsed in CreateXmlFromString and AddStringAllValues, and
         /// which member ToValueString formats.
         /// </summary>
         public Type type;
         /// <summary>
         /// Evaluated once per template in InitData to set validAttribute.
         /// </summary>
         public IsAttributeEnabled isEnabled;

         public XmlMnetAttrData(MnetAttr attr, Type type, IsAttributeEnabled isEnabled)
         {
            this.attr = attr;
            this.type = type;
            this.isEnabled = isEnabled;
         }
      }

      #endregion


      #region 列挙型・構造体

      /// <summary>
      /// Member names are the XML values written and parsed for AirDirection.
      /// </summary>
      public enum AirDirection
      {
         HORIZONTAL = 0,
         MID0 = 1,
         MID1 = 2,
         MID2 = 3,
         VERTICAL = 4,
         SWING = 5,
         AUTO = 6,
      }

      /// <summary>
      /// The zero value, _4STAGES, is also what an unset struct field sends.
      /// </summary>
      public enum AirStageSW
      {
         _4STAGES = 0,
         _5STAGES = 1,
      }

      /// <summary>
      /// None is -1, but a default MnetValue holds 0, which is OFF. A row converted without a Drive
      /// entry therefore reads as OFF.
      /// </summary>
      public enum Drive
      {
         None = -1,
         OFF = 0,
         ON = 1,
         TESTRUN = 2,
      }

      /// <summary>
      /// The zero member ENABLE is the default for every switch field of an unset MnetValue.
      /// </summary>
      public enum Enabled
      {
         ENABLE = 0,
         DISABLE = 1,
      }

      public enum FanSpeed
      {
         HIGH = 0,
         MID1 = 1,
         MID2 = 2,
         LOW = 3,
         EXLOW = 4,
         AUTO = 5,
      }

      /// <summary>
      /// NONE is sent by name, while the stage values are sent as the concatenated texts from
      /// FanSpeedSwToString.
      /// </summary>
      public enum FanSpeedSW
      {
         NONE = 0,
         _2STAGES = 1,
         _3STAGES = 2,
         _4STAGES = 3,
      }

      public enum IcKind
      {
         COOL = 0,
         NORMAL = 1,
      }

      /// <summary>
      /// Each mode from GroupDrvStatusMonitor through MainteModeUnit selects one attribute array in
      /// GetModeAttributes.
      /// </summary>
      public enum MnetMode
      {
         GroupDrvStatusMonitor = 0,
         GroupDrvStatusTempMonitor = 1,
         GroupDrvStatusSetting = 2,
         GroupErrorReset = 3,
         GroupModel = 4,
         GroupModelRecov = 5,
         UnitModel = 6,
         unitModelCapacity = 7,
         MainteModeGroup = 8,
         MainteModeUnit = 9,
         // Names 034 uses (it was written for another version of these messages); nothing here reads them.
         Distribution,
         MultiRequest
      }

      /// <summary>
      /// Holds one row in typed form, as produced by ConvertToValue and consumed by AddAllValues.
      /// Only the fields selected by the current mode are sent.
      /// </summary>
      public struct MnetValue
      {
         /// <summary>
         /// Group and Address are the two keys that GetAllValues can search and AddKeyValue can
         /// send.
         /// </summary>
         public int Group;
         public Drive Drive;
         public Mode Mode;
         public Enabled ModeStatus;
         public double SetTemp;
         public double InletTemp;
         public AirDirection AirDirection;
         public FanSpeed FanSpeed;
         public RemoCon RemoCon;
         public RemoConItem DriveItem;
         public RemoConItem ModeItem;
         public RemoConItem SetTempItem;
         public RemoConItem FilterItem;
         public RemoConItem CheckWaterItem;
         public OnOffReset FilterSign;
         public OnOff SetbackControl;
         public Ventilation Ventilation;
         public OnOff VentiDrive;
         public VentiFan VentiFan;
         public OnOffReset ErrorSign;
         public OnOffReset CheckWater;
         public string TempLimitCool;
         public string TempLimitHeat;
         public string TempLimit;
         public string CoolMin;
         public string CoolMax;
         public string HeatMin;
         public string HeatMax;
         public string AutoMin;
         public string AutoMax;
         public int Address;
         /// <summary>
         /// The default is IC, the zero member, not UNKNOWN. UNKNOWN has its own wire text.
         /// </summary>
         public Model Model;
         public string AlarmCode;
         public IcKind IcKind;
         public Enabled AutoModeSW;
         public Enabled DryModeSW;
         public Enabled FanModeSW;
         public FanSpeedSW FanSpeedSW;
         public Enabled FanAutoSW;
         public Enabled FanExLowSW;
         public Enabled AirDirectionSW;
         public AirStageSW AirStageSW;
         public Enabled AirAutoSW;
         public Enabled SwingSW;
         public Enabled VentilationSW;
         public Enabled BypassSW;
         public Enabled LcAutoSW;
         public Enabled HeatRecoverySW;
         public Enabled MidTempSW;
         public Enabled HeatingSW;
         public Enabled HeatingEcoSW;
         public Enabled HotWaterSW;
         public Enabled AntiFreezeSW;
         public Enabled CoolingSW;
         public Enabled TempDetail;
         public string AttributeCode;
         public string ModelCode;
         public string LocationCode;
         public int CapacityCode;
      }

      /// <summary>
      /// None is -1, while a default struct holds HEAT, the zero member.
      /// </summary>
      public enum Mode
      {
         None = -1,
         HEAT = 0,
         COOL = 1,
         FAN = 2,
         DRY = 3,
         AUTO = 4,
         AUTOHEAT = 5,
         AUTOCOOL = 6,
         HEATRECOVERY = 7,
         LC_AUTO = 8,
         BYPASS = 9,
         HEATING = 10,
         HEATING_ECO = 11,
         HOT_WATER = 12,
         ANTI_FREEZE = 13,
         COOLING = 14,
      }

      /// <summary>
      /// Member names are the model text on the wire, except UNKNOWN, which uses MDL_STR_UNKOWN.
      /// </summary>
      public enum Model
      {
         IC = 0,
         KIC = 1,
         AIC = 2,
         LC = 3,
         FU = 4,
         DC = 5,
         MCt = 6,
         MCp = 7,
         BU = 8,
         WH = 9,
         CE = 10,
         OC = 11,
         OCi = 12,
         OS = 13,
         BC = 14,
         BS = 15,
         IU = 16,
         TU = 17,
         RC = 18,
         ME = 19,
         CR = 20,
         GW = 21,
         TR = 22,
         AN = 23,
         GR = 24,
         SR = 25,
         ST = 26,
         SC = 27,
         KA = 28,
         /// <summary>
         /// Written and read as MDL_STR_UNKOWN rather than this member name.
         /// </summary>
         UNKNOWN = 29,
         NONE = 30,
      }

      public enum OnOff
      {
         ON = 0,
         OFF = 1,
      }

      public enum OnOffReset
      {
         ON = 0,
         OFF = 1,
         RESET = 2,
      }

      public enum RemoCon
      {
         PROHIBIT = 0,
         PERMIT = 1,
      }

      public enum RemoConItem
      {
         CHK_ON = 0,
         CHK_OFF = 1,
      }

      public enum VentiFan
      {
         HIGH = 0,
         LOW = 1,
      }

      public enum Ventilation
      {
         HIGH = 0,
         LOW = 1,
         OFF = 2,
      }

      #endregion
   }
}
