/*
 * A fixed-size toolbar that holds a horizontal scroll position and a zoom level, each kept between
 * a settable minimum and maximum. The arrow buttons jump to either end or step the scroll value by
 * a tenth of ScrollMaximum, and the zoom buttons move the zoom value by one. Every real change to
 * either value re-evaluates which buttons are enabled and then raises ScrollValueChanged or
 * ZoomValueChanged. Scrolling is turned off completely while the zoom value sits at its maximum.
 */
namespace DataAnalysisSupport.Controls {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ZoomControl : UserControl {
        private IContainer components = null;
        private Button ZoomInButton;
        private Button ZoomOutButton;
        private Button ArrowStartButton;
        private Button ArrowRightButton;
        private Button ArrowEndButton;
        private Button ArrowLeftButton;
        /// <summary>
        /// Current scroll position; arrow clicks keep it within ScrollMinimum..ScrollMaximum, but a
        /// direct assignment is not clamped.
        /// </summary>
        private int _scrollValue;
        /// <summary>
        /// Current zoom level; the zoom-out click raises it and the zoom-in click lowers it.
        /// </summary>
        private int _zoomValue;
        private EventHandler _onScrollValueChanged;
        private EventHandler _onZoomValueChanged;
        private int _scrollMinimum;
        private int _zoomMinimum;
        private int _scrollMaximum;
        private int _zoomMaximum;

        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZoomControl));
            this.ZoomInButton = new System.Windows.Forms.Button();
            this.ZoomOutButton = new System.Windows.Forms.Button();
            this.ArrowStartButton = new System.Windows.Forms.Button();
            this.ArrowRightButton = new System.Windows.Forms.Button();
            this.ArrowEndButton = new System.Windows.Forms.Button();
            this.ArrowLeftButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ZoomInButton
            // 
            this.ZoomInButton.Image = ((System.Drawing.Image)(resources.GetObject("ZoomInButton.Image")));
            this.ZoomInButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ZoomInButton.Location = new System.Drawing.Point(233, 0);
            this.ZoomInButton.Name = "ZoomInButton";
            this.ZoomInButton.Size = new System.Drawing.Size(43, 28);
            this.ZoomInButton.TabIndex = 17;
            this.ZoomInButton.UseVisualStyleBackColor = true;
            this.ZoomInButton.Click += new System.EventHandler(this.ZoomInButton_Click);
            // 
            // ZoomOutButton
            // 
            this.ZoomOutButton.Image = ((System.Drawing.Image)(resources.GetObject("ZoomOutButton.Image")));
            this.ZoomOutButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ZoomOutButton.Location = new System.Drawing.Point(184, 0);
            this.ZoomOutButton.Name = "ZoomOutButton";
            this.ZoomOutButton.Size = new System.Drawing.Size(43, 28);
            this.ZoomOutButton.TabIndex = 18;
            this.ZoomOutButton.UseVisualStyleBackColor = true;
            this.ZoomOutButton.Click += new System.EventHandler(this.ZoomOutButton_Click);
            // 
            // ArrowStartButton
            // 
            this.ArrowStartButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ArrowStartButton.Location = new System.Drawing.Point(0, 0);
            this.ArrowStartButton.Name = "ArrowStartButton";
            this.ArrowStartButton.Size = new System.Drawing.Size(40, 28);
            this.ArrowStartButton.TabIndex = 19;
            this.ArrowStartButton.Text = "|<";
            this.ArrowStartButton.UseVisualStyleBackColor = true;
            this.ArrowStartButton.Click += new System.EventHandler(this.ArrowStart_Click);
            // 
            // ArrowRightButton
            // 
            this.ArrowRightButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ArrowRightButton.Location = new System.Drawing.Point(138, 0);
            this.ArrowRightButton.Name = "ArrowRightButton";
            this.ArrowRightButton.Size = new System.Drawing.Size(40, 28);
            this.ArrowRightButton.TabIndex = 22;
            this.ArrowRightButton.Text = ">|";
            this.ArrowRightButton.UseVisualStyleBackColor = true;
            this.ArrowRightButton.Click += new System.EventHandler(this.ArrowEnd_Click);
            // 
            // ArrowEndButton
            // 
            this.ArrowEndButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ArrowEndButton.Location = new System.Drawing.Point(46, 0);
            this.ArrowEndButton.Name = "ArrowEndButton";
            this.ArrowEndButton.Size = new System.Drawing.Size(40, 28);
            this.ArrowEndButton.TabIndex = 20;
            this.ArrowEndButton.Text = "<";
            this.ArrowEndButton.UseVisualStyleBackColor = true;
            this.ArrowEndButton.Click += new System.EventHandler(this.ArrowLeft_Click);
            // 
            // ArrowLeftButton
            // 
            this.ArrowLeftButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ArrowLeftButton.Location = new System.Drawing.Point(92, 0);
            this.ArrowLeftButton.Name = "ArrowLeftButton";
            this.ArrowLeftButton.Size = new System.Drawing.Size(40, 28);
            this.ArrowLeftButton.TabIndex = 21;
            this.ArrowLeftButton.Text = ">";
            this.ArrowLeftButton.UseVisualStyleBackColor = true;
            this.ArrowLeftButton.Click += new System.EventHandler(this.ArrowRight_Click);
            // 
            // ZoomControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ZoomInButton);
            this.Controls.Add(this.ZoomOutButton);
            this.Controls.Add(this.ArrowStartButton);
            this.Controls.Add(this.ArrowRightButton);
            this.Controls.Add(this.ArrowEndButton);
            this.Controls.Add(this.ArrowLeftButton);
            this.MaximumSize = new System.Drawing.Size(276, 28);
            this.MinimumSize = new System.Drawing.Size(276, 28);
            this.Name = "ZoomControl";
            this.Size = new System.Drawing.Size(276, 28);
            this.ResumeLayout(false);
        }
        
        /// <summary>
        /// 横スクロール値
        /// </summary>
        public int ScrollValue {
            get { return this._scrollValue; }
            set {
                // Setting the same value again skips both the button refresh and the event, so
                // handlers run only on a real change.
                if (this._scrollValue == value) {
                    return;
                }
                this._scrollValue = value;
                this.SetEnabled_ScrollButton();
                this.OnScrollValueChanged(this, null);
            }
        }

        /// <summary>
        /// 横スクロール値の最小値
        /// </summary>
        public int ScrollMinimum {
            get { return this._scrollMinimum; }
            set {
                // Changing a bound does not clamp ScrollValue or refresh the buttons; those only
                // update on the next value change.
                this._scrollMinimum = value;
            }
        }

        /// <summary>
        /// 横スクロール値の最大値
        /// </summary>
        public int ScrollMaximum {
            get { return this._scrollMaximum; }
            set {
                this._scrollMaximum = value;
            }
        }

        /// <summary>
        /// 横スクロール値が選択可能化
        /// </summary>
        public bool ScrollEnabled {
            get {
                // At the maximum zoom value scrolling is disabled, and SetEnabled_ScrollButton
                // then turns off all four arrow buttons.
                return (this.ZoomValue == this.ZoomMaximum) ? false : true;
            }
        }

        /// <summary>
        /// 拡大縮小値
        /// </summary>
        public int ZoomValue {
            get { return this._zoomValue; }
            set {
                if (this._zoomValue == value) {
                    return;
                }
                this._zoomValue = value;
                this.SetEnabled_ScrollButton();
                this.SetEnabled_ZoomButton();
                // Subscribers receive this control as sender and a null EventArgs.
                this.OnZoomValueChanged(this, null);
            }
        }

        /// <summary>
        /// 拡大縮小値の最小値
        /// </summary>
        public int ZoomMinimum {
            get { return this._zoomMinimum; }
            set {
                this._zoomMinimum = value;
            }
        }

        /// <summary>
        /// 拡大縮小値の最大値
        /// </summary>
        public int ZoomMaximum {
            get { return this._zoomMaximum; }
            set {
                this._zoomMaximum = value;
            }
        }

        /// <summary>
        /// 横スクロール値変更時 
        /// </summary>
        public event EventHandler ScrollValueChanged {
            add { this._onScrollValueChanged += value; }
            remove { this._onScrollValueChanged -= value; }
        }

        /// <summary>
        /// 拡大縮小値変更時 
        /// </summary>
        public event EventHandler ZoomValueChanged {
            add { this._onZoomValueChanged += value; }
            remove { this._onZoomValueChanged -= value; }
        }

        /// <summary>
        /// ScrollValue = 0 matches the field's default, so that setter returns early. ZoomValue =
        /// 10 is a real change, which disables all arrows and the zoom-out button and leaves
        /// zoom-in enabled.
        /// </summary>
        public ZoomControl() {
            this.InitializeComponent();

            this.ScrollMinimum = 0;
            this.ScrollMaximum = 10;
            this.ScrollValue = this.ScrollMinimum;
            this.ZoomMinimum = 0;
            this.ZoomMaximum = 10;
            this.ZoomValue = this.ZoomMaximum;
        }

        /// <summary>
        /// 最初へボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ArrowStart_Click(object sender, EventArgs e) {
            this.ScrollValue = this.ScrollMinimum;
        }

        /// <summary>
        /// 左へボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ArrowLeft_Click(object sender, EventArgs e) {
            // The step uses integer division of the maximum. For example, with a maximum of 25 the
            // step is 2, and with a maximum under 10 it is 0.
            int scrollValue = this.ScrollValue - (this.ScrollMaximum / 10);
            // A step past either bound snaps to the minimum. From 1 with a step of 2, the value 1
            // − 2 = −1 falls below 0, so it lands on 0.
            if ((scrollValue < this.ScrollMinimum) || (scrollValue > this.ScrollMaximum)) {
                this.ScrollValue = this.ScrollMinimum;
                return;
            }
            this.ScrollValue = scrollValue;
        }

        /// <summary>
        /// 右へボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ArrowRight_Click(object sender, EventArgs e) {
            int scrollValue = this.ScrollValue + (this.ScrollMaximum / 10);
            if ((scrollValue < this.ScrollMinimum) || (scrollValue > this.ScrollMaximum)) {
                // Going past the end lands exactly on the maximum. With a maximum of 10 and a
                // value of 10, the result 11 snaps back to 10, which is unchanged and raises no
                // event.
                this.ScrollValue = this.ScrollMaximum;
                return;
            }
            this.ScrollValue = scrollValue;
        }

        /// <summary>
        /// 最後へボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ArrowEnd_Click(object sender, EventArgs e) {
            this.ScrollValue = this.ScrollMaximum;
        }

        /// <summary>
        /// 縮小ボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ZoomOutButton_Click(object sender, EventArgs e) {
            // No bound check is made here; the value stays in range only because
            // SetEnabled_ZoomButton disables this button at ZoomMaximum.
            this.ZoomValue++;
        }

        /// <summary>
        /// 拡大ボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ZoomInButton_Click(object sender, EventArgs e) {
            // The lower bound is likewise kept only by disabling this button at ZoomMinimum.
            this.ZoomValue--;
        }

        /// <summary>
        /// 横スクロールイベント発行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnScrollValueChanged(object sender, EventArgs e) {
            if (this._onScrollValueChanged != null) {
                this._onScrollValueChanged(sender, e);
            }
        }

        /// <summary>
        /// 拡大縮小イベント発行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnZoomValueChanged(object sender, EventArgs e) {
            if (this._onZoomValueChanged != null) {
                this._onZoomValueChanged(sender, e);
            }
        }

        /// <summary>
        /// 横スクロール用ボタン選択値設定
        /// </summary>
        private void SetEnabled_ScrollButton() {
            if (this.ScrollEnabled) {
                // Going by the wiring, ArrowEndButton ("<") steps left and ArrowRightButton (">|")
                // jumps to the end. So each leftward pair is enabled above the minimum, and each
                // rightward pair below the maximum.
                this.ArrowStartButton.Enabled = (this.ScrollValue > this.ScrollMinimum) ? true : false;
                this.ArrowEndButton.Enabled = this.ArrowStartButton.Enabled;
                this.ArrowRightButton.Enabled = (this.ScrollValue < this.ScrollMaximum) ? true : false;
                this.ArrowLeftButton.Enabled = this.ArrowRightButton.Enabled;
                return;
            }
            this.ArrowStartButton.Enabled = false;
            this.ArrowEndButton.Enabled = false;
            this.ArrowRightButton.Enabled = false;
            this.ArrowLeftButton.Enabled = false;
        }

        /// <summary>
        /// 拡大縮小用ボタン選択値設定
        /// </summary>
        private void SetEnabled_ZoomButton() {
            // Each zoom button is disabled at the bound it would push past, which is what keeps
            // the unchecked ++ and -- in range.
            this.ZoomInButton.Enabled = (this.ZoomValue > this.ZoomMinimum) ? true : false;
            this.ZoomOutButton.Enabled = (this.ZoomValue < this.ZoomMaximum) ? true : false;
        }
   }
}
