/*
 * Holds one analysed operation-data item: its table item ID, a name, a display value, an inner
 * value and a display flag. InterlockCondition compares against the trimmed inner value, not the
 * display value.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// 表示用に解析済みの運転情報
    /// 解析から表示、前回情報管理を行う
    /// </summary>
    public class OperationData
    {
        private ConvTableItemID id;

        public ConvTableItemID ID
        {
            get { return id; }
            set { id = value; }
        }

        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        

        private string value_display;

        public string Value_Display
        {
            get { return value_display; }
            set { value_display = value; }
        }

        private string value_inner;

        public string Value_Inner
        {
            get { return value_inner; }
            set { value_inner = value; }
        }

        private bool canDisplay;

        public bool CanDisplay
        {
            get { return canDisplay; }
            set { canDisplay = value; }
        }
        
        /// <summary>
        /// Each argument is stored exactly as given, with no checks.
        /// </summary>
        public OperationData(ConvTableItemID id, string name, string dispValue, string innerValue, bool canDisplay)
        {
            this.ID = id;
            this.Name = name;
            this.Value_Display = dispValue;
            this.Value_Inner = innerValue;
            this.CanDisplay = canDisplay;
        }

        public override string ToString()
        {
            // Prm.Fun_010 serves as the format string, with ID, Name, the display value and the
            // inner value as arguments 0 to 3. ID must not be null here.
            return string.Format(Prm.Fun_010, ID.ToString(), Name, Value_Display, Value_Inner);
        }
    }
}
