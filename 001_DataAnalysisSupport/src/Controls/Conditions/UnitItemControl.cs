/*
 * A three-level cascading picker that builds an attribute, address and item selection from a list
 * of unit records and exposes it as a "[attr][addr][item]" string. InitializeControl fills each
 * combo with the distinct values from the records, then SetTextValue parses the stored Value with
 * the nested Record class and pushes the three parts into the combos. Changing the attribute
 * rebuilds the address list, and changing the address rebuilds the item list, each filtered by the
 * selections above it. Every combo change is passed on to ChangeComboBox subscribers, and
 * DispUnitItem rebuilds the bracketed string from the current texts.
 */
namespace DataAnalysisSupport.Controls.Conditions {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    using DataAnalysisSupport.Controls.FlexGrids;

    public class UnitItemControl : UserControl {
        private IContainer components = null;
        private ComboBox ComboItem;
        private ComboBox ComboAddr;
        private ComboBox ComboAttr;
        /// <summary>
        /// Backing delegate for ChangeComboBox; raised only when it has at least one subscriber.
        /// </summary>
        private UnitItemControl.ChangeEventHandler ChangeComboBoxEvent;
        /// <summary>
        /// Bracketed "[attr][addr][item]" string that SetTextValue applies to the combos; it is not
        /// updated when the user changes a selection, so read DispUnitItem for the current choice.
        /// </summary>
        private String _value;
        /// <summary>
        /// Records that every cascade filter searches; the combo handlers dereference it, so
        /// InitializeControl must run before a selection can change.
        /// </summary>
        private List<UnitFlexGrid.Record> _unitItemList;

        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.ComboItem = new System.Windows.Forms.ComboBox();
            this.ComboAddr = new System.Windows.Forms.ComboBox();
            this.ComboAttr = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // ComboItem
            // 
            this.ComboItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboItem.FormattingEnabled = true;
            this.ComboItem.Location = new System.Drawing.Point(112, 0);
            this.ComboItem.Name = "ComboItem";
            this.ComboItem.Size = new System.Drawing.Size(100, 20);
            this.ComboItem.TabIndex = 3;
            this.ComboItem.SelectedIndexChanged += new System.EventHandler(this._comboItem_SelectedIndexChanged);
            // 
            // ComboAddr
            // 
            this.ComboAddr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboAddr.FormattingEnabled = true;
            this.ComboAddr.Location = new System.Drawing.Point(56, 0);
            this.ComboAddr.Name = "ComboAddr";
            this.ComboAddr.Size = new System.Drawing.Size(50, 20);
            this.ComboAddr.TabIndex = 2;
            this.ComboAddr.SelectedIndexChanged += new System.EventHandler(this._comboAddr_SelectedIndexChanged);
            // 
            // ComboAttr
            // 
            this.ComboAttr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboAttr.FormattingEnabled = true;
            this.ComboAttr.Location = new System.Drawing.Point(0, 0);
            this.ComboAttr.Name = "ComboAttr";
            this.ComboAttr.Size = new System.Drawing.Size(50, 20);
            this.ComboAttr.TabIndex = 1;
            this.ComboAttr.SelectedIndexChanged += new System.EventHandler(this._comboAttr_SelectedIndexChanged);
            // 
            // UnitItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ComboItem);
            this.Controls.Add(this.ComboAddr);
            this.Controls.Add(this.ComboAttr);
            this.Name = "UnitItemControl";
            this.Size = new System.Drawing.Size(213, 22);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Subscribers receive the combo that changed as sender, not this control.
        /// </summary>
        public event UnitItemControl.ChangeEventHandler ChangeComboBox {
            add { this.ChangeComboBoxEvent += value; }
            remove { this.ChangeComboBoxEvent -= value; }
        }

        /// <summary>
        /// 属性の取得および設定
        /// </summary>
        public string Attribute {
            get { return this.ComboAttr.Text; }
            set { this.ComboAttr.Text = value; }
        }

