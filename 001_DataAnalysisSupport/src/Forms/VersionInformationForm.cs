using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

using DataAnalysisSupport.Managers;

namespace DataAnalysisSupport.Forms
{
  /// <summary>
  /// バージョン情報画面
  /// </summary>
  public class VersionInformationForm : AbstractForm
  {
    #region WinForm Designer generated
    #region ControlName
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label labelVersion;
    private System.Windows.Forms.Label labelCopyright;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.PictureBox pictureBox1;
    System.ComponentModel.IContainer components;
    #endregion

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VersionInformationForm));
      this.label1 = new System.Windows.Forms.Label();
      this.labelVersion = new System.Windows.Forms.Label();
      this.labelCopyright = new System.Windows.Forms.Label();
      this.buttonOK = new System.Windows.Forms.Button();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // labelVersion
      // 
      resources.ApplyResources(this.labelVersion, "labelVersion");
      this.labelVersion.Name = "labelVersion";
      // 
      // labelCopyright
      // 
      resources.ApplyResources(this.labelCopyright, "labelCopyright");
      this.labelCopyright.Name = "labelCopyright";
      // 
      // buttonOK
      // 
      resources.ApplyResources(this.buttonOK, "buttonOK");
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // pictureBox1
      // 
      resources.ApplyResources(this.pictureBox1, "pictureBox1");
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.TabStop = false;
      // 
      // VersionInformationForm
      // 
      this.AcceptButton = this.buttonOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.labelCopyright);
      this.Controls.Add(this.labelVersion);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "VersionInformationForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion
    #region Constructors & Finalizers
    /// <summary>コンストラクタ</summary>
    public VersionInformationForm()
    {
      // InitializeComponent must run first, because the labels written below are created there.
      this.InitializeComponent();
      //プロジェクトの設定に
      //[アプリケーション情報]で
      //「バージョン情報」がないと
      //指定したアセンブリの
      //バージョン情報が
      //取得できない
      //ので注意

      //アセンブリを取得する
      Assembly oASM = Assembly.GetExecutingAssembly();
      //アセンブリからバージョン情報を取得する
      Version ver = oASM.GetName().Version;
      //情報から major minor を取得する
      this.labelVersion.Text = string.Format(StringTable.GetTextAt8434Len26(), ver.Major, ver.Minor);
      object[] customAttributes = oASM.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
      foreach (object customAttr in customAttributes)
      {
        this.labelCopyright.Text = ((AssemblyCopyrightAttribute)customAttr).Copyright;
        break;
      }
    }
    #endregion
    #region EventSupport


    /// <summary>OKボタンクリック</summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void buttonOK_Click(object sender, EventArgs e)
    {
      LogManager.Trace("");
      this.Close();
    }

    #endregion
  }
}
