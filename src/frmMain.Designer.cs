namespace MuBockn
{
    partial class frmMain
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.fbdFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSelFolder = new System.Windows.Forms.Button();
            this.btnResearch = new System.Windows.Forms.Button();
            this.btnPlay = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lbTitle = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.lbFileName = new System.Windows.Forms.Label();
            this.tbVolume = new System.Windows.Forms.TrackBar();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.cbLoop = new System.Windows.Forms.CheckBox();
            this.cbFolderRandom = new System.Windows.Forms.CheckBox();
            this.cbRootPath = new System.Windows.Forms.ComboBox();
            this.btnVersion = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lbPlayList = new System.Windows.Forms.ListBox();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.lbFiles = new System.Windows.Forms.ListBox();
            this.cbStart = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.tbVolume)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "ルート";
            // 
            // btnSelFolder
            // 
            this.btnSelFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelFolder.Location = new System.Drawing.Point(305, 5);
            this.btnSelFolder.Name = "btnSelFolder";
            this.btnSelFolder.Size = new System.Drawing.Size(61, 20);
            this.btnSelFolder.TabIndex = 2;
            this.btnSelFolder.Text = "参照";
            this.btnSelFolder.UseVisualStyleBackColor = true;
            this.btnSelFolder.Click += new System.EventHandler(this.btnSelFolder_Click);
            // 
            // btnResearch
            // 
            this.btnResearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResearch.Location = new System.Drawing.Point(305, 30);
            this.btnResearch.Name = "btnResearch";
            this.btnResearch.Size = new System.Drawing.Size(61, 20);
            this.btnResearch.TabIndex = 4;
            this.btnResearch.Text = "更新";
            this.btnResearch.UseVisualStyleBackColor = true;
            this.btnResearch.Click += new System.EventHandler(this.btnResearch_Click);
            // 
            // btnPlay
            // 
            this.btnPlay.Location = new System.Drawing.Point(14, 30);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(54, 40);
            this.btnPlay.TabIndex = 6;
            this.btnPlay.Text = "再生";
            this.btnPlay.UseVisualStyleBackColor = true;
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lbTitle
            // 
            this.lbTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTitle.AutoSize = true;
            this.lbTitle.Location = new System.Drawing.Point(284, 103);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(52, 12);
            this.lbTitle.TabIndex = 7;
            this.lbTitle.Text = "PlayTime";
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(80, 30);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(39, 40);
            this.btnNext.TabIndex = 8;
            this.btnNext.Text = "次";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lbFileName
            // 
            this.lbFileName.Location = new System.Drawing.Point(71, 103);
            this.lbFileName.Name = "lbFileName";
            this.lbFileName.Size = new System.Drawing.Size(185, 17);
            this.lbFileName.TabIndex = 9;
            this.lbFileName.Text = "file";
            // 
            // tbVolume
            // 
            this.tbVolume.AutoSize = false;
            this.tbVolume.Cursor = System.Windows.Forms.Cursors.Default;
            this.tbVolume.Location = new System.Drawing.Point(59, 75);
            this.tbVolume.Maximum = 100;
            this.tbVolume.Name = "tbVolume";
            this.tbVolume.Size = new System.Drawing.Size(133, 20);
            this.tbVolume.TabIndex = 10;
            this.tbVolume.TickFrequency = 10;
            this.tbVolume.Value = 100;
            this.tbVolume.Scroll += new System.EventHandler(this.tbVolume_Scroll);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "CLSDFOLD.ICO");
            this.imageList1.Images.SetKeyName(1, "OPENFOLD.ICO");
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.SystemColors.Control;
            this.label2.Location = new System.Drawing.Point(6, 77);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(51, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "ボリューム";
            // 
            // cbLoop
            // 
            this.cbLoop.AutoSize = true;
            this.cbLoop.Location = new System.Drawing.Point(135, 32);
            this.cbLoop.Name = "cbLoop";
            this.cbLoop.Size = new System.Drawing.Size(53, 16);
            this.cbLoop.TabIndex = 14;
            this.cbLoop.Text = "ループ";
            this.cbLoop.UseVisualStyleBackColor = true;
            // 
            // cbFolderRandom
            // 
            this.cbFolderRandom.AutoSize = true;
            this.cbFolderRandom.Location = new System.Drawing.Point(135, 52);
            this.cbFolderRandom.Name = "cbFolderRandom";
            this.cbFolderRandom.Size = new System.Drawing.Size(109, 16);
            this.cbFolderRandom.TabIndex = 15;
            this.cbFolderRandom.Text = "ディレクトリランダム";
            this.cbFolderRandom.UseVisualStyleBackColor = true;
            // 
            // cbRootPath
            // 
            this.cbRootPath.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRootPath.FormattingEnabled = true;
            this.cbRootPath.Location = new System.Drawing.Point(39, 5);
            this.cbRootPath.Name = "cbRootPath";
            this.cbRootPath.Size = new System.Drawing.Size(243, 20);
            this.cbRootPath.TabIndex = 16;
            this.cbRootPath.SelectedIndexChanged += new System.EventHandler(this.cbRootPath_SelectedIndexChanged);
            // 
            // btnVersion
            // 
            this.btnVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVersion.Location = new System.Drawing.Point(305, 56);
            this.btnVersion.Name = "btnVersion";
            this.btnVersion.Size = new System.Drawing.Size(61, 20);
            this.btnVersion.TabIndex = 17;
            this.btnVersion.Text = "バージョン";
            this.btnVersion.UseVisualStyleBackColor = true;
            this.btnVersion.Click += new System.EventHandler(this.btnVersion_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Location = new System.Drawing.Point(8, 123);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lbPlayList);
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lbFiles);
            this.splitContainer1.Size = new System.Drawing.Size(353, 220);
            this.splitContainer1.SplitterDistance = 183;
            this.splitContainer1.TabIndex = 12;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // lbPlayList
            // 
            this.lbPlayList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbPlayList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbPlayList.FormattingEnabled = true;
            this.lbPlayList.ItemHeight = 12;
            this.lbPlayList.Location = new System.Drawing.Point(0, 0);
            this.lbPlayList.Name = "lbPlayList";
            this.lbPlayList.Size = new System.Drawing.Size(178, 216);
            this.lbPlayList.TabIndex = 6;
            this.lbPlayList.Visible = false;
            this.lbPlayList.DoubleClick += new System.EventHandler(this.lbPlayList_DoubleClick);
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView1.CheckBoxes = true;
            this.treeView1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(181, 216);
            this.treeView1.TabIndex = 5;
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            // 
            // lbFiles
            // 
            this.lbFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbFiles.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbFiles.FormattingEnabled = true;
            this.lbFiles.ItemHeight = 12;
            this.lbFiles.Location = new System.Drawing.Point(0, 0);
            this.lbFiles.Name = "lbFiles";
            this.lbFiles.Size = new System.Drawing.Size(164, 216);
            this.lbFiles.TabIndex = 12;
            this.lbFiles.DoubleClick += new System.EventHandler(this.lbFiles_DoubleClick);
            // 
            // cbStart
            // 
            this.cbStart.AutoSize = true;
            this.cbStart.Location = new System.Drawing.Point(200, 32);
            this.cbStart.Name = "cbStart";
            this.cbStart.Size = new System.Drawing.Size(93, 16);
            this.cbStart.TabIndex = 18;
            this.cbStart.Text = "起動時に再生";
            this.cbStart.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.button1.Location = new System.Drawing.Point(8, 98);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(62, 22);
            this.button1.TabIndex = 19;
            this.button1.Text = "Directory";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(373, 355);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.cbStart);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.btnVersion);
            this.Controls.Add(this.cbRootPath);
            this.Controls.Add(this.cbFolderRandom);
            this.Controls.Add(this.cbLoop);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbVolume);
            this.Controls.Add(this.lbFileName);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lbTitle);
            this.Controls.Add(this.btnPlay);
            this.Controls.Add(this.btnResearch);
            this.Controls.Add(this.btnSelFolder);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(380, 150);
            this.Name = "frmMain";
            this.Text = "MuBockn";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Move += new System.EventHandler(this.frmMain_Move);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.tbVolume)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FolderBrowserDialog fbdFolder;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSelFolder;
        private System.Windows.Forms.Button btnResearch;
        private System.Windows.Forms.Button btnPlay;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Label lbFileName;
        private System.Windows.Forms.TrackBar tbVolume;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbLoop;
        private System.Windows.Forms.CheckBox cbFolderRandom;
        private System.Windows.Forms.ComboBox cbRootPath;
        private System.Windows.Forms.Button btnVersion;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ListBox lbFiles;
        private System.Windows.Forms.CheckBox cbStart;
        private System.Windows.Forms.ListBox lbPlayList;
        private System.Windows.Forms.Button button1;
    }
}
