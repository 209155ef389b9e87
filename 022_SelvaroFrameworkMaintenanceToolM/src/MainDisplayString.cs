/*
 * Turns raw status codes read from units into localized display strings taken from the project
 * resources. Each overload is a plain switch from one kind of code to one resource entry: an
 * integer mode or on/off value, a chiller mode, an operation status or a power status. Any code
 * that is not listed gives an empty string, not an error. MainFormLib.GetIndividualInfo uses these
 * methods to fill the on/off, mode and power outage columns of the unit list.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// メイン画面用表示文字列クラス
    /// </summary>
    public static class MainDisplayString
    {
        /// <summary>
        /// ON/OFF等の表示文字列作成
        /// </summary>
        /// <param name="onOff">表示したい値</param>
        /// <returns>表記文字列</returns>
        static internal string ToString(int onOff)
        {
            // Because the result starts empty, every unlisted code, such as 0x05 or 0x09 to 0x0B,
            // falls through to a blank cell instead of a raw number.
            string lStrTmp = "";

            // One table serves both on/off values and operation modes. Codes 0x00 and 0x01 read as
            // off and on, and the higher codes are mode numbers, so the caller decides which field
            // it passes in.
            switch (onOff)
            {
                case 0x00://OFF（サーモOFF）
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x00;
                    break;
                case 0x01://ON（サーモON）
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x01;
                    break;

                case 0x02://暖房
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x02;
                    break;
                case 0x03://送風
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x03;
                    break;
                case 0x04://冷房
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x04;
                    break;

                case 0x06://切換
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x06;
                    break;
                case 0x07://換気
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x07;
                    break;
                case 0x08://除湿
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x08;
                    break;

                case 0x0C://自動
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x0C;
                    break;
                case 0x0D://自動(冷房)
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x0D;
                    break;
                case 0x0E://自動(暖房)
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x0E;
                    break;
                case 0x0F://自動換気
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x0F;
                    break;

                case 0x12://AI快適
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x12;
                    break;
                case 0x13://ロスナイ換気
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x13;
                    break;

                case 0x20://暖房休止
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x20;
                    break;
                case 0x21://霜取運転
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x21;
                    break;
                case 0x2C://冷暖同時
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x2C;
                    break;
                case 0x2D://冷房(暖房)
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x2D;
                    break;
                case 0x2E://霜取(冷房)
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x2E;
                    break;
                case 0x2F://霜取(暖房)
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x2F;
                    break;
                case 0x30:
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x30;
                    break;
                case 0x31://冷却
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x31;
                    break;
                case 0x32://低温暖房
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x32;
                    break;
                case 0x33://冷暖回収
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x33;
                    break;

                case 0x60://冷暖任意
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x60;
                    break;
                case 0x61://省エネ自動
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x61;
                    break;
                case 0x62://給気
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x62;
                    break;

                case 0x82://保温
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x82;
                    break;
                case 0x83://停止モード中
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x83;
                    break;

                // Codes outside this list give an empty result. This includes the chiller codes
                // 0x90 to 0x94, which have their own method below.
                default:
                    break;
            }

            return lStrTmp;
        }

        /// <summary>
        /// チラーユニットのモード表示文字列作成
        /// </summary>
        /// <param name="mode">表示したい値</param>
        /// <returns>表記文字列</returns>
        static internal string ToChillerModeString(int mode)
        {
            string lStrTmp = "";

            // Only the five codes 0x90 to 0x94 are known here. MainFormLib calls this method
            // instead of ToString(int) for BU and WH units, whose mode values use this separate
            // range.
            switch (mode)
            {
                // チラーユニットのＨの時
                case 0x90:
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x90;
                    break;
                // チラーユニットのＣの時
                case 0x91:
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x91;
                    break;
                // チラーユニットのＦＲの時
                case 0x92:
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x92;
                    break;
                // チラーユニットのＳの時
                case 0x93:
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x93;
                    break;
                // チラーユニットのＲの時
                case 0x94:
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x94;
                    break;
                // Any other value gives an empty string, including ordinary mode codes such as
                // 0x02, so passing a non-chiller mode here shows a blank.
                default:
                    break;
            }

            return lStrTmp;
        }
        
        /// <summary>
        /// ON/OFF等の表示文字列作成
        /// </summary>
        /// <param name="status">表示したい値</param>
        /// <returns>表記文字列</returns>
        static internal string ToString(UpdateOperationStatus.OperationStatus status)
        {
            // Like the other overloads, the result starts empty, so values that match no case give
            // a blank cell.
            string lStrTmp = "";

            // The three operation states reuse the mode-name resources of codes 0x00, 0x01 and
            // 0x83 instead of having their own. Editing those resource texts therefore changes
            // both this display and the mode column.
            switch (status)
            {
                case UpdateOperationStatus.OperationStatus.Stop://停止中
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x00;
                    break;
                // Operation is shown with the same text as on/off value 0x01.
                case UpdateOperationStatus.OperationStatus.Operation:
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x01;
                    break;
                // Abnomal, spelled as the enum declares it, is shown with the text of mode 0x83.
                case UpdateOperationStatus.OperationStatus.Abnomal://異常
                    lStrTmp = Properties.Resources.MainteAppliCommon_ModeName_0x83;
                    break;
                // Any other value of the enum gives an empty string.
                default:
                    break;
            }

            return lStrTmp;
        }

        /// <summary>
        /// 停電状態のリソース文字列
        /// </summary>
        static internal string ToString(ePowerStatus status)
        {
            string tempString = "";
            // There is no default branch, so a value other than the three listed keeps the empty
            // string set above.
            switch (status)
            {
                case ePowerStatus.PowerOutage:
                    tempString = Properties.Resources.PowerStatus_PowerOutage;
                    break;
                case ePowerStatus.Energized:
                    tempString = Properties.Resources.PowerStatus_Energized;
                    break;
                // An unknown power state shows tv.NO_FORMAT instead of a resource text, unlike the
                // other two cases.
                case ePowerStatus.Unknown:
                    tempString = tv.NO_FORMAT;
                    break;
            }
            return tempString;
        }

    }
}