        /// <summary>
        /// アドレスの取得および設定
        /// </summary>
        public string Address {
            get { return this.ComboAddr.Text; }
            set { this.ComboAddr.Text = value; }
        }

        /// <summary>
        /// アイテムの取得および設定
        /// </summary>
        public string Item {
            get { return this.ComboItem.Text; }
            set { this.ComboItem.Text = value; }
        }

        /// <summary>
        /// 設定値用データの取得
        /// </summary>
        public string DispUnitItem {
            get { 
                // Uses the same bracket layout that Record parses, so a value read here can be
                // given back through InitializeControl and restored.
                return string.Format("[{0}][{1}][{2}]", 
                    this.ComboAttr.Text,
                    this.ComboAddr.Text,
                    this.ComboItem.Text);
            }
        }

        /// <summary>
        /// 取得および設定値の取得および設定
        /// </summary>
        public string Value {
            get { return this._value; }
            set { 
                this._value = value;
            }
        }

        /// <summary>
        /// ユニットアイテムリストの取得および設定
        /// </summary>
        private List<UnitFlexGrid.Record> UnitItemList {
            get { return this._unitItemList; }
            set { 
                this._unitItemList = value;
            }
        }

        public UnitItemControl() {
            this.InitializeComponent();
        }

        public void InitializeControl(List<UnitFlexGrid.Record> unitItemList, string value, int dispPattern) {
            this.UnitItemList = new List<UnitFlexGrid.Record>();
            // FindAll returns a new list holding only the records whose DispPattern equals
            // dispPattern; if none match, the combos end up empty and SetTextValue leaves them
            // unset.
            this.UnitItemList = unitItemList.FindAll(delegate(UnitFlexGrid.Record unit) {
                return (dispPattern == unit.DataNameInfo.DispPattern) ? true : false;
            });
            this.InitializeControl(this.UnitItemList, value);
        }

        /// <summary>
        /// The combos are cleared first, so a second call replaces the earlier choices instead of
        /// adding to them.
        /// </summary>
        public void InitializeControl(List<UnitFlexGrid.Record> unitItemList, string value) {
            this.UnitItemList = unitItemList;
            this.Value = value;
            this.ComboAttr.Items.Clear();
            this.ComboItem.Items.Clear();
            this.ComboAddr.Items.Clear();

            // リストへの登録
            this.UnitItemList.ForEach(delegate(UnitFlexGrid.Record ufgr) {
                // Contains keeps each value once, so five records sharing attribute "A" add a
                // single "A" entry.
                if (!this.ComboAttr.Items.Contains(ufgr.UnitInfo.Attribute)) {
                    this.ComboAttr.Items.Add(ufgr.UnitInfo.Attribute);
                }
                if (!this.ComboItem.Items.Contains(ufgr.UnitInfo.Item)) {
                    this.ComboItem.Items.Add(ufgr.UnitInfo.Item);
                }
                if (!this.ComboAddr.Items.Contains(ufgr.UnitInfo.Address)) {
                    this.ComboAddr.Items.Add(ufgr.UnitInfo.Address);
                }
            });

            this.SetTextValue();
        }

        /// <summary>
        /// Does nothing when Value is null or empty or any combo has no entries, which leaves the
        /// current selection as it is.
        /// </summary>
        private void SetTextValue() {
            if (string.IsNullOrEmpty(this.Value)) {
                return;
            }
            if (0 >= this.ComboAttr.Items.Count) {
                return;
            }
            if (0 >= this.ComboItem.Items.Count) {
                return;
            }
            if (0 >= this.ComboAddr.Items.Count) {
                return;
            }
            UnitItemControl.Record record = new UnitItemControl.Record(this.Value);
            // Attribute is set before address, and address before item, because when a selection
            // change fires the handlers, each level rebuilds the list below it from the one above.
            this.ComboAttr.Text = record.Attribute;
            this.ComboAddr.Text = record.Address;
            this.ComboItem.Text = record.Item;
        }

