/*
 * Main window of a charting tool that plots unit data from a Controller as a bar, pie or scatter
 * graph for up to two series. The constructor checks the command line and sets the thread culture
 * before any control is built. FormMain_Load then reads a list of database names and the unit
 * settings, creates the Controller and resets every extraction, grouping and axis setting through
 * it. Dialogs opened from the buttons edit those settings and always write them back through the
 * Controller. The display button fills lstUnits on a worker thread and draws the graph; sorting
 * and CSV export fetch the data again and use the graph type of the last draw.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Globalization;
using System.Drawing;
using System.Text;
using static TendencyAnalysis.Constants;

using System.Security.Cryptography;
using static TendencyAnalysis.DataManager;

namespace TendencyAnalysis
{

    public class FormMain : Form
    {
        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonSkip;
        private System.Windows.Forms.TabControl tabControlGroup;
        private System.Windows.Forms.TabPage tabPageTime;
        private System.Windows.Forms.TabPage tabPageCondition;
        private System.Windows.Forms.GroupBox groupBoxSeries;
        private System.Windows.Forms.GroupBox groupBoxGraphSelect;
        private System.Windows.Forms.RadioButton radioButtonSeriesP2;
        private System.Windows.Forms.RadioButton radioButtonSeriesI;
        private System.Windows.Forms.RadioButton radioButtonSeriesP1;
        private System.Windows.Forms.GroupBox groupBoxGroupTypeSeriesI;
        private System.Windows.Forms.Button buttonGroupTypeDetailSeriesI;
        private System.Windows.Forms.GroupBox groupBoxConditionPlotA;
        private System.Windows.Forms.Button buttonConditionSelectSeriesI;
        private System.Windows.Forms.GroupBox groupBoxGroupTypeSeriesII;
        private System.Windows.Forms.Button buttonGroupTypeDetailSeriesII;
        private System.Windows.Forms.GroupBox groupBoxConditionPlotB;
        private System.Windows.Forms.Button buttonConditionSelectSeriesI2;
        private System.Windows.Forms.Button buttonConditionDisplaySave;
        private System.Windows.Forms.GroupBox groupBoxConditionXAxis;
        private System.Windows.Forms.Button buttonGroupingTypeChangeSeries1;
        private System.Windows.Forms.Label labelConditionXAxisTitle;
        private System.Windows.Forms.Label labelConditionXAxis;
        private System.Windows.Forms.GroupBox groupBoxPresetXAxis;
        private System.Windows.Forms.Button buttonConditionSelectXAxis2;
        private System.Windows.Forms.Button buttonConditionSelectXAxis;
        private System.Windows.Forms.GroupBox groupBoxConditionYAxis;
        private System.Windows.Forms.Button buttonGroupingTypeChangeSeries2;
        private System.Windows.Forms.Label labelConditionYAxis;
        private System.Windows.Forms.GroupBox groupBoxPresetYAxis;
        private System.Windows.Forms.Button buttonConditionSelectYAxis2;
        private System.Windows.Forms.Button buttonConditionSelectYAxis;
        private System.Windows.Forms.Label labelConditionXAxis2;
        private System.Windows.Forms.ListBox listBoxConditionXAxis;
        private System.Windows.Forms.ListBox listBoxConditionYAxis;
        private System.Windows.Forms.Label labelReferences1;
        private System.Windows.Forms.Label labelConditionSearch;
        private System.Windows.Forms.CheckBox checkBoxGroupSortSeries1;
        private System.Windows.Forms.GroupBox groupBoxConditionSelect;
        private System.Windows.Forms.Label labelConditionSelectPlot;
        private System.Windows.Forms.Label labelReferences2;
        private System.Windows.Forms.Label labelConditionSelect2;
        private System.Windows.Forms.Label labelConditionXAxisFrame;
        private System.Windows.Forms.Label labelConditionYAxisFrame;
        private System.Windows.Forms.Label labelConditionYAxisTitle;
        /// <summary>
        /// One chart control is shared by all three graph types. initializeChart resets it before
        /// each draw and moves it to the right half of the client area.
        /// </summary>
        private C1.Win.C1Chart.C1Chart c1Chart1;
        private System.Windows.Forms.Button buttonConditionCsvSave;
        private System.Windows.Forms.Button buttonConditionZoomIn;
        private System.Windows.Forms.Button buttonConditionZoomOut;
        private System.Windows.Forms.Label labelConditionZoom;
        private System.Windows.Forms.CheckBox checkBoxConditionLabel;
        /// <summary>
        /// Its state is copied into comparison_enabled only when the display button is pressed, and
        /// that copy decides whether series 2 is exported to CSV or redrawn when the sort option
        /// changes.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxCheckNG;
        private System.Windows.Forms.Label labelConditionSelectXAxis;
        private System.Windows.Forms.Label labelConditionSelectYAxis;
        private MenuStrip menuStripConfig;
        private ToolStripMenuItem ヘルプToolStripMenuItem;
        private ToolStripMenuItem バージョン情報ToolStripMenuItem;
        private ComboBox comboBoxConditionSearch;
        private Label labelConditionSearch2;
        private ToolStripMenuItem 設定ToolStripMenuItem;
        private ToolStripMenuItem 単位の設定ToolStripMenuItem;
        private Label labelGroupSetSeries1;
        private Label labelGroupSetSeries2;
        /// <summary>
        /// Starts checked; its state is handed to FormProgress with the other two checkbox states
        /// when a graph is requested.
        /// </summary>
        private CheckBox checkBoxAutoMatch;
        private ToolStripMenuItem ファイルToolStripMenuItem;
        private ToolStripMenuItem 終了ToolStripMenuItem;

        /// <summary>
        /// Created in FormMain_Load once the database list and the units are known, and null before
        /// that. Every extraction, grouping, formula, preset and graph-data call goes through this
        /// object, so handlers that use it depend on Load having succeeded.
        /// </summary>
        private Controller key_cls;
        //グラフの種類
        private GraphType eGraphType;
        // 系統2を比較対象として利用するか
        bool comparison_enabled;

        //表示中のグラフの種類
        private GraphType ePreGraphType;
        // 表示設定
        private MeasureOfTemperature eTemperature;
        /// <summary>
        /// Both unit fields start as NotDefined in Load and are then filled from the settings file,
        /// the culture or the units dialog. They are passed to the Controller constructor and again
        /// by the units menu.
        /// </summary>
        private MeasureOfPressure ePressure;

        /// <summary>
        /// Working list for one series inside drawThread. Each pass replaces it with a new list,
        /// which is also appended to lstUnits, so the two fields share that list.
        /// </summary>
        private List<Controller.UnitData> lstUnit;
        /// <summary>
        /// Replaced with a new empty list on every display. drawThread appends one list per enabled
        /// series in series order, and the number of lists decides whether anything is drawn.
        /// </summary>
        private List<List<Controller.UnitData>> lstUnits;

        //軸設定登録：（横）
        private Controller.FormulaList lstformulaXAxis;
        //軸設定登録：（縦）
        private Controller.FormulaList lstformulaYAxis;
        //軸設定、プリセット・ユーザプリセット適用などの処理を行うクラス
        private FormulaControlUtil cls_formulaUtil;

        /// <summary>
        /// Current zoom factor of the scatter graph; the axis scroll bar scale is 1 / PlotZoom.
        /// initializeChart resets it to 1, and the zoom buttons keep it between 1 and 11.
        /// </summary>
        private int PlotZoom = 1;

        /// <summary>
        /// Path taken from the "-language2" argument. FormMain_Start needs it to be non-empty, and
        /// FormMain_Load reads the database names from this file.
        /// </summary>
        private string dbFilePath = "";

        /// <summary>
        /// A relative path, so the file is looked up in the process working directory. It is both
        /// read and rewritten by the unit setting methods.
        /// </summary>
        private readonly string settingsPath = "Setting.txt";

        /// <summary>
        /// Outcome of the command line check, kept because the constructor runs before the form can
        /// show a message. FormMain_Load reads it and closes the form when it is NG.
        /// </summary>
        private Result eResult;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container when disposing is true, then lets the base Form
            // release its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナサポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            buttonSkip = new System.Windows.Forms.Button();
            tabControlGroup = new System.Windows.Forms.TabControl();
            tabPageTime = new System.Windows.Forms.TabPage();
            checkBoxAutoMatch = new System.Windows.Forms.CheckBox();
            groupBoxGroupTypeSeriesI = new System.Windows.Forms.GroupBox();
            labelGroupSetSeries1 = new System.Windows.Forms.Label();
            labelReferences1 = new System.Windows.Forms.Label();
            buttonGroupTypeDetailSeriesI = new System.Windows.Forms.Button();
            groupBoxConditionPlotA = new System.Windows.Forms.GroupBox();
            comboBoxConditionSearch = new System.Windows.Forms.ComboBox();
            labelConditionSearch = new System.Windows.Forms.Label();
            buttonConditionSelectSeriesI = new System.Windows.Forms.Button();
            tabPageCondition = new System.Windows.Forms.TabPage();
            checkBoxCheckNG = new System.Windows.Forms.CheckBox();
            groupBoxGroupTypeSeriesII = new System.Windows.Forms.GroupBox();
            labelGroupSetSeries2 = new System.Windows.Forms.Label();
            labelReferences2 = new System.Windows.Forms.Label();
            buttonGroupTypeDetailSeriesII = new System.Windows.Forms.Button();
            groupBoxConditionPlotB = new System.Windows.Forms.GroupBox();
            labelConditionSearch2 = new System.Windows.Forms.Label();
            labelConditionSelect2 = new System.Windows.Forms.Label();
            buttonConditionSelectSeriesI2 = new System.Windows.Forms.Button();
            groupBoxSeries = new System.Windows.Forms.GroupBox();
            groupBoxGraphSelect = new System.Windows.Forms.GroupBox();
            radioButtonSeriesP2 = new System.Windows.Forms.RadioButton();
            radioButtonSeriesI = new System.Windows.Forms.RadioButton();
            radioButtonSeriesP1 = new System.Windows.Forms.RadioButton();
            buttonConditionDisplaySave = new System.Windows.Forms.Button();
            groupBoxConditionXAxis = new System.Windows.Forms.GroupBox();
            labelConditionXAxisFrame = new System.Windows.Forms.Label();
            listBoxConditionXAxis = new System.Windows.Forms.ListBox();
            buttonGroupingTypeChangeSeries1 = new System.Windows.Forms.Button();
            labelConditionXAxisTitle = new System.Windows.Forms.Label();
            labelConditionSelectXAxis = new System.Windows.Forms.Label();
            labelConditionXAxis = new System.Windows.Forms.Label();
            groupBoxPresetXAxis = new System.Windows.Forms.GroupBox();
            buttonConditionSelectXAxis2 = new System.Windows.Forms.Button();
            buttonConditionSelectXAxis = new System.Windows.Forms.Button();
            groupBoxConditionYAxis = new System.Windows.Forms.GroupBox();
            labelConditionYAxisFrame = new System.Windows.Forms.Label();
            listBoxConditionYAxis = new System.Windows.Forms.ListBox();
            buttonGroupingTypeChangeSeries2 = new System.Windows.Forms.Button();
            labelConditionYAxisTitle = new System.Windows.Forms.Label();
            labelConditionSelectYAxis = new System.Windows.Forms.Label();
            labelConditionYAxis = new System.Windows.Forms.Label();
            groupBoxPresetYAxis = new System.Windows.Forms.GroupBox();
            buttonConditionSelectYAxis2 = new System.Windows.Forms.Button();
            buttonConditionSelectYAxis = new System.Windows.Forms.Button();
            labelConditionXAxis2 = new System.Windows.Forms.Label();
            checkBoxGroupSortSeries1 = new System.Windows.Forms.CheckBox();
            groupBoxConditionSelect = new System.Windows.Forms.GroupBox();
            labelConditionSelectPlot = new System.Windows.Forms.Label();
            c1Chart1 = new C1.Win.C1Chart.C1Chart();
            buttonConditionCsvSave = new System.Windows.Forms.Button();
            buttonConditionZoomIn = new System.Windows.Forms.Button();
            buttonConditionZoomOut = new System.Windows.Forms.Button();
            labelConditionZoom = new System.Windows.Forms.Label();
            checkBoxConditionLabel = new System.Windows.Forms.CheckBox();
            menuStripConfig = new System.Windows.Forms.MenuStrip();
            ファイルToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            終了ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            単位の設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ヘルプToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            バージョン情報ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            tabControlGroup.SuspendLayout();
            tabPageTime.SuspendLayout();
            groupBoxGroupTypeSeriesI.SuspendLayout();
            groupBoxConditionPlotA.SuspendLayout();
            tabPageCondition.SuspendLayout();
            groupBoxGroupTypeSeriesII.SuspendLayout();
            groupBoxConditionPlotB.SuspendLayout();
            groupBoxSeries.SuspendLayout();
            groupBoxGraphSelect.SuspendLayout();
            groupBoxConditionXAxis.SuspendLayout();
            groupBoxPresetXAxis.SuspendLayout();
            groupBoxConditionYAxis.SuspendLayout();
            groupBoxPresetYAxis.SuspendLayout();
            groupBoxConditionSelect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)c1Chart1).BeginInit();
            menuStripConfig.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonSkip
            // 
            resources.ApplyResources(buttonSkip, "buttonSkip");
            buttonSkip.Name = "buttonSkip";
            buttonSkip.UseVisualStyleBackColor = true;
            buttonSkip.Click += new System.EventHandler(buttonDisplay_Click);
            // 
            // tabControlGroup
            // 
            resources.ApplyResources(tabControlGroup, "tabControlGroup");
            tabControlGroup.Controls.Add(tabPageTime);
            tabControlGroup.Controls.Add(tabPageCondition);
            tabControlGroup.Name = "tabControlGroup";
            tabControlGroup.SelectedIndex = 0;
            // 
            // tabPageTime
            // 
            resources.ApplyResources(tabPageTime, "tabPageTime");
            tabPageTime.Controls.Add(checkBoxAutoMatch);
            tabPageTime.Controls.Add(groupBoxGroupTypeSeriesI);
            tabPageTime.Controls.Add(groupBoxConditionPlotA);
            tabPageTime.Name = "tabPageTime";
            tabPageTime.UseVisualStyleBackColor = true;
            // 
            // checkBoxAutoMatch
            // 
            resources.ApplyResources(checkBoxAutoMatch, "checkBoxAutoMatch");
            checkBoxAutoMatch.Checked = true;
            checkBoxAutoMatch.CheckState = System.Windows.Forms.CheckState.Checked;
            checkBoxAutoMatch.Name = "checkBoxAutoMatch";
            checkBoxAutoMatch.UseVisualStyleBackColor = true;
            // 
            // groupBoxGroupTypeSeriesI
            // 
            resources.ApplyResources(groupBoxGroupTypeSeriesI, "groupBoxGroupTypeSeriesI");
            groupBoxGroupTypeSeriesI.Controls.Add(labelGroupSetSeries1);
            groupBoxGroupTypeSeriesI.Controls.Add(labelReferences1);
            groupBoxGroupTypeSeriesI.Controls.Add(buttonGroupTypeDetailSeriesI);
            groupBoxGroupTypeSeriesI.Name = "groupBoxGroupTypeSeriesI";
            groupBoxGroupTypeSeriesI.TabStop = false;
            // 
            // labelGroupSetSeries1
            // 
            resources.ApplyResources(labelGroupSetSeries1, "labelGroupSetSeries1");
            labelGroupSetSeries1.Name = "labelGroupSetSeries1";
            // 
            // labelReferences1
            // 
            resources.ApplyResources(labelReferences1, "labelReferences1");
            labelReferences1.Name = "labelReferences1";
            // 
            // buttonGroupTypeDetailSeriesI
            // 
            resources.ApplyResources(buttonGroupTypeDetailSeriesI, "buttonGroupTypeDetailSeriesI");
            buttonGroupTypeDetailSeriesI.Name = "buttonGroupTypeDetailSeriesI";
            buttonGroupTypeDetailSeriesI.UseVisualStyleBackColor = true;
            buttonGroupTypeDetailSeriesI.Click += new System.EventHandler(buttonGroupTypeDetailSeries1_Click);
            // 
            // groupBoxConditionPlotA
            // 
            resources.ApplyResources(groupBoxConditionPlotA, "groupBoxConditionPlotA");
            groupBoxConditionPlotA.Controls.Add(comboBoxConditionSearch);
            groupBoxConditionPlotA.Controls.Add(labelConditionSearch);
            groupBoxConditionPlotA.Controls.Add(buttonConditionSelectSeriesI);
            groupBoxConditionPlotA.Name = "groupBoxConditionPlotA";
            groupBoxConditionPlotA.TabStop = false;
            // 
            // comboBoxConditionSearch
            // 
            resources.ApplyResources(comboBoxConditionSearch, "comboBoxConditionSearch");
            comboBoxConditionSearch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxConditionSearch.FormattingEnabled = true;
            comboBoxConditionSearch.Name = "comboBoxConditionSearch";
            comboBoxConditionSearch.SelectedIndexChanged += new System.EventHandler(comboBoxConditionAssign_SelectedIndexChanged);
            // 
            // labelConditionSearch
            // 
            resources.ApplyResources(labelConditionSearch, "labelConditionSearch");
            labelConditionSearch.Name = "labelConditionSearch";
            // 
            // buttonConditionSelectSeriesI
            // 
            resources.ApplyResources(buttonConditionSelectSeriesI, "buttonConditionSelectSeriesI");
            buttonConditionSelectSeriesI.Name = "buttonConditionSelectSeriesI";
            buttonConditionSelectSeriesI.UseVisualStyleBackColor = true;
            buttonConditionSelectSeriesI.Click += new System.EventHandler(buttonConditionSelectSeriesI_Click);
            // 
            // tabPageCondition
            // 
            resources.ApplyResources(tabPageCondition, "tabPageCondition");
            tabPageCondition.Controls.Add(checkBoxCheckNG);
            tabPageCondition.Controls.Add(groupBoxGroupTypeSeriesII);
            tabPageCondition.Controls.Add(groupBoxConditionPlotB);
            tabPageCondition.Name = "tabPageCondition";
            tabPageCondition.UseVisualStyleBackColor = true;
            // 
            // checkBoxCheckNG
            // 
            resources.ApplyResources(checkBoxCheckNG, "checkBoxCheckNG");
            checkBoxCheckNG.Name = "checkBoxCheckNG";
            checkBoxCheckNG.UseVisualStyleBackColor = true;
            checkBoxCheckNG.CheckedChanged += new System.EventHandler(checkBoxCheckNG_CheckedChanged);
            // 
            // groupBoxGroupTypeSeriesII
            // 
            resources.ApplyResources(groupBoxGroupTypeSeriesII, "groupBoxGroupTypeSeriesII");
            groupBoxGroupTypeSeriesII.Controls.Add(labelGroupSetSeries2);
            groupBoxGroupTypeSeriesII.Controls.Add(labelReferences2);
            groupBoxGroupTypeSeriesII.Controls.Add(buttonGroupTypeDetailSeriesII);
            groupBoxGroupTypeSeriesII.Name = "groupBoxGroupTypeSeriesII";
            groupBoxGroupTypeSeriesII.TabStop = false;
            // 
            // labelGroupSetSeries2
            // 
            resources.ApplyResources(labelGroupSetSeries2, "labelGroupSetSeries2");
            labelGroupSetSeries2.Name = "labelGroupSetSeries2";
            // 
            // labelReferences2
            // 
            resources.ApplyResources(labelReferences2, "labelReferences2");
            labelReferences2.Name = "labelReferences2";
            // 
            // buttonGroupTypeDetailSeriesII
            // 
            resources.ApplyResources(buttonGroupTypeDetailSeriesII, "buttonGroupTypeDetailSeriesII");
            buttonGroupTypeDetailSeriesII.Name = "buttonGroupTypeDetailSeriesII";
            buttonGroupTypeDetailSeriesII.UseVisualStyleBackColor = true;
            buttonGroupTypeDetailSeriesII.Click += new System.EventHandler(buttonGroupTypeDetailSeries2_Click);
            // 
            // groupBoxConditionPlotB
            // 
            resources.ApplyResources(groupBoxConditionPlotB, "groupBoxConditionPlotB");
            groupBoxConditionPlotB.Controls.Add(labelConditionSearch2);
            groupBoxConditionPlotB.Controls.Add(labelConditionSelect2);
            groupBoxConditionPlotB.Controls.Add(buttonConditionSelectSeriesI2);
            groupBoxConditionPlotB.Name = "groupBoxConditionPlotB";
            groupBoxConditionPlotB.TabStop = false;
            // 
            // labelConditionSearch2
            // 
            resources.ApplyResources(labelConditionSearch2, "labelConditionSearch2");
            labelConditionSearch2.Name = "labelConditionSearch2";
            // 
            // labelConditionSelect2
            // 
            resources.ApplyResources(labelConditionSelect2, "labelConditionSelect2");
            labelConditionSelect2.Name = "labelConditionSelect2";
            // 
            // buttonConditionSelectSeriesI2
            // 
            resources.ApplyResources(buttonConditionSelectSeriesI2, "buttonConditionSelectSeriesI2");
            buttonConditionSelectSeriesI2.Name = "buttonConditionSelectSeriesI2";
            buttonConditionSelectSeriesI2.UseVisualStyleBackColor = true;
            buttonConditionSelectSeriesI2.Click += new System.EventHandler(buttonConditionSelectSeriesI2_Click);
            // 
            // groupBoxSeries
            // 
            resources.ApplyResources(groupBoxSeries, "groupBoxSeries");
            groupBoxSeries.Controls.Add(tabControlGroup);
            groupBoxSeries.Name = "groupBoxSeries";
            groupBoxSeries.TabStop = false;
            // 
            // groupBoxGraphSelect
            // 
            resources.ApplyResources(groupBoxGraphSelect, "groupBoxGraphSelect");
            groupBoxGraphSelect.Controls.Add(radioButtonSeriesP2);
            groupBoxGraphSelect.Controls.Add(radioButtonSeriesI);
            groupBoxGraphSelect.Controls.Add(radioButtonSeriesP1);
            groupBoxGraphSelect.Name = "groupBoxGraphSelect";
            groupBoxGraphSelect.TabStop = false;
            // 
            // radioButtonSeriesP2
            // 
            resources.ApplyResources(radioButtonSeriesP2, "radioButtonSeriesP2");
            radioButtonSeriesP2.Name = "radioButtonSeriesP2";
            radioButtonSeriesP2.UseVisualStyleBackColor = true;
            radioButtonSeriesP2.CheckedChanged += new System.EventHandler(radioButtonSeriesP2_CheckedChanged);
            // 
            // radioButtonSeriesI
            // 
            resources.ApplyResources(radioButtonSeriesI, "radioButtonSeriesI");
            radioButtonSeriesI.Name = "radioButtonSeriesI";
            radioButtonSeriesI.UseVisualStyleBackColor = true;
            radioButtonSeriesI.CheckedChanged += new System.EventHandler(radioButtonSeriesI_CheckedChanged);
            // 
            // radioButtonSeriesP1
            // 
            resources.ApplyResources(radioButtonSeriesP1, "radioButtonSeriesP1");
            radioButtonSeriesP1.Name = "radioButtonSeriesP1";
            radioButtonSeriesP1.UseVisualStyleBackColor = true;
            radioButtonSeriesP1.CheckedChanged += new System.EventHandler(radioButtonSeriesP1_CheckedChanged);
            // 
            // buttonConditionDisplaySave
            // 
            resources.ApplyResources(buttonConditionDisplaySave, "buttonConditionDisplaySave");
            buttonConditionDisplaySave.Name = "buttonConditionDisplaySave";
            buttonConditionDisplaySave.UseVisualStyleBackColor = true;
            buttonConditionDisplaySave.Click += new System.EventHandler(buttonConditionDisplaySave_Click);
            // 
            // groupBoxConditionXAxis
            // 
            resources.ApplyResources(groupBoxConditionXAxis, "groupBoxConditionXAxis");
            groupBoxConditionXAxis.Controls.Add(labelConditionXAxisFrame);
            groupBoxConditionXAxis.Controls.Add(listBoxConditionXAxis);
            groupBoxConditionXAxis.Controls.Add(buttonGroupingTypeChangeSeries1);
            groupBoxConditionXAxis.Controls.Add(labelConditionXAxisTitle);
            groupBoxConditionXAxis.Controls.Add(labelConditionSelectXAxis);
            groupBoxConditionXAxis.Controls.Add(labelConditionXAxis);
            groupBoxConditionXAxis.Controls.Add(groupBoxPresetXAxis);
            groupBoxConditionXAxis.Name = "groupBoxConditionXAxis";
            groupBoxConditionXAxis.TabStop = false;
            // 
            // labelConditionXAxisFrame
            // 
            resources.ApplyResources(labelConditionXAxisFrame, "labelConditionXAxisFrame");
            labelConditionXAxisFrame.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            labelConditionXAxisFrame.ForeColor = SystemColors.ControlLight;
            labelConditionXAxisFrame.Name = "labelConditionXAxisFrame";
            // 
            // listBoxConditionXAxis
            // 
            resources.ApplyResources(listBoxConditionXAxis, "listBoxConditionXAxis");
            listBoxConditionXAxis.BackColor = SystemColors.InactiveBorder;
            listBoxConditionXAxis.FormattingEnabled = true;
            listBoxConditionXAxis.Items.AddRange(new object[] {
            resources.GetString("listBoxConditionXAxis.Items"),
            resources.GetString("listBoxConditionXAxis.Items1")});
            listBoxConditionXAxis.Name = "listBoxConditionXAxis";
            listBoxConditionXAxis.SelectionMode = System.Windows.Forms.SelectionMode.None;
            // 
            // buttonGroupingTypeChangeSeries1
            // 
            resources.ApplyResources(buttonGroupingTypeChangeSeries1, "buttonGroupingTypeChangeSeries1");
            buttonGroupingTypeChangeSeries1.Name = "buttonGroupingTypeChangeSeries1";
            buttonGroupingTypeChangeSeries1.UseVisualStyleBackColor = true;
            buttonGroupingTypeChangeSeries1.Click += new System.EventHandler(buttonGroupingTypeChangeSeries1_Click);
            // 
            // labelConditionXAxisTitle
            // 
            resources.ApplyResources(labelConditionXAxisTitle, "labelConditionXAxisTitle");
            labelConditionXAxisTitle.Name = "labelConditionXAxisTitle";
            // 
            // labelConditionSelectXAxis
            // 
            resources.ApplyResources(labelConditionSelectXAxis, "labelConditionSelectXAxis");
            labelConditionSelectXAxis.AutoEllipsis = true;
            labelConditionSelectXAxis.Name = "labelConditionSelectXAxis";
            // 
            // labelConditionXAxis
            // 
            resources.ApplyResources(labelConditionXAxis, "labelConditionXAxis");
            labelConditionXAxis.Name = "labelConditionXAxis";
            // 
            // groupBoxPresetXAxis
            // 
            resources.ApplyResources(groupBoxPresetXAxis, "groupBoxPresetXAxis");
            groupBoxPresetXAxis.Controls.Add(buttonConditionSelectXAxis2);
            groupBoxPresetXAxis.Controls.Add(buttonConditionSelectXAxis);
            groupBoxPresetXAxis.Name = "groupBoxPresetXAxis";
            groupBoxPresetXAxis.TabStop = false;
            // 
            // buttonConditionSelectXAxis2
            // 
            resources.ApplyResources(buttonConditionSelectXAxis2, "buttonConditionSelectXAxis2");
            buttonConditionSelectXAxis2.Name = "buttonConditionSelectXAxis2";
            buttonConditionSelectXAxis2.UseVisualStyleBackColor = true;
            buttonConditionSelectXAxis2.Click += new System.EventHandler(buttonConditionSelectXAxis2_Click);
            // 
            // buttonConditionSelectXAxis
            // 
            resources.ApplyResources(buttonConditionSelectXAxis, "buttonConditionSelectXAxis");
            buttonConditionSelectXAxis.Name = "buttonConditionSelectXAxis";
            buttonConditionSelectXAxis.UseVisualStyleBackColor = true;
            buttonConditionSelectXAxis.Click += new System.EventHandler(buttonConditionSelectXAxis_Click);
            // 
            // groupBoxConditionYAxis
            // 
            resources.ApplyResources(groupBoxConditionYAxis, "groupBoxConditionYAxis");
            groupBoxConditionYAxis.Controls.Add(labelConditionYAxisFrame);
            groupBoxConditionYAxis.Controls.Add(listBoxConditionYAxis);
            groupBoxConditionYAxis.Controls.Add(buttonGroupingTypeChangeSeries2);
            groupBoxConditionYAxis.Controls.Add(labelConditionYAxisTitle);
            groupBoxConditionYAxis.Controls.Add(labelConditionSelectYAxis);
            groupBoxConditionYAxis.Controls.Add(labelConditionYAxis);
            groupBoxConditionYAxis.Controls.Add(groupBoxPresetYAxis);
            groupBoxConditionYAxis.Name = "groupBoxConditionYAxis";
            groupBoxConditionYAxis.TabStop = false;
            // 
            // labelConditionYAxisFrame
            // 
            resources.ApplyResources(labelConditionYAxisFrame, "labelConditionYAxisFrame");
            labelConditionYAxisFrame.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            labelConditionYAxisFrame.ForeColor = SystemColors.ControlLight;
            labelConditionYAxisFrame.Name = "labelConditionYAxisFrame";
            // 
            // listBoxConditionYAxis
            // 
            resources.ApplyResources(listBoxConditionYAxis, "listBoxConditionYAxis");
            listBoxConditionYAxis.BackColor = SystemColors.InactiveBorder;
            listBoxConditionYAxis.FormattingEnabled = true;
            listBoxConditionYAxis.Items.AddRange(new object[] {
            resources.GetString("listBoxConditionYAxis.Items"),
            resources.GetString("listBoxConditionYAxis.Items1")});
            listBoxConditionYAxis.Name = "listBoxConditionYAxis";
            listBoxConditionYAxis.SelectionMode = System.Windows.Forms.SelectionMode.None;
            // 
            // buttonGroupingTypeChangeSeries2
            // 
            resources.ApplyResources(buttonGroupingTypeChangeSeries2, "buttonGroupingTypeChangeSeries2");
            buttonGroupingTypeChangeSeries2.Name = "buttonGroupingTypeChangeSeries2";
            buttonGroupingTypeChangeSeries2.UseVisualStyleBackColor = true;
            buttonGroupingTypeChangeSeries2.Click += new System.EventHandler(buttonGroupingTypeChangeSeries2_Click);
            // 
            // labelConditionYAxisTitle
            // 
            resources.ApplyResources(labelConditionYAxisTitle, "labelConditionYAxisTitle");
            labelConditionYAxisTitle.Name = "labelConditionYAxisTitle";
            // 
            // labelConditionSelectYAxis
            // 
            resources.ApplyResources(labelConditionSelectYAxis, "labelConditionSelectYAxis");
            labelConditionSelectYAxis.AutoEllipsis = true;
            labelConditionSelectYAxis.Name = "labelConditionSelectYAxis";
            // 
            // labelConditionYAxis
            // 
            resources.ApplyResources(labelConditionYAxis, "labelConditionYAxis");
            labelConditionYAxis.Name = "labelConditionYAxis";
            // 
            // groupBoxPresetYAxis
            // 
            resources.ApplyResources(groupBoxPresetYAxis, "groupBoxPresetYAxis");
            groupBoxPresetYAxis.Controls.Add(buttonConditionSelectYAxis2);
            groupBoxPresetYAxis.Controls.Add(buttonConditionSelectYAxis);
            groupBoxPresetYAxis.Name = "groupBoxPresetYAxis";
            groupBoxPresetYAxis.TabStop = false;
            // 
            // buttonConditionSelectYAxis2
            // 
            resources.ApplyResources(buttonConditionSelectYAxis2, "buttonConditionSelectYAxis2");
            buttonConditionSelectYAxis2.Name = "buttonConditionSelectYAxis2";
            buttonConditionSelectYAxis2.UseVisualStyleBackColor = true;
            buttonConditionSelectYAxis2.Click += new System.EventHandler(buttonConditionSelectYAxis2_Click);
            // 
            // buttonConditionSelectYAxis
            // 
            resources.ApplyResources(buttonConditionSelectYAxis, "buttonConditionSelectYAxis");
            buttonConditionSelectYAxis.Name = "buttonConditionSelectYAxis";
            buttonConditionSelectYAxis.UseVisualStyleBackColor = true;
            buttonConditionSelectYAxis.Click += new System.EventHandler(buttonConditionSelectYAxis_Click);
            // 
            // labelConditionXAxis2
            // 
            resources.ApplyResources(labelConditionXAxis2, "labelConditionXAxis2");
            labelConditionXAxis2.Name = "labelConditionXAxis2";
            // 
            // checkBoxGroupSortSeries1
            // 
            resources.ApplyResources(checkBoxGroupSortSeries1, "checkBoxGroupSortSeries1");
            checkBoxGroupSortSeries1.Name = "checkBoxGroupSortSeries1";
            checkBoxGroupSortSeries1.UseVisualStyleBackColor = true;
            checkBoxGroupSortSeries1.CheckedChanged += new System.EventHandler(checkBoxGroupSortSeries1_CheckedChanged);
            // 
            // groupBoxConditionSelect
            // 
            resources.ApplyResources(groupBoxConditionSelect, "groupBoxConditionSelect");
            groupBoxConditionSelect.Controls.Add(labelConditionSelectPlot);
            groupBoxConditionSelect.Controls.Add(groupBoxConditionXAxis);
            groupBoxConditionSelect.Controls.Add(checkBoxGroupSortSeries1);
            groupBoxConditionSelect.Controls.Add(groupBoxConditionYAxis);
            groupBoxConditionSelect.Name = "groupBoxConditionSelect";
            groupBoxConditionSelect.TabStop = false;
            // 
            // labelConditionSelectPlot
            // 
            resources.ApplyResources(labelConditionSelectPlot, "labelConditionSelectPlot");
            labelConditionSelectPlot.Name = "labelConditionSelectPlot";
            // 
            // c1Chart1
            // 
            resources.ApplyResources(c1Chart1, "c1Chart1");
            c1Chart1.Name = "c1Chart1";
            c1Chart1.PropBag = resources.GetString("c1Chart1.PropBag");
            // 
            // buttonConditionCsvSave
            // 
            resources.ApplyResources(buttonConditionCsvSave, "buttonConditionCsvSave");
            buttonConditionCsvSave.Name = "buttonConditionCsvSave";
            buttonConditionCsvSave.UseVisualStyleBackColor = true;
            buttonConditionCsvSave.Click += new System.EventHandler(buttonConditionCsvSave_Click);
            // 
            // buttonConditionZoomIn
            // 
            resources.ApplyResources(buttonConditionZoomIn, "buttonConditionZoomIn");
            buttonConditionZoomIn.Name = "buttonConditionZoomIn";
            buttonConditionZoomIn.UseVisualStyleBackColor = true;
            buttonConditionZoomIn.Click += new System.EventHandler(buttonConditionZoomIn_Click);
            // 
            // buttonConditionZoomOut
            // 
            resources.ApplyResources(buttonConditionZoomOut, "buttonConditionZoomOut");
            buttonConditionZoomOut.Name = "buttonConditionZoomOut";
            buttonConditionZoomOut.UseVisualStyleBackColor = true;
            buttonConditionZoomOut.Click += new System.EventHandler(buttonConditionZoomOut_Click);
            // 
            // labelConditionZoom
            // 
            resources.ApplyResources(labelConditionZoom, "labelConditionZoom");
            labelConditionZoom.BackColor = Color.White;
            labelConditionZoom.Name = "labelConditionZoom";
            // 
            // checkBoxConditionLabel
            // 
            resources.ApplyResources(checkBoxConditionLabel, "checkBoxConditionLabel");
            checkBoxConditionLabel.BackColor = Color.Transparent;
            checkBoxConditionLabel.Checked = true;
            checkBoxConditionLabel.CheckState = System.Windows.Forms.CheckState.Checked;
            checkBoxConditionLabel.Name = "checkBoxConditionLabel";
            checkBoxConditionLabel.UseVisualStyleBackColor = false;
            checkBoxConditionLabel.CheckedChanged += new System.EventHandler(checkBoxConditionLabel_CheckedChanged);
            // 
            // menuStripConfig
            // 
            resources.ApplyResources(menuStripConfig, "menuStripConfig");
            menuStripConfig.Items.AddRange(new ToolStripItem[] {
            ファイルToolStripMenuItem,
            設定ToolStripMenuItem,
            ヘルプToolStripMenuItem});
            menuStripConfig.Name = "menuStripConfig";
            // 
            // ファイルToolStripMenuItem
            // 
            resources.ApplyResources(ファイルToolStripMenuItem, "ファイルToolStripMenuItem");
            ファイルToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            終了ToolStripMenuItem});
            ファイルToolStripMenuItem.Name = "ファイルToolStripMenuItem";
            // 
            // 終了ToolStripMenuItem
            // 
            resources.ApplyResources(終了ToolStripMenuItem, "終了ToolStripMenuItem");
            終了ToolStripMenuItem.Name = "終了ToolStripMenuItem";
            終了ToolStripMenuItem.Click += 終了ToolStripMenuItem_Click;
            // 
            // 設定ToolStripMenuItem
            // 
            resources.ApplyResources(設定ToolStripMenuItem, "設定ToolStripMenuItem");
            設定ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            単位の設定ToolStripMenuItem});
            設定ToolStripMenuItem.Name = "設定ToolStripMenuItem";
            // 
            // 単位の設定ToolStripMenuItem
            // 
            resources.ApplyResources(単位の設定ToolStripMenuItem, "単位の設定ToolStripMenuItem");
            単位の設定ToolStripMenuItem.Name = "単位の設定ToolStripMenuItem";
            単位の設定ToolStripMenuItem.Click += 単位の設定ToolStripMenuItem_Click;
            // 
            // ヘルプToolStripMenuItem
            // 
            resources.ApplyResources(ヘルプToolStripMenuItem, "ヘルプToolStripMenuItem");
            ヘルプToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            バージョン情報ToolStripMenuItem});
            ヘルプToolStripMenuItem.Name = "ヘルプToolStripMenuItem";
            // 
            // バージョン情報ToolStripMenuItem
            // 
            resources.ApplyResources(バージョン情報ToolStripMenuItem, "バージョン情報ToolStripMenuItem");
            バージョン情報ToolStripMenuItem.Name = "バージョン情報ToolStripMenuItem";
            バージョン情報ToolStripMenuItem.Click += バージョン情報ToolStripMenuItem_Click;
            // 
            // FormMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(checkBoxConditionLabel);
            this.Controls.Add(buttonConditionZoomOut);
            this.Controls.Add(buttonConditionZoomIn);
            this.Controls.Add(buttonConditionDisplaySave);
            this.Controls.Add(buttonConditionCsvSave);
            this.Controls.Add(groupBoxConditionSelect);
            this.Controls.Add(labelConditionZoom);
            this.Controls.Add(labelConditionXAxis2);
            this.Controls.Add(c1Chart1);
            this.Controls.Add(groupBoxGraphSelect);
            this.Controls.Add(groupBoxSeries);
            this.Controls.Add(buttonSkip);
            this.Controls.Add(menuStripConfig);
            this.MainMenuStrip = menuStripConfig;
            this.Name = "FormMain";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.Load += new System.EventHandler(this.FormMain_Load);
            tabControlGroup.ResumeLayout(false);
            tabPageTime.ResumeLayout(false);
            tabPageTime.PerformLayout();
            groupBoxGroupTypeSeriesI.ResumeLayout(false);
            groupBoxGroupTypeSeriesI.PerformLayout();
            groupBoxConditionPlotA.ResumeLayout(false);
            groupBoxConditionPlotA.PerformLayout();
            tabPageCondition.ResumeLayout(false);
            tabPageCondition.PerformLayout();
            groupBoxGroupTypeSeriesII.ResumeLayout(false);
            groupBoxGroupTypeSeriesII.PerformLayout();
            groupBoxConditionPlotB.ResumeLayout(false);
            groupBoxConditionPlotB.PerformLayout();
            groupBoxSeries.ResumeLayout(false);
            groupBoxGraphSelect.ResumeLayout(false);
            groupBoxGraphSelect.PerformLayout();
            groupBoxConditionXAxis.ResumeLayout(false);
            groupBoxConditionXAxis.PerformLayout();
            groupBoxPresetXAxis.ResumeLayout(false);
            groupBoxConditionYAxis.ResumeLayout(false);
            groupBoxConditionYAxis.PerformLayout();
            groupBoxPresetYAxis.ResumeLayout(false);
            groupBoxConditionSelect.ResumeLayout(false);
            groupBoxConditionSelect.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)c1Chart1).EndInit();
            menuStripConfig.ResumeLayout(false);
            menuStripConfig.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// The command line is checked before InitializeComponent because the check may change
        /// CurrentUICulture. ComponentResourceManager then loads the resources of that culture when
        /// the controls are built.
        /// </summary>
        public FormMain()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            eResult = FormMain_Start();

            // Runs whatever the check returned; a failed check is only reported later in
            // FormMain_Load, when a message box can be shown.
            InitializeComponent();
        }

        /// <summary>
        /// Checks the command line and returns OK only when a valid "-format" token, a recognised
        /// "-language" value and a non-empty "-language2" path were all given. As side effects it
        /// sets the thread cultures and dbFilePath.
        /// </summary>
        private Result FormMain_Start()
        {
            // GetCommandLineArgs puts the executable path at index 0, so the options start at
            // index 1.
            string[] args = System.Environment.GetCommandLineArgs();
            bool canExeC1Error = false;
            Language language = Language.NotDefine;

            // Exactly seven entries are required: the executable plus three name/value pairs.
            // Anything else fails before any option is read.
            if (args.Length != 7)
            {
                return Result.NG;
            }

            // Steps by two, so args[i] is an option name and args[i + 1] its value. Unknown names
            // are skipped together with their value.
            for (int i = 1; i < args.Length; i = i + 2)
            {
                switch (args[i])
                {
                    case "-format":
                        // The |= means a single matching "-format" value is enough even if the
                        // option appears more than once.
                        canExeC1Error |= chkC1ErrorOpenType(args[i + 1]);
                        break;
                    case "-language":
                        // IndexOf must be greater than 0, so the tag is accepted only after at
                        // least one leading character. A value that begins with the tag itself
                        // falls through to the final branch.
                        if (args[i + 1].IndexOf("ja-JP") > 0)
                        {
                            language = Language.Japanease;
                            CultureInfo newCultureInfo = new CultureInfo("ja-JP");
                            // Both the UI culture, which picks the resources, and the formatting
                            // culture are set on the current thread. Worker threads get them later
                            // through the DrawingThreadParameter.
                            System.Threading.Thread.CurrentThread.CurrentUICulture = newCultureInfo;
                            System.Threading.Thread.CurrentThread.CurrentCulture = newCultureInfo;
                        }
                        else if (args[i + 1].IndexOf("en-US") > 0)
                        {
                            language = Language.English;
                            CultureInfo newCultureInfo = new CultureInfo("en-US");
                            System.Threading.Thread.CurrentThread.CurrentUICulture = newCultureInfo;
                            System.Threading.Thread.CurrentThread.CurrentCulture = newCultureInfo;
                        }
                        else
                        {
                            CultureInfo newCultureInfo = new CultureInfo("en-US");
                            System.Threading.Thread.CurrentThread.CurrentUICulture = newCultureInfo;
                            System.Threading.Thread.CurrentThread.CurrentCulture = newCultureInfo;
                        }
                        break;
                    case "-language2":
                        // Stores the path of the database list file that FormMain_Load opens.
                        dbFilePath = args[i + 1];
                        break;
                }
            }

            // All three conditions must hold. For example, a correct token and a ja-JP value with
            // an empty "-language2" path still returns NG.
            if (!(canExeC1Error == true && language != Language.NotDefine && dbFilePath.Equals("") == false))
            {
                return Result.NG;
            }

            return Result.OK;

        }

        /// <summary>
        /// Accepts the token if it equals the SHA-1 hash of the local time in the current minute or
        /// either of the two minutes before. This gives the caller a window of about two to three
        /// minutes.
        /// </summary>
        private bool chkC1ErrorOpenType(string input)
        {
            // Read once, so all three candidates are computed from the same moment and step back
            // one minute each.
            DateTime dt = DateTime.Now;

            for (int i = 0; i <= 2; i++)
            {
                SHA1CryptoServiceProvider SHA1CSP = new SHA1CryptoServiceProvider();
                // "hh" is the hour on a 12-hour clock with no AM/PM marker. The "/" and ":" in the
                // pattern follow the current culture, which "-language" may already have changed
                // if it came earlier in the arguments. The formatted text is encoded as ASCII
                // bytes before hashing.
                byte[] bt = System.Text.Encoding.ASCII.GetBytes(dt.AddMinutes(-i).ToString(@"yyyy/MM/dd hh:mm"));
                // BitConverter.ToString writes the 20 hash bytes as uppercase hex pairs joined by
                // dashes, for example "0A-1B-...".
                string strCookTaste = BitConverter.ToString(SHA1CSP.ComputeHash(bt));
                // The dashes are removed to get the 40 plain hex digits, and the comparison
                // ignores case, so upper- or lowercase tokens both match.
                if (String.Compare(strCookTaste.Replace("-", ""), input, true) == 0)
                {
                    return true;
                }

            }

            // Reached when none of the three minutes matches.
            return false;
        }

        /// <summary>
        /// Appends every line of the file at path to dbNameList and returns NG, after logging and
        /// showing an error, when the file can't be read or holds no lines.
        /// </summary>
        private Result openListFile(string path, ref List<string> dbNameList)
        {

            // Lets callers pass null; a new list is created and handed back through the ref
            // parameter.
            if (dbNameList == null)
            {
                dbNameList = new List<string>();

            }

            try
            {
                // FileShare.None makes the open fail if another process holds the file. That
                // failure, like a missing file or folder, is an IOException and goes to the catch
                // below.
                FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None);
                StreamReader sr = new StreamReader(fs);
                string dbName = "";
                // Every line is kept as read, including empty ones, so a blank line adds an empty
                // database name.
                while ((dbName = sr.ReadLine()) != null)
                {
                    dbNameList.Add(dbName);
                }

                // Closing the reader also closes the FileStream it wraps.
                sr.Close();

            }
            catch (IOException)
            {
                // The error is logged first and then shown modally; NG makes FormMain_Load close
                // the form.
                LogManager.ERROR (Properties.Resource_FormMain.FormMainErrDBListAccess);
                MessageBox.Show (Properties.Resource_FormMain.FormMainErrDBListAccess, Properties.Resource_FormMain.FormMainErrMsgErrString, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.NG;
            }

            // A file that opens but has no lines is treated as a failure as well.
            if (dbNameList.Count == 0)
            {
                LogManager.ERROR (Properties.Resource_FormMain.FormMainErrDBAccess);
                MessageBox.Show (Properties.Resource_FormMain.FormMainErrDBAccess, Properties.Resource_FormMain.FormMainErrMsgErrString, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.NG;
            }

            return Result.OK;

        }

        /// <summary>
        /// Decides the temperature and pressure units at startup. The settings file is read first,
        /// which also sets the log level. A Japanese UI then forces Celsius and kg/cm2. Any other
        /// culture opens the units dialog only when the file left one of the two units undefined.
        /// </summary>
        private void setMeasureOfTempAndPressureFromFile()
        {
            
            // Called first in every culture, because this call also applies the log level written
            // in the settings file.
            setMeasureOfTempAndPressure();
            // Compares the UI culture that FormMain_Start set; for "ja-JP" the file values are
            // overridden and no dialog is shown.
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name == "ja-JP")
            {
                eTemperature = MeasureOfTemperature.C;
                ePressure = MeasureOfPressure.KG;
            }
            else
            {
                // One missing unit is enough to open the dialog, which then rewrites both unit
                // lines in the file.
                if (eTemperature == MeasureOfTemperature.NotDefined || ePressure == MeasureOfPressure.NotDefined)
                {
                    setMeasureOfTempAndPressureFromUI();
                }
            }
        }

        /// <summary>
        /// Reads the whole settings file and looks for marker substrings anywhere in it. From these
        /// it sets the two units and the LogManager level.
        /// </summary>
        private void setMeasureOfTempAndPressure()
        {

            string outputFile = "";

            // The file is read as UTF-8, the same encoding setMeasureOfTempAndPressureFromUI uses
            // to write it.
            var encode = System.Text.Encoding.GetEncoding("UTF-8");
            try
            {
                using (StreamReader sr = new StreamReader(settingsPath, encode))
                {
                    outputFile = sr.ReadToEnd();

                    // Substring search, so markers may sit on any line. If both temperature
                    // markers are present, "_F" wins because it is tested first.
                    if (outputFile.IndexOf("@SetTemperature_F") >= 0)
                    {
                        this.eTemperature = MeasureOfTemperature.F;
                    }
                    else if (outputFile.IndexOf("@SetTemperature_C") >= 0)
                    {
                        this.eTemperature = MeasureOfTemperature.C;
                    }
                    else
                    {
                        this.eTemperature = MeasureOfTemperature.NotDefined;
                    }

                    // Likewise "_KGcm" wins over "_PSI" when both are present, and neither gives
                    // NotDefined.
                    if (outputFile.IndexOf("@SetPressure_KGcm") >= 0)
                    {
                        this.ePressure = MeasureOfPressure.KG;
                    }
                    else if (outputFile.IndexOf("@SetPressure_PSI") >= 0)
                    {
                        this.ePressure = MeasureOfPressure.Pound;
                    }
                    else
                    {
                        this.ePressure = MeasureOfPressure.NotDefined;
                    }

                    // Log levels are tested from Trace to Error and the first match wins. A file
                    // with no level marker turns logging off.
                    if (outputFile.IndexOf("@LogLevel_Trace") >= 0)
                    {
                        LogManager.setLogLevel(LogLevel.Trace);
                    }
                    else if (outputFile.IndexOf("@LogLevel_Debug") >= 0)
                    {
                        LogManager.setLogLevel(LogLevel.Debug);
                    }
                    else if (outputFile.IndexOf("@LogLevel_Info") >= 0)
                    {
                        LogManager.setLogLevel(LogLevel.Info);
                    }
                    else if (outputFile.IndexOf("@LogLevel_Error") >= 0)
                    {
                        LogManager.setLogLevel(LogLevel.Error);
                    }
                    else
                    {
                        LogManager.setLogLevel(LogLevel.NoLog);
                    }
                }
            }
            catch
            {
                this.eTemperature = MeasureOfTemperature.NotDefined;
                this.ePressure = MeasureOfPressure.NotDefined;
                
                LogManager.setLogLevel(LogLevel.NoLog);
            }

        }


        /// <summary>
        /// Shows the units dialog preset with the current values, then rewrites the settings file.
        /// The file keeps all its other lines and gets the two chosen unit lines at the end.
        /// </summary>
        private void setMeasureOfTempAndPressureFromUI()
        {
            string outputFile = "";

            var encode = System.Text.Encoding.GetEncoding("UTF-8");
            // Read failures are ignored, so a missing file simply gives an empty outputFile and
            // the new file will hold only the two unit lines.
            try
            {
                using (StreamReader sr = new StreamReader(settingsPath, encode))
                {
                    outputFile = sr.ReadToEnd();

                }
            }
            catch
            {
            }

            FormSetTempAndPressure form = new FormSetTempAndPressure(eTemperature, ePressure);

            // Modal; the chosen units are read back after it closes whatever the dialog result, so
            // the getters decide what a cancel returns.
            form.ShowDialog ();

            ePressure = form.GetPressure();
            eTemperature = form.GetTemperature();

            //元ファイル読み込み、出力、保存 
            try
            {
                // append false truncates the file, so everything worth keeping must already be in
                // outputFile from the read above.
                using (StreamWriter sw = new StreamWriter(settingsPath, false, encode))
                {
                    string line;
                    using (StringReader lines = new StringReader(outputFile))
                    {
                        // Copies each existing line except the old temperature and pressure lines,
                        // so log level markers and other content survive the rewrite.
                        while (lines.Peek() > -1)
                        {
                            line = lines.ReadLine();
                            if (line.IndexOf("@SetTemperature_") < 0 && line.IndexOf("@SetPressure_") < 0)
                            {
                                sw.WriteLine(line);
                            }
                        }
                        // Any pressure other than Pound is written as "KGcm", so an undefined
                        // pressure is stored as kg/cm2.
                        sw.WriteLine("@SetPressure_" + (ePressure == MeasureOfPressure.Pound ? "PSI" : "KGcm"));
                        // The enum name is appended, so C and F give "@SetTemperature_C" and
                        // "@SetTemperature_F", the markers setMeasureOfTempAndPressure looks for.
                        sw.WriteLine("@SetTemperature_" + eTemperature);
                    }
                }
            }
            catch
            {
                // A write failure is logged and shown, but the units chosen in the dialog stay in
                // the fields for this session.
                LogManager.ERROR (Properties.Resource_FormMain.FormMainSetTempAndPressureErrString);
                MessageBox.Show (Properties.Resource_FormMain.FormMainSetTempAndPressureErrString, Properties.Resource_FormMain.FormMainErrMsgErrString, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #region 抽出条件等の取得
        //機器構成に基づいて抽出条件の機器構成リスト及びユニット情報リストを更新
        private void updateExtractionStructureList(ref List<ScInfo> cand)
        {
            // Fills cand with the structure information held by the Controller. Callers pass a new
            // list and read it afterwards.
            key_cls.GetSCInfoList(ref cand);
        }
        #endregion

        /// <summary>
        /// The first "change" button edits the horizontal axis formulas and the second one the
        /// vertical axis.
        /// </summary>
        private void buttonGroupingTypeChangeSeries1_Click(object sender, System.EventArgs e)
        {
            LogManager.INFO (Properties.Resource_FormMain.log_buttonGroupingTypeChangeSeries1_Click);

            updateGroupingTypeChange(labelConditionSelectXAxis, listBoxConditionXAxis, AxisType.AxisX);
        }

        private void buttonGroupingTypeChangeSeries2_Click(object sender, System.EventArgs e)
        {
            LogManager.INFO (Properties.Resource_FormMain.log_buttonGroupingTypeChangeSeries2_Click);

            updateGroupingTypeChange(labelConditionSelectYAxis, listBoxConditionYAxis, AxisType.AxisY);
        }

        /// <summary>
        /// 軸設定の情報を更新する
        /// </summary>
        /// <param name="label">軸名を表示するラベル</param>
        /// <param name="listBox">軸設定を表示するリスト</param>
        /// <param name="axis">設定する軸</param>
        private void updateGroupingTypeChange(Label label, ListBox listBox, AxisType axis)
        {
            // Stays NG unless FormFormulaDetail's constructor sets it to OK, so a failed setup is
            // caught before the dialog is shown.
            Result rslt = Result.NG;
            Controller.FormulaList exfrmList;
            if (axis == AxisType.AxisX)
            {
                // The dialog edits a deep copy, so cancelling or a failed SetFormula leaves
                // lstformulaXAxis and lstformulaYAxis as they were.
                exfrmList = cls_formulaUtil.DeepCopyFormulaList(lstformulaXAxis);
            }
            else
            {
                exfrmList = cls_formulaUtil.DeepCopyFormulaList(lstformulaYAxis);
            }

            FormFormulaDetailParam form_frm_param = new FormFormulaDetailParam(this, exfrmList);

            // Maintenance data is looked up for the unit type currently shown in the combo box, so
            // the formula choices depend on that selection.
            key_cls.GetMaintenanceDataList(comboBoxConditionSearch.Text, ref form_frm_param.maintenanceDataList);
            // Hands the user preset names to the dialog, which can save or delete presets through
            // SetNewUserPreset and DeleteUserPreset on this form.
            this.getPresetList(PresetType.UserPreset, ref form_frm_param.userPresetNameList);

            form_frm_param.axis = axis;
            // The constructor reports through rslt whether it could prepare the dialog; NG shows
            // an error and nothing changes.
            FormFormulaDetail form_frm = new FormFormulaDetail(form_frm_param, ref rslt);
            if (rslt == Result.NG)
            {
                LogManager.ERROR (Properties.Resource_FormMain.FormMainFormulaDetailSettingErrString);
                MessageBox.Show (Properties.Resource_FormMain.FormMainFormulaDetailSettingErrString, Properties.Resource_FormMain.FormMainErrMsgErrString, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            form_frm.ShowDialog ();
            // Only a confirmed dialog changes anything; otherwise the copy is dropped.
            if (form_frm.GetResult())
            {
                exfrmList = form_frm.GetEditingFormula();
                string strAxis;
                if (axis == AxisType.AxisX)
                {
                    strAxis = Properties.Resource_FormMain.labelConditionSelectXAxis;
                }
                else
                {
                    strAxis = Properties.Resource_FormMain.labelConditionSelectYAxis;
                }

                // Builds the lines for the list box from the edited formulas, using the axis
                // caption as a prefix.
                List<string> newformulaViewList = cls_formulaUtil.ResistLstBoxFormulaList(exfrmList, strAxis, this);
                exfrmList.label = form_frm.GetLabelName();

                // The Controller must accept the formulas before the form stores them. On failure
                // the method returns with the list box, label and stored formulas unchanged.
                rslt = key_cls.SetFormula(axis, exfrmList);
                if (rslt != Result.OK)
                {
                    return;
                }

                if (axis == AxisType.AxisX)
                {
                    lstformulaXAxis = exfrmList;
                }
                else
                {
                    lstformulaYAxis = exfrmList;
                }

                // Rebuilds the list box from scratch so it matches the formulas just stored.
                listBox.Items.Clear();
                for (int i = 0; i < newformulaViewList.Count; i++)
                {
                    listBox.Items.Add(newformulaViewList[i]);
                }

                // The caption label also supplies the axis titles for the next bar, pie or scatter
                // draw.
                label.Text = form_frm.GetLabelName();
            }
        }

        /// <summary>
        /// 軸設定でOKまたは保存が押下されたときに呼び出される
        /// 編集済みの情報を渡す
        /// </summary>
        /// <param name="formulaList">編集済みの軸設定</param>
        public Result AuthorizeFormula(Controller.FormulaList formulaList)
        {
            // Called from the formula editing form, which gets this form through
            // FormFormulaDetailParam. The check itself is done by the Controller.
            return key_cls.AuthorizeFormula(formulaList);
        }

        /// <summary>
        /// 軸設定で保存が押下されたときに呼び出される
        /// 作られたユーザプリセットを保存する
        /// </summary>
        /// <param name="inputFormulaList">保存する軸設定</param>
        public Result SetNewUserPreset(Controller.FormulaList inputFormulaList)
        {
            // Also used by the formula form; the Controller stores the new user preset, and its
            // Result is passed through.
            return key_cls.SetNewUserPreset(inputFormulaList);
        }

        /// <summary>
        /// 軸設定で削除が押下されたときに呼び出される
        /// 指定されたプリセットを削除する
        /// </summary>
        /// <param name="index">削除するプリセットの番号</param>
        public Result DeleteUserPreset(int index)
        {
            // index is a position in the user preset list; the Controller decides what happens
            // when it is out of range.
            return key_cls.DeleteUserPreset(index);
        }

        /// <summary>
        /// Fills the unit type combo box with every distinct attribute name across all structures,
        /// in the order first met. It then selects the first entry.
        /// </summary>
        private void clearControllerSettings()
        {
            List<ScInfo> lstScinfo = new List<ScInfo>();
            updateExtractionStructureList(ref lstScinfo);

            //ユニット種類の候補を設定
            comboBoxConditionSearch.Items.Clear();
            for (int i = 0; i < lstScinfo.Count; i++)
            {
                for (int j = 0; j < lstScinfo[i].unitAttributeInfoList.Count; j++)
                {
                    // IndexOf keeps duplicates out, so an attribute shared by several structures
                    // appears once.
                    if (comboBoxConditionSearch.Items.IndexOf(lstScinfo[i].unitAttributeInfoList[j].attributeName) < 0)
                    {
                        comboBoxConditionSearch.Items.Add(lstScinfo[i].unitAttributeInfoList[j].attributeName);
                    }
                }
            }

            if (lstScinfo.Count != 0)
            {
                // Moving the selection from none to 0 raises SelectedIndexChanged. That runs
                // comboBoxConditionAssign_SelectedIndexChanged, so key_cls must already exist when
                // this is called.
                comboBoxConditionSearch.SelectedIndex = 0;
            }
        }



        /// <summary>
        /// 抽出条件の更新を行う
        /// </summary>
        private void updateExtractionSetting(Series series)
        {
            ControllerSettings.ExtractCondition extCondition;
            List<ScInfo> scInfoList = new List<ScInfo>();
            UnitAdditionalParamInfo unitAddParamInfo;
            DateTime defaultTermStartDate;
            DateTime defaultTermEndDate;

            // Gathers everything the extraction dialog needs: all structures, the series' current
            // condition, the extra parameter choices for its unit type and structures, and the
            // default date range.
            updateExtractionStructureList(ref scInfoList);
            key_cls.GetExtractCondition (series, out extCondition);
            key_cls.GetExtractUnitAdditionalParamCandidate(series, extCondition.unitType, extCondition.structureList, out unitAddParamInfo);
            key_cls.GetDefaultTermDate(out defaultTermStartDate, out defaultTermEndDate);
            FormExtractionParam form_exc_param = new FormExtractionParam(extCondition, scInfoList, unitAddParamInfo, defaultTermStartDate, defaultTermEndDate);
            FormExtraction form_Ext = new FormExtraction(form_exc_param);

            // Modal. When the result is OK, the edited values are copied back into form_exc_param
            // and checked against the grouping of the same series.
            form_Ext.ShowDialog ();

            if (form_Ext.GetResult())
            {
                // The old structure indexes are copied entry by entry. The comparison below then
                // still sees the old values even if the update writes into the same list object.
                List<int> preStructureList = new List<int>();

                for (int i = 0; i < extCondition.structureList.Count; i++)
                {
                    preStructureList.Add(extCondition.structureList[i]);
                }

                // month and dayOfWeek are ints, so these locals keep the old bit patterns for the
                // term checks below.
                int preMonthBitPattern = extCondition.month;
                int preDayofWeekBitPattern = extCondition.dayOfWeek;

                // Nothing is stored unless FormExtractionUpdateParam returns true.
                if (form_Ext.FormExtractionUpdateParam(form_exc_param) == true)
                {
                    ControllerSettings.GroupingCondition groupoingConditionSetting;
                    key_cls.GetGroupingCondition(series, out groupoingConditionSetting);
                    // Location grouping details depend on the chosen structures. Any change in
                    // count or order of the structure indexes, e.g. [0,1] becoming [1,0], clears
                    // the details after a notice.
                    if (groupoingConditionSetting.type == GroupingType.Location)
                    {
                        bool chgstructureList = false;
                        if (preStructureList.Count != form_exc_param.extractCondition.structureList.Count)
                        {
                            chgstructureList = true;
                        }
                        else
                        {
                            for (int i = 0; i < preStructureList.Count; i++)
                            {
                                if (preStructureList[i] != form_exc_param.extractCondition.structureList[i])
                                {
                                    chgstructureList = true;
                                    break;
                                }
                            }
                        }
                        if (chgstructureList == true)
                        {
                            if (series == Series.Series1)
                            {
                                MessageBox.Show (Properties.Resource_FormMain.FormMainErrMsgSeries + Properties.Resource_FormMain.FormMainErrMsgSeries1 + Properties.Resource_FormMain.FormMainWarningSCChange1, Properties.Resource_FormMain.FormMainWarningMsgString, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                MessageBox.Show (Properties.Resource_FormMain.FormMainErrMsgSeries + Properties.Resource_FormMain.FormMainErrMsgSeries2 + Properties.Resource_FormMain.FormMainWarningSCChange1, Properties.Resource_FormMain.FormMainWarningMsgString, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            // Only the details are cleared; the grouping type stays Location.
                            groupoingConditionSetting.detail.Clear();
                            key_cls.SetGroupingCondition(series, groupoingConditionSetting);
                        }
                        key_cls.SetExtractCondition(series, form_exc_param.extractCondition);
                    }
                    else if (groupoingConditionSetting.type == GroupingType.Block)
                    {
                        // Block grouping works with exactly one structure. With zero or several,
                        // the series falls back to Unit grouping, details cleared, and its label
                        // is updated.
                        if (form_exc_param.extractCondition.structureList.Count != 1)
                        {
                            groupoingConditionSetting.type = GroupingType.Unit;
                            groupoingConditionSetting.detail.Clear();
                            if (series == Series.Series1)
                            {
                                MessageBox.Show (Properties.Resource_FormMain.FormMainErrMsgSeries + Properties.Resource_FormMain.FormMainErrMsgSeries1 + Properties.Resource_FormMain.FormMainWarningSCChange2, Properties.Resource_FormMain.FormMainWarningMsgString, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                MessageBox.Show (Properties.Resource_FormMain.FormMainErrMsgSeries + Properties.Resource_FormMain.FormMainErrMsgSeries2 + Properties.Resource_FormMain.FormMainWarningSCChange2, Properties.Resource_FormMain.FormMainWarningMsgString, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            key_cls.SetGroupingCondition(series, groupoingConditionSetting);
                            updateGroupingTypeLabel(series, groupoingConditionSetting.type);
                        }
                    }
                    else if ((groupoingConditionSetting.type == GroupingType.TermMonth) && (groupoingConditionSetting.termSetting == true))
                    {
                        if (preMonthBitPattern != form_exc_param.extractCondition.month)
                        {
                            groupoingConditionSetting.detail.Clear();
                            if (series == Series.Series1)
                            {
                                MessageBox.Show (Properties.Resource_FormMain.FormMainErrMsgSeries + Properties.Resource_FormMain.FormMainErrMsgSeries1 + Properties.Resource_FormMain.FormMainWarningTermChange, Properties.Resource_FormMain.FormMainWarningMsgString, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                MessageBox.Show (Properties.Resource_FormMain.FormMainErrMsgSeries + Properties.Resource_FormMain.FormMainErrMsgSeries2 + Properties.Resource_FormMain.FormMainWarningTermChange, Properties.Resource_FormMain.FormMainWarningMsgString, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                            key_cls.SetGroupingCondition(series, groupoingConditionSetting);
                        }
                    }
                    else if ((groupoingConditionSetting.type == GroupingType.TermWeekday) && (groupoingConditionSetting.termSetting == true))
                    {
                        // Same rule for weekday grouping against the day-of-week bit pattern.
                        if (preDayofWeekBitPattern != form_exc_param.extractCondition.dayOfWeek)
                        {

                            groupoingConditionSetting.detail.Clear();

                            if (series == Series.Series1)
                            {
                                MessageBox.Show (Properties.Resource_FormMain.FormMainErrMsgSeries + Properties.Resource_FormMain.FormMainErrMsgSeries1 + Properties.Resource_FormMain.FormMainWarningTermChange, Properties.Resource_FormMain.FormMainWarningMsgString, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                MessageBox.Show(Properties.Resource_FormMain.FormMainErrMsgSeries + Properties.Resource_FormMain.FormMainErrMsgSeries2 + Properties.Resource_FormMain.FormMainWarningTermChange, Properties.Resource_FormMain.FormMainWarningMsgString, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            key_cls.SetGroupingCondition(series, groupoingConditionSetting);
                        }
                    }
                    // The new extraction condition is stored for every grouping type once the
                    // dialog reported a change.
                    key_cls.SetExtractCondition(series, form_exc_param.extractCondition);
                }
            }
        }
        /// <summary>
        /// The two extraction buttons differ only in the series they edit.
        /// </summary>
        private void buttonConditionSelectSeriesI_Click(object sender, System.EventArgs e)
        {
            LogManager.INFO (Properties.Resource_FormMain.log_buttonConditionSelectSeriesI);

            updateExtractionSetting(Series.Series1);
        }

        private void buttonConditionSelectSeriesI2_Click(object sender, System.EventArgs e)
        {
            LogManager.INFO (Properties.Resource_FormMain.log_buttonConditionSelectSeriesI2);

            updateExtractionSetting(Series.Series2);
        }

        //グループ設定詳細
        private void updateGroupingSetting(Series series)
        {
            ControllerSettings.GroupingCondition groupingCondition;

            List <ScInfo> ScInfoList = new List<ScInfo>();
            UnitAdditionalParamInfo unitAddParamInfo = new UnitAdditionalParamInfo();
            List <int> addressList = new List<int>();

            // The grouping dialog gets all structures plus the series' current extraction and
            // grouping conditions.
            updateExtractionStructureList(ref ScInfoList);
            ControllerSettings.ExtractCondition extCondition;
            key_cls.GetExtractCondition(series, out extCondition);
            key_cls.GetGroupingCondition(series, out groupingCondition);
            // Addresses are fetched for the first selected structure only, so the extraction
            // condition must hold at least one structure index here.
            key_cls.GetAddressList(extCondition.structureList[0], extCondition.unitType, ref addressList);
            FormGroupingParam groupingParam = new FormGroupingParam(groupingCondition, extCondition, ScInfoList, addressList);
            FormGrouping grouping = new FormGrouping(groupingParam);

            grouping.ShowDialog ();

            // A cancelled dialog leaves the grouping untouched.
            if (grouping.GetResult() == true)
            {
                //設定ウィンドウで更新された内容を確認
                grouping.FormGroupingUpdateParam(groupingParam);
                // The edited grouping is stored first, and then the series label shows its type.
                key_cls.SetGroupingCondition (series, groupingParam.groupingCondition);

                updateGroupingTypeLabel(series, groupingParam.groupingCondition.type);
            }
        }

        /// <summary>
        /// Shows the localized name of a grouping type in the label of the given series; any value
        /// other than Series1 uses the series 2 label.
        /// </summary>
        private void updateGroupingTypeLabel(Series series, GroupingType type)
        {
            Label lblSecies;
            if (series == Series.Series1)
            {
                lblSecies = labelGroupSetSeries1;
            }
            else
            {
                lblSecies = labelGroupSetSeries2;
            }

            // No default case, so a type without a case leaves the label text as it was.
            switch (type)
            {
                case GroupingType.Unit:
                    lblSecies.Text = Properties.Resource_FormMain.GroupingTypeUnit;
                    break;
                case GroupingType.RefrigerantSystem:
                    lblSecies.Text = Properties.Resource_FormMain.GroupingTypeRefrigerantSystem;
                    break;
                case GroupingType.Group:
                    lblSecies.Text = Properties.Resource_FormMain.GroupingTypeGroup;
                    break;
                case GroupingType.Block:
                    lblSecies.Text = Properties.Resource_FormMain.GroupingTypeBlock;
                    break;
                case GroupingType.TypeName:
                    lblSecies.Text = Properties.Resource_FormMain.GroupingTypeTypeName;
                    break;
                case GroupingType.SwVersion:
                    lblSecies.Text = Properties.Resource_FormMain.GroupingTypeSwVersion;
                    break;
                case GroupingType.SwSubVersion:
                    lblSecies.Text = Properties.Resource_FormMain.GroupingTypeSwSubVersion;
                    break;
                case GroupingType.Capacity:
                    lblSecies.Text = Properties.Resource_FormMain.GroupingTypeCapacity;
                    break;
                case GroupingType.Location:
                    lblSecies.Text = Properties.Resource_FormMain.GroupingTypeLocation;
                    break;
                case GroupingType.TermYear:
                    lblSecies.Text = Properties.Resource_FormMain.GroupingTypeTermYear;
                    break;
                case GroupingType.TermMonth:
                    lblSecies.Text = Properties.Resource_FormMain.GroupingTypeTermMonth;
                    break;
                case GroupingType.TermDate:
                    lblSecies.Text = Properties.Resource_FormMain.GroupingTypeTermDate;
                    break;
                case GroupingType.TermWeekday:
                    lblSecies.Text = Properties.Resource_FormMain.GroupingTypeTermWeekday;
                    break;
            }
        }

        /// <summary>
        /// The two detail buttons open the grouping dialog for series 1 and series 2.
        /// </summary>
        private void buttonGroupTypeDetailSeries1_Click(object sender, System.EventArgs e)
        {
            LogManager.INFO(Properties.Resource_FormMain.log_buttonGroupTypeDetailSeries1_Click);

            updateGroupingSetting(Series.Series1);
        }

        private void buttonGroupTypeDetailSeries2_Click(object sender, System.EventArgs e)
        {
            LogManager.INFO (Properties.Resource_FormMain.log_buttonGroupTypeDetailSeries2_Click);

            updateGroupingSetting(Series.Series2);
        }


        //表示ボタンクリック
        private void buttonDisplay_Click(object sender, System.EventArgs e)
        {
            // A fresh list is needed because drawThread appends to it and stops early with NG if
            // it is null.
            this.lstUnits = new List<List<Controller.UnitData>>();

            LogManager.INFO (Properties.Resource_FormMain.log_show_input_setting);

            // drawThread runs as the worker's DoWork handler inside the progress dialog. The three
            // checkbox states go with it so the dialog can build the worker argument.
            FormProgress frmProgress = new FormProgress(new DoWorkEventHandler(drawThread), checkBoxAutoMatch.Checked, checkBoxCheckNG.Checked, checkBoxGroupSortSeries1.Checked);
            // Modal, so the code below runs only after the dialog has closed and lstUnits holds
            // whatever the worker added.
            frmProgress.ShowDialog();

            this.comparison_enabled = checkBoxCheckNG.Checked;

            // The cast assumes list i belongs to series i; term names such as months and weekdays
            // are turned into display text before drawing.
            for (int iSeriesIndex = 0; iSeriesIndex < this.lstUnits.Count; iSeriesIndex++)
            {
                ControllerSettings.GroupingCondition groupingSetting;
                key_cls.GetGroupingCondition ((Series)iSeriesIndex, out groupingSetting);
                this.updateTerm(groupingSetting.type, groupingSetting.termSetting, this.lstUnits[iSeriesIndex]);
            }

            // Counts series lists, not points. A series that succeeded with no units still counts,
            // while no lists at all hides both save buttons and clears ePreGraphType.
            if (this.lstUnits.Count != 0)
            {
                switch (eGraphType)
                {
                    case GraphType.Bar:
                        draw2DBarGraph(labelConditionSelectYAxis.Text.ToString(), this.lstUnits);
                        break;
                    case GraphType.Pie:
                        draw2DPieGraph(labelConditionSelectYAxis.Text.ToString(), this.lstUnits);
                        break;
                    case GraphType.Scatter:
                        drawScatterGraph(labelConditionSelectXAxis.Text.ToString(), labelConditionSelectYAxis.Text.ToString(), this.lstUnits);
                        break;
                }

                buttonConditionDisplaySave.Visible = true;
                buttonConditionCsvSave.Visible = true;
                // Remembered so sorting and CSV export use the graph type actually drawn, even if
                // the radio buttons change afterwards.
                ePreGraphType = eGraphType;
            }
            else
            {
                buttonConditionDisplaySave.Visible = false;
                buttonConditionCsvSave.Visible = false;
                ePreGraphType = GraphType.NotDefined;
            }
        }

        //グラフデータ取得処理（バックグラウンド）
        private void drawThread(object sender, DoWorkEventArgs e)
        {
            // Runs on the BackgroundWorker thread. It asks the Controller for each enabled series'
            // data and appends each list to lstUnits, then reports OK, NG or the failing series
            // number through e.Result.
            Result rslt;
            DrawingThreadParameter param = (DrawingThreadParameter)e.Argument;
            BackgroundWorker worker = (BackgroundWorker)sender;

            // A missing argument or a null lstUnits ends the work with NG before any data is
            // fetched.
            if (param == null || this.lstUnits == null)
            {
                e.Result = Result.NG;
                return;
            }

            bool series1Enable = param.series1Enable;
            bool series2Enable = param.series2Enable;
            bool sortEnable = param.sortEnable;

            // Worker threads don't take the culture set on the UI thread, so the culture passed in
            // is applied here to keep formatting and resources the same.
            System.Threading.Thread.CurrentThread.CurrentCulture = param.culture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = param.culture;

            // Index 0 is series 1 and index 1 series 2; disabled series are skipped and get no
            // entry in lstUnits.
            for (int iSeriesIndex = 0; iSeriesIndex < 2; iSeriesIndex++)
            {
                if (iSeriesIndex == 0 && !series1Enable)
                {
                    continue;
                }
                if (iSeriesIndex == 1 && !series2Enable)
                {
                    continue;
                }

                this.lstUnit = new List<Controller.UnitData>();
                // worker is passed on to the Controller together with the graph type and series.
                rslt = getGraphData(this.eGraphType, (Series)iSeriesIndex, ref this.lstUnit, worker);
                if (rslt != Result.OK)
                {
                    // Reports 1 or 2 as a plain int instead of a Result; lists added for earlier
                    // series stay in lstUnits.
                    e.Result = iSeriesIndex + 1;
                    return;
                }

                // The list is added before sorting, but it is the same object, so the sort below
                // also changes what lstUnits holds.
                this.lstUnits.Add(this.lstUnit);
                if (sortEnable)
                {
                    // List.Sort() without arguments uses the default comparer of UnitData.
                    this.lstUnit.Sort();
                }
            }

            e.Result = Result.OK;
        }

        //期間でグループ化した場合の表示名を設定
        private void updateTerm(GroupingType type, bool termSetting, List<Controller.UnitData> units)
        {
            // The formatting culture decides word order: "ja-JP" and "zh-CN" put the year text
            // after the number and get no English ordinals.
            string cultureName = System.Threading.Thread.CurrentThread.CurrentCulture.Name;

            // Year names get the localized year text after the number in Chinese or Japanese, and
            // before it elsewhere, e.g. "2020" plus the suffix.
            if (type == GroupingType.TermYear && !termSetting)
            {
                for (int i = 0; i < units.Count; i++)
                {
                    if (cultureName == "zh-CN" || cultureName == "ja-JP")
                    {
                        units[i].name = units[i].name + Properties.Resource_FormMain.FormYearText;
                    }
                    else
                    {
                        units[i].name = Properties.Resource_FormMain.FormYearText + units[i].name;
                    }
                }
                return;
            }

            if (type == GroupingType.TermMonth && !termSetting)
            {
                for (int i = 0; i < units.Count; i++)
                {
                    int month;
                    // A name that isn't an integer stops the whole conversion, so entries before
                    // it are already renamed and the rest keep their raw numbers.
                    if (!int.TryParse(units[i].name, out month))
                    {
                        LogManager.ERROR("updateTerm : invalid term value");
                        return;
                    }

                    // Values 1 to 12 map to the localized month names; any other number keeps its
                    // raw text.
                    switch (month)
                    {
                        case 1:
                            units[i].name = Properties.Resource_FormMain.FormMonth1;
                            break;
                        case 2:
                            units[i].name = Properties.Resource_FormMain.FormMonth2;
                            break;
                        case 3:
                            units[i].name = Properties.Resource_FormMain.FormMonth3;
                            break;
                        case 4:
                            units[i].name = Properties.Resource_FormMain.FormMonth4;
                            break;
                        case 5:
                            units[i].name = Properties.Resource_FormMain.FormMonth5;
                            break;
                        case 6:
                            units[i].name = Properties.Resource_FormMain.FormMonth6;
                            break;
                        case 7:
                            units[i].name = Properties.Resource_FormMain.FormMonth7;
                            break;
                        case 8:
                            units[i].name = Properties.Resource_FormMain.FormMonth8;
                            break;
                        case 9:
                            units[i].name = Properties.Resource_FormMain.FormMonth9;
                            break;
                        case 10:
                            units[i].name = Properties.Resource_FormMain.FormMonth10;
                            break;
                        case 11:
                            units[i].name = Properties.Resource_FormMain.FormMonth11;
                            break;
                        case 12:
                            units[i].name = Properties.Resource_FormMain.FormMonth12;
                            break;
                    }
                }
                return;
            }

            if (type == GroupingType.TermDate && !termSetting)
            {
                for (int i = 0; i < units.Count; i++)
                {
                    int day;
                    if (!int.TryParse(units[i].name, out day))
                    {
                        LogManager.ERROR("updateTerm : invalid term value");
                        return;
                    }

                    string suffix;
                    // English-style ordinals for other cultures: 1, 21 and 31 get "st", 2 and 22
                    // "nd", 3 and 23 "rd", e.g. "22" becomes "22nd". Every other day gets the
                    // resource day text.
                    if (cultureName != "zh-CN" && cultureName != "ja-JP")
                    {
                        switch (day)
                        {
                            case 1:
                            case 21:
                            case 31:
                                suffix = "st";
                                break;
                            case 2:
                            case 22:
                                suffix = "nd";
                                break;
                            case 3:
                            case 23:
                                suffix = "rd";
                                break;
                            default:
                                suffix = Properties.Resource_FormMain.FormDayText;
                                break;
                        }
                    }
                    else
                    {
                        suffix = Properties.Resource_FormMain.FormDayText;
                    }
                    units[i].name += suffix;
                }
                return;
            }

            if (type == GroupingType.TermWeekday && !termSetting)
            {
                for (int i = 0; i < units.Count; i++)
                {
                    int weekday;
                    if (!int.TryParse(units[i].name, out weekday))
                    {
                        LogManager.ERROR("updateTerm : invalid term value");
                        return;
                    }

                    // The number is cast to DayOfWeek, where Sunday is 0 and Saturday 6, so "0"
                    // becomes FormWeekDay0 and "6" FormWeekDay6. Numbers outside 0 to 6 keep their
                    // text.
                    switch ((System.DayOfWeek)weekday)
                    {
                        case System.DayOfWeek.Monday:
                            units[i].name = Properties.Resource_FormMain.FormWeekDay1;
                            break;
                        case System.DayOfWeek.Tuesday:
                            units[i].name = Properties.Resource_FormMain.FormWeekDay2;
                            break;
                        case System.DayOfWeek.Wednesday:
                            units[i].name = Properties.Resource_FormMain.FormWeekDay3;
                            break;
                        case System.DayOfWeek.Thursday:
                            units[i].name = Properties.Resource_FormMain.FormWeekDay4;
                            break;
                        case System.DayOfWeek.Friday:
                            units[i].name = Properties.Resource_FormMain.FormWeekDay5;
                            break;
                        case System.DayOfWeek.Saturday:
                            units[i].name = Properties.Resource_FormMain.FormWeekDay6;
                            break;
                        case System.DayOfWeek.Sunday:
                            units[i].name = Properties.Resource_FormMain.FormWeekDay0;
                            break;
                    }
                }
            }
        }

        private Result getGraphData(GraphType graphType, Series series, ref List<Controller.UnitData> units, BackgroundWorker worker)
        {
            // Runs on the worker thread; the Controller fills units for the given graph type and
            // series.
            return key_cls.GetGraphData(graphType, series, ref units, worker);
        }

        //棒グラフ描画
        private void draw2DBarGraph(string yAxisTitle, List<List<Controller.UnitData>> units)
        {
            // Both start at 0, so the tracked range always includes zero whatever the data.
            decimal minValue = 0;
            decimal maxValue = 0;

            initializeChart(new BarGraphParameter(), "", yAxisTitle, "");
            c1Chart1.ChartArea.Location = new Point(0, 0);
            // The plot area gets half the client width minus the gap right of the save button. For
            // a 1008-pixel client and a button ending at 990, that is 504 - 18 = 486 pixels. Its
            // height is the chart height minus the button height and 5 pixels.
            c1Chart1.ChartArea.Size = new Size(ClientSize.Width / 2 - (ClientSize.Width - buttonConditionDisplaySave.Right), c1Chart1.Size.Height - buttonConditionDisplaySave.Size.Height - 5);

            C1.Win.C1Chart.PointStylesCollection pointStyles = c1Chart1.ChartGroups.Group0.ChartData.PointStylesList;
            pointStyles.Clear();

            // Categories are the union of names from every series. They are ordered as the set
            // enumerates them, and a name shared by both series is one category.
            HashSet<string> nameSet = new HashSet<string>();
            for (int s = 0; s < units.Count; s++)
            {
                for (int u = 0; u < units[s].Count; u++)
                {
                    nameSet.Add(units[s][u].name);
                }
            }
            string[] names = new string[nameSet.Count];
            nameSet.CopyTo(names);

            // With no names the method returns after initializeChart, so the chart shows its reset
            // empty state.
            if (nameSet.Count == 0)
            {
                return;
            }

            // One value per category for each series; a name missing from a series stays 0 in its
            // array.
            decimal[] values1 = new decimal[nameSet.Count];
            decimal[] values2 = new decimal[nameSet.Count];
            int index = 0;

            for (int s = 0; s < units.Count; s++)
            {
                for (int u = 0; u < units[s].Count; u++)
                {
                    index = Array.IndexOf<string>(names, units[s][u].name);
                    // Series index 0 fills values1, and any higher index fills values2.
                    if (s == 0)
                    {
                        values1[index] = units[s][u].valueY;
                    }
                    else
                    {
                        values2[index] = units[s][u].valueY;
                    }

                    // Each point gets its own style so colours are set per series and category
                    // index instead of by the chart defaults.
                    C1.Win.C1Chart.PointStyle pointStyle = pointStyles.AddNewPointStyle();
                    pointStyle.SeriesIndex = s;
                    pointStyle.PointIndex = index;
                    switch (s)
                    {
                        case 0:
                            pointStyle.FillStyle.Color1 = Color.Blue;
                            break;
                        case 1:
                            pointStyle.FillStyle.Color1 = Color.LightBlue;
                            break;
                        default:
                            pointStyle.FillStyle.Color1 = Color.Black;
                            break;
                    }

                    if (minValue > units[s][u].valueY)
                    {
                        minValue = units[s][u].valueY;
                    }
                    if (maxValue < units[s][u].valueY)
                    {
                        maxValue = units[s][u].valueY;
                    }
                }
            }

            // Two chart series are always added with the same categories, so with only one data
            // series the second shows zeros.
            C1.Win.C1Chart.ChartDataSeries series1 = c1Chart1.ChartGroups.Group0.ChartData.SeriesList.AddNewSeries();
            series1.X.CopyDataIn(names);
            series1.Y.CopyDataIn(values1);
            C1.Win.C1Chart.ChartDataSeries series2 = c1Chart1.ChartGroups.Group0.ChartData.SeriesList.AddNewSeries();
            series2.X.CopyDataIn(names);
            series2.Y.CopyDataIn(values2);

            c1Chart1.ChartArea.AxisX.AutoMin = true;
            c1Chart1.ChartArea.AxisX.AutoMax = true;

            // Data with no negatives pins the Y axis at 0; only negative data lets the chart pick
            // the minimum.
            if (minValue >= 0)
            {
                c1Chart1.ChartArea.AxisY.AutoMin = false;
                c1Chart1.ChartArea.AxisY.Min = 0d;
            }
            else
            {
                c1Chart1.ChartArea.AxisY.AutoMin = true;
            }

            // Likewise, a maximum of zero or below pins the top at 0.
            if (maxValue <= 0)
            {
                c1Chart1.ChartArea.AxisY.AutoMax = false;
                c1Chart1.ChartArea.AxisY.Max = 0d;
            }
            else
            {
                c1Chart1.ChartArea.AxisY.AutoMax = true;
            }

            // More than ten categories turn on an X scroll bar. The scale 10 / count shows about
            // ten at a time, e.g. 25 names give 0.4. The range runs from -0.5 to the count so the
            // first bar is not cut off.
            if (nameSet.Count > 10)
            {
                c1Chart1.ChartArea.AxisX.ScrollBar.Visible = true;
                c1Chart1.ChartArea.AxisX.ScrollBar.Min = -0.5;
                c1Chart1.ChartArea.AxisX.ScrollBar.Max = nameSet.Count;
                c1Chart1.ChartArea.AxisX.ScrollBar.Value = 0d;
                float scale = 10f / nameSet.Count;
                c1Chart1.ChartArea.AxisX.ScrollBar.Scale = scale;
                c1Chart1.ChartArea.AxisX.ScrollBar.Step = 0.1;
                c1Chart1.ChartArea.AxisX.ScrollBar.Appearance = C1.Win.C1Chart.ScrollBarAppearanceEnum.Normal;
                c1Chart1.ChartArea.AxisX.ScrollBar.Size = 15;
                c1Chart1.ChartArea.AxisX.ScrollBar.Buttons = C1.Win.C1Chart.AxisScrollBarButtonFlags.ScrollButtons;
            }
        }

        //散布図描画
        private void drawScatterGraph(string xAxisTitle, string yAxisTitle, List<List<Controller.UnitData>> units)
        {
            decimal minValueX = 0;
            decimal minValueY = 0;
            decimal maxValueX = 0;
            decimal maxValueY = 0;

            initializeChart(new ScatterGraphParameter(), xAxisTitle, yAxisTitle, "");
            c1Chart1.ChartArea.Location = new Point(0, 0);
            c1Chart1.ChartArea.Size = new Size(ClientSize.Width / 2 - (ClientSize.Width - buttonConditionDisplaySave.Right), c1Chart1.Size.Height - buttonConditionDisplaySave.Size.Height - 5);

            C1.Win.C1Chart.ChartLabels labels = c1Chart1.ChartLabels;
            labels.LabelsCollection.Clear();

            // Counts chart series across both data series, because each label must point at the
            // chart series holding its single point.
            int seriesIndex = 0;
            for (int s = 0; s < units.Count; s++)
            {
                for (int u = 0; u < units[s].Count; u++)
                {
                    // One chart series per unit lets each point carry its own symbol and a label
                    // attached at point index 0.
                    C1.Win.C1Chart.ChartDataSeries series = c1Chart1.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
                    series.X.Add(units[s][u].valueX);
                    series.Y.Add(units[s][u].valueY);

                    C1.Win.C1Chart.Label label = labels.LabelsCollection.AddNewLabel();
                    label.Text = units[s][u].name;
                    label.AttachMethod = C1.Win.C1Chart.AttachMethodEnum.DataIndex;
                    label.AttachMethodData.GroupIndex = 0;
                    label.AttachMethodData.SeriesIndex = seriesIndex;
                    label.AttachMethodData.PointIndex = 0;
                    label.Offset = 5;
                    label.Connected = true;

                    switch (s)
                    {
                        case 0:
                            series.SymbolStyle.Color = Color.Blue;
                            series.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.Dot;
                            label.Compass = C1.Win.C1Chart.LabelCompassEnum.North;
                            series.SymbolStyle.Size = 8;
                            break;
                        case 1:
                            series.SymbolStyle.Color = Color.Red;
                            series.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.Box;
                            label.Compass = C1.Win.C1Chart.LabelCompassEnum.NorthEast;
                            series.SymbolStyle.Size = 5;
                            break;
                        default:
                            series.SymbolStyle.Color = Color.Black;
                            break;
                    }

                    // The label text takes the symbol colour, and alpha 0 leaves the label
                    // background transparent.
                    label.Style.ForeColor = series.SymbolStyle.Color;
                    label.Style.BackColor = Color.FromArgb(0, Color.Transparent);
                    label.Style.Border.BorderStyle = C1.Win.C1Chart.BorderStyleEnum.Solid;
                    label.Visible = true;
                    seriesIndex++;

                    if (minValueX > units[s][u].valueX)
                    {
                        minValueX = units[s][u].valueX;
                    }
                    if (minValueY > units[s][u].valueY)
                    {
                        minValueY = units[s][u].valueY;
                    }
                    if (maxValueX < units[s][u].valueX)
                    {
                        maxValueX = units[s][u].valueX;
                    }
                    if (maxValueY < units[s][u].valueY)
                    {
                        maxValueY = units[s][u].valueY;
                    }
                }
            }

            // The same rule as the bar graph, applied to both axes: non-negative data pins the
            // minimum at 0 and non-positive data pins the maximum at 0.
            if (minValueX >= 0)
            {
                c1Chart1.ChartArea.AxisX.AutoMin = false;
                c1Chart1.ChartArea.AxisX.Min = 0d;
            }
            else
            {
                c1Chart1.ChartArea.AxisX.AutoMin = true;
            }

            if (minValueY >= 0)
            {
                c1Chart1.ChartArea.AxisY.AutoMin = false;
                c1Chart1.ChartArea.AxisY.Min = 0d;
            }
            else
            {
                c1Chart1.ChartArea.AxisY.AutoMin = true;
            }

            if (maxValueX <= 0)
            {
                c1Chart1.ChartArea.AxisX.AutoMax = false;
                c1Chart1.ChartArea.AxisX.Max = 0d;
            }
            else
            {
                c1Chart1.ChartArea.AxisX.AutoMax = true;
            }

            if (maxValueY <= 0)
            {
                c1Chart1.ChartArea.AxisY.AutoMax = false;
                c1Chart1.ChartArea.AxisY.Max = 0d;
            }
            else
            {
                c1Chart1.ChartArea.AxisY.AutoMax = true;
            }

            // Scroll bars are prepared but hidden at scale 1. The zoom buttons make them visible
            // and change their scale.
            c1Chart1.ChartArea.AxisX.ScrollBar.Step = 0.1;
            c1Chart1.ChartArea.AxisY.ScrollBar.Step = 0.1;
            c1Chart1.ChartArea.AxisX.ScrollBar.Appearance = C1.Win.C1Chart.ScrollBarAppearanceEnum.Normal;
            c1Chart1.ChartArea.AxisY.ScrollBar.Appearance = C1.Win.C1Chart.ScrollBarAppearanceEnum.Normal;
            c1Chart1.ChartArea.AxisX.ScrollBar.Size = 15;
            c1Chart1.ChartArea.AxisX.ScrollBar.Buttons = C1.Win.C1Chart.AxisScrollBarButtonFlags.ScrollButtons;
            c1Chart1.ChartArea.AxisY.ScrollBar.Size = 15;
            c1Chart1.ChartArea.AxisY.ScrollBar.Buttons = C1.Win.C1Chart.AxisScrollBarButtonFlags.ScrollButtons;
            c1Chart1.ChartArea.AxisX.ScrollBar.Scale = 1d;
            c1Chart1.ChartArea.AxisY.ScrollBar.Scale = 1d;
            c1Chart1.ChartArea.AxisX.ScrollBar.Visible = false;
            c1Chart1.ChartArea.AxisY.ScrollBar.Visible = false;

            // Labels start visible or hidden as the label checkbox currently says.
            for (int i = 0; i < c1Chart1.ChartLabels.LabelsCollection.Count; i++)
            {
                c1Chart1.ChartLabels.LabelsCollection[i].Visible = checkBoxConditionLabel.Checked;
            }
        }

        //円グラフ描画
        private void draw2DPieGraph(string headerTitle, List<List<Controller.UnitData>> units)
        {
            initializeChart(new CircleGraphParameter(), "", "", headerTitle);

            C1.Win.C1Chart.Style defaultStyle = c1Chart1.ChartLabels.DefaultLabelStyle;
            defaultStyle.BackColor = SystemColors.Info;
            defaultStyle.Opaque = true;
            defaultStyle.Border.BorderStyle = C1.Win.C1Chart.BorderStyleEnum.Dotted;

            // The two captions sit at fixed chart coordinates, x 30 and y 80 or 350, one above
            // each pie position.
            C1.Win.C1Chart.Label labelSeries1 = c1Chart1.ChartLabels.LabelsCollection.AddNewLabel();
            labelSeries1.Text = Properties.Resource_FormMain.FormMainErrMsgSeries + "1";
            labelSeries1.AttachMethod = C1.Win.C1Chart.AttachMethodEnum.Coordinate;
            labelSeries1.AttachMethodData.X = 30d;
            labelSeries1.AttachMethodData.Y = 80d;
            labelSeries1.Style.Font = new Font("MS UI Gothic", 10f, FontStyle.Underline);
            labelSeries1.Visible = true;
            labelSeries1.Style.BackColor = SystemColors.Window;
            labelSeries1.Style.Border.BorderStyle = C1.Win.C1Chart.BorderStyleEnum.Solid;

            C1.Win.C1Chart.Label labelSeries2 = c1Chart1.ChartLabels.LabelsCollection.AddNewLabel();
            labelSeries2.Text = Properties.Resource_FormMain.FormMainErrMsgSeries + "2";
            labelSeries2.AttachMethod = C1.Win.C1Chart.AttachMethodEnum.Coordinate;
            labelSeries2.AttachMethodData.X = 30d;
            labelSeries2.AttachMethodData.Y = 350d;
            labelSeries2.Style.Font = new Font("MS UI Gothic", 10f, FontStyle.Underline);
            labelSeries2.Visible = true;
            labelSeries2.Style.BackColor = SystemColors.Window;
            labelSeries2.Style.Border.BorderStyle = C1.Win.C1Chart.BorderStyleEnum.Solid;

            HashSet<string> nameSet = new HashSet<string>();
            for (int s = 0; s < units.Count; s++)
            {
                for (int u = 0; u < units[s].Count; u++)
                {
                    nameSet.Add(units[s][u].name);
                }
            }
            string[] names = new string[nameSet.Count];
            nameSet.CopyTo(names);

            // One row per name with two slots, slot 0 for series 1 and slot 1 for series 2. units
            // may therefore hold at most two series lists.
            decimal[][] values = new decimal[nameSet.Count][];
            for (int i = 0; i < nameSet.Count; i++)
            {
                values[i] = new decimal[2];
            }

            for (int s = 0; s < units.Count; s++)
            {
                for (int u = 0; u < units[s].Count; u++)
                {
                    int index = Array.IndexOf<string>(names, units[s][u].name);
                    // A name missing from a series leaves 0 in that series' slot.
                    values[index][s] = units[s][u].valueY;
                }
            }

            for (int i = 0; i < nameSet.Count; i++)
            {
                // Each name becomes a chart series, and its two values are separate points, so
                // each point index forms one pie and the names are its slices.
                C1.Win.C1Chart.ChartDataSeries series = c1Chart1.ChartGroups.Group0.ChartData.SeriesList.AddNewSeries();
                series.Y.CopyDataIn(values[i]);
                // Only the first 50 names get legend entries; the rest are still drawn.
                if (i >= 50)
                {
                    series.LegendEntry = false;
                }
                else if (names[i].Length > 17)
                {
                    series.Label = names[i].Substring(0, 11) + "..." + names[i].Substring(names[i].Length - 6);
                }
                else
                {
                    series.Label = names[i];
                }
            }

            // The legend sits at x 316; buttonConditionDisplaySave_Click moves it to 416 while
            // saving and then puts it back here.
            c1Chart1.Legend.Location = new Point(316, 10);
            c1Chart1.Legend.Size = new Size(210, 600);
            c1Chart1.Legend.Style.Font = new Font("MS UI Gothic", 7f);
            c1Chart1.Legend.Style.Autowrap = false;
            c1Chart1.Legend.Style.Opaque = false;
            c1Chart1.Legend.Style.ImageAlignment = C1.Win.C1Chart.AlignImageEnum.CenterCenter;

            c1Chart1.ChartArea.AxisX.AutoMin = true;
            c1Chart1.ChartArea.AxisX.AutoMax = true;
            c1Chart1.ChartArea.AxisY.AutoMin = true;
            c1Chart1.ChartArea.AxisY.AutoMax = true;

            // Slices are drawn clockwise starting at the 90 degree position.
            c1Chart1.ChartGroups.Group0.Pie.Clockwise = true;
            c1Chart1.ChartGroups.Group0.Pie.Start = 90;
            c1Chart1.ChartGroups.Group0.Pie.OtherOffset = 20;

            C1.Win.C1Chart.PointStylesCollection pointStyles = c1Chart1.ChartGroups.Group0.ChartData.PointStylesList;
            pointStyles.Clear();

            c1Chart1.ChartArea.Location = new Point(0, -1);
            // The height is what remains after the label above the chart, the space from the save
            // button's top down to the bottom, the area's y offset, the header height and 5
            // pixels.
            c1Chart1.ChartArea.Size = new Size(-1, ClientSize.Height - (labelConditionXAxis2.Top + labelConditionXAxis2.Height + (ClientSize.Height - buttonConditionDisplaySave.Top) + (c1Chart1.ChartArea.Location.Y + c1Chart1.Header.Size.Height)) - 5);
            c1Chart1.Legend.Visible = true;
        }

        //プリセットの選択と適用
        private void showPresetForm(AxisType axis, PresetType presetType)
        {
            FormPresetParam presetParam = new FormPresetParam(presetType);
            // Stays -1 unless the preset dialog closes with OK, which skips all of the apply steps
            // below.
            int selectedIndex = -1;

            // The list shown in the dialog comes from the Controller for the chosen preset type.
            getPresetList(presetType, ref presetParam.PresetList);

            string strAxis;
            if (axis == AxisType.AxisX)
            {
                strAxis = Properties.Resource_FormMain.labelConditionSelectXAxis;
            }
            else
            {
                strAxis = Properties.Resource_FormMain.labelConditionSelectYAxis;
            }

            FormPreset formPreset = new FormPreset(presetParam);
            if (formPreset.ShowDialog() == DialogResult.OK)
            {
                selectedIndex = formPreset.GetResult();
            }

            if (selectedIndex >= 0)
            {
                Controller.FormulaList formulaList;
                if (presetType == PresetType.FactoryPreset)
                {
                    formulaList = getFactoryPresetFormula(selectedIndex, strAxis);
                }
                else
                {
                    formulaList = getUserPresetFormula(selectedIndex, strAxis);
                }

                // A null result is reported as a broken preset file and nothing is changed.
                if (formulaList == null)
                {
                    LogManager.ERROR(Properties.Resource_FormMain.FormMainErrPresetFileBroken);
                    MessageBox.Show(Properties.Resource_FormMain.FormMainErrPresetFileBroken, Properties.Resource_FormMain.FormMainErrMsgErrString, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The preset must pass AuthorizeFormula and then SetFormula; both failures show
                // the same error and leave the axis unchanged.
                Result rslt = AuthorizeFormula(formulaList);
                if (rslt != Result.OK)
                {
                    LogManager.ERROR(Properties.Resource_FormMain.FormMainErrPresetFileAutoError);
                    MessageBox.Show(Properties.Resource_FormMain.FormMainErrPresetFileAutoError, Properties.Resource_FormMain.FormMainErrMsgErrString, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                rslt = key_cls.SetFormula(axis, formulaList);
                if (rslt != Result.OK)
                {
                    LogManager.ERROR(Properties.Resource_FormMain.FormMainErrPresetFileAutoError);
                    MessageBox.Show(Properties.Resource_FormMain.FormMainErrPresetFileAutoError, Properties.Resource_FormMain.FormMainErrMsgErrString, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                List<string> formulaViewList;
                // X-axis presets return here after updating the X list box and label; Y-axis
                // presets continue below.
                if (axis == AxisType.AxisX)
                {
                    lstformulaXAxis = formulaList;
                    formulaViewList = cls_formulaUtil.ResistLstBoxFormulaList(lstformulaXAxis, Properties.Resource_FormMain.labelConditionSelectXAxis, this);
                    listBoxConditionXAxis.Items.Clear();
                    for (int i = 0; i < formulaViewList.Count; i++)
                    {
                        listBoxConditionXAxis.Items.Add(formulaViewList[i]);
                    }
                    labelConditionSelectXAxis.Text = formulaList.label;
                    return;
                }

                lstformulaYAxis = formulaList;
                formulaViewList = cls_formulaUtil.ResistLstBoxFormulaList(lstformulaYAxis, Properties.Resource_FormMain.labelConditionSelectYAxis, this);
                listBoxConditionYAxis.Items.Clear();
                for (int i = 0; i < formulaViewList.Count; i++)
                {
                    listBoxConditionYAxis.Items.Add(formulaViewList[i]);
                }
                labelConditionSelectYAxis.Text = formulaList.label;
            }
        }

        /// <summary>
        /// Buttons without a 2 open factory presets, and buttons with a 2 open user presets, for
        /// the X or Y axis.
        /// </summary>
        private void buttonConditionSelectXAxis_Click(object sender, EventArgs e)
        {
            LogManager.INFO("buttonConditionSelectXAxis_Click");

            showPresetForm(AxisType.AxisX, PresetType.FactoryPreset);
        }

        private void buttonConditionSelectXAxis2_Click(object sender, EventArgs e)
        {
            LogManager.INFO("buttonConditionSelectXAxis2_Click");

            showPresetForm(AxisType.AxisX, PresetType.UserPreset);
        }

        private void buttonConditionSelectYAxis_Click(object sender, EventArgs e)
        {
            LogManager.INFO("buttonConditionSelectYAxis_Click");

            showPresetForm(AxisType.AxisY, PresetType.FactoryPreset);
        }

        private void buttonConditionSelectYAxis2_Click(object sender, EventArgs e)
        {
            LogManager.INFO("buttonConditionSelectYAxis2_Click");

            showPresetForm(AxisType.AxisY, PresetType.UserPreset);
        }

        //棒グラフ選択
        private void radioButtonSeriesP1_CheckedChanged(object sender, EventArgs e)
        {
            // Bar layout: hides the X-axis box and shows the plot note. The Y-axis box moves to
            // (6, 55), the selection box shrinks to 465 by 230 and the sort option is shown.
            if (radioButtonSeriesP1.Checked)
            {
                LogManager.INFO("radioButtonSeriesP1_CheckedChanged");
                groupBoxConditionXAxis.Visible = false;
                labelConditionSelectPlot.Visible = true;
                groupBoxConditionYAxis.SetBounds(6, 55, 0, 0, BoundsSpecified.Location);
                groupBoxConditionSelect.SetBounds(0, 0, 465, 230, BoundsSpecified.Size);
                checkBoxGroupSortSeries1.Visible = true;
                eGraphType = GraphType.Bar;
            }
        }

        //散布図選択
        private void radioButtonSeriesI_CheckedChanged(object sender, EventArgs e)
        {
            // Scatter layout: shows the X-axis box, moves the Y-axis box to (6, 204) and grows the
            // selection box to 374 pixels high. Sorting is hidden and unchecked; if it was
            // checked, its CheckedChanged handler redraws the previous bar or pie graph unsorted.
            if (radioButtonSeriesI.Checked)
            {
                LogManager.INFO("radioButtonSeriesI_CheckedChanged");
                groupBoxConditionXAxis.Visible = true;
                labelConditionSelectPlot.Visible = false;
                groupBoxConditionYAxis.SetBounds(6, 204, 0, 0, BoundsSpecified.Location);
                groupBoxConditionSelect.SetBounds(0, 0, 465, 374, BoundsSpecified.Size);
                checkBoxGroupSortSeries1.Visible = false;
                checkBoxGroupSortSeries1.Checked = false;
                eGraphType = GraphType.Scatter;
                return;
            }

            //散布図以外では横軸の設定を解除
            listBoxConditionXAxis.Items.Clear();
            lstformulaXAxis.list.Clear();
            lstformulaXAxis.label = "";
            Result rslt = key_cls.SetFormula(AxisType.AxisX, lstformulaXAxis);
            if (rslt == Result.NG)
            {
                LogManager.ERROR(Properties.Resource_FormMain.FormMainSetBlankFormulaErrString);
                MessageBox.Show(Properties.Resource_FormMain.FormMainSetBlankFormulaErrString, Properties.Resource_FormMain.FormMainErrMsgErrString, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // If the Controller rejects the empty formula set, the error is shown and the
                // whole form closes.
                Close();
            }
        }

        //円グラフ選択
        private void radioButtonSeriesP2_CheckedChanged(object sender, EventArgs e)
        {
            // Pie layout matches the bar layout; only the graph type differs.
            if (radioButtonSeriesP2.Checked)
            {
                LogManager.INFO("radioButtonSeriesP2_CheckedChanged");
                groupBoxConditionXAxis.Visible = false;
                labelConditionSelectPlot.Visible = true;
                groupBoxConditionYAxis.SetBounds(6, 55, 0, 0, BoundsSpecified.Location);
                groupBoxConditionSelect.SetBounds(0, 0, 465, 230, BoundsSpecified.Size);
                checkBoxGroupSortSeries1.Visible = true;
                eGraphType = GraphType.Pie;
            }
        }

        private void getPresetList(PresetType presetType, ref List<string> presetList)
        {
            // Fills presetList with the Controller's names for the given preset type.
            key_cls.GetPresetList(presetType, ref presetList);
        }

        private Controller.FormulaList getFactoryPresetFormula(int index, string axisName)
        {
            // Returns the formula set of a factory preset, labelled with the axis name;
            // showPresetForm treats null as a broken preset file.
            return key_cls.GetFactoryPresetFormula(index, axisName);
        }

        private Controller.FormulaList getUserPresetFormula(int index, string axisName)
        {
            return key_cls.GetUserPresetFormula(index, axisName);
        }

        //ユニット種類の変更
        private void comboBoxConditionAssign_SelectedIndexChanged(object sender, EventArgs e)
        {
            LogManager.INFO("comboBoxConditionSearch_SelectedIndexChanged : " + comboBoxConditionSearch.SelectedItem);

            ControllerSettings.ExtractCondition extCondition;
            // Only series 1's stored unit type is compared; series 2 is reset along with it.
            key_cls.GetExtractCondition(Series.Series1, out extCondition);
            if (extCondition.unitType != comboBoxConditionSearch.Text)
            {
                List<ScInfo> scInfoList = new List<ScInfo>();
                updateExtractionStructureList(ref scInfoList);

                // Selecting all structures means storing every index from 0 to count - 1, e.g.
                // three structures give [0, 1, 2].
                extCondition.structureList.Clear();
                for (int i = 0; i < scInfoList.Count; i++)
                {
                    extCondition.structureList.Add(i);
                }
                extCondition.unitAdditionalParam = UnitAdditionalParam.None;
                extCondition.unitAdditionalParamList.Clear();
                key_cls.SetExtractCondition(Series.Series1, extCondition);

                key_cls.GetExtractCondition(Series.Series2, out extCondition);
                extCondition.structureList.Clear();
                for (int i = 0; i < scInfoList.Count; i++)
                {
                    extCondition.structureList.Add(i);
                }
                extCondition.unitAdditionalParam = UnitAdditionalParam.None;
                extCondition.unitAdditionalParamList.Clear();
                key_cls.SetExtractCondition(Series.Series2, extCondition);

                ControllerSettings.GroupingCondition groupingCondition;
                key_cls.GetGroupingCondition(Series.Series1, out groupingCondition);
                // Other grouping types depend on the old unit type, so both series fall back to
                // Unit grouping with no details, and their labels are updated.
                groupingCondition.type = GroupingType.Unit;
                groupingCondition.detail.Clear();
                key_cls.SetGroupingCondition(Series.Series1, groupingCondition);
                updateGroupingTypeLabel(Series.Series1, groupingCondition.type);

                key_cls.GetGroupingCondition(Series.Series2, out groupingCondition);
                groupingCondition.type = GroupingType.Unit;
                groupingCondition.detail.Clear();
                key_cls.SetGroupingCondition(Series.Series2, groupingCondition);
                updateGroupingTypeLabel(Series.Series2, groupingCondition.type);

                MessageBox.Show(Properties.Resource_FormMain.FormMainWarningUnitTypeChange, Properties.Resource_FormMain.FormMainMsgString, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Runs whether or not the type changed, so the Controller's attribute candidate and
            // the series 2 caption always follow the combo box.
            key_cls.SetExtractAttributeCandidate(Series.Series1, comboBoxConditionSearch.Text);
            key_cls.SetExtractAttributeCandidate(Series.Series2, comboBoxConditionSearch.Text);
            labelConditionSearch2.Text = comboBoxConditionSearch.Text;
        }

        //グラフ画像の保存
        private void buttonConditionDisplaySave_Click(object sender, EventArgs e)
        {
            LogManager.INFO("buttonConditionDisplaySave_Click");

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = Properties.Resource_FormMain.FormMainJPEGSaveDialogTitle;
            dialog.InitialDirectory = @"C:\";
            dialog.Filter = Properties.Resource_FormMain.FormMainJPEGSaveDialogFilter;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The current sizes and scroll scales are kept so the on-screen chart can be
                // restored after saving.
                Size chartSize = c1Chart1.Size;
                Size chartAreaSize = c1Chart1.ChartArea.Size;
                double scaleX = c1Chart1.ChartArea.AxisX.ScrollBar.Scale;
                double scaleY = c1Chart1.ChartArea.AxisY.ScrollBar.Scale;

                // Dividing by the scroll scale enlarges the image to cover the full range. A
                // 500-pixel chart at scale 0.4 becomes 1250 pixels wide. The cap of 65500 keeps it
                // within the 65535-pixel limit of JPEG dimensions.
                int width = (int)(chartSize.Width / scaleX);
                if (width > 65500)
                {
                    width = 65500;
                }
                int height = (int)(chartSize.Height / scaleY);
                if (height > 65500)
                {
                    height = 65500;
                }

                // Pie images get 100 extra pixels of width, and the legend moves right by the same
                // amount to use them.
                if (c1Chart1.ChartGroups.Group0.ChartType == C1.Win.C1Chart.Chart2DTypeEnum.Pie)
                {
                    width += 100;
                    c1Chart1.Legend.Location = new Point(416, 10);
                }

                c1Chart1.Size = new Size(width, height);
                c1Chart1.ChartArea.Size = new Size(width, height);
                // Scale 1 shows all data in the enlarged image instead of the zoomed window.
                c1Chart1.ChartArea.AxisX.ScrollBar.Scale = 1d;
                c1Chart1.ChartArea.AxisY.ScrollBar.Scale = 1d;

                try
                {
                    // A failed save is logged and shown; the restore steps below run either way.
                    c1Chart1.SaveImage(dialog.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                catch
                {
                    LogManager.ERROR(Properties.Resource_FormMain.FormMainErrSaveJPEG);
                    MessageBox.Show(Properties.Resource_FormMain.FormMainErrSaveJPEG, Properties.Resource_FormMain.FormMainErrMsgErrString, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                if (c1Chart1.ChartGroups.Group0.ChartType == C1.Win.C1Chart.Chart2DTypeEnum.Pie)
                {
                    c1Chart1.Legend.Location = new Point(316, 10);
                }

                // Restores the scales and sizes in reverse order of the changes above.
                c1Chart1.ChartArea.AxisX.ScrollBar.Scale = scaleX;
                c1Chart1.ChartArea.AxisY.ScrollBar.Scale = scaleY;
                c1Chart1.ChartArea.Size = chartAreaSize;
                c1Chart1.Size = chartSize;
            }

            dialog.Dispose();
        }

        //グラフデータのCSV保存
        private void buttonConditionCsvSave_Click(object sender, EventArgs e)
        {
            LogManager.INFO("buttonConditionCsvSave_Click");

            List<Controller.UnitData> units;
            var encode = System.Text.Encoding.GetEncoding("UTF-8");
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = Properties.Resource_FormMain.FormMainCSVSaveDialogTitle;
            dialog.InitialDirectory = @"C:\";
            dialog.Filter = Properties.Resource_FormMain.FormMainCSVSaveDialogFilter;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    using (StreamWriter sw = new StreamWriter(dialog.FileName, false, encode))
                    {
                        // DateTime.Now is written in the current culture's default format.
                        sw.WriteLine("Output Date," + DateTime.Now);
                        sw.WriteLine("Graph Type," + ePreGraphType.ToString());

                        for (int iSeriesIndex = 0; iSeriesIndex < 2; iSeriesIndex++)
                        {
                            // Series 2 is written only if comparison was on at the last display.
                            if (iSeriesIndex == 1 && !comparison_enabled)
                            {
                                continue;
                            }

                            // Data is fetched again from the Controller instead of lstUnits; a
                            // series it can't supply is skipped without a message.
                            Result rslt = key_cls.RepositionGraphData((Series)iSeriesIndex, out units);
                            if (rslt != Result.OK)
                            {
                                continue;
                            }

                            sw.WriteLine("Series," + (iSeriesIndex + 1));
                            ControllerSettings.GroupingCondition groupingSetting;
                            key_cls.GetGroupingCondition((Series)iSeriesIndex, out groupingSetting);
                            // Term names are converted as on screen, changing the fetched units'
                            // names in place.
                            updateTerm(groupingSetting.type, groupingSetting.termSetting, units);

                            // Bar and pie rows hold name and Y value, scatter rows name, X and Y.
                            // With no graph drawn, a block holds only its series line.
                            switch (ePreGraphType)
                            {
                                case GraphType.Bar:
                                case GraphType.Pie:
                                    sw.WriteLine("Name,Value");
                                    for (int i = 0; i < units.Count; i++)
                                    {
                                        sw.WriteLine(units[i].name + "," + units[i].valueY);
                                    }
                                    break;
                                case GraphType.Scatter:
                                    sw.WriteLine("Name,X,Y");
                                    for (int i = 0; i < units.Count; i++)
                                    {
                                        sw.WriteLine(units[i].name + "," + units[i].valueX + "," + units[i].valueY);
                                    }
                                    break;
                            }
                            sw.WriteLine();
                        }
                    }
                }
                catch
                {
                    LogManager.ERROR(Properties.Resource_FormMain.FormMainErrSaveCSV);
                    MessageBox.Show(Properties.Resource_FormMain.FormMainErrSaveCSV, Properties.Resource_FormMain.FormMainErrMsgErrString, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            dialog.Dispose();
        }

        //グラフ領域の初期化
        private void initializeChart(GraphParameter param, string xAxisTitle, string yAxisTitle, string headerTitle)
        {
            // Reset is followed by explicit clears of series, point styles and labels so nothing
            // from the previous graph is left.
            c1Chart1.Reset();
            c1Chart1.Visible = true;
            c1Chart1.ChartGroups[0].ChartData.SeriesList.Clear();
            c1Chart1.ChartGroups.Group0.ChartData.PointStylesList.Clear();
            c1Chart1.ChartArea.AxisX.AnnoMethod = C1.Win.C1Chart.AnnotationMethodEnum.Values;
            c1Chart1.ChartLabels.LabelsCollection.Clear();
            c1Chart1.ChartArea.AxisX.GridMajor.Visible = true;
            c1Chart1.ChartArea.AxisY.GridMajor.Visible = true;

            c1Chart1.Legend.Visible = param.Legent_Visible;
            c1Chart1.Header.Visible = param.Header_Visible;
            c1Chart1.ChartGroups.Group0.ChartType = param.type;
            c1Chart1.ChartArea.AxisX.AnnotationRotation = param.X_AnnotationRotation;
            c1Chart1.ChartArea.AxisX.TickMinor = param.X_tickminor;
            c1Chart1.ChartArea.AxisX.Text = xAxisTitle;
            c1Chart1.ChartArea.AxisY.Text = yAxisTitle;
            c1Chart1.Header.Text = headerTitle;

            // Zoom controls appear only for graph types that allow zoom, and always start at zoom
            // 1 with zoom-out disabled.
            buttonConditionZoomIn.Visible = param.zoom;
            buttonConditionZoomIn.Enabled = param.zoom;
            buttonConditionZoomOut.Visible = param.zoom;
            buttonConditionZoomOut.Enabled = false;
            labelConditionZoom.Visible = param.zoom;
            PlotZoom = 1;
            c1Chart1.ChartArea.AxisX.ScrollBar.Visible = false;
            c1Chart1.ChartArea.AxisY.ScrollBar.Visible = false;
            // The label checkbox is shown only for graph types whose parameter enables labels.
            checkBoxConditionLabel.Visible = param.tag;

            c1Chart1.Top = labelConditionXAxis2.Bottom;
            c1Chart1.Left = ClientSize.Width / 2;
            // The height works out to the save button's bottom minus the label's bottom; e.g. 700
            // - 50 gives 650 pixels.
            c1Chart1.Size = new Size(ClientSize.Width / 2, ClientSize.Height - (labelConditionXAxis2.Bottom + (ClientSize.Height - buttonConditionDisplaySave.Bottom)));
            c1Chart1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            c1Chart1.Style.Border.BorderStyle = C1.Win.C1Chart.BorderStyleEnum.Solid;
            c1Chart1.ChartArea.Location = new Point(0, 0);
            // The plot area gets the same width and height rule as in draw2DBarGraph.
            c1Chart1.ChartArea.Size = new Size(ClientSize.Width / 2 - (ClientSize.Width - buttonConditionDisplaySave.Right), c1Chart1.Size.Height - buttonConditionDisplaySave.Size.Height - 5);
            c1Chart1.BackColor = Color.White;
        }

        private void buttonConditionZoomIn_Click(object sender, EventArgs e)
        {
            LogManager.INFO("buttonConditionZoomIn_Click");

            // Each step shows the scroll bars and sets their scale to 1 / PlotZoom, e.g. zoom 3
            // shows one third of each axis.
            PlotZoom++;
            c1Chart1.ChartArea.AxisX.ScrollBar.Visible = true;
            c1Chart1.ChartArea.AxisY.ScrollBar.Visible = true;
            float scale = 1f / PlotZoom;
            c1Chart1.ChartArea.AxisX.ScrollBar.Scale = scale;
            c1Chart1.ChartArea.AxisY.ScrollBar.Scale = scale;
            // The button is disabled once PlotZoom passes 10, so the deepest zoom is 11, a scale
            // of 1/11.
            if (PlotZoom > 10)
            {
                buttonConditionZoomIn.Enabled = false;
            }
            buttonConditionZoomOut.Enabled = true;
        }

        private void buttonConditionZoomOut_Click(object sender, EventArgs e)
        {
            LogManager.INFO("buttonConditionZoomOut_Click");

            // Zoom-out is disabled at 1, so PlotZoom never reaches 0 and the division stays valid.
            PlotZoom--;
            float scale = 1f / PlotZoom;
            c1Chart1.ChartArea.AxisX.ScrollBar.Scale = scale;
            c1Chart1.ChartArea.AxisY.ScrollBar.Scale = scale;
            // Back at zoom 1 the scroll bars are hidden and the full range is shown.
            if (PlotZoom <= 1)
            {
                buttonConditionZoomOut.Enabled = false;
                c1Chart1.ChartArea.AxisX.ScrollBar.Visible = false;
                c1Chart1.ChartArea.AxisY.ScrollBar.Visible = false;
            }
            buttonConditionZoomIn.Enabled = true;
        }

        private void checkBoxConditionLabel_CheckedChanged(object sender, EventArgs e)
        {
            LogManager.INFO("checkBoxConditionLabel_CheckedChanged : " + checkBoxConditionLabel.Enabled.ToString());

            // Applies to every chart label, including the series captions of a pie graph.
            for (int i = 0; i < c1Chart1.ChartLabels.LabelsCollection.Count; i++)
            {
                c1Chart1.ChartLabels.LabelsCollection[i].Visible = checkBoxConditionLabel.Checked;
            }
        }

        //並べ替えの切り替え
        private void checkBoxGroupSortSeries1_CheckedChanged(object sender, EventArgs e)
        {
            LogManager.INFO("checkBoxGroupSortSeries1_CheckedChanged : " + checkBoxGroupSortSeries1.Enabled.ToString());

            List<List<Controller.UnitData>> unitsList = new List<List<Controller.UnitData>>();
            for (int iSeriesIndex = 0; iSeriesIndex < 2; iSeriesIndex++)
            {
                if (iSeriesIndex == 1 && !comparison_enabled)
                {
                    continue;
                }

                List<Controller.UnitData> units;
                // Units are copied into a new list so sorting doesn't reorder the list returned by
                // the Controller.
                List<Controller.UnitData> sortedUnits = new List<Controller.UnitData>();
                Result rslt = key_cls.RepositionGraphData((Series)iSeriesIndex, out units);
                if (rslt != Result.NG)
                {
                    for (int i = 0; i < units.Count; i++)
                    {
                        sortedUnits.Add(units[i]);
                    }
                    if (checkBoxGroupSortSeries1.Checked)
                    {
                        sortedUnits.Sort();
                    }
                    unitsList.Add(sortedUnits);
                }
            }

            // The cast assumes list i belongs to series i; term names are converted before
            // drawing.
            for (int iSeriesIndex = 0; iSeriesIndex < unitsList.Count; iSeriesIndex++)
            {
                ControllerSettings.GroupingCondition groupingSetting;
                key_cls.GetGroupingCondition((Series)iSeriesIndex, out groupingSetting);
                updateTerm(groupingSetting.type, groupingSetting.termSetting, unitsList[iSeriesIndex]);
            }

            if (unitsList.Count != 0)
            {
                // Uses the last drawn graph type, so nothing is redrawn if no bar or pie graph has
                // been displayed.
                switch (ePreGraphType)
                {
                    case GraphType.Bar:
                        draw2DBarGraph(labelConditionSelectYAxis.Text, unitsList);
                        break;
                    case GraphType.Pie:
                        draw2DPieGraph(labelConditionSelectYAxis.Text, unitsList);
                        break;
                }
            }
        }

        //表示パターン情報の一覧を取得
        public void GetDispPatternInfoList(String maintenanceDataName, ref List<Controller.DispPatternName> dispPatternNameList )
        {
            // The count reported by the Controller is discarded; callers only get the filled name
            // list.
            int outputCount;
            key_cls.GetDispPatternInfoList(maintenanceDataName, out outputCount, ref dispPatternNameList);
        }

        private void バージョン情報ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LogManager.INFO(Properties.Resource_FormMain.log_バージョン情報ToolStripMenuItem_Click);

            FormAbout form = new FormAbout();
            form.ShowDialog();
        }

        /// <summary>
        /// Opens the units dialog, which also rewrites the settings file. The chosen units are then
        /// passed to the Controller.
        /// </summary>
        private void 単位の設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LogManager.INFO(Properties.Resource_FormMain.log_単位の設定ToolStripMenuItem_Click);
            setMeasureOfTempAndPressureFromUI();

            key_cls.updateMeasureSetting(this.ePressure, this.eTemperature);
        }

        private void checkBoxAutoMatch_CheckedChanged(object sender, EventArgs e)
        {
            LogManager.INFO("checkBoxAutoMatch_CheckedChanged : " + checkBoxAutoMatch.Enabled.ToString());
        }

        private void checkBoxCheckNG_CheckedChanged(object sender, EventArgs e)
        {
            LogManager.INFO("checkBoxCheckNG_CheckedChanged : " + checkBoxCheckNG.Enabled.ToString());
        }

        private void 終了ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closing goes through FormMain_FormClosed, which closes the log.
            Close();
        }

        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Also runs when FormMain_Load closes the form after a failed start.
            LogManager.Close();
        }


        /// <summary>
        /// Finishes startup if the command line check passed. It reads the database list and the
        /// units, creates the Controller, fixes the window size and layout, and resets extraction,
        /// grouping and axis settings for both series.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            // A failed command line check shows an error and closes the form before any setup is
            // done.
            if (eResult == Result.NG)
            {
                LogManager.ERROR(Properties.Resource_FormMain.FormMainErrCannotExecute);
                MessageBox.Show(Properties.Resource_FormMain.FormMainErrCannotExecute + Properties.Resource_FormMain.FormMainErrBeSure, Properties.Resource_FormMain.FormMainErrMsgErrString, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }

            else
            {
                this.ePressure = MeasureOfPressure.NotDefined;
                this.eTemperature = MeasureOfTemperature.NotDefined;
                this.eGraphType = GraphType.Bar;
                this.ePreGraphType = GraphType.NotDefined;

                List<String> dbName = new List<String>();
                cls_formulaUtil = new FormulaControlUtil();

                // The list file must exist and hold at least one name, or the form closes;
                // openListFile has already shown the error.
                Result rslt = this.openListFile(dbFilePath, ref dbName);
                if (rslt == Result.NG)
                {
                    Close();
                    return;
                }

                // Units must be known before the Controller is created, because its constructor
                // takes them.
                this.setMeasureOfTempAndPressureFromFile();

                key_cls = new Controller(dbName, ePressure, eTemperature);

                StartPosition = FormStartPosition.CenterScreen;

                // MinimumSize and MaximumSize are both set to 1024 by 768 below, which pins the
                // form to that size whatever height is assigned here.
                this.Height = 768;
                this.Width = 1024;

                Size rez = System.Windows.Forms.SystemInformation.PrimaryMonitorSize;

                if (rez.Height >= 768)
                {
                    this.Height = SystemInformation.WorkingArea.Height;
                }

                this.MinimumSize = new Size(1024, 768);
                this.MaximumSize = new System.Drawing.Size(1024, 768);

                // Checking the bar option runs its handler, which sets the bar layout and
                // eGraphType.
                radioButtonSeriesP1.Checked = true;

                // The chart is later placed below this label and starts at the same horizontal
                // midpoint.
                labelConditionXAxis2.Left = ClientSize.Width / 2;
                labelConditionXAxis2.Top = 32;

                c1Chart1.Visible = false;

                // Fixed 220 by 15 sizes with ellipsis keep long axis names from widening the
                // labels.
                labelConditionXAxis.SetBounds(0, 0, 220, 15,BoundsSpecified.Size);
                labelConditionXAxis.AutoSize = false;
                labelConditionXAxis.AutoEllipsis = true;

                labelConditionYAxis.SetBounds(0, 0, 220, 15, BoundsSpecified.Size);
                labelConditionYAxis.AutoSize = false;
                labelConditionYAxis.AutoEllipsis = true;

                // Needs key_cls, because filling the combo box selects an entry and that resets
                // both series' extraction and grouping through the Controller.
                this.clearControllerSettings();

                ControllerSettings.ExtractCondition extCondition1;
                ControllerSettings.ExtractCondition extCondition2;

                key_cls.GetExtractCondition (Series.Series1, out extCondition1);
                // 4095 sets the low twelve bits and 127 the low seven, so both series start with
                // every month and every weekday selected in those bit patterns.
                extCondition1.month = 4095;
                extCondition1.dayOfWeek = 127;
                key_cls.SetExtractCondition(Series.Series1, extCondition1);
                key_cls.GetExtractCondition (Series.Series2, out extCondition2);
                extCondition2.month = 4095;
                extCondition2.dayOfWeek = 127;
                key_cls.SetExtractCondition(Series.Series2, extCondition2);

                //グループ設定を初期化
                ControllerSettings.GroupingCondition groupingCondition1;
                ControllerSettings.GroupingCondition groupingCondition2;
                // Both series start with Unit grouping; unlike the combo box handler, the details
                // are not cleared here.
                key_cls.GetGroupingCondition (Series.Series1, out groupingCondition1);
                groupingCondition1.type = GroupingType.Unit;
                key_cls.SetGroupingCondition(Series.Series1, groupingCondition1);
                updateGroupingTypeLabel(Series.Series1, groupingCondition1.type);

                key_cls.GetGroupingCondition (Series.Series2, out groupingCondition2);
                groupingCondition2.type = GroupingType.Unit;
                key_cls.SetGroupingCondition(Series.Series2, groupingCondition2);
                updateGroupingTypeLabel(Series.Series2, groupingCondition1.type);

                //軸設定を初期化
                listBoxConditionXAxis.Items.Clear();
                listBoxConditionYAxis.Items.Clear();
                // Both formula sets start empty but not null, since the scatter radio handler and
                // the axis dialogs use them directly.
                lstformulaXAxis = new Controller.FormulaList();
                lstformulaXAxis.list = new List<Controller.Formula>();
                lstformulaYAxis = new Controller.FormulaList();
                lstformulaYAxis.list = new List<Controller.Formula>();

                c1Chart1.ChartGroups[0].ChartData.SeriesList.Clear();
                // The save buttons stay hidden until a display produces at least one series list.
                buttonConditionDisplaySave.Visible = false;
                buttonConditionCsvSave.Visible = false;
            }
        }
    }
}
