/*
 * Holds the export settings dialog: the user picks an output folder and one format radio, then
 * Convert runs the conversion on a separate thread. The caller sets the public properties first:
 * tree view, source application type, Notes database, temp path and the three folder lists. Each
 * format radio's CheckedChanged handler writes exportFormat. OnStartButtonClick reads exportFormat
 * and the Convert caption, resets cancelFlag, and starts CallToChildThread. The counters, current
 * folder and item names, log writer and PersonalStorage fields hold per-run state, and
 * ClosePersonalStorage releases that storage while ignoring any failure.
 */
using System;
using System.Windows.Forms;
using Domino;
using System.IO;
using Aspose.Email.Storage.Pst;
using Aspose.Email;

using Microsoft.Win32;

using System.Management;
using System.Linq;

using System.Drawing;

using System.Xml.XPath;
using System.Xml.Serialization;




namespace NSFtoEMLConverter
{
    public partial class ExportOptions : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created with Visible set to false, so the user cannot click it. It still raises
        /// OnSaveAsMsgChecked if code checks it.
        /// </summary>
        private System.Windows.Forms.RadioButton hiddenFormatRadio;
        private System.Windows.Forms.RadioButton defaultFormatRadio;
        private System.Windows.Forms.RadioButton secondFormatRadio;
        private System.Windows.Forms.TextBox pathTextBox;
        private System.Windows.Forms.GroupBox formatGroup;
        /// <summary>
        /// Hidden like the MSG radio. Any text change, including one made by code, runs
        /// ValidateThresholdSize.
        /// </summary>
        private System.Windows.Forms.TextBox hiddenOptionTextBox;
        /// <summary>
        /// Hidden, and no handler is attached in InitializeComponent, so its Checked state is only
        /// read, never reacted to.
        /// </summary>
        private System.Windows.Forms.CheckBox anonymiseCheckBox;

        private System.Windows.Forms.GroupBox pathGroup;
        private System.Windows.Forms.LinkLabel topLinkLabel;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.LinkLabel bottomLinkLabel;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label statusLabel;
        private FolderBrowserDialog folderBrowserDialog;
        private LinkLabel middleLinkLabel;
        /// <summary>
        /// All eight radios sit in formatGroup, so WinForms keeps one checked at a time. Each radio
        /// writes exportFormat through its own CheckedChanged handler, and the Text shown differs
        /// from the designer Name.
        /// </summary>
        private RadioButton rightLowerRadio;
        private RadioButton leftLowerRadio;
        private RadioButton topRightRadio;
        private RadioButton rightMiddleRadio;
        private RadioButton leftMiddleRadio;
        /// <summary>
        /// An empty string means no format is chosen. OnStartButtonClick then closes the form
        /// instead of converting. The constructor sets it before any handler can run.
        /// </summary>
        private string exportFormat;
        private string lastPath;

        Mime mimeFormat;

        /// <summary>
        /// Only the newest conversion thread is kept here. OnStartButtonClick checks IsAlive on it,
        /// so a second Convert click cannot start a parallel run.
        /// </summary>
        private System.Threading.Thread workerThread;
        /// <summary>
        /// Kept alongside workerThread and replaced at the same time on each new start.
        /// </summary>
        private System.Threading.ThreadStart workerThreadStart;

        Aspose.Email.Storage.Pst.FolderInfo currentFolder;
        int fileCounter;
        string currentFolderName;
        string exportFileName;
        /// <summary>
        /// An int flag reset to 0 at every Convert click, before the worker starts. A run therefore
        /// begins un-cancelled even if an earlier run set it.
        /// </summary>
        int cancelFlag;
        int itemCounter;
        private string currentItemName;
        private StreamWriter logWriter;

        /// <summary>
        /// Released only through ClosePersonalStorage, which swallows any error from Dispose.
        /// </summary>
        PersonalStorage personalStorage;

        /// <summary>
        /// Public sample plain-text and HTML bodies, filled once in the constructor and readable
        /// from outside the form.
        /// </summary>
        public string demoContenetText;
        public string demoContenetHtml;

        /// <summary>
        /// Backing fields for the public properties below. None of the setters validates, so a null
        /// assigned here stays null.
        /// </summary>
        private System.Windows.Forms.TreeView treeViewControl;
        private string softwareAs;
        private NotesDatabase notesDatabase;
        private string sTempPath;

