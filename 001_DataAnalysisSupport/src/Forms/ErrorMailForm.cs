/*
 * Shows a read-only grid of error mail records with five columns. On load it fixes each column's
 * width and binds each column to a record property named after the ColumnIndex member at the same
 * position. It then has the DatabaseManager singleton load its error mail list and uses that list
 * as the grid's data source. The close button only closes the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using DataAnalysisSupport.Controls;
using DataAnalysisSupport.Databases;
using DataAnalysisSupport.Managers;

namespace DataAnalysisSupport.Forms
{
    /// <summary>
    /// エラーメール画面クラス
    /// </summary>
    public class ErrorMailForm : AbstractForm
    {
        /// <summary>
        /// デザイナ
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.DataGridView dataGridViewErrorMail;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.DataGridViewTextBoxColumn ErrorDateTimeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn FromAddressColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ErrorUnitAddressColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ErrorCodeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn StatusColumn;

        /// <summary>
        /// 列インデックス
        /// </summary>
        private enum ColumnIndex
        {
            /// <summary>
            /// The members follow the order of the columns added in InitializeComponent; Load casts
            /// a column's index to this enum to get its property name.
            /// </summary>
            ErrorDateTime,       //  エラー発生時刻
            FromAddress,         //  受信元アドレス
            ErrorUnitAddress,    //  エラーユニットアドレス
            ErrorCode,           //  異常コード
            Status               //  送信状態
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ErrorMailForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ロード時処理
        /// </summary>
        /// <param name="sender">イベントの送信元</param>
        /// <param name="e">イベントデータを格納している</param>
        private void ErrorMailForm_Load(object sender, EventArgs e)
        {
            LogManager.Trace("");

            // With automatic columns off, binding at the end of Load adds no extra column for each
            // public property of the records, so only the five designer columns appear.
            dataGridViewErrorMail.AutoGenerateColumns = false;
            // データグリッドのスタイルを指定
            dataGridViewErrorMail.Columns[0].Width = 125;
            dataGridViewErrorMail.Columns[1].Width = 145;
            dataGridViewErrorMail.Columns[2].Width = 140;
            dataGridViewErrorMail.Columns[3].Width = 90;
            dataGridViewErrorMail.Columns[4].Width = 90;
            // テーブルを作る
            DataTable dataTable = new DataTable(Properties.Resources.TABLE_ERROR_MAIL);
            foreach (DataGridViewColumn column in dataGridViewErrorMail.Columns)
            {
                // Each column binds to the record property named by its ColumnIndex member, so the
                // column order must follow ColumnIndex.
                column.DataPropertyName = ((ColumnIndex)column.Index).ToString();
                dataTable.Columns.Add(column.Name);
            }

            // The list is loaded just before binding, so the grid shows what the manager holds
            // when the form opens.
            DatabaseManager manager = DatabaseManager.GetInstance();
            manager.LoadErrorMailInfoList();
            // Binding comes after every DataPropertyName is set, so each column takes its values
            // from its property at the moment the source is attached.
            dataGridViewErrorMail.DataSource = manager.ErrorMailInfoList;
        }

        /// <summary>
        /// 閉じるボタン押下時処理
        /// </summary>
        /// <param name="sender">イベントの送信元</param>
        /// <param name="e">イベントデータを格納している</param>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            LogManager.Trace("");

            this.Close();
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// 破棄
        /// </summary>
        /// <param name="disposing">マネージリソースの破棄フラグ</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorMailForm));
            this.buttonClose = new System.Windows.Forms.Button();
            this.dataGridViewErrorMail = new System.Windows.Forms.DataGridView();
            this.ErrorDateTimeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FromAddressColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ErrorUnitAddressColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ErrorCodeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StatusColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewErrorMail)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // dataGridViewErrorMail
            // 
            resources.ApplyResources(this.dataGridViewErrorMail, "dataGridViewErrorMail");
            this.dataGridViewErrorMail.AllowUserToAddRows = false;
            this.dataGridViewErrorMail.AllowUserToDeleteRows = false;
            this.dataGridViewErrorMail.AllowUserToResizeRows = false;
            this.dataGridViewErrorMail.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewErrorMail.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ErrorDateTimeColumn,
            this.FromAddressColumn,
            this.ErrorUnitAddressColumn,
            this.ErrorCodeColumn,
            this.StatusColumn});
            this.dataGridViewErrorMail.Name = "dataGridViewErrorMail";
            this.dataGridViewErrorMail.ReadOnly = true;
            this.dataGridViewErrorMail.RowTemplate.Height = 21;
            // 
            // ErrorDateTimeColumn
            // 
            resources.ApplyResources(this.ErrorDateTimeColumn, "ErrorDateTimeColumn");
            this.ErrorDateTimeColumn.Name = "ErrorDateTimeColumn";
            this.ErrorDateTimeColumn.ReadOnly = true;
            // 
            // FromAddressColumn
            // 
            resources.ApplyResources(this.FromAddressColumn, "FromAddressColumn");
            this.FromAddressColumn.Name = "FromAddressColumn";
            this.FromAddressColumn.ReadOnly = true;
            // 
            // ErrorUnitAddressColumn
            // 
            resources.ApplyResources(this.ErrorUnitAddressColumn, "ErrorUnitAddressColumn");
            this.ErrorUnitAddressColumn.Name = "ErrorUnitAddressColumn";
            this.ErrorUnitAddressColumn.ReadOnly = true;
            // 
            // ErrorCodeColumn
            // 
            resources.ApplyResources(this.ErrorCodeColumn, "ErrorCodeColumn");
            this.ErrorCodeColumn.Name = "ErrorCodeColumn";
            this.ErrorCodeColumn.ReadOnly = true;
            // 
            // StatusColumn
            // 
            resources.ApplyResources(this.StatusColumn, "StatusColumn");
            this.StatusColumn.Name = "StatusColumn";
            this.StatusColumn.ReadOnly = true;
            // 
            // ErrorMailForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.dataGridViewErrorMail);
            this.Name = "ErrorMailForm";
            this.Load += new System.EventHandler(this.ErrorMailForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewErrorMail)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
