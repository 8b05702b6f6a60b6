namespace InfoPathFormInsideViewer
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.trvDataSource = new System.Windows.Forms.TreeView();
            this.dsTreeViewImageList = new System.Windows.Forms.ImageList(this.components);
            this.lstvwMap = new System.Windows.Forms.ListView();
            this.tbSearchKeyword = new System.Windows.Forms.TextBox();
            this.btnDataSourceSearch = new System.Windows.Forms.Button();
            this.lbSearchNotice = new System.Windows.Forms.Label();
            this.rdbtnDataSource = new System.Windows.Forms.RadioButton();
            this.rdbtnSearchResult = new System.Windows.Forms.RadioButton();
            this.trvSearchResult = new System.Windows.Forms.TreeView();
            this.cbCaseSensitive = new System.Windows.Forms.CheckBox();
            this.wbView = new System.Windows.Forms.WebBrowser();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.openSrcFolderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openSourceFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lstViewMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.lstViewCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.copyTheWholeRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bkWorkerForPopulateDSTreeData = new System.ComponentModel.BackgroundWorker();
            this.gbDSSearch = new System.Windows.Forms.GroupBox();
            this.gbDetailListView = new System.Windows.Forms.GroupBox();
            this.gbPreview = new System.Windows.Forms.GroupBox();
            this.gbDSView = new System.Windows.Forms.GroupBox();
            this.mainMenu.SuspendLayout();
            this.lstViewMenu.SuspendLayout();
            this.gbDSSearch.SuspendLayout();
            this.gbDetailListView.SuspendLayout();
            this.gbPreview.SuspendLayout();
            this.gbDSView.SuspendLayout();
            this.SuspendLayout();
            // 
            // trvDataSource
            // 
            this.trvDataSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.trvDataSource.ImageIndex = 0;
            this.trvDataSource.ImageList = this.dsTreeViewImageList;
            this.trvDataSource.Location = new System.Drawing.Point(6, 43);
            this.trvDataSource.Name = "trvDataSource";
            this.trvDataSource.SelectedImageIndex = 0;
            this.trvDataSource.Size = new System.Drawing.Size(417, 203);
            this.trvDataSource.TabIndex = 0;
            // 
            // dsTreeViewImageList
            // 
            this.dsTreeViewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("dsTreeViewImageList.ImageStream")));
            this.dsTreeViewImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.dsTreeViewImageList.Images.SetKeyName(0, "DataSources.gif");
            this.dsTreeViewImageList.Images.SetKeyName(1, "MainDataSource.gif");
            this.dsTreeViewImageList.Images.SetKeyName(2, "SecondaryDataSource.gif");
            this.dsTreeViewImageList.Images.SetKeyName(3, "ElementField.png");
            this.dsTreeViewImageList.Images.SetKeyName(4, "ElementGroup.png");
            // 
            // lstvwMap
            // 
            this.lstvwMap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstvwMap.Location = new System.Drawing.Point(9, 17);
            this.lstvwMap.Name = "lstvwMap";
            this.lstvwMap.Size = new System.Drawing.Size(842, 118);
            this.lstvwMap.TabIndex = 5;
            this.lstvwMap.UseCompatibleStateImageBehavior = false;
            this.lstvwMap.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lstvwMap_MouseClick);
            this.lstvwMap.SelectedIndexChanged += new System.EventHandler(this.lstvwMap_SelectedIndexChanged);
            // 
            // tbSearchKeyword
            // 
            this.tbSearchKeyword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbSearchKeyword.Location = new System.Drawing.Point(9, 48);
            this.tbSearchKeyword.Name = "tbSearchKeyword";
            this.tbSearchKeyword.Size = new System.Drawing.Size(414, 20);
            this.tbSearchKeyword.TabIndex = 9;
            // 
            // btnDataSourceSearch
            // 
            this.btnDataSourceSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDataSourceSearch.Location = new System.Drawing.Point(348, 74);
            this.btnDataSourceSearch.Name = "btnDataSourceSearch";
            this.btnDataSourceSearch.Size = new System.Drawing.Size(75, 23);
            this.btnDataSourceSearch.TabIndex = 10;
            this.btnDataSourceSearch.Text = "Search";
            this.btnDataSourceSearch.UseVisualStyleBackColor = true;
            this.btnDataSourceSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // lbSearchNotice
            // 
            this.lbSearchNotice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbSearchNotice.AutoSize = true;
            this.lbSearchNotice.Location = new System.Drawing.Point(8, 25);
            this.lbSearchNotice.Name = "lbSearchNotice";
            this.lbSearchNotice.Size = new System.Drawing.Size(122, 13);
            this.lbSearchNotice.TabIndex = 7;
            this.lbSearchNotice.Text = "Input data source name:";
            // 
            // rdbtnDataSource
            // 
            this.rdbtnDataSource.AutoSize = true;
            this.rdbtnDataSource.Location = new System.Drawing.Point(6, 19);
            this.rdbtnDataSource.Name = "rdbtnDataSource";
            this.rdbtnDataSource.Size = new System.Drawing.Size(85, 17);
            this.rdbtnDataSource.TabIndex = 1;
            this.rdbtnDataSource.TabStop = true;
            this.rdbtnDataSource.Text = "Data Source";
            this.rdbtnDataSource.UseVisualStyleBackColor = true;
            this.rdbtnDataSource.CheckedChanged += new System.EventHandler(this.rdbtnDataSource_CheckedChanged);
            // 
            // rdbtnSearchResult
            // 
            this.rdbtnSearchResult.AutoSize = true;
            this.rdbtnSearchResult.Location = new System.Drawing.Point(97, 20);
            this.rdbtnSearchResult.Name = "rdbtnSearchResult";
            this.rdbtnSearchResult.Size = new System.Drawing.Size(92, 17);
            this.rdbtnSearchResult.TabIndex = 2;
            this.rdbtnSearchResult.TabStop = true;
            this.rdbtnSearchResult.Text = "Search Result";
            this.rdbtnSearchResult.UseVisualStyleBackColor = true;
            this.rdbtnSearchResult.CheckedChanged += new System.EventHandler(this.rdbtnSearchResult_CheckedChanged);
            // 
            // trvSearchResult
            // 
            this.trvSearchResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.trvSearchResult.ImageIndex = 0;
            this.trvSearchResult.ImageList = this.dsTreeViewImageList;
            this.trvSearchResult.Location = new System.Drawing.Point(6, 43);
            this.trvSearchResult.Name = "trvSearchResult";
            this.trvSearchResult.SelectedImageIndex = 0;
            this.trvSearchResult.Size = new System.Drawing.Size(417, 203);
            this.trvSearchResult.TabIndex = 3;
            // 
            // cbCaseSensitive
            // 
            this.cbCaseSensitive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbCaseSensitive.AutoSize = true;
            this.cbCaseSensitive.Location = new System.Drawing.Point(321, 25);
            this.cbCaseSensitive.Name = "cbCaseSensitive";
            this.cbCaseSensitive.Size = new System.Drawing.Size(102, 17);
            this.cbCaseSensitive.TabIndex = 8;
            this.cbCaseSensitive.Text = "Case Sensitive?";
            this.cbCaseSensitive.UseVisualStyleBackColor = true;
            // 
            // wbView
            // 
            this.wbView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wbView.Location = new System.Drawing.Point(6, 19);
            this.wbView.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbView.Name = "wbView";
            this.wbView.Size = new System.Drawing.Size(410, 336);
            this.wbView.TabIndex = 12;
            this.wbView.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.wbView_DocumentCompleted);
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openSrcFolderMenuItem,
            this.aboutToolStripMenuItem});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(889, 24);
            this.mainMenu.TabIndex = 10;
            this.mainMenu.Text = "menuStrip1";
            // 
            // openSrcFolderMenuItem
            // 
            this.openSrcFolderMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openSourceFolderToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.openSrcFolderMenuItem.Name = "openSrcFolderMenuItem";
            this.openSrcFolderMenuItem.Size = new System.Drawing.Size(35, 20);
            this.openSrcFolderMenuItem.Text = "File";
            // 
            // openSourceFolderToolStripMenuItem
            // 
            this.openSourceFolderToolStripMenuItem.Name = "openSourceFolderToolStripMenuItem";
            this.openSourceFolderToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.openSourceFolderToolStripMenuItem.Text = "Open InfoPath Template...";
            this.openSourceFolderToolStripMenuItem.Click += new System.EventHandler(this.openSourceFolderToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // lstViewMenu
            // 
            this.lstViewMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lstViewCopy,
            this.copyTheWholeRowToolStripMenuItem});
            this.lstViewMenu.Name = "lstViewMenu";
            this.lstViewMenu.Size = new System.Drawing.Size(178, 48);
            // 
            // lstViewCopy
            // 
            this.lstViewCopy.Name = "lstViewCopy";
            this.lstViewCopy.Size = new System.Drawing.Size(177, 22);
            this.lstViewCopy.Text = "Copy";
            this.lstViewCopy.Click += new System.EventHandler(this.lstViewCopy_Click);
            // 
            // copyTheWholeRowToolStripMenuItem
            // 
            this.copyTheWholeRowToolStripMenuItem.Name = "copyTheWholeRowToolStripMenuItem";
            this.copyTheWholeRowToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.copyTheWholeRowToolStripMenuItem.Text = "Copy The Whole Row";
            this.copyTheWholeRowToolStripMenuItem.Click += new System.EventHandler(this.copyTheWholeRowToolStripMenuItem_Click);
            // 
            // bkWorkerForPopulateDSTreeData
            // 
            this.bkWorkerForPopulateDSTreeData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bkWorkerForPopulateDSTreeData_DoWork);
            this.bkWorkerForPopulateDSTreeData.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bkWorkerForPopulateDSTreeData_RunWorkerCompleted);
            // 
            // gbDSSearch
            // 
            this.gbDSSearch.Controls.Add(this.tbSearchKeyword);
            this.gbDSSearch.Controls.Add(this.lbSearchNotice);
            this.gbDSSearch.Controls.Add(this.cbCaseSensitive);
            this.gbDSSearch.Controls.Add(this.btnDataSourceSearch);
            this.gbDSSearch.Location = new System.Drawing.Point(12, 27);
            this.gbDSSearch.Name = "gbDSSearch";
            this.gbDSSearch.Size = new System.Drawing.Size(429, 103);
            this.gbDSSearch.TabIndex = 6;
            this.gbDSSearch.TabStop = false;
            this.gbDSSearch.Text = "Data Source Search";
            // 
            // gbDetailListView
            // 
            this.gbDetailListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDetailListView.Controls.Add(this.lstvwMap);
            this.gbDetailListView.Location = new System.Drawing.Point(12, 399);
            this.gbDetailListView.Name = "gbDetailListView";
            this.gbDetailListView.Size = new System.Drawing.Size(857, 141);
            this.gbDetailListView.TabIndex = 4;
            this.gbDetailListView.TabStop = false;
            this.gbDetailListView.Text = "Data Source Element Detail ";
            // 
            // gbPreview
            // 
            this.gbPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbPreview.Controls.Add(this.wbView);
            this.gbPreview.Location = new System.Drawing.Point(447, 27);
            this.gbPreview.Name = "gbPreview";
            this.gbPreview.Size = new System.Drawing.Size(422, 366);
            this.gbPreview.TabIndex = 11;
            this.gbPreview.TabStop = false;
            this.gbPreview.Text = "Preview";
            // 
            // gbDSView
            // 
            this.gbDSView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gbDSView.Controls.Add(this.rdbtnDataSource);
            this.gbDSView.Controls.Add(this.rdbtnSearchResult);
            this.gbDSView.Controls.Add(this.trvSearchResult);
            this.gbDSView.Controls.Add(this.trvDataSource);
            this.gbDSView.Location = new System.Drawing.Point(12, 136);
            this.gbDSView.Name = "gbDSView";
            this.gbDSView.Size = new System.Drawing.Size(429, 257);
            this.gbDSView.TabIndex = 0;
            this.gbDSView.TabStop = false;
            this.gbDSView.Text = "Data Source";
            // 
            // MainForm
            // 
            this.AcceptButton = this.btnDataSourceSearch;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(889, 561);
            this.Controls.Add(this.gbPreview);
            this.Controls.Add(this.gbDetailListView);
            this.Controls.Add(this.gbDSView);
            this.Controls.Add(this.mainMenu);
            this.Controls.Add(this.gbDSSearch);
            this.MainMenuStrip = this.mainMenu;
            this.MinimumSize = new System.Drawing.Size(897, 588);
            this.Name = "MainForm";
            this.Text = "InfoPath Form Inside Viewer (Beta 3)";
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.lstViewMenu.ResumeLayout(false);
            this.gbDSSearch.ResumeLayout(false);
            this.gbDSSearch.PerformLayout();
            this.gbDetailListView.ResumeLayout(false);
            this.gbPreview.ResumeLayout(false);
            this.gbDSView.ResumeLayout(false);
            this.gbDSView.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView trvDataSource;
        private System.Windows.Forms.ListView lstvwMap;
        private System.Windows.Forms.TextBox tbSearchKeyword;
        private System.Windows.Forms.Button btnDataSourceSearch;
        private System.Windows.Forms.Label lbSearchNotice;
        private System.Windows.Forms.RadioButton rdbtnDataSource;
        private System.Windows.Forms.RadioButton rdbtnSearchResult;
        private System.Windows.Forms.TreeView trvSearchResult;
        private System.Windows.Forms.CheckBox cbCaseSensitive;
        private System.Windows.Forms.WebBrowser wbView;
        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem openSrcFolderMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openSourceFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ImageList dsTreeViewImageList;
        private System.Windows.Forms.ContextMenuStrip lstViewMenu;
        private System.Windows.Forms.ToolStripMenuItem lstViewCopy;
        private System.Windows.Forms.ToolStripMenuItem copyTheWholeRowToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker bkWorkerForPopulateDSTreeData;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.GroupBox gbDSSearch;
        private System.Windows.Forms.GroupBox gbDetailListView;
        private System.Windows.Forms.GroupBox gbPreview;
        private System.Windows.Forms.GroupBox gbDSView;

        private string initializingString = @"<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">
<html xmlns=""http://www.w3.org/1999/xhtml"" >
<head>
    <title>InfoPath Form Viewer Notice</title>
</head>
<body>
    <h3>InfoPath Form Viewer is initializing. You cannot open new source file folder and search elements.<br />
    However, you can browse the loaded elements in the data source tree view and preview the bound<br /> 
    controls of an element. After the data source are completely loaded, all functionalities will<br /> 
    be activated.</h3> 
    
    <h3>Note: If you previewed bind controls of an element,<br /> 
    the complete notice message will not show.</h3>
</body>
</html>
";

        private string initializedString = @"<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">
<html xmlns=""http://www.w3.org/1999/xhtml"" >
<head>
    <title>InfoPath Form Viewer Notice</title>
</head>
<body>
    <h3>InfoPath Form Viewer has initialized. You can use all functionalities now.</h3> 
</body>
</html>";
    }
}