        ListOfFolder defaultFolderList;
        ListOfFolder systemFolderList;
        ListOfFolder userFolderList;

        /// <summary>
        /// Releases the designer container only when disposing is true, meaning a call to Dispose
        /// rather than finalization. The base Form cleanup runs in both cases.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportOptions));
            this.hiddenFormatRadio = new System.Windows.Forms.RadioButton();
            this.defaultFormatRadio = new System.Windows.Forms.RadioButton();
            this.secondFormatRadio = new System.Windows.Forms.RadioButton();
            this.pathTextBox = new System.Windows.Forms.TextBox();
            this.formatGroup = new System.Windows.Forms.GroupBox();
            this.rightMiddleRadio = new System.Windows.Forms.RadioButton();
            this.leftMiddleRadio = new System.Windows.Forms.RadioButton();
            this.rightLowerRadio = new System.Windows.Forms.RadioButton();
            this.leftLowerRadio = new System.Windows.Forms.RadioButton();
            this.topRightRadio = new System.Windows.Forms.RadioButton();
            this.hiddenOptionTextBox = new System.Windows.Forms.TextBox();
            this.anonymiseCheckBox = new System.Windows.Forms.CheckBox();
            this.pathGroup = new System.Windows.Forms.GroupBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.topLinkLabel = new System.Windows.Forms.LinkLabel();
            this.bottomLinkLabel = new System.Windows.Forms.LinkLabel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.statusLabel = new System.Windows.Forms.Label();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.middleLinkLabel = new System.Windows.Forms.LinkLabel();
            this.closeButton = new System.Windows.Forms.Button();
            this.buttonExport = new System.Windows.Forms.Button();
            this.formatGroup.SuspendLayout();
            this.pathGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // hiddenFormatRadio
            // 
            this.hiddenFormatRadio.AutoSize = true;
            this.hiddenFormatRadio.Location = new System.Drawing.Point(353, 62);
            this.hiddenFormatRadio.Name = "rbtnMsgFile";
            this.hiddenFormatRadio.Size = new System.Drawing.Size(86, 17);
            this.hiddenFormatRadio.TabIndex = 0;
            this.hiddenFormatRadio.Text = "Save As MSG";
            this.hiddenFormatRadio.UseVisualStyleBackColor = true;
            this.hiddenFormatRadio.Visible = false;
            this.hiddenFormatRadio.CheckedChanged += new System.EventHandler(this.OnSaveAsMsgChecked);
            // 
            // defaultFormatRadio
            // 
            this.defaultFormatRadio.AutoSize = true;
            this.defaultFormatRadio.Checked = true;
            this.defaultFormatRadio.Location = new System.Drawing.Point(35, 30);
            this.defaultFormatRadio.Name = "rbtnPstFile";
            this.defaultFormatRadio.Size = new System.Drawing.Size(87, 17);
            this.defaultFormatRadio.TabIndex = 2;
            this.defaultFormatRadio.TabStop = true;
            this.defaultFormatRadio.Text = "Save As PST";
            this.defaultFormatRadio.UseVisualStyleBackColor = true;
            this.defaultFormatRadio.CheckedChanged += new System.EventHandler(this.OnDefaultFormatChanged);
            // 
            // secondFormatRadio
            // 
            this.secondFormatRadio.AutoSize = true;
            this.secondFormatRadio.Location = new System.Drawing.Point(214, 30);
            this.secondFormatRadio.Name = "rbtnEmlFile";
            this.secondFormatRadio.Size = new System.Drawing.Size(89, 17);
            this.secondFormatRadio.TabIndex = 3;
            this.secondFormatRadio.Text = "Save As EML";
            this.secondFormatRadio.UseVisualStyleBackColor = true;
            this.secondFormatRadio.CheckedChanged += new System.EventHandler(this.OnSaveAsEmlChecked);
            // 
            // pathTextBox
            // 
            this.pathTextBox.Enabled = false;
            this.pathTextBox.Location = new System.Drawing.Point(11, 16);
            this.pathTextBox.Multiline = true;
            this.pathTextBox.Name = "txtTempFolder";
            this.pathTextBox.Size = new System.Drawing.Size(379, 25);
            this.pathTextBox.TabIndex = 5;
            // 
            // formatGroup
            // 
            this.formatGroup.BackColor = System.Drawing.Color.Transparent;
            this.formatGroup.Controls.Add(this.rightMiddleRadio);
            this.formatGroup.Controls.Add(this.leftMiddleRadio);
            this.formatGroup.Controls.Add(this.rightLowerRadio);
            this.formatGroup.Controls.Add(this.leftLowerRadio);
            this.formatGroup.Controls.Add(this.topRightRadio);
            this.formatGroup.Controls.Add(this.hiddenOptionTextBox);
            this.formatGroup.Controls.Add(this.defaultFormatRadio);
            this.formatGroup.Controls.Add(this.secondFormatRadio);
            this.formatGroup.Controls.Add(this.anonymiseCheckBox);
            this.formatGroup.Controls.Add(this.hiddenFormatRadio);
            this.formatGroup.Location = new System.Drawing.Point(12, 110);
            this.formatGroup.Name = "grpOtions";
            this.formatGroup.Size = new System.Drawing.Size(513, 139);
            this.formatGroup.TabIndex = 7;
            this.formatGroup.TabStop = false;
            // 
            // rightMiddleRadio
            // 
            this.rightMiddleRadio.AutoSize = true;
            this.rightMiddleRadio.Location = new System.Drawing.Point(214, 61);
            this.rightMiddleRadio.Name = "rdbtnDiaryEntry";
            this.rightMiddleRadio.Size = new System.Drawing.Size(95, 17);
            this.rightMiddleRadio.TabIndex = 10;
            this.rightMiddleRadio.Text = "Save As EMLX";
            this.rightMiddleRadio.UseVisualStyleBackColor = true;
            this.rightMiddleRadio.CheckedChanged += new System.EventHandler(this.OnSaveAsEmlxChecked);
            // 
            // leftMiddleRadio
            // 
            this.leftMiddleRadio.AutoSize = true;
            this.leftMiddleRadio.Location = new System.Drawing.Point(36, 62);
            this.leftMiddleRadio.Name = "rdbtnContacts";
            this.leftMiddleRadio.Size = new System.Drawing.Size(93, 17);
            this.leftMiddleRadio.TabIndex = 9;
            this.leftMiddleRadio.Text = "Save As MBOX";
            this.leftMiddleRadio.UseVisualStyleBackColor = true;
            this.leftMiddleRadio.CheckedChanged += new System.EventHandler(this.OnSaveAsMboxChecked);
            // 
            // rightLowerRadio
            // 
            this.rightLowerRadio.AutoSize = true;
            this.rightLowerRadio.Location = new System.Drawing.Point(214, 100);
            this.rightLowerRadio.Name = "rdbtnCalendar";
            this.rightLowerRadio.Size = new System.Drawing.Size(86, 17);
            this.rightLowerRadio.TabIndex = 8;
            this.rightLowerRadio.Text = "Save As DXL";
            this.rightLowerRadio.UseVisualStyleBackColor = true;
            this.rightLowerRadio.CheckedChanged += new System.EventHandler(this.OnSaveAsDxlChecked);
            // 
            // leftLowerRadio
            // 
            this.leftLowerRadio.AutoSize = true;
            this.leftLowerRadio.Location = new System.Drawing.Point(35, 100);
            this.leftLowerRadio.Name = "LOCALaoe4";
            this.leftLowerRadio.Size = new System.Drawing.Size(96, 17);
            this.leftLowerRadio.TabIndex = 7;
            this.leftLowerRadio.Text = "Save As CALE";
            this.leftLowerRadio.UseVisualStyleBackColor = true;
            this.leftLowerRadio.CheckedChanged += new System.EventHandler(this.OnSaveAsCaleChecked);
            // 
            // topRightRadio
            // 
            this.topRightRadio.AutoSize = true;
            this.topRightRadio.Location = new System.Drawing.Point(353, 30);
            this.topRightRadio.Name = "rbtnMBoxFile";
            this.topRightRadio.Size = new System.Drawing.Size(94, 17);
            this.topRightRadio.TabIndex = 6;
            this.topRightRadio.Text = "Save As MBOX";
            this.topRightRadio.UseVisualStyleBackColor = true;
            this.topRightRadio.CheckedChanged += new System.EventHandler(this.OnSaveAsMboxTopRightChecked);
            // 
            // hiddenOptionTextBox
            // 
            this.hiddenOptionTextBox.Location = new System.Drawing.Point(449, 88);
            this.hiddenOptionTextBox.Name = "txtLogin";
            this.hiddenOptionTextBox.Size = new System.Drawing.Size(58, 20);
            this.hiddenOptionTextBox.TabIndex = 5;
            this.hiddenOptionTextBox.Visible = false;
            this.hiddenOptionTextBox.TextChanged += new System.EventHandler(this.ValidateThresholdSize);
            // 
            // anonymiseCheckBox
            // 
            this.anonymiseCheckBox.AutoSize = true;
            this.anonymiseCheckBox.Location = new System.Drawing.Point(355, 91);
            this.anonymiseCheckBox.Name = "chkAnon";
            this.anonymiseCheckBox.Size = new System.Drawing.Size(98, 17);
            this.anonymiseCheckBox.TabIndex = 4;
            this.anonymiseCheckBox.Text = "Anonymise for :";
            this.anonymiseCheckBox.UseVisualStyleBackColor = true;
            this.anonymiseCheckBox.Visible = false;
            // 
            // pathGroup
            // 
            this.pathGroup.BackColor = System.Drawing.Color.Transparent;
            this.pathGroup.Controls.Add(this.browseButton);
            this.pathGroup.Controls.Add(this.pathTextBox);
            this.pathGroup.Location = new System.Drawing.Point(11, 35);
            this.pathGroup.Name = "groupBox1";
            this.pathGroup.Size = new System.Drawing.Size(514, 56);
            this.pathGroup.TabIndex = 12;
            this.pathGroup.TabStop = false;
            // 
            // browseButton
            // 
            this.browseButton.Image = global::NSFtoEMLConverter.Properties.Resources.Butt_Folder;
            this.browseButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.browseButton.Location = new System.Drawing.Point(396, 13);
            this.browseButton.Name = "button1";
            this.browseButton.Size = new System.Drawing.Size(104, 32);
            this.browseButton.TabIndex = 6;
            this.browseButton.Text = "Browse";
            this.browseButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.BrowseFolder);
            // 
            // topLinkLabel
            // 
            this.topLinkLabel.AutoSize = true;
            this.topLinkLabel.BackColor = System.Drawing.Color.Transparent;
            this.topLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.topLinkLabel.Location = new System.Drawing.Point(15, 19);
            this.topLinkLabel.Name = "lnkAppType";
            this.topLinkLabel.Size = new System.Drawing.Size(119, 13);
            this.topLinkLabel.TabIndex = 13;
            this.topLinkLabel.TabStop = true;
            this.topLinkLabel.Text = "Source Application Type";
            // 
            // bottomLinkLabel
            // 
            this.bottomLinkLabel.AutoSize = true;
            this.bottomLinkLabel.BackColor = System.Drawing.Color.Transparent;
            this.bottomLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.bottomLinkLabel.Location = new System.Drawing.Point(15, 268);
            this.bottomLinkLabel.Name = "lnkStop";
            this.bottomLinkLabel.Size = new System.Drawing.Size(40, 13);
            this.bottomLinkLabel.TabIndex = 16;
            this.bottomLinkLabel.TabStop = true;
            this.bottomLinkLabel.Text = "Status";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(5, 334);
            this.progressBar.Name = "pbrAction";
            this.progressBar.Size = new System.Drawing.Size(519, 18);
            this.progressBar.TabIndex = 17;
            // 
            // statusLabel
            // 
            this.statusLabel.BackColor = System.Drawing.Color.Transparent;
            this.statusLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.statusLabel.Font = new System.Drawing.Font("courier new", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusLabel.Location = new System.Drawing.Point(5, 291);
            this.statusLabel.Name = "lblStatus";
            this.statusLabel.Size = new System.Drawing.Size(520, 40);
            this.statusLabel.TabIndex = 18;
            // 
            // middleLinkLabel
            // 
            this.middleLinkLabel.AutoSize = true;
            this.middleLinkLabel.BackColor = System.Drawing.Color.Transparent;
            this.middleLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.middleLinkLabel.Location = new System.Drawing.Point(15, 94);
            this.middleLinkLabel.Name = "linkLabel2";
            this.middleLinkLabel.Size = new System.Drawing.Size(71, 13);
            this.middleLinkLabel.TabIndex = 19;
            this.middleLinkLabel.TabStop = true;
            this.middleLinkLabel.Text = "Save Options";
            // 
            // closeButton
            // 
            this.closeButton.Image = global::NSFtoEMLConverter.Properties.Resources.Butt_Cancel;
            this.closeButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.closeButton.Location = new System.Drawing.Point(286, 362);
            this.closeButton.Name = "btnCancel";
            this.closeButton.Size = new System.Drawing.Size(85, 40);
            this.closeButton.TabIndex = 15;
            this.closeButton.Text = "Cancel";
            this.closeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.ConfirmExit);
            // 
            // buttonExport
            // 
            this.buttonExport.Image = global::NSFtoEMLConverter.Properties.Resources.Butt_Start;
            this.buttonExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonExport.Location = new System.Drawing.Point(160, 362);
            this.buttonExport.Name = "btnConvert";
            this.buttonExport.Size = new System.Drawing.Size(120, 40);
            this.buttonExport.TabIndex = 14;
            this.buttonExport.Text = "Convert";
            this.buttonExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.OnStartButtonClick);
            // 
            // ExportOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.MintCream;
            this.ClientSize = new System.Drawing.Size(536, 414);
            this.Controls.Add(this.middleLinkLabel);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.bottomLinkLabel);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.topLinkLabel);
            this.Controls.Add(this.pathGroup);
            this.Controls.Add(this.formatGroup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportOptions";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Options";
            this.Load += new System.EventHandler(this.ApplyLicenseOnClick);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StopExportOnClose);
            this.formatGroup.ResumeLayout(false);
            this.formatGroup.PerformLayout();
            this.pathGroup.ResumeLayout(false);
            this.pathGroup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// A pass-through to treeViewControl with no check or copy. The caller's TreeView instance
        /// is stored as is.
        /// </summary>
        public System.Windows.Forms.TreeView treeView
        {
            get { return this.treeViewControl; }
            set { this.treeViewControl = value; }
        }
        /// <summary>
        /// OnStartButtonClick compares this with "LOCALdm4" to decide whether to show the wait
        /// message. Null or any other value shows it.
        /// </summary>
        public string SoftwareAs
        {
            get { return this.softwareAs; }
            set { this.softwareAs = value; }
        }

        /// <summary>
        /// Holds the Notes database handle supplied by the caller. This form neither opens nor
        /// closes it.
        /// </summary>
        public Domino.NotesDatabase database
        {
            get { return this.notesDatabase; }
            set { this.notesDatabase = value; }
        }
        /// <summary>
        /// Stores the caller's path string unchanged, with no existence check.
        /// </summary>
        public string tempPath
        {
            get { return this.sTempPath; }
            set { this.sTempPath = value; }
        }
        /// <summary>
        /// Three independent folder lists (default, system, user), each a plain get and set over
        /// its own field.
        /// </summary>
        public ListOfFolder defolderlist
        {
            get { return this.defaultFolderList; }
            set { this.defaultFolderList = value; }
        }
        public ListOfFolder sysdefolderlist
        {
            get { return this.systemFolderList; }
            set { this.systemFolderList = value; }
        }
        public ListOfFolder userdefolderlist
        {
            get { return this.userFolderList; }
            set { this.userFolderList = value; }
        }

        /// <summary>
        /// Builds the form. The format field is set first, then the sample bodies, then the
        /// designer controls and event wiring.
        /// </summary>
        public ExportOptions()
        {
            // Set before InitializeComponent, because designer wiring can raise CheckedChanged
            // handlers that read or write this field. The default radio is Save As PST.
            exportFormat = ResourceStrings.StringTable.GetString(23058);

            #region Email/demoforAspose
            // Fixed sample content with line breaks embedded as \n. The HTML field below carries
            // the same paragraphs with inline markup.
            demoContenetText = "Grab food import and while. A car den’t this stock some likely up wow haltingly. This the following it demonstrate because regard submarine iguana award shot magically angrily rebound far. Marking and baboon human more fleshy alas underwent many human far upset yikes; among one depending lewd riotous more wow crud frenetic dismissive.\n  \nHello,\n\nSave corporately and higgledy-piggledy beckoned up evasive some one far over objective reputable mewed props tenth enchanting some this concisely lingering painstaking supply hence wrote against forgotfully knowingly opossum regarding went irresistibly well-wishing spread that panda yowled some fox much yak some flaccid feline hey abject laughed. Sheep that amid yikes parrot forthwith misheard someone yawned loosely erroneously decently roadrunner less waywardly exclamation yikes that piously far alas alas chewed sparrow fortuitously horrible blatant a goodness supply the in a and around lynx via one elk glanced indecorous in decorous and interplanetary a and flaunted a rowdy neatly hence mongoose abundant the shook this added saucy fussy much canceled goodness far yawned floating rattlesnake reindeer through taut less near convertible clumsily bawdy less less one far mastodon aggressive smooth onto abashedly hastily crud precept far hence cost before then jestingly dild far far painstaking much less much oh swatted orca underwent next far ouch current zebra more whole some exposed intensely this gosh to flagrantly devoid that in envious much much in whistled more crud marched tastelessly less hello the  tore staid grizzly cozened the the considering coquettishly and tyrannical yikes this a alongside foresaw alooof wavelength far thanks unclutched similarly unicorn some much wow misled indirect together  divisible the that went much unrolled selfish stiffly compassionately much because buoyantly illogical because alas much wow more crud strung this rigorously tore this some some sporadically the ruthlessly a jeeringly knitted affordably far analogous much ouch magnificently the gnu save much goodness saved therefore when accurate when via cygnet more far inconsolable osprey less some ouch far and obsoletely post that yikes some and touched the indifferently curt sans this fully exasperated loyal added one post rattlesnake some hatefully much the troubled goose that when savagely cut affectionately the oh rightfully rattlesnake tractable one more one and winced elaborately placed.\n  \nMundanely and before this much trout strung wide much across much much jeeringly iguanodon local far much saw earnestly strode oh pending heron inside clumsily much propitiously ambiguous pangolin that much one under umbrellaed objective crud gorilla through slid sequacious one staunch aboard rebus so pangolin mischievous bluestocking gave prairie dog futuristic heard resonant some egregiously some and much polysemic earthy far outside far this dove circa heroically far much jellyfish this underneath blithely sensibly and waved less then wow gibbered some kookily perceptibly far up this much less less yikes along closely more by instead grueköe darn the foresaw the gosh the cow far on imitative more disobediently ouch some  save far this along the customarily walked and butterfly approving far a yet one disobediently some and and lighted a jeez lightheartedly terrifyingly far forlorn someone jeez dallied humbly ugh the on musical this individually plus writhed much diligent much  crud up tortured dry much much less away humorous rooster  far crud until fled since.\n  \nTill this vague gosh uttered babbled eek much malevolent because far bucolic at meanly gosh reined similarly that off abominably some that equitably meek one urchin a far that before one fuzzy kept between thought yowled one much yet a dead-pan next depending jeez manifestly forgave politely goosed where the thus and mimed one off touchingly held slit menacingly yikes when thence far attractively much yikes inescapable overpowering up mongoose nodded kookily as wild given prudently buoyantly amenably peered one less misunderstood some foolhardily onto much butterfly incisive one dazzling into earthy follower some wow eel horse open.\n  \nFeatured quizzical lobster this staged but dynamically within heron tiger this impassive this unicorn gilded jeez sighed one pulchritudinous along sullenly and circa a much considering spurred stopped magnetically under one up hawk savored vampirically this incautiously much one wow crud instead while humbly besides slunk well waved dismissive and and timid overlaid gazelle until affecting remarkably less then outside and the as lyrical allegedly dynamic besides dignified the crud delicately well poorly therefore oh canary stared nodded sat cosmetically smiled some cleverly usefully pouted terrifyingly some knitted.\n  \nThank you very much.\n  \nMay 10, 2020";
            demoContenetHtml = "<HTML xmlns:v=\"urn:schemas-microsoft-com:vml\" xmlns:o=\"urn:schemas-microsoft-com:office:office\" xmlns:w=\"urn:schemas-microsoft-com:office:word\" xmlns:m=\"http://schemas.microsoft.com/office/2004/12/omml\" xmlns=\"http://www.w3.org/TR/REC-html40\"><HEAD><META HTTP-EQUIV=\"Content-Type\" CONTENT=\"text/html; charset=Windows-1252\"><meta name=Generator content=\"Microsoft Word 12 (filtered medium)\"><style><!--\r\n<p class=MsoNormal>Grab food import and while. A car den’t this stock some likely up wow haltingly. This the following it demonstrate because regard submarine iguana award shot magically angrily rebound far. Marking and baboon human more fleshy alas underwent many human far upset yikes; among one depending lewd riotous more wow crud frenetic dismissive.</span></p>  <p style='background: #FFF8DC;'></p><p class=MsoNormal><o:p></o:p></p><p class=MsoNormal>Hello<o:p></o:p></p><p class=MsoNormal><o:p> </o:p></p><p class=MsoNormal>Save corporately and higgledy-piggledy beckoned up evasive some one far over objective reputable mewed props tenth enchanting some this concisely lingering painstaking supply hence wrote against forgotfully knowingly opossum regarding went irresistibly well-wishing spread that panda yowled some fox much yak some flaccid feline hey abject laughed. Sheep that amid yikes parrot forthwith misheard someone yawned loosely erroneously decently roadrunner less waywardly exclamation yikes that piously far alas alas chewed sparrow fortuitously horrible blatant a goodness supply the in a and around lynx via one elk glanced indecorous in decorous and interplanetary a and flaunted a rowdy neatly hence mongoose abundant <u>the shook this added saucy fussy much canceled</u> goodness far yawned floating rattlesnake reindeer through taut less near convertible clumsily bawdy less less one far mastodon aggressive smooth onto abashedly hastily crud precept far hence cost before then jestingly dild far far painstaking much less much oh swatted orca underwent next far ouch current zebra more whole some exposed intensely this gosh to flagrantly devoid that in envious much much in whistled more crud marched tastelessly less hello the <b> tore</b> staid grizzly cozened the the considering coquettishly and tyrannical yikes this a alongside foresaw alooof wavelength far thanks unclutched similarly unicorn some much wow misled indirect <i>together</i> <span style='background: yellow;'> divisible </span> the that went much unrolled selfish stiffly compassionately much because buoyantly illogical because alas much wow more crud strung this rigorously tore this some some sporadically the ruthlessly a jeeringly knitted affordably far analogous much ouch magnificently the gnu save much goodness saved therefore when accurate when via cygnet more far inconsolable osprey less some ouch far and obsoletely post that yikes some and touched the indifferently curt sans this fully exasperated loyal added one post rattlesnake some hatefully much the troubled goose that when savagely cut affectionately the oh rightfully rattlesnake tractable one more one and winced elaborately placed.<o:p></o:p></p><p class=MsoNormal><o:p> </o:p></p><p class=MsoNormal>Mundanely and before this much <i>trout strung wide </i>much across much much jeeringly iguanodon local far much saw earnestly strode oh pending heron inside clumsily much propitiously ambiguous pangolin that much one under umbrellaed objective crud gorilla through slid sequacious one staunch aboard rebus so pangolin mischievous bluestocking gave prairie dog futuristic heard resonant some egregiously some and much polysemic earthy far outside far this dove circa heroically far much jellyfish this underneath blithely sensibly and waved less then wow gibbered some kookily perceptibly far up this <u>much less less yikes</u> along closely more by instead grueköe darn the foresaw the gosh the cow far on imitative more disobediently ouch some <span style='background: lightblue; '> save </span> far this along the customarily walked and butterfly approving far a yet one disobediently some and and lighted a jeez lightheartedly terrifyingly far forlorn someone jeez dallied humbly ugh the on musical this individually plus writhed much diligent much <span style='background: #AdF1AF;'> crud up tortured </span> dry much much less away humorous rooster  far crud until fled since.<o:p></o:p></p><p class=MsoNormal><o:p> </o:p></p><p class=MsoNormal>Till this vague gosh uttered babbled eek much malevolent because far bucolic at meanly gosh reined similarly that off abominably some that equitably meek one urchin a far that before one fuzzy kept between thought yowled one much yet a dead-pan next depending jeez manifestly forgave politely goosed where the thus and mimed one off touchingly held slit menacingly yikes when thence far attractively much yikes inescapable overpowering up mongoose nodded kookily as wild given prudently buoyantly amenably peered one less misunderstood some foolhardily onto much butterfly incisive one dazzling into earthy follower some wow eel horse open.<o:p></o:p></p><p class=MsoNormal><o:p> </o:p></p><p class=MsoNormal>Featured quizzical lobster this staged but dynamically within heron tiger this impassive this unicorn gilded jeez sighed one pulchritudinous along sullenly and circa a much considering spurred stopped magnetically under one up hawk savored vampirically this incautiously much one wow crud instead while humbly besides slunk well waved dismissive and and timid overlaid gazelle until affecting remarkably less then outside and the as lyrical allegedly dynamic besides dignified the crud delicately well poorly therefore oh canary stared nodded sat cosmetically smiled some cleverly usefully pouted terrifyingly some knitted.<o:p></o:p></p><p class=MsoNormal><o:p> </o:p></p><p class=MsoNormal>Thank you very much.<o:p></o:p></p><p class=MsoNormal>May 10, 2020<o:p></o:p></p>\r\n";


            #endregion

            // Designer setup checks the PST radio and attaches every control's handlers, including
            // Load and FormClosing.
            InitializeComponent();
        }

        /// <summary>
        /// Choosing the default radio, Save As PST, selects the PST format.
        /// </summary>
        private void OnDefaultFormatChanged(object sender, System.EventArgs e)
        {
            // Uses the same resource key as the constructor, so re-selecting PST restores the
            // value set at startup. CheckedChanged fires both when this radio gains its check and
            // when it loses it. The handler does not read Checked, so it writes the PST value
            // either way.
            exportFormat = ResourceStrings.StringTable.GetString(23058);
        }

        /// <summary>
        /// The Convert button's Click handler. It either starts a background conversion or closes
        /// the dialog.
        /// </summary>
        private void OnStartButtonClick(object sender, System.EventArgs e)
        {
            // The outer catch swallows anything not handled inside with no message, so a failure
            // there leaves the dialog open and silent.
            try
            {
                // Reset here so that both the close path and the start path begin with cancelFlag
                // at 0.
                this.cancelFlag = 0;
                // Both conditions must hold to convert. For example, with exportFormat "" or a
                // caption other than "Convert", control goes to the else branch and the dialog
                // closes.
                if (this.exportFormat != "" && buttonExport.Text == "Convert")
                {
                    // MessageBox.Show blocks the UI thread until OK is clicked, so the worker
                    // starts only after the user dismisses the notice. A source type of "LOCALdm4"
                    // skips the notice and starts at once.
                    if (this.SoftwareAs != "LOCALdm4")
                    {
                        MessageBox.Show("Please wait...\nMay take some time to convert data from NSF/Calender file to PST/EML/MSG/MBOX/MHTML/VCF/ICS/TXT/RTF/HTML file.\nClick OK to continue...");
                    }
                    // A failure to create or start the worker is shown, and the dialog stays
                    // open.
                    try
                    {
                        // A conversion from an earlier start that still runs is left to finish,
                        // and no second one starts beside it. A finished one has its start
                        // delegate dropped before a fresh thread replaces both fields. Only the
                        // newest thread stays referenced here.
                        if (workerThread != null)
                        {
                            if (workerThread.IsAlive)
                            {
                                return;
                            }
                            workerThreadStart = null;
                        }

                        // A new Thread is a foreground thread by default. It keeps the process
                        // running after this form closes, until CallToChildThread returns.
                        workerThreadStart = new System.Threading.ThreadStart(CallToChildThread);
                        workerThread = new System.Threading.Thread(workerThreadStart);
                        // Start returns immediately. The click handler finishes while the
                        // conversion continues on the worker, so any access to controls from there
                        // happens off the UI thread.
                        workerThread.Start();
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
                else
                {

                    // Close raises FormClosing, which runs StopExportOnClose before the form goes
                    // away.
                    this.Close();
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Disposes the shared PersonalStorage field. Every exception is caught and dropped,
        /// including a NullReferenceException when no storage was ever assigned, so this can be
        /// called without checks.
        /// </summary>
        private void ClosePersonalStorage()
        {
            try
            {
                // The field is not set to null afterward, so it still references the disposed
                // object.
                this.personalStorage.Dispose();
            }
            catch
            {
            }
        }
    }
}
