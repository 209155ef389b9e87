/*
 * Describes one visual controller contact: its slot, contact number, contact details and current
 * state. Static helpers let lists of these models be sorted by function number and filtered for
 * display, and a method turns the state into display text.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    using Properties;

    /// <summary>
    /// ビジュアルコントローラ入出力モデル
    /// </summary>
    public class OldVdInputOutputModel
    {
        /// <summary>
        /// 接続機器の状態
        /// </summary>
        public enum ContactState
        {
            /// <summary>
            /// 無し
            /// </summary>
            None = 0,

            /// <summary>
            /// 運転
            /// </summary>
            Run,

            /// <summary>
            /// 停止
            /// </summary>
            Stop,

            /// <summary>
            /// 通常
            /// </summary>
            Normal,

            /// <summary>
            /// 異常
            /// </summary>
            Abnormal,

            /// <summary>
            /// ON
            /// </summary>
            ON,

            /// <summary>
            /// OFF
            /// </summary>
            OFF
        }

        /// <summary>
        /// スロット番号
        /// </summary>
        public int SlotNumber;

        /// <summary>
        /// 接点番号
        /// </summary>
        public int ContactNumber;
        
        /// <summary>
        /// 接点の詳細情報
        /// </summary>
        public OldCdContact Contact;

        /// <summary>
        /// 接続機器の状態
        /// </summary>
        public ContactState State;

        /// <summary>
        /// 機能番号を基準に比較関数。
        /// </summary>
        /// <param name="lhs">左辺</param>
        /// <param name="rhs">右辺</param>
        /// <returns>左辺が大きい場合は1、小さい場合は-1、等しい場合は0</returns>
        public static int CompareByFunctionNumber(OldVdInputOutputModel lhs, OldVdInputOutputModel rhs)
        {
            // Null entries sort before any non-null entry and two nulls compare equal, so the
            // method can be passed straight to a list sort that contains nulls.
            if (lhs == null && rhs == null)
            {
                return 0;
            }

            if (lhs == null)
            {
                return -1;
            }

            if (rhs == null)
            {
                return 1;
            }

            // Both Contact values must be set here. The raw difference is reduced to -1, 0 or 1;
            // function numbers 5 and 3 give a difference of 2 and return 1.
            var diff = lhs.Contact.FunctionNumber - rhs.Contact.FunctionNumber;
            if (diff == 0)
            {
                return 0;
            }
            
            if (diff > 0)
            {
                return 1;
            }
            
            return -1;
        }

        /// <summary>
        /// 表示妥当性チェック関数。
        /// </summary>
        /// <param name="vdIO">入出力モデル</param>
        /// <returns>表示に妥当でない場合はtrue</returns>
        public static bool IsNotValidForDisplay(OldVdInputOutputModel vdIO)
        {
            // The result is inverted to work as a removal predicate: true exactly when
            // OldCdContact.IsValidFunctionNumber rejects the contact's function number. vdIO and
            // its Contact must not be null.
            return !OldCdContact.IsValidFunctionNumber(vdIO.Contact.FunctionNumber);
        }

        /// <summary>
        /// 接続機器の状態を文字列に変換します。
        /// </summary>
        /// <returns>変換された文字列</returns>
        public string StateToString()
        {
            // Each named state maps to one resource string. None and any value outside the enum
            // give an empty string.
            switch (this.State)
            {
                case ContactState.Normal:
                    return Resources.IOStatus_Normal;
                    
                case ContactState.Abnormal:
                    return Resources.IOStatus_Abnormal;
                    
                case ContactState.Run:
                    return Resources.IOStatus_Run;
                    
                case ContactState.Stop:
                    return Resources.IOStatus_Stop;
                   
                case ContactState.ON:
                    return Resources.IOStatus_ON;
                    
                case ContactState.OFF:
                    return Resources.IOStatus_OFF;
                    
                default:
                    return "";
            }
        }
    }
}
