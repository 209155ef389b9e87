namespace TendencyAnalysis.Properties {
    // Members the code calls that the designer class in Resource_FormFormulaDetail.Designer.cs lacks. Its .resx ships in 033_TendencyAnalysis/res.
    internal partial class Resource_FormFormulaDetail {

        /// <summary>
        /// Every property in this part reads through the ResourceManager and the resourceCulture
        /// field that the designer part of this partial class declares, so a Culture set on that
        /// class also picks the language of these strings.
        /// </summary>
        internal static string Axis_X {
            // Nothing is cached in the getter. Each read does a fresh lookup, so a change of
            // culture shows up on the next read without resetting anything here.
            get {
                // The key string, not the property name, decides the lookup. Renaming the property
                // leaves the key as it is, and changing the key needs the same change to the entry
                // in the .resx, spelled and cased as it stands there. If no culture in the
                // fallback chain has the key, GetString returns null rather than throwing. With
                // resourceCulture null, the lookup uses the thread's CurrentUICulture.
                return ResourceManager.GetString("Axis_X", resourceCulture);
            }
        }

        internal static string Axis_Y {
            get {
                return ResourceManager.GetString("Axis_Y", resourceCulture);
            }
        }

        /// <summary>
        /// The Log_ keys and the TXT_OPERATION_ keys further down share one resource file, so each
        /// key must be unique across both groups. A duplicate name in the .resx stops the resources
        /// from being built.
        /// </summary>
        internal static string Log_entered_FORMULA_TYPE {
            get {
                return ResourceManager.GetString("Log_entered_FORMULA_TYPE", resourceCulture);
            }
        }

        internal static string Log_onEnteredValueBox1 {
            get {
                return ResourceManager.GetString("Log_onEnteredValueBox1", resourceCulture);
            }
        }

        internal static string Log_onEnteredValueBox2 {
            get {
                return ResourceManager.GetString("Log_onEnteredValueBox2", resourceCulture);
            }
        }

        internal static string Log_press_button_ADD {
            get {
                return ResourceManager.GetString("Log_press_button_ADD", resourceCulture);
            }
        }

        internal static string Log_press_button_AVE {
            get {
                return ResourceManager.GetString("Log_press_button_AVE", resourceCulture);
            }
        }

        internal static string Log_press_button_BEF {
            get {
                return ResourceManager.GetString("Log_press_button_BEF", resourceCulture);
            }
        }

        internal static string Log_press_button_Cancel {
            get {
                return ResourceManager.GetString("Log_press_button_Cancel", resourceCulture);
            }
        }

        internal static string Log_press_button_DIF {
            get {
                return ResourceManager.GetString("Log_press_button_DIF", resourceCulture);
            }
        }

        internal static string Log_press_button_DIV {
            get {
                return ResourceManager.GetString("Log_press_button_DIV", resourceCulture);
            }
        }

        internal static string Log_press_button_EPOW {
            get {
                return ResourceManager.GetString("Log_press_button_EPOW", resourceCulture);
            }
        }

        internal static string Log_press_button_EVENTFLAG {
            get {
                return ResourceManager.GetString("Log_press_button_EVENTFLAG", resourceCulture);
            }
        }

        internal static string Log_press_button_FIFO {
            get {
                return ResourceManager.GetString("Log_press_button_FIFO", resourceCulture);
            }
        }

        internal static string Log_press_button_FIT {
            get {
                return ResourceManager.GetString("Log_press_button_FIT", resourceCulture);
            }
        }

        internal static string Log_press_button_INT {
            get {
                return ResourceManager.GetString("Log_press_button_INT", resourceCulture);
            }
        }

        internal static string Log_press_button_InitializeButton {
            get {
                return ResourceManager.GetString("Log_press_button_InitializeButton", resourceCulture);
            }
        }

        internal static string Log_press_button_MAD {
            get {
                return ResourceManager.GetString("Log_press_button_MAD", resourceCulture);
            }
        }

        internal static string Log_press_button_MAX {
            get {
                return ResourceManager.GetString("Log_press_button_MAX", resourceCulture);
            }
        }

        internal static string Log_press_button_MIN {
            get {
                return ResourceManager.GetString("Log_press_button_MIN", resourceCulture);
            }
        }

        internal static string Log_press_button_MINUS {
            get {
                return ResourceManager.GetString("Log_press_button_MINUS", resourceCulture);
            }
        }

        internal static string Log_press_button_MOV {
            get {
                return ResourceManager.GetString("Log_press_button_MOV", resourceCulture);
            }
        }

        internal static string Log_press_button_MUL {
            get {
                return ResourceManager.GetString("Log_press_button_MUL", resourceCulture);
            }
        }

        internal static string Log_press_button_OK {
            get {
                return ResourceManager.GetString("Log_press_button_OK", resourceCulture);
            }
        }

        internal static string Log_press_button_PLUS {
            get {
                return ResourceManager.GetString("Log_press_button_PLUS", resourceCulture);
            }
        }

        internal static string Log_press_button_PRE {
            get {
                return ResourceManager.GetString("Log_press_button_PRE", resourceCulture);
            }
        }

        internal static string Log_press_button_REM {
            get {
                return ResourceManager.GetString("Log_press_button_REM", resourceCulture);
            }
        }

        internal static string Log_press_button_RMD {
            get {
                return ResourceManager.GetString("Log_press_button_RMD", resourceCulture);
            }
        }

        internal static string Log_press_button_SELECT {
            get {
                return ResourceManager.GetString("Log_press_button_SELECT", resourceCulture);
            }
        }

        internal static string Log_press_button_SKIP {
            get {
                return ResourceManager.GetString("Log_press_button_SKIP", resourceCulture);
            }
        }

        internal static string Log_press_button_VALU {
            get {
                return ResourceManager.GetString("Log_press_button_VALU", resourceCulture);
            }
        }

        internal static string Log_press_button_user_preset_delete {
            get {
                return ResourceManager.GetString("Log_press_button_user_preset_delete", resourceCulture);
            }
        }

        internal static string Log_press_button_user_preset_register {
            get {
                return ResourceManager.GetString("Log_press_button_user_preset_register", resourceCulture);
            }
        }

        internal static string Log_selectIndexChange_COMB_ITEM_NUM {
            get {
                return ResourceManager.GetString("Log_selectIndexChange_COMB_ITEM_NUM", resourceCulture);
            }
        }

        internal static string Log_selectIndexChange_COMB_USERPRESET {
            get {
                return ResourceManager.GetString("Log_selectIndexChange_COMB_USERPRESET", resourceCulture);
            }
        }

        internal static string Log_selectIndexChange_FORMULA_LABEL {
            get {
                return ResourceManager.GetString("Log_selectIndexChange_FORMULA_LABEL", resourceCulture);
            }
        }

        internal static string Log_selectIndexChange_FORMULA_LIST {
            get {
                return ResourceManager.GetString("Log_selectIndexChange_FORMULA_LIST", resourceCulture);
            }
        }

        internal static string Log_selectIndexChange_USER_DETAIL1 {
            get {
                return ResourceManager.GetString("Log_selectIndexChange_USER_DETAIL1", resourceCulture);
            }
        }

        internal static string Log_selectIndexChange_USER_DETAIL2 {
            get {
                return ResourceManager.GetString("Log_selectIndexChange_USER_DETAIL2", resourceCulture);
            }
        }

        /// <summary>
        /// These keys keep the exact spelling of their .resx entries. A property meant for an
        /// existing entry must copy that spelling, because a near miss still compiles and only
        /// returns null when read.
        /// </summary>
        internal static string TXT_OPERATION_AVE {
            get {
                return ResourceManager.GetString("TXT_OPERATION_AVE", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_BEF {
            get {
                return ResourceManager.GetString("TXT_OPERATION_BEF", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_DIF {
            get {
                return ResourceManager.GetString("TXT_OPERATION_DIF", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_DIV {
            get {
                return ResourceManager.GetString("TXT_OPERATION_DIV", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_EPOW {
            get {
                return ResourceManager.GetString("TXT_OPERATION_EPOW", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_EVENTFLAG {
            get {
                return ResourceManager.GetString("TXT_OPERATION_EVENTFLAG", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_FIFO {
            get {
                return ResourceManager.GetString("TXT_OPERATION_FIFO", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_FIT {
            get {
                return ResourceManager.GetString("TXT_OPERATION_FIT", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_INT {
            get {
                return ResourceManager.GetString("TXT_OPERATION_INT", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_MAD {
            get {
                return ResourceManager.GetString("TXT_OPERATION_MAD", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_MAX {
            get {
                return ResourceManager.GetString("TXT_OPERATION_MAX", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_MIN {
            get {
                return ResourceManager.GetString("TXT_OPERATION_MIN", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_MINUS {
            get {
                return ResourceManager.GetString("TXT_OPERATION_MINUS", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_MOV {
            get {
                return ResourceManager.GetString("TXT_OPERATION_MOV", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_MUL {
            get {
                return ResourceManager.GetString("TXT_OPERATION_MUL", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_PRE {
            get {
                return ResourceManager.GetString("TXT_OPERATION_PRE", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_PULS {
            get {
                return ResourceManager.GetString("TXT_OPERATION_PULS", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_REM {
            get {
                return ResourceManager.GetString("TXT_OPERATION_REM", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_RMD {
            get {
                return ResourceManager.GetString("TXT_OPERATION_RMD", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_SELECT {
            get {
                return ResourceManager.GetString("TXT_OPERATION_SELECT", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_SETTING1 {
            get {
                return ResourceManager.GetString("TXT_OPERATION_SETTING1", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_SETTING2 {
            get {
                return ResourceManager.GetString("TXT_OPERATION_SETTING2", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_SKIP {
            get {
                return ResourceManager.GetString("TXT_OPERATION_SKIP", resourceCulture);
            }
        }

        internal static string TXT_OPERATION_VALU {
            get {
                return ResourceManager.GetString("TXT_OPERATION_VALU", resourceCulture);
            }
        }

        /// <summary>
        /// Lookups are case-sensitive unless IgnoreCase is turned on for the manager, so this
        /// lowercase key would not match an entry named with a capital letter.
        /// </summary>
        internal static string sep {
            get {
                return ResourceManager.GetString("sep", resourceCulture);
            }
        }
    }
}
