namespace JobManager.CmdTools.CheckBox.SettingsManager
{
    public partial class TiffCompareViewer : System.Windows.Forms.UserControl
    {

        //UserControl overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        internal virtual System.Windows.Forms.ContextMenuStrip ContextMenuStrip1
        {
            get
            {
                return _ContextMenuStrip1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ContextMenuStrip1 = value;
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("ContextMenuStrip1")]
        private System.Windows.Forms.ContextMenuStrip _ContextMenuStrip1;

        internal virtual System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem1
        {
            get
            {
                return _ToolStripMenuItem1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = this.ToolStripMenuItem1_Click;
                if (_ToolStripMenuItem1 != null)
                {
                    _ToolStripMenuItem1.Click -= handler;
                }

                _ToolStripMenuItem1 = value;
                if (_ToolStripMenuItem1 != null)
                {
                    _ToolStripMenuItem1.Click += handler;
                }
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("ToolStripMenuItem1")]
        private System.Windows.Forms.ToolStripMenuItem _ToolStripMenuItem1;

        internal virtual Infragistics.Win.Misc.UltraPanel UltraPanel1
        {
            get
            {
                return _UltraPanel1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _UltraPanel1 = value;
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("UltraPanel1")]
        private Infragistics.Win.Misc.UltraPanel _UltraPanel1;

        internal virtual Infragistics.Win.Misc.UltraSplitter UltraSplitter1
        {
            get
            {
                return _UltraSplitter1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = this.UltraSplitter1_CollapsedChanged;
                if (_UltraSplitter1 != null)
                {
                    _UltraSplitter1.CollapsedChanged -= handler;
                }

                _UltraSplitter1 = value;
                if (_UltraSplitter1 != null)
                {
                    _UltraSplitter1.CollapsedChanged += handler;
                }
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("UltraSplitter1")]
        private Infragistics.Win.Misc.UltraSplitter _UltraSplitter1;

        internal virtual Infragistics.Win.Misc.UltraPanel UltraPanel2
        {
            get
            {
                return _UltraPanel2;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _UltraPanel2 = value;
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("UltraPanel2")]
        private Infragistics.Win.Misc.UltraPanel _UltraPanel2;

        internal virtual System.Windows.Forms.SplitContainer SplitContainer1
        {
            get
            {
                return _SplitContainer1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _SplitContainer1 = value;
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("SplitContainer1")]
        private System.Windows.Forms.SplitContainer _SplitContainer1;

        internal virtual System.Windows.Forms.TableLayoutPanel TableLayoutPanel1
        {
            get
            {
                return _TableLayoutPanel1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _TableLayoutPanel1 = value;
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("TableLayoutPanel1")]
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel1;

        internal virtual System.Windows.Forms.PictureBox mergePictureBox
        {
            get
            {
                return _mergePictureBox;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = this.mergePictureBox_Click;
                System.EventHandler handler1 = this.mergePictureBox_DoubleClick;
                if (_mergePictureBox != null)
                {
                    _mergePictureBox.Click -= handler;
                    _mergePictureBox.DoubleClick -= handler1;
                }

                _mergePictureBox = value;
                if (_mergePictureBox != null)
                {
                    _mergePictureBox.Click += handler;
                    _mergePictureBox.DoubleClick += handler1;
                }
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("mergePictureBox")]
        private System.Windows.Forms.PictureBox _mergePictureBox;

        internal virtual System.Windows.Forms.PictureBox extention2PictureBox
        {
            get
            {
                return _extention2PictureBox;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = this.extention2PictureBox_Click;
                System.EventHandler handler1 = this.extention2PictureBox_DoubleClick;
                System.Windows.Forms.PaintEventHandler handler2 = this.extention2PictureBox_Paint;
                if (_extention2PictureBox != null)
                {
                    _extention2PictureBox.Click -= handler;
                    _extention2PictureBox.DoubleClick -= handler1;
                    _extention2PictureBox.Paint -= handler2;
                }

                _extention2PictureBox = value;
                if (_extention2PictureBox != null)
                {
                    _extention2PictureBox.Click += handler;
                    _extention2PictureBox.DoubleClick += handler1;
                    _extention2PictureBox.Paint += handler2;
                }
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("extention2PictureBox")]
        private System.Windows.Forms.PictureBox _extention2PictureBox;

        internal virtual System.Windows.Forms.PictureBox extention1PictureBox
        {
            get
            {
                return _extention1PictureBox;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = this.extention1PictureBox_Click;
                System.EventHandler handler1 = this.extention1PictureBox_DoubleClick;
                System.Windows.Forms.PaintEventHandler handler2 = this.extention1PictureBox_Paint;
                if (_extention1PictureBox != null)
                {
                    _extention1PictureBox.Click -= handler;
                    _extention1PictureBox.DoubleClick -= handler1;
                    _extention1PictureBox.Paint -= handler2;
                }

                _extention1PictureBox = value;
                if (_extention1PictureBox != null)
                {
                    _extention1PictureBox.Click += handler;
                    _extention1PictureBox.DoubleClick += handler1;
                    _extention1PictureBox.Paint += handler2;
                }
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("extention1PictureBox")]
        private System.Windows.Forms.PictureBox _extention1PictureBox;

        internal virtual Valsalor.ImageViewer.PanAndZoomImageControl PanAndZoomImageControl1
        {
            get
            {
                return _PanAndZoomImageControl1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _PanAndZoomImageControl1 = value;
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("PanAndZoomImageControl1")]
        private Valsalor.ImageViewer.PanAndZoomImageControl _PanAndZoomImageControl1;

        internal virtual System.Windows.Forms.RichTextBox cbDifTxtRichTextBox
        {
            get
            {
                return _cbDifTxtRichTextBox;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = this.cbDifTxtRichTextBox_MouseEnter;
                if (_cbDifTxtRichTextBox != null)
                {
                    _cbDifTxtRichTextBox.MouseEnter -= handler;
                }

                _cbDifTxtRichTextBox = value;
                if (_cbDifTxtRichTextBox != null)
                {
                    _cbDifTxtRichTextBox.MouseEnter += handler;
                }
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("cbDifTxtRichTextBox")]
        private System.Windows.Forms.RichTextBox _cbDifTxtRichTextBox;

        internal virtual System.Windows.Forms.TableLayoutPanel TableLayoutPanel2
        {
            get
            {
                return _TableLayoutPanel2;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _TableLayoutPanel2 = value;
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("TableLayoutPanel2")]
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel2;

        internal virtual System.Windows.Forms.TextBox FileNameLabel
        {
            get
            {
                return _FileNameLabel;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _FileNameLabel = value;
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("FileNameLabel")]
        private System.Windows.Forms.TextBox _FileNameLabel;

        internal virtual Infragistics.Win.UltraWinEditors.UltraColorPicker ImgBackColorUltraColorPicker
        {
            get
            {
                return _ImgBackColorUltraColorPicker;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = this.UltraColorPicker1_ColorChanged;
                if (_ImgBackColorUltraColorPicker != null)
                {
                    _ImgBackColorUltraColorPicker.ColorChanged -= handler;
                }

                _ImgBackColorUltraColorPicker = value;
                if (_ImgBackColorUltraColorPicker != null)
                {
                    _ImgBackColorUltraColorPicker.ColorChanged += handler;
                }
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("ImgBackColorUltraColorPicker")]
        private Infragistics.Win.UltraWinEditors.UltraColorPicker _ImgBackColorUltraColorPicker;

        internal virtual Infragistics.Win.Misc.UltraButton WhiteBackColorUltraButton
        {
            get
            {
                return _WhiteBackColorUltraButton;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = this.WhiteBackColorUltraButton_Click;
                if (_WhiteBackColorUltraButton != null)
                {
                    _WhiteBackColorUltraButton.Click -= handler;
                }

                _WhiteBackColorUltraButton = value;
                if (_WhiteBackColorUltraButton != null)
                {
                    _WhiteBackColorUltraButton.Click += handler;
                }
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("WhiteBackColorUltraButton")]
        private Infragistics.Win.Misc.UltraButton _WhiteBackColorUltraButton;

        internal virtual Infragistics.Win.Misc.UltraButton BlackBackColorUltraButton
        {
            get
            {
                return _BlackBackColorUltraButton;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = this.BlackBackColorUltraButton_Click;
                if (_BlackBackColorUltraButton != null)
                {
                    _BlackBackColorUltraButton.Click -= handler;
                }

                _BlackBackColorUltraButton = value;
                if (_BlackBackColorUltraButton != null)
                {
                    _BlackBackColorUltraButton.Click += handler;
                }
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("BlackBackColorUltraButton")]
        private Infragistics.Win.Misc.UltraButton _BlackBackColorUltraButton;

        internal virtual Infragistics.Win.Misc.UltraButton GrayBackColorUltraButton
        {
            get
            {
                return _GrayBackColorUltraButton;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = this.GrayBackColorUltraButton_Click;
                if (_GrayBackColorUltraButton != null)
                {
                    _GrayBackColorUltraButton.Click -= handler;
                }

                _GrayBackColorUltraButton = value;
                if (_GrayBackColorUltraButton != null)
                {
                    _GrayBackColorUltraButton.Click += handler;
                }
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("GrayBackColorUltraButton")]
        private Infragistics.Win.Misc.UltraButton _GrayBackColorUltraButton;

        //NOTE: Der folgende Prozeduraufruf ist für den Windows Form-Designer erforderlich.
        //Das Ändern kann mit dem Windows Form-Designer vorgenommen werden.  
        //Ändern Sie es nicht mit dem Code-Editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var _Quadrangle1 = new Valsalor.ImageViewer.Quadrangle();
            var _Corner1 = new Valsalor.ImageViewer.Corner();
            var _Corner2 = new Valsalor.ImageViewer.Corner();
            var _Corner3 = new Valsalor.ImageViewer.Corner();
            var _Corner4 = new Valsalor.ImageViewer.Corner();
            this.UltraPanel1 = new Infragistics.Win.Misc.UltraPanel();
            this.cbDifTxtRichTextBox = new System.Windows.Forms.RichTextBox();
            this.UltraSplitter1 = new Infragistics.Win.Misc.UltraSplitter();
            this.ContextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.UltraPanel2 = new Infragistics.Win.Misc.UltraPanel();
            this.SplitContainer1 = new System.Windows.Forms.SplitContainer();
            this.TableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.mergePictureBox = new System.Windows.Forms.PictureBox();
            this.extention2PictureBox = new System.Windows.Forms.PictureBox();
            this.extention1PictureBox = new System.Windows.Forms.PictureBox();
            this.TableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.FileNameLabel = new System.Windows.Forms.TextBox();
            this.PanAndZoomImageControl1 = new Valsalor.ImageViewer.PanAndZoomImageControl();
            this.ImgBackColorUltraColorPicker = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.WhiteBackColorUltraButton = new Infragistics.Win.Misc.UltraButton();
            this.BlackBackColorUltraButton = new Infragistics.Win.Misc.UltraButton();
            this.GrayBackColorUltraButton = new Infragistics.Win.Misc.UltraButton();
            this.UltraPanel1.ClientArea.SuspendLayout();
            this.UltraPanel1.SuspendLayout();
            this.ContextMenuStrip1.SuspendLayout();
            this.UltraPanel2.ClientArea.SuspendLayout();
            this.UltraPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.SplitContainer1).BeginInit();
            this.SplitContainer1.Panel1.SuspendLayout();
            this.SplitContainer1.Panel2.SuspendLayout();
            this.SplitContainer1.SuspendLayout();
            this.TableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.mergePictureBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.extention2PictureBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.extention1PictureBox).BeginInit();
            this.TableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.ImgBackColorUltraColorPicker).BeginInit();
            this.SuspendLayout();
            // 
            // UltraPanel1.ClientArea
            // 
            this.UltraPanel1.ClientArea.Controls.Add(this.cbDifTxtRichTextBox);
            this.UltraPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.UltraPanel1.Location = new System.Drawing.Point(0, 235);
            this.UltraPanel1.Name = "UltraPanel1";
            this.UltraPanel1.Size = new System.Drawing.Size(849, 290);
            this.UltraPanel1.TabIndex = 1;
            // 
            // cbDifTxtRichTextBox
            // 
            this.cbDifTxtRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbDifTxtRichTextBox.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            this.cbDifTxtRichTextBox.Location = new System.Drawing.Point(0, 0);
            this.cbDifTxtRichTextBox.Name = "cbDifTxtRichTextBox";
            this.cbDifTxtRichTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
            this.cbDifTxtRichTextBox.Size = new System.Drawing.Size(849, 290);
            this.cbDifTxtRichTextBox.TabIndex = 0;
            this.cbDifTxtRichTextBox.Text = "";
            this.cbDifTxtRichTextBox.WordWrap = false;
            // 
            // UltraSplitter1
            // 
            var _Appearance2 = new Infragistics.Win.Appearance();
            _Appearance2.BackColor = System.Drawing.Color.Gold;
            _Appearance2.BackColor2 = System.Drawing.Color.Gold;
            this.UltraSplitter1.Appearance = _Appearance2;
            this.UltraSplitter1.BackColor = System.Drawing.Color.Gold;
            this.UltraSplitter1.ButtonExtent = 100;
            this.UltraSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.UltraSplitter1.Location = new System.Drawing.Point(0, 228);
            this.UltraSplitter1.Name = "UltraSplitter1";
            this.UltraSplitter1.RestoreExtent = 290;
            this.UltraSplitter1.Size = new System.Drawing.Size(849, 7);
            this.UltraSplitter1.TabIndex = 2;
            this.UltraSplitter1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;

            // 
            // ContextMenuStrip1
            // 
            this.ContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.ToolStripMenuItem1 });
            this.ContextMenuStrip1.Name = "ContextMenuStrip1";
            this.ContextMenuStrip1.Size = new System.Drawing.Size(154, 26);
            // 
            // ToolStripMenuItem1
            // 
            this.ToolStripMenuItem1.Name = "ToolStripMenuItem1";
            this.ToolStripMenuItem1.Size = new System.Drawing.Size(153, 22);
            this.ToolStripMenuItem1.Text = "Copy Filename";
            // 
            // UltraPanel2.ClientArea
            // 
            this.UltraPanel2.ClientArea.Controls.Add(this.SplitContainer1);
            this.UltraPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UltraPanel2.Location = new System.Drawing.Point(0, 0);
            this.UltraPanel2.Name = "UltraPanel2";
            this.UltraPanel2.Size = new System.Drawing.Size(849, 228);
            this.UltraPanel2.TabIndex = 3;
            // 
            // SplitContainer1
            // 
            this.SplitContainer1.BackColor = System.Drawing.SystemColors.Control;
            this.SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.SplitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.SplitContainer1.Name = "SplitContainer1";
            // 
            // SplitContainer1.Panel1
            // 
            this.SplitContainer1.Panel1.Controls.Add(this.TableLayoutPanel1);
            // 
            // SplitContainer1.Panel2
            // 
            this.SplitContainer1.Panel2.Controls.Add(this.TableLayoutPanel2);
            this.SplitContainer1.Size = new System.Drawing.Size(849, 228);
            this.SplitContainer1.SplitterDistance = 160;
            this.SplitContainer1.SplitterWidth = 6;
            this.SplitContainer1.TabIndex = 1;
            // 
            // TableLayoutPanel1
            // 
            this.TableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.TableLayoutPanel1.CausesValidation = false;
            this.TableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.TableLayoutPanel1.ColumnCount = 1;
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel1.Controls.Add(this.mergePictureBox, 0, 2);
            this.TableLayoutPanel1.Controls.Add(this.extention2PictureBox, 0, 1);
            this.TableLayoutPanel1.Controls.Add(this.extention1PictureBox, 0, 0);
            this.TableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.TableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.TableLayoutPanel1.Name = "TableLayoutPanel1";
            this.TableLayoutPanel1.RowCount = 3;
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.TableLayoutPanel1.Size = new System.Drawing.Size(160, 228);
            this.TableLayoutPanel1.TabIndex = 0;
            // 
            // mergePictureBox
            // 
            this.mergePictureBox.BackColor = System.Drawing.SystemColors.Control;
            this.mergePictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mergePictureBox.Location = new System.Drawing.Point(4, 154);
            this.mergePictureBox.Name = "mergePictureBox";
            this.mergePictureBox.Size = new System.Drawing.Size(152, 70);
            this.mergePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.mergePictureBox.TabIndex = 0;
            this.mergePictureBox.TabStop = false;
            // 
            // extention2PictureBox
            // 
            this.extention2PictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extention2PictureBox.Location = new System.Drawing.Point(4, 79);
            this.extention2PictureBox.Name = "extention2PictureBox";
            this.extention2PictureBox.Size = new System.Drawing.Size(152, 68);
            this.extention2PictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.extention2PictureBox.TabIndex = 2;
            this.extention2PictureBox.TabStop = false;
            // 
            // extention1PictureBox
            // 
            this.extention1PictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extention1PictureBox.Location = new System.Drawing.Point(4, 4);
            this.extention1PictureBox.Name = "extention1PictureBox";
            this.extention1PictureBox.Size = new System.Drawing.Size(152, 68);
            this.extention1PictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.extention1PictureBox.TabIndex = 1;
            this.extention1PictureBox.TabStop = false;
            // 
            // TableLayoutPanel2
            // 
            this.TableLayoutPanel2.BackColor = System.Drawing.SystemColors.Control;
            this.TableLayoutPanel2.ColumnCount = 5;
            this.TableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.TableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.TableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.TableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.TableLayoutPanel2.Controls.Add(this.FileNameLabel, 0, 0);
            this.TableLayoutPanel2.Controls.Add(this.PanAndZoomImageControl1, 0, 1);
            this.TableLayoutPanel2.Controls.Add(this.ImgBackColorUltraColorPicker, 4, 0);
            this.TableLayoutPanel2.Controls.Add(this.WhiteBackColorUltraButton, 1, 0);
            this.TableLayoutPanel2.Controls.Add(this.BlackBackColorUltraButton, 2, 0);
            this.TableLayoutPanel2.Controls.Add(this.GrayBackColorUltraButton, 3, 0);
            this.TableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.TableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.TableLayoutPanel2.Name = "TableLayoutPanel2";
            this.TableLayoutPanel2.RowCount = 2;
            this.TableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.TableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.TableLayoutPanel2.Size = new System.Drawing.Size(683, 228);
            this.TableLayoutPanel2.TabIndex = 1;
            // 
            // FileNameLabel
            // 
            this.FileNameLabel.BackColor = System.Drawing.SystemColors.Control;
            this.FileNameLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.FileNameLabel.ContextMenuStrip = this.ContextMenuStrip1;
            this.FileNameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FileNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            this.FileNameLabel.Location = new System.Drawing.Point(3, 5);
            this.FileNameLabel.Margin = new System.Windows.Forms.Padding(3, 5, 0, 0);
            this.FileNameLabel.Name = "FileNameLabel";
            this.FileNameLabel.ReadOnly = true;
            this.FileNameLabel.Size = new System.Drawing.Size(499, 13);
            this.FileNameLabel.TabIndex = 2;
            this.FileNameLabel.TabStop = false;
            // 
            // PanAndZoomImageControl1
            // 
            this.PanAndZoomImageControl1.AreasOfInterest = null;
            this.PanAndZoomImageControl1.AreasOfInterestBorderColor = System.Drawing.SystemColors.Control;
            this.PanAndZoomImageControl1.AreasOfInterestShow = false;
            this.PanAndZoomImageControl1.AutoScroll = true;
            this.PanAndZoomImageControl1.BackColor = System.Drawing.SystemColors.Control;
            this.TableLayoutPanel2.SetColumnSpan(this.PanAndZoomImageControl1, 5);
            this.PanAndZoomImageControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanAndZoomImageControl1.Image = null;
            this.PanAndZoomImageControl1.initialimage = null;
            this.PanAndZoomImageControl1.Location = new System.Drawing.Point(1, 18);
            this.PanAndZoomImageControl1.Margin = new System.Windows.Forms.Padding(1);
            this.PanAndZoomImageControl1.Name = "PanAndZoomImageControl1";
            this.PanAndZoomImageControl1.Origin = new System.Drawing.Point(0, 0);
            this.PanAndZoomImageControl1.PanButton = System.Windows.Forms.MouseButtons.Right;
            _Quadrangle1.Corner0 = _Corner1;
            _Quadrangle1.Corner1 = _Corner2;
            _Quadrangle1.Corner2 = _Corner3;
            _Quadrangle1.Corner3 = _Corner4;
            this.PanAndZoomImageControl1.Region_Quadrangle = _Quadrangle1;
            this.PanAndZoomImageControl1.ScrollbarsVisible = false;
            this.PanAndZoomImageControl1.Size = new System.Drawing.Size(681, 209);
            this.PanAndZoomImageControl1.StartPoint = new System.Drawing.Point(0, 0);
            this.PanAndZoomImageControl1.StretchImageToFit = false;
            this.PanAndZoomImageControl1.TabIndex = 0;
            this.PanAndZoomImageControl1.ZoomFactor = 1D;
            this.PanAndZoomImageControl1.ZoomOnMouseWheel = true;
            this.PanAndZoomImageControl1.ZoomRectButton = System.Windows.Forms.MouseButtons.Left;
            // 
            // ImgBackColorUltraColorPicker
            // 
            this.ImgBackColorUltraColorPicker.Color = System.Drawing.Color.Black;
            this.ImgBackColorUltraColorPicker.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ImgBackColorUltraColorPicker.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            this.ImgBackColorUltraColorPicker.Location = new System.Drawing.Point(553, 1);
            this.ImgBackColorUltraColorPicker.Margin = new System.Windows.Forms.Padding(0, 1, 3, 0);
            this.ImgBackColorUltraColorPicker.Name = "ImgBackColorUltraColorPicker";
            this.ImgBackColorUltraColorPicker.Size = new System.Drawing.Size(127, 21);
            this.ImgBackColorUltraColorPicker.TabIndex = 3;
            this.ImgBackColorUltraColorPicker.Text = "Black";
            // 
            // WhiteBackColorUltraButton
            // 
            var _Appearance3 = new Infragistics.Win.Appearance();
            _Appearance3.BackColor = System.Drawing.Color.White;
            _Appearance3.BackColor2 = System.Drawing.Color.White;
            _Appearance3.ForeColor = System.Drawing.Color.White;
            this.WhiteBackColorUltraButton.Appearance = _Appearance3;
            this.WhiteBackColorUltraButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WhiteBackColorUltraButton.Location = new System.Drawing.Point(504, 4);
            this.WhiteBackColorUltraButton.Margin = new System.Windows.Forms.Padding(2, 4, 2, 2);
            this.WhiteBackColorUltraButton.Name = "WhiteBackColorUltraButton";
            this.WhiteBackColorUltraButton.Size = new System.Drawing.Size(13, 11);
            this.WhiteBackColorUltraButton.TabIndex = 4;
            this.WhiteBackColorUltraButton.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.WhiteBackColorUltraButton.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // BlackBackColorUltraButton
            // 
            var _Appearance4 = new Infragistics.Win.Appearance();
            _Appearance4.BackColor = System.Drawing.Color.Black;
            this.BlackBackColorUltraButton.Appearance = _Appearance4;
            this.BlackBackColorUltraButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BlackBackColorUltraButton.Location = new System.Drawing.Point(521, 4);
            this.BlackBackColorUltraButton.Margin = new System.Windows.Forms.Padding(2, 4, 2, 2);
            this.BlackBackColorUltraButton.Name = "BlackBackColorUltraButton";
            this.BlackBackColorUltraButton.Size = new System.Drawing.Size(13, 11);
            this.BlackBackColorUltraButton.TabIndex = 5;
            this.BlackBackColorUltraButton.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.BlackBackColorUltraButton.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // GrayBackColorUltraButton
            // 
            var _Appearance5 = new Infragistics.Win.Appearance();
            _Appearance5.BackColor = System.Drawing.Color.FromArgb(235, 235, 238);
            this.GrayBackColorUltraButton.Appearance = _Appearance5;
            this.GrayBackColorUltraButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrayBackColorUltraButton.Location = new System.Drawing.Point(538, 4);
            this.GrayBackColorUltraButton.Margin = new System.Windows.Forms.Padding(2, 4, 2, 2);
            this.GrayBackColorUltraButton.Name = "GrayBackColorUltraButton";
            this.GrayBackColorUltraButton.Size = new System.Drawing.Size(13, 11);
            this.GrayBackColorUltraButton.TabIndex = 6;
            this.GrayBackColorUltraButton.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.GrayBackColorUltraButton.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // TiffCompareViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.UltraPanel2);
            this.Controls.Add(this.UltraSplitter1);
            this.Controls.Add(this.UltraPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TiffCompareViewer";
            this.Size = new System.Drawing.Size(849, 525);
            this.UltraPanel1.ClientArea.ResumeLayout(false);
            this.UltraPanel1.ResumeLayout(false);
            this.ContextMenuStrip1.ResumeLayout(false);
            this.UltraPanel2.ClientArea.ResumeLayout(false);
            this.UltraPanel2.ResumeLayout(false);
            this.SplitContainer1.Panel1.ResumeLayout(false);
            this.SplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.SplitContainer1).EndInit();
            this.SplitContainer1.ResumeLayout(false);
            this.TableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.mergePictureBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.extention2PictureBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.extention1PictureBox).EndInit();
            this.TableLayoutPanel2.ResumeLayout(false);
            this.TableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.ImgBackColorUltraColorPicker).EndInit();
            this.ResumeLayout(false);

        }
    }
}