        /// <summary>
        /// Rebuilds the lower lists after a new attribute is chosen, keeping the previous address
        /// text so a still-valid address stays selected.
        /// </summary>
        private void _comboAttr_SelectedIndexChanged(object sender, EventArgs e) {
            string address = this.ComboAddr.Text;
            this.ComboAddr.Items.Clear();
            this.ComboItem.Items.Clear();
            // The address list is refilled only when ComboItem.Text is empty at this point;
            // otherwise both lower lists stay cleared.
            if (string.IsNullOrEmpty(this.ComboItem.Text)) {
                this.UnitItemList.FindAll(delegate(UnitFlexGrid.Record ufgr) {
                    return (ufgr.UnitInfo.Attribute == this.ComboAttr.Text) ? true : false;
                }).ForEach(delegate(UnitFlexGrid.Record ufgr) {
                    if (!this.ComboAddr.Items.Contains(ufgr.UnitInfo.Address)) {
                        this.ComboAddr.Items.Add(ufgr.UnitInfo.Address);
                    }
                });
                this.ComboAddr.Text = address;
            }
            if (this.ChangeComboBoxEvent != null) {
                this.ChangeComboBoxEvent(sender, e);
            }
        }


        /// <summary>
        /// Limits the item list to records that match both the current attribute and address, then
        /// tries to reselect the item that was shown before.
        /// </summary>
        private void _comboAddr_SelectedIndexChanged(object sender, EventArgs e) {
            string item = this.ComboItem.Text;
            this.ComboItem.Items.Clear();
            this.UnitItemList.FindAll(delegate(UnitFlexGrid.Record ufgr) {
                return (ufgr.UnitInfo.Attribute == this.ComboAttr.Text &&
                    ufgr.UnitInfo.Address == this.ComboAddr.Text) ? true : false;
            }).ForEach(delegate(UnitFlexGrid.Record ufgr) {
                if (!this.ComboItem.Items.Contains(ufgr.UnitInfo.Item)) {
                    this.ComboItem.Items.Add(ufgr.UnitInfo.Item);
                }
            });
            // Restores the earlier item text; if that item is not among the rebuilt entries, the
            // old choice is not kept.
            this.ComboItem.Text = item;
            if (this.ChangeComboBoxEvent != null) {
                this.ChangeComboBoxEvent(sender, e);
            }
        }

        private void _comboItem_SelectedIndexChanged(object sender, EventArgs e) {
            if (this.ChangeComboBoxEvent != null) {
                this.ChangeComboBoxEvent(sender, e);
            }
        }

        public delegate void ChangeEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 対象アドレスの属性、アドレスおよびアイテムのクラス
        /// </summary>
        public class Record {
            private string _attribute;
            private string _address;
            private string _item;

            /// <summary>
            /// 属性の取得および設定
            /// </summary>
            public string Attribute { 
                get { return this._attribute; }
                set { this._attribute = value; }
            }

            /// <summary>
            /// アドレスの取得および設定
            /// </summary>
            public string Address {
                get { return this._address; }
                set { this._address = value; }
            }

            /// <summary>
            /// アイテムの取得および設定
            /// </summary>
            public string Item {
                get { return this._item; }
                set { this._item = value; }
            }

            public Record(string value) {
                if (value != null) {
                    // Not anchored, so the first bracketed triple anywhere in the string is used;
                    // only the attribute class also lists '/'.
                    Regex regex = new Regex(@"\[(?<Attr>[\w-/]+)\]\[(?<Addr>[\w-]+)\]\[(?<Item>[\w-]+)\]");
                    Match match = regex.Match(value);
                    // On no match, or on a null value, all three properties stay null.
                    if (match.Success) {
                        this.Attribute = match.Groups["Attr"].Value;
                        this.Address = match.Groups["Addr"].Value;
                        this.Item = match.Groups["Item"].Value;
                    }
                }
            }
        }
    }
}
