using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NSFtoEMLConverter
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Layout stays suspended until every control is configured, then resumes once.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
            mainSplitContainer = new SplitContainer();
            folderTreeView = new TreeView();
            rightSplitContainer = new SplitContainer();
            MailList = new BrightIdeasSoftware.FastObjectListView();
            nameColumn = new BrightIdeasSoftware.OLVColumn();
            typeColumn = new BrightIdeasSoftware.OLVColumn();
            textColumn1 = new BrightIdeasSoftware.OLVColumn();
            textColumn2 = new BrightIdeasSoftware.OLVColumn();
            textColumn3 = new BrightIdeasSoftware.OLVColumn();
            textColumn4 = new BrightIdeasSoftware.OLVColumn();
            textColumn5 = new BrightIdeasSoftware.OLVColumn();
            textColumn6 = new BrightIdeasSoftware.OLVColumn();
            mailImages = new ImageList(components);
            previewSplitContainer = new SplitContainer();
            row5ValueLabel = new Label();
            row5CaptionLabel = new Label();
            row4ValueLabel = new Label();
            row4CaptionLabel = new Label();
            row3ValueLabel = new Label();
            row3CaptionLabel = new Label();
            row1CaptionLabel = new Label();
            row1ValueLabel = new Label();
            sideCaptionLabel = new Label();
            row2ValueLabel = new Label();
            sideValueLabel = new Label();
            row2CaptionLabel = new Label();
            previewTabControl = new TabControl();
            previewTabPage = new TabPage();
            previewBrowser = new WebBrowser();
            fileListView = new ListView();
            textTabPage = new TabPage();
            textRichTextBox = new RichTextBox();
            statusStrip = new StatusStrip();
            progressBar = new ToolStripProgressBar();
            progressLabel = new ToolStripStatusLabel();
            statusLabel = new ToolStripStatusLabel();
            FolderImages = new ImageList(components);
            folderBrowserDialog = new FolderBrowserDialog();
            openFileDialog = new OpenFileDialog();
            footerPanel = new Panel();
            footerRightLabel = new Label();
            footerMiddleLabel = new Label();
            footerLeftLabel = new Label();
            mainToolStrip = new ToolStrip();
            loadButton = new ToolStripButton();
            toolSeparator1 = new ToolStripSeparator();
            exportOptionsButton = new ToolStripButton();
            toolSeparator2 = new ToolStripSeparator();
            exportButton = new ToolStripButton();
            toolSeparator3 = new ToolStripSeparator();
            office365Button = new ToolStripButton();
            toolSeparator4 = new ToolStripSeparator();
            activateButton = new ToolStripButton();
            toolSeparator5 = new ToolStripSeparator();
            helpButton = new ToolStripButton();
            toolSeparator6 = new ToolStripSeparator();
            exitButton = new ToolStripButton();
            mainMenuStrip = new MenuStrip();
            fileMenuItem = new ToolStripMenuItem();
            openMenuItem = new ToolStripMenuItem();
            scanMenuItem = new ToolStripMenuItem();
            exitMenuItem = new ToolStripMenuItem();
            helpMenuItem = new ToolStripMenuItem();
            settingsMenuItem = new ToolStripMenuItem();
            websiteMenuItem = new ToolStripMenuItem();
            activationMenuItem = new ToolStripMenuItem();
            ActivateMenuItem = new ToolStripMenuItem();
            fileRibbonTab = new RibbonTab();
            fileRibbonPanel = new RibbonPanel();
            openRibbonButton = new RibbonButton();
            ribbonSeparator1 = new RibbonSeparator();
            fileRibbonButton2 = new RibbonButton();
            ribbonSeparator2 = new RibbonSeparator();
            fileRibbonButton3 = new RibbonButton();
            ribbonSeparator3 = new RibbonSeparator();
            helpRibbonButton = new RibbonButton();
            exitRibbonPanel = new RibbonPanel();
            exitRibbonButton = new RibbonButton();
            helpRibbonTab = new RibbonTab();
            helpRibbonPanel1 = new RibbonPanel();
            helpRibbonButton1 = new RibbonButton();
            helpRibbonPanel2 = new RibbonPanel();
            helpRibbonButton2 = new RibbonButton();
            ribbonSeparator4 = new RibbonSeparator();
            settingsRibbonButton = new RibbonButton();
            ribbonSeparator5 = new RibbonSeparator();
            helpExitRibbonButton = new RibbonButton();
            mainSplitContainer.Panel1.SuspendLayout();
            mainSplitContainer.Panel2.SuspendLayout();
            mainSplitContainer.SuspendLayout();
            rightSplitContainer.Panel1.SuspendLayout();
            rightSplitContainer.Panel2.SuspendLayout();
            rightSplitContainer.SuspendLayout();
            ((ISupportInitialize)MailList).BeginInit();
            previewSplitContainer.Panel1.SuspendLayout();
            previewSplitContainer.Panel2.SuspendLayout();
            previewSplitContainer.SuspendLayout();
            previewTabControl.SuspendLayout();
            previewTabPage.SuspendLayout();
            textTabPage.SuspendLayout();
            statusStrip.SuspendLayout();
            footerPanel.SuspendLayout();
            mainToolStrip.SuspendLayout();
            mainMenuStrip.SuspendLayout();
            SuspendLayout();
            // mainSplitContainer
            mainSplitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            mainSplitContainer.FixedPanel = FixedPanel.Panel1;
            mainSplitContainer.Location = new Point(1, 101);
            mainSplitContainer.Name = ResourceStrings.StringTable.GetString(0);
            mainSplitContainer.Panel1.Controls.Add(folderTreeView);
            mainSplitContainer.Panel2.Controls.Add(rightSplitContainer);
            mainSplitContainer.Size = new Size(1149, 514);
            mainSplitContainer.SplitterDistance = 234;
            mainSplitContainer.TabIndex = 3;
            // folderTreeView
            folderTreeView.BorderStyle = BorderStyle.FixedSingle;
            folderTreeView.CheckBoxes = true;
            folderTreeView.Dock = DockStyle.Fill;
            folderTreeView.FullRowSelect = true;
            folderTreeView.HotTracking = true;
            folderTreeView.Location = new Point(0, 0);
            folderTreeView.Name = ResourceStrings.StringTable.GetString(34);
            folderTreeView.ShowNodeToolTips = true;
            folderTreeView.Size = new Size(234, 514);
            folderTreeView.TabIndex = 0;
            folderTreeView.AfterCheck += new TreeViewEventHandler(OnTreeNodeCheck);
            folderTreeView.AfterSelect += new TreeViewEventHandler(OnFolderSelected);
            // rightSplitContainer
            rightSplitContainer.Dock = DockStyle.Fill;
            rightSplitContainer.Location = new Point(0, 0);
            rightSplitContainer.Name = ResourceStrings.StringTable.GetString(56);
            rightSplitContainer.Orientation = Orientation.Horizontal;
            rightSplitContainer.Panel1.Controls.Add(MailList);
            rightSplitContainer.Panel2.Controls.Add(previewSplitContainer);
            rightSplitContainer.Size = new Size(911, 514);
            rightSplitContainer.SplitterDistance = 160;
            rightSplitContainer.TabIndex = 0;
            // MailList
            MailList.AllColumns.Add(nameColumn);
            MailList.AllColumns.Add(typeColumn);
            MailList.AllColumns.Add(textColumn1);
            MailList.AllColumns.Add(textColumn2);
            MailList.AllColumns.Add(textColumn3);
            MailList.AllColumns.Add(textColumn4);
            MailList.AllColumns.Add(textColumn5);
            MailList.AllColumns.Add(textColumn6);
            MailList.AllowColumnReorder = true;
            MailList.AllowDrop = true;
            MailList.BorderStyle = BorderStyle.FixedSingle;
            MailList.CellEditUseWholeCell = false;
            MailList.Columns.AddRange(new ColumnHeader[] { nameColumn, typeColumn, textColumn1, textColumn2, textColumn3, textColumn4, textColumn5, textColumn6 });
            MailList.Cursor = Cursors.Default;
            MailList.Dock = DockStyle.Fill;
            MailList.FullRowSelect = true;
            MailList.GridLines = true;
            MailList.HeaderUsesThemes = true;
            MailList.HeaderWordWrap = true;
            MailList.HideSelection = false;
            MailList.HighlightBackgroundColor = Color.Empty;
            MailList.HighlightForegroundColor = Color.Empty;
            MailList.IncludeColumnHeadersInCopy = true;
            MailList.LargeImageList = mailImages;
            MailList.Location = new Point(0, 0);
            MailList.Name = ResourceStrings.StringTable.GetString(90);
            MailList.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.Submenu;
            MailList.ShowGroups = false;
            MailList.ShowImagesOnSubItems = true;
            MailList.Size = new Size(911, 160);
            MailList.SmallImageList = mailImages;
            MailList.TabIndex = 3;
            MailList.UseCompatibleStateImageBehavior = false;
            MailList.UseSubItemCheckBoxes = true;
            MailList.View = View.Details;
            MailList.VirtualMode = true;
            MailList.SelectedIndexChanged += new EventHandler(MailList_SelectionChanged);
            // nameColumn
            nameColumn.AspectName = "";
            nameColumn.ButtonMaxWidth = 333;
            nameColumn.HeaderImageKey = ResourceStrings.StringTable.GetString(124);
            nameColumn.ImageAspectName = "";
            nameColumn.Text = "";
            nameColumn.ToolTipText = ResourceStrings.StringTable.GetString(124);
            nameColumn.Width = 49;
            // typeColumn
            typeColumn.AspectName = "";
            typeColumn.Groupable = false;
            typeColumn.HeaderImageKey = ResourceStrings.StringTable.GetString(148);
            typeColumn.ImageAspectName = "";
            typeColumn.Sortable = false;
            typeColumn.Text = "";
            typeColumn.TextAlign = HorizontalAlignment.Center;
            typeColumn.Width = 42;
            // textColumn1
            textColumn1.AspectName = ResourceStrings.StringTable.GetString(164);
            textColumn1.Text = ResourceStrings.StringTable.GetString(176);
            textColumn1.Width = 260;
            // textColumn2
            textColumn2.AspectName = ResourceStrings.StringTable.GetString(188);
            textColumn2.Text = ResourceStrings.StringTable.GetString(206);
            textColumn2.Width = 260;
            // textColumn3
            textColumn3.AspectName = ResourceStrings.StringTable.GetString(224);
            textColumn3.Text = ResourceStrings.StringTable.GetString(238);
            textColumn3.Width = 90;
            // textColumn4
            textColumn4.AspectName = ResourceStrings.StringTable.GetString(250);
            textColumn4.Text = ResourceStrings.StringTable.GetString(258);
            textColumn4.Width = 160;
            // textColumn5
            textColumn5.AspectName = ResourceStrings.StringTable.GetString(266);
            textColumn5.Text = ResourceStrings.StringTable.GetString(274);
            textColumn5.Width = 160;
            // textColumn6
            textColumn6.AspectName = ResourceStrings.StringTable.GetString(282);
            textColumn6.Text = ResourceStrings.StringTable.GetString(292);
            textColumn6.Width = 160;
            // mailImages
            mailImages.ImageStream = (ImageListStreamer)resources.GetObject(ResourceStrings.StringTable.GetString(302));
            mailImages.TransparentColor = Color.Transparent;
            mailImages.Images.SetKeyName(0, ResourceStrings.StringTable.GetString(148));
            mailImages.Images.SetKeyName(1, ResourceStrings.StringTable.GetString(350));
            mailImages.Images.SetKeyName(2, ResourceStrings.StringTable.GetString(124));
            mailImages.Images.SetKeyName(3, ResourceStrings.StringTable.GetString(362));
            mailImages.Images.SetKeyName(4, ResourceStrings.StringTable.GetString(382));
            mailImages.Images.SetKeyName(5, ResourceStrings.StringTable.GetString(402));
            mailImages.Images.SetKeyName(6, ResourceStrings.StringTable.GetString(416));
            // previewSplitContainer
            previewSplitContainer.BorderStyle = BorderStyle.FixedSingle;
            previewSplitContainer.Dock = DockStyle.Fill;
            previewSplitContainer.FixedPanel = FixedPanel.Panel1;
            previewSplitContainer.Location = new Point(0, 0);
            previewSplitContainer.Name = ResourceStrings.StringTable.GetString(428);
            previewSplitContainer.Orientation = Orientation.Horizontal;
            previewSplitContainer.Panel1.BackgroundImage = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(462));
            previewSplitContainer.Panel1.Controls.Add(row5ValueLabel);
            previewSplitContainer.Panel1.Controls.Add(row5CaptionLabel);
            previewSplitContainer.Panel1.Controls.Add(row4ValueLabel);
            previewSplitContainer.Panel1.Controls.Add(row4CaptionLabel);
            previewSplitContainer.Panel1.Controls.Add(row3ValueLabel);
            previewSplitContainer.Panel1.Controls.Add(row3CaptionLabel);
            previewSplitContainer.Panel1.Controls.Add(row1CaptionLabel);
            previewSplitContainer.Panel1.Controls.Add(row1ValueLabel);
            previewSplitContainer.Panel1.Controls.Add(sideCaptionLabel);
            previewSplitContainer.Panel1.Controls.Add(row2ValueLabel);
            previewSplitContainer.Panel1.Controls.Add(sideValueLabel);
            previewSplitContainer.Panel1.Controls.Add(row2CaptionLabel);
            previewSplitContainer.Panel2.Controls.Add(previewTabControl);
            previewSplitContainer.Size = new Size(911, 350);
            previewSplitContainer.SplitterDistance = 88;
            previewSplitContainer.TabIndex = 11;
            // row5ValueLabel
            row5ValueLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            row5ValueLabel.BackColor = Color.Transparent;
            row5ValueLabel.Font = new Font(ResourceStrings.StringTable.GetString(542), 8.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            row5ValueLabel.Location = new Point(57, 71);
            row5ValueLabel.Name = ResourceStrings.StringTable.GetString(560);
            row5ValueLabel.Size = new Size(655, 13);
            row5ValueLabel.TabIndex = 24;
            row5ValueLabel.Text = ResourceStrings.StringTable.GetString(576);
            // row5CaptionLabel
            row5CaptionLabel.AutoSize = true;
            row5CaptionLabel.BackColor = Color.Transparent;
            row5CaptionLabel.Font = new Font(ResourceStrings.StringTable.GetString(542), 8.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            row5CaptionLabel.Location = new Point(4, 71);
            row5CaptionLabel.Name = ResourceStrings.StringTable.GetString(626);
            row5CaptionLabel.Size = new Size(28, 12);
            row5CaptionLabel.TabIndex = 23;
            row5CaptionLabel.Text = ResourceStrings.StringTable.GetString(642);
            // row4ValueLabel
            row4ValueLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            row4ValueLabel.BackColor = Color.Transparent;
            row4ValueLabel.Font = new Font(ResourceStrings.StringTable.GetString(542), 8.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            row4ValueLabel.Location = new Point(57, 52);
            row4ValueLabel.Name = ResourceStrings.StringTable.GetString(654);
            row4ValueLabel.Size = new Size(655, 13);
            row4ValueLabel.TabIndex = 22;
            row4ValueLabel.Text = ResourceStrings.StringTable.GetString(576);
            // row4CaptionLabel
            row4CaptionLabel.AutoSize = true;
            row4CaptionLabel.BackColor = Color.Transparent;
            row4CaptionLabel.Font = new Font(ResourceStrings.StringTable.GetString(542), 8.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            row4CaptionLabel.Location = new Point(4, 52);
            row4CaptionLabel.Name = ResourceStrings.StringTable.GetString(670);
            row4CaptionLabel.Size = new Size(23, 12);
            row4CaptionLabel.TabIndex = 21;
            row4CaptionLabel.Text = ResourceStrings.StringTable.GetString(686);
            // row3ValueLabel
            row3ValueLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            row3ValueLabel.BackColor = Color.Transparent;
            row3ValueLabel.Font = new Font(ResourceStrings.StringTable.GetString(542), 8.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            row3ValueLabel.Location = new Point(57, 35);
            row3ValueLabel.Name = ResourceStrings.StringTable.GetString(696);
            row3ValueLabel.Size = new Size(655, 13);
            row3ValueLabel.TabIndex = 20;
            row3ValueLabel.Text = ResourceStrings.StringTable.GetString(576);
            // row3CaptionLabel
            row3CaptionLabel.AutoSize = true;
            row3CaptionLabel.BackColor = Color.Transparent;
            row3CaptionLabel.Font = new Font(ResourceStrings.StringTable.GetString(542), 8.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            row3CaptionLabel.Location = new Point(4, 35);
            row3CaptionLabel.Name = ResourceStrings.StringTable.GetString(712);
            row3CaptionLabel.Size = new Size(21, 12);
            row3CaptionLabel.TabIndex = 19;
            row3CaptionLabel.Text = ResourceStrings.StringTable.GetString(728);
            // row1CaptionLabel
            row1CaptionLabel.AutoSize = true;
            row1CaptionLabel.BackColor = Color.Transparent;
            row1CaptionLabel.Font = new Font(ResourceStrings.StringTable.GetString(542), 8.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            row1CaptionLabel.Location = new Point(3, 0);
            row1CaptionLabel.Name = ResourceStrings.StringTable.GetString(738);
            row1CaptionLabel.Size = new Size(37, 12);
            row1CaptionLabel.TabIndex = 3;
            row1CaptionLabel.Text = ResourceStrings.StringTable.GetString(754);
            // row1ValueLabel
            row1ValueLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            row1ValueLabel.BackColor = Color.Transparent;
            row1ValueLabel.Font = new Font(ResourceStrings.StringTable.GetString(542), 8.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            row1ValueLabel.Location = new Point(51, 2);
            row1ValueLabel.Name = ResourceStrings.StringTable.GetString(770);
            row1ValueLabel.Size = new Size(660, 13);
            row1ValueLabel.TabIndex = 6;
            row1ValueLabel.Text = ResourceStrings.StringTable.GetString(784);
            // sideCaptionLabel
            sideCaptionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            sideCaptionLabel.AutoSize = true;
            sideCaptionLabel.BackColor = Color.Transparent;
            sideCaptionLabel.Font = new Font(ResourceStrings.StringTable.GetString(542), 8.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            sideCaptionLabel.Location = new Point(717, 2);
            sideCaptionLabel.Name = ResourceStrings.StringTable.GetString(836);
            sideCaptionLabel.Size = new Size(33, 12);
            sideCaptionLabel.TabIndex = 1;
            sideCaptionLabel.Text = ResourceStrings.StringTable.GetString(852);
            // row2ValueLabel
            row2ValueLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            row2ValueLabel.BackColor = Color.Transparent;
            row2ValueLabel.Font = new Font(ResourceStrings.StringTable.GetString(542), 8.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            row2ValueLabel.Location = new Point(56, 17);
            row2ValueLabel.Name = ResourceStrings.StringTable.GetString(866);
            row2ValueLabel.Size = new Size(655, 13);
            row2ValueLabel.TabIndex = 7;
            row2ValueLabel.Text = ResourceStrings.StringTable.GetString(576);
            // sideValueLabel
            sideValueLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            sideValueLabel.AutoSize = true;
            sideValueLabel.BackColor = Color.Transparent;
            sideValueLabel.Font = new Font(ResourceStrings.StringTable.GetString(542), 8.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            sideValueLabel.Location = new Point(760, 2);
            sideValueLabel.Name = ResourceStrings.StringTable.GetString(886);
            sideValueLabel.Size = new Size(108, 12);
            sideValueLabel.TabIndex = 2;
            sideValueLabel.Text = ResourceStrings.StringTable.GetString(900);
            // row2CaptionLabel
            row2CaptionLabel.AutoSize = true;
            row2CaptionLabel.BackColor = Color.Transparent;
            row2CaptionLabel.Font = new Font(ResourceStrings.StringTable.GetString(542), 8.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            row2CaptionLabel.Location = new Point(3, 17);
            row2CaptionLabel.Name = ResourceStrings.StringTable.GetString(938);
            row2CaptionLabel.Size = new Size(47, 12);
            row2CaptionLabel.TabIndex = 4;
            row2CaptionLabel.Text = ResourceStrings.StringTable.GetString(954);
            // previewTabControl
            previewTabControl.Alignment = TabAlignment.Bottom;
            previewTabControl.Controls.Add(previewTabPage);
            previewTabControl.Controls.Add(textTabPage);
            previewTabControl.Dock = DockStyle.Fill;
            previewTabControl.Location = new Point(0, 0);
            previewTabControl.Multiline = true;
            previewTabControl.Name = ResourceStrings.StringTable.GetString(974);
            previewTabControl.SelectedIndex = 0;
            previewTabControl.Size = new Size(909, 256);
            previewTabControl.TabIndex = 10;
            // previewTabPage
            previewTabPage.Controls.Add(previewBrowser);
            previewTabPage.Controls.Add(fileListView);
            previewTabPage.Location = new Point(4, 4);
            previewTabPage.Name = ResourceStrings.StringTable.GetString(1000);
            previewTabPage.Padding = new Padding(3);
            previewTabPage.Size = new Size(901, 230);
            previewTabPage.TabIndex = 0;
            previewTabPage.Text = ResourceStrings.StringTable.GetString(1018);
            previewTabPage.UseVisualStyleBackColor = true;
            // previewBrowser
            previewBrowser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            previewBrowser.Location = new Point(3, 3);
            previewBrowser.MinimumSize = new Size(20, 20);
            previewBrowser.Name = ResourceStrings.StringTable.GetString(1040);
            previewBrowser.Size = new Size(697, 225);
            previewBrowser.TabIndex = 0;
            previewBrowser.Url = new Uri("", UriKind.Relative);
            // fileListView
            fileListView.Alignment = ListViewAlignment.Left;
            fileListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            fileListView.BackColor = Color.White;
            fileListView.BorderStyle = BorderStyle.FixedSingle;
            fileListView.Location = new Point(702, 1);
            fileListView.Name = ResourceStrings.StringTable.GetString(1066);
            fileListView.Scrollable = false;
            fileListView.Size = new Size(199, 228);
            fileListView.TabIndex = 18;
            fileListView.UseCompatibleStateImageBehavior = false;
            fileListView.View = View.List;
            // textTabPage
            textTabPage.Controls.Add(textRichTextBox);
            textTabPage.Location = new Point(4, 4);
            textTabPage.Name = ResourceStrings.StringTable.GetString(1088);
            textTabPage.Padding = new Padding(3);
            textTabPage.Size = new Size(901, 230);
            textTabPage.TabIndex = 1;
            textTabPage.Text = ResourceStrings.StringTable.GetString(1106);
            textTabPage.UseVisualStyleBackColor = true;
            // textRichTextBox
            textRichTextBox.BorderStyle = BorderStyle.None;
            textRichTextBox.Dock = DockStyle.Fill;
            textRichTextBox.Font = new Font(ResourceStrings.StringTable.GetString(542), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            textRichTextBox.Location = new Point(3, 3);
            textRichTextBox.Name = ResourceStrings.StringTable.GetString(1128);
            textRichTextBox.Size = new Size(895, 224);
            textRichTextBox.TabIndex = 10;
            textRichTextBox.Text = "";
            // statusStrip
            statusStrip.Items.AddRange(new ToolStripItem[] { progressBar, progressLabel, statusLabel });
            statusStrip.Location = new Point(0, 659);
            statusStrip.Name = ResourceStrings.StringTable.GetString(1156);
            statusStrip.Size = new Size(1150, 22);
            statusStrip.TabIndex = 4;
            statusStrip.Text = ResourceStrings.StringTable.GetString(1174);
            // progressBar
            progressBar.Name = ResourceStrings.StringTable.GetString(1200);
            progressBar.Size = new Size(300, 16);
            // progressLabel
            progressLabel.Name = ResourceStrings.StringTable.GetString(1228);
            progressLabel.Size = new Size(0, 17);
            // statusLabel
            statusLabel.BackColor = Color.Transparent;
            statusLabel.Name = ResourceStrings.StringTable.GetString(1256);
            statusLabel.Size = new Size(71, 17);
            statusLabel.Text = ResourceStrings.StringTable.GetString(1302);
            // FolderImages
            FolderImages.ImageStream = (ImageListStreamer)resources.GetObject(ResourceStrings.StringTable.GetString(1332));
            FolderImages.TransparentColor = Color.Transparent;
            FolderImages.Images.SetKeyName(0, ResourceStrings.StringTable.GetString(1380));
            FolderImages.Images.SetKeyName(1, ResourceStrings.StringTable.GetString(1400));
            FolderImages.Images.SetKeyName(2, ResourceStrings.StringTable.GetString(1428));
            FolderImages.Images.SetKeyName(3, ResourceStrings.StringTable.GetString(1456));
            FolderImages.Images.SetKeyName(4, ResourceStrings.StringTable.GetString(1482));
            FolderImages.Images.SetKeyName(5, ResourceStrings.StringTable.GetString(1504));
            FolderImages.Images.SetKeyName(6, ResourceStrings.StringTable.GetString(1526));
            FolderImages.Images.SetKeyName(7, ResourceStrings.StringTable.GetString(1552));
            FolderImages.Images.SetKeyName(8, ResourceStrings.StringTable.GetString(1580));
            FolderImages.Images.SetKeyName(9, ResourceStrings.StringTable.GetString(1602));
            FolderImages.Images.SetKeyName(10, ResourceStrings.StringTable.GetString(1380));
            // openFileDialog
            openFileDialog.DefaultExt = ResourceStrings.StringTable.GetString(1622);
            openFileDialog.FileName = ResourceStrings.StringTable.GetString(1636);
            // footerPanel
            footerPanel.BackColor = Color.Transparent;
            footerPanel.Controls.Add(footerRightLabel);
            footerPanel.Controls.Add(footerMiddleLabel);
            footerPanel.Controls.Add(footerLeftLabel);
            footerPanel.Dock = DockStyle.Bottom;
            footerPanel.Location = new Point(0, 619);
            footerPanel.Name = ResourceStrings.StringTable.GetString(1670);
            footerPanel.Size = new Size(1150, 40);
            footerPanel.TabIndex = 29;
            // footerRightLabel
            footerRightLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            footerRightLabel.AutoSize = true;
            footerRightLabel.BackColor = Color.Transparent;
            footerRightLabel.Location = new Point(702, 14);
            footerRightLabel.Name = ResourceStrings.StringTable.GetString(1686);
            footerRightLabel.Size = new Size(379, 13);
            footerRightLabel.TabIndex = 32;
            footerRightLabel.Text = ResourceStrings.StringTable.GetString(1704);
            // footerMiddleLabel
            footerMiddleLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            footerMiddleLabel.AutoSize = true;
            footerMiddleLabel.BackColor = Color.Transparent;
            footerMiddleLabel.Location = new Point(276, 14);
            footerMiddleLabel.Name = ResourceStrings.StringTable.GetString(1854);
            footerMiddleLabel.Size = new Size(221, 13);
            footerMiddleLabel.TabIndex = 31;
            footerMiddleLabel.Text = ResourceStrings.StringTable.GetString(1872);
            // footerLeftLabel
            footerLeftLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            footerLeftLabel.AutoSize = true;
            footerLeftLabel.BackColor = Color.Transparent;
            footerLeftLabel.Font = new Font(ResourceStrings.StringTable.GetString(1958), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            footerLeftLabel.Location = new Point(12, 14);
            footerLeftLabel.Name = ResourceStrings.StringTable.GetString(2002);
            footerLeftLabel.Size = new Size(229, 13);
            footerLeftLabel.TabIndex = 30;
            footerLeftLabel.Text = ResourceStrings.StringTable.GetString(2020);
            // mainToolStrip
            mainToolStrip.AutoSize = false;
            mainToolStrip.BackColor = Color.LightYellow;
            mainToolStrip.BackgroundImage = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(2088));
            mainToolStrip.Items.AddRange(new ToolStripItem[] { loadButton, toolSeparator1, exportOptionsButton, toolSeparator2, exportButton, toolSeparator3, office365Button, toolSeparator4, activateButton, toolSeparator5, helpButton, toolSeparator6, exitButton });
            mainToolStrip.Location = new Point(0, 24);
            mainToolStrip.Name = ResourceStrings.StringTable.GetString(2144);
            mainToolStrip.Size = new Size(1150, 74);
            mainToolStrip.TabIndex = 30;
            mainToolStrip.Text = ResourceStrings.StringTable.GetString(2144);
            mainToolStrip.ItemClicked += new ToolStripItemClickedEventHandler(HandleToolStripItemClick);
            // loadButton
            loadButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            loadButton.Image = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(2168));
            loadButton.ImageScaling = ToolStripItemImageScaling.None;
            loadButton.ImageTransparentColor = Color.Magenta;
            loadButton.Name = ResourceStrings.StringTable.GetString(2216);
            loadButton.Size = new Size(154, 71);
            loadButton.Text = ResourceStrings.StringTable.GetString(2252);
            loadButton.Click += new EventHandler(LoadNotesFolders);
            // toolSeparator1
            toolSeparator1.Name = ResourceStrings.StringTable.GetString(2308);
            toolSeparator1.Size = new Size(6, 74);
            // exportOptionsButton
            exportOptionsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            exportOptionsButton.Image = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(2344));
            exportOptionsButton.ImageScaling = ToolStripItemImageScaling.None;
            exportOptionsButton.ImageTransparentColor = Color.Magenta;
            exportOptionsButton.Name = ResourceStrings.StringTable.GetString(2392);
            exportOptionsButton.Size = new Size(154, 71);
            exportOptionsButton.Text = ResourceStrings.StringTable.GetString(2428);
            exportOptionsButton.Click += new EventHandler(ShowExportOptions);
            // toolSeparator2
            toolSeparator2.Name = ResourceStrings.StringTable.GetString(2532);
            toolSeparator2.Size = new Size(6, 74);
            // exportButton
            exportButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            exportButton.Image = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(2574));
            exportButton.ImageScaling = ToolStripItemImageScaling.None;
            exportButton.ImageTransparentColor = Color.Magenta;
            exportButton.Name = ResourceStrings.StringTable.GetString(2622);
            exportButton.Size = new Size(154, 71);
            exportButton.Text = ResourceStrings.StringTable.GetString(2658);
            exportButton.Visible = false;
            exportButton.Click += new EventHandler(OnExportClick);
            // toolSeparator3
            toolSeparator3.Name = ResourceStrings.StringTable.GetString(2746);
            toolSeparator3.Size = new Size(6, 74);
            toolSeparator3.Visible = false;
            // office365Button
            office365Button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            office365Button.Image = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(2788));
            office365Button.ImageScaling = ToolStripItemImageScaling.None;
            office365Button.ImageTransparentColor = Color.Magenta;
            office365Button.Name = ResourceStrings.StringTable.GetString(2836);
            office365Button.Size = new Size(154, 71);
            office365Button.Text = ResourceStrings.StringTable.GetString(2872);
            office365Button.Visible = false;
            office365Button.Click += new EventHandler(ShowOffice365Export);
            // toolSeparator4
            toolSeparator4.Name = ResourceStrings.StringTable.GetString(2958);
            toolSeparator4.Size = new Size(6, 74);
            toolSeparator4.Visible = false;
            // activateButton
            activateButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            activateButton.Image = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(3000));
            activateButton.ImageScaling = ToolStripItemImageScaling.None;
            activateButton.ImageTransparentColor = Color.Magenta;
            activateButton.Name = ResourceStrings.StringTable.GetString(3048);
            activateButton.Size = new Size(154, 71);
            activateButton.Text = ResourceStrings.StringTable.GetString(3084);
            activateButton.Click += new EventHandler(ShowActivation);
            // toolSeparator5
            toolSeparator5.Name = ResourceStrings.StringTable.GetString(3122);
            toolSeparator5.Size = new Size(6, 74);
            // helpButton
            helpButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            helpButton.Image = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(3164));
            helpButton.ImageScaling = ToolStripItemImageScaling.None;
            helpButton.ImageTransparentColor = Color.Magenta;
            helpButton.Name = ResourceStrings.StringTable.GetString(3212);
            helpButton.Size = new Size(154, 71);
            helpButton.Text = ResourceStrings.StringTable.GetString(3248);
            helpButton.Click += new EventHandler(OpenHelpPage);
            // toolSeparator6
            toolSeparator6.Name = ResourceStrings.StringTable.GetString(3280);
            toolSeparator6.Size = new Size(6, 74);
            // exitButton
            exitButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            exitButton.Image = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(3322));
            exitButton.ImageScaling = ToolStripItemImageScaling.None;
            exitButton.ImageTransparentColor = Color.Magenta;
            exitButton.Name = ResourceStrings.StringTable.GetString(3370);
            exitButton.Size = new Size(154, 71);
            exitButton.Text = ResourceStrings.StringTable.GetString(3406);
            exitButton.Click += new EventHandler(OnExitButtonClick);
            // mainMenuStrip
            mainMenuStrip.BackColor = SystemColors.ScrollBar;
            mainMenuStrip.Items.AddRange(new ToolStripItem[] { fileMenuItem, helpMenuItem });
            mainMenuStrip.Location = new Point(0, 0);
            mainMenuStrip.Name = ResourceStrings.StringTable.GetString(3418);
            mainMenuStrip.Size = new Size(1150, 24);
            mainMenuStrip.TabIndex = 31;
            mainMenuStrip.Text = ResourceStrings.StringTable.GetString(3418);
            // fileMenuItem
            fileMenuItem.DropDownItems.AddRange(new ToolStripItem[] { openMenuItem, scanMenuItem, exitMenuItem });
            fileMenuItem.Name = ResourceStrings.StringTable.GetString(3442);
            fileMenuItem.Size = new Size(37, 20);
            fileMenuItem.Text = ResourceStrings.StringTable.GetString(3488);
            // openMenuItem
            openMenuItem.Image = NSFtoEMLConverter.Properties.Resources.OpenImage;
            openMenuItem.Name = ResourceStrings.StringTable.GetString(3500);
            openMenuItem.Size = new Size(108, 22);
            openMenuItem.Text = ResourceStrings.StringTable.GetString(3546);
            openMenuItem.Click += new EventHandler(ReloadFolders);
            // scanMenuItem
            scanMenuItem.Image = NSFtoEMLConverter.Properties.Resources.ScanImage;
            scanMenuItem.Name = ResourceStrings.StringTable.GetString(3558);
            scanMenuItem.Size = new Size(108, 22);
            scanMenuItem.Text = ResourceStrings.StringTable.GetString(3608);
            scanMenuItem.Click += new EventHandler(RunFolderScan);
            // exitMenuItem
            exitMenuItem.Image = NSFtoEMLConverter.Properties.Resources.ExitImage;
            exitMenuItem.Name = ResourceStrings.StringTable.GetString(3624);
            exitMenuItem.Size = new Size(108, 22);
            exitMenuItem.Text = ResourceStrings.StringTable.GetString(3406);
            exitMenuItem.Click += new EventHandler(ExitApplication);
            // helpMenuItem
            helpMenuItem.DropDownItems.AddRange(new ToolStripItem[] { settingsMenuItem, websiteMenuItem, activationMenuItem, ActivateMenuItem });
            helpMenuItem.Name = ResourceStrings.StringTable.GetString(3670);
            helpMenuItem.Size = new Size(44, 20);
            helpMenuItem.Text = ResourceStrings.StringTable.GetString(3716);
            // settingsMenuItem
            settingsMenuItem.Image = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(3728));
            settingsMenuItem.Name = ResourceStrings.StringTable.GetString(3788);
            settingsMenuItem.Size = new Size(166, 22);
            settingsMenuItem.Text = ResourceStrings.StringTable.GetString(3836);
            settingsMenuItem.Click += new EventHandler(ShowSettingsDialog);
            // websiteMenuItem
            websiteMenuItem.Image = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(3850));
            websiteMenuItem.Name = ResourceStrings.StringTable.GetString(3924);
            websiteMenuItem.Size = new Size(166, 22);
            websiteMenuItem.Text = ResourceStrings.StringTable.GetString(3986);
            websiteMenuItem.Click += new EventHandler(OpenWebsite);
            // activationMenuItem
            activationMenuItem.Image = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(4016));
            activationMenuItem.Name = ResourceStrings.StringTable.GetString(4082);
            activationMenuItem.Size = new Size(166, 22);
            activationMenuItem.Text = ResourceStrings.StringTable.GetString(3084);
            activationMenuItem.Click += new EventHandler(ShowActivationDialog);
            // ActivateMenuItem
            ActivateMenuItem.Image = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(4136));
            ActivateMenuItem.Name = ResourceStrings.StringTable.GetString(4198);
            ActivateMenuItem.Size = new Size(166, 22);
            ActivateMenuItem.Text = ResourceStrings.StringTable.GetString(4248);
            ActivateMenuItem.Click += new EventHandler(OpenSupportPage);
            // fileRibbonTab
            fileRibbonTab.Panels.Add(fileRibbonPanel);
            fileRibbonTab.Panels.Add(exitRibbonPanel);
            fileRibbonTab.Text = ResourceStrings.StringTable.GetString(3488);
            // fileRibbonPanel
            fileRibbonPanel.ButtonMoreEnabled = false;
            fileRibbonPanel.ButtonMoreVisible = false;
            fileRibbonPanel.Image = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(4266));
            fileRibbonPanel.Items.Add(openRibbonButton);
            fileRibbonPanel.Items.Add(ribbonSeparator1);
            fileRibbonPanel.Items.Add(fileRibbonButton2);
            fileRibbonPanel.Items.Add(ribbonSeparator2);
            fileRibbonPanel.Items.Add(fileRibbonButton3);
            fileRibbonPanel.Items.Add(ribbonSeparator3);
            fileRibbonPanel.Items.Add(helpRibbonButton);
            fileRibbonPanel.Text = "";
            // openRibbonButton
            openRibbonButton.Image = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(4306));
            openRibbonButton.SmallImage = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(4354));
            openRibbonButton.Text = ResourceStrings.StringTable.GetString(3546);
            openRibbonButton.Click += new EventHandler(ReloadFolders);
            // fileRibbonButton2
            fileRibbonButton2.Image = NSFtoEMLConverter.Properties.Resources.RibbonImage;
            fileRibbonButton2.SmallImage = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(4412));
            fileRibbonButton2.Text = ResourceStrings.StringTable.GetString(4476);
            fileRibbonButton2.Click += new EventHandler(ShowExportOptions);
            // fileRibbonButton3
            fileRibbonButton3.Image = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(4494));
            fileRibbonButton3.SmallImage = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(4550));
            fileRibbonButton3.Text = ResourceStrings.StringTable.GetString(4616);
            fileRibbonButton3.Click += new EventHandler(ShowActivation);
            // helpRibbonButton
            helpRibbonButton.Image = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(4636));
            helpRibbonButton.SmallImage = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(4686));
            helpRibbonButton.Text = ResourceStrings.StringTable.GetString(3716);
            helpRibbonButton.Click += new EventHandler(OpenHelpPage);
            // exitRibbonPanel
            exitRibbonPanel.ButtonMoreEnabled = false;
            exitRibbonPanel.ButtonMoreVisible = false;
            exitRibbonPanel.Items.Add(exitRibbonButton);
            exitRibbonPanel.Text = "";
            // exitRibbonButton
            exitRibbonButton.Image = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(4746));
            exitRibbonButton.SmallImage = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(4794));
            exitRibbonButton.Text = ResourceStrings.StringTable.GetString(3406);
            exitRibbonButton.Click += new EventHandler(ExitApplication);
            // helpRibbonTab
            helpRibbonTab.Panels.Add(helpRibbonPanel1);
            helpRibbonTab.Panels.Add(helpRibbonPanel2);
            helpRibbonTab.Text = ResourceStrings.StringTable.GetString(3716);
            // helpRibbonPanel1
            helpRibbonPanel1.ButtonMoreEnabled = false;
            helpRibbonPanel1.ButtonMoreVisible = false;
            helpRibbonPanel1.Items.Add(helpRibbonButton1);
            helpRibbonPanel1.Text = "";
            // helpRibbonButton1
            helpRibbonButton1.Image = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(4852));
            helpRibbonButton1.SmallImage = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(4906));
            helpRibbonButton1.Text = ResourceStrings.StringTable.GetString(4970);
            helpRibbonButton1.Click += new EventHandler(OpenWebsite);
            // helpRibbonPanel2
            helpRibbonPanel2.ButtonMoreVisible = false;
            helpRibbonPanel2.Items.Add(helpRibbonButton2);
            helpRibbonPanel2.Items.Add(ribbonSeparator4);
            helpRibbonPanel2.Items.Add(settingsRibbonButton);
            helpRibbonPanel2.Items.Add(ribbonSeparator5);
            helpRibbonPanel2.Items.Add(helpExitRibbonButton);
            helpRibbonPanel2.Text = "";
            // helpRibbonButton2
            helpRibbonButton2.Image = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(4992));
            helpRibbonButton2.SmallImage = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(5048));
            helpRibbonButton2.Text = ResourceStrings.StringTable.GetString(5114);
            helpRibbonButton2.Click += new EventHandler(ShowActivationDialog);
            // settingsRibbonButton
            settingsRibbonButton.Image = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(5134));
            settingsRibbonButton.SmallImage = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(5184));
            settingsRibbonButton.Text = ResourceStrings.StringTable.GetString(3836);
            settingsRibbonButton.Click += new EventHandler(ShowSettingsDialog);
            // helpExitRibbonButton
            helpExitRibbonButton.Image = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(5244));
            helpExitRibbonButton.SmallImage = (Image)resources.GetObject(ResourceStrings.StringTable.GetString(5294));
            helpExitRibbonButton.Text = ResourceStrings.StringTable.GetString(3406);
            helpExitRibbonButton.Click += new EventHandler(ExitApplication);
            // Form1
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Lavender;
            ClientSize = new Size(1150, 681);
            Controls.Add(mainToolStrip);
            Controls.Add(footerPanel);
            Controls.Add(mainSplitContainer);
            Controls.Add(statusStrip);
            Controls.Add(mainMenuStrip);
            Icon = (Icon)resources.GetObject(ResourceStrings.StringTable.GetString(5354));
            MainMenuStrip = mainMenuStrip;
            Name = ResourceStrings.StringTable.GetString(5378);
            Text = ResourceStrings.StringTable.GetString(5392);
            WindowState = FormWindowState.Maximized;
            Load += new EventHandler(OnFormLoad);
            mainSplitContainer.Panel1.ResumeLayout(false);
            mainSplitContainer.Panel2.ResumeLayout(false);
            mainSplitContainer.ResumeLayout(false);
            rightSplitContainer.Panel1.ResumeLayout(false);
            rightSplitContainer.Panel2.ResumeLayout(false);
            rightSplitContainer.ResumeLayout(false);
            ((ISupportInitialize)MailList).EndInit();
            previewSplitContainer.Panel1.ResumeLayout(false);
            previewSplitContainer.Panel1.PerformLayout();
            previewSplitContainer.Panel2.ResumeLayout(false);
            previewSplitContainer.ResumeLayout(false);
            previewTabControl.ResumeLayout(false);
            previewTabPage.ResumeLayout(false);
            textTabPage.ResumeLayout(false);
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            footerPanel.ResumeLayout(false);
            footerPanel.PerformLayout();
            mainToolStrip.ResumeLayout(false);
            mainToolStrip.PerformLayout();
            mainMenuStrip.ResumeLayout(false);
            mainMenuStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
