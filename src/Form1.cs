/*
 * Holds the state of a Windows Forms window and releases it on disposal. The fields cover the
 * window's controls: split panes, a folder tree, a browser preview, text and tab views, list views
 * from the ObjectListView library, a ribbon, a toolbar, a menu and a status bar. Other fields keep
 * Domino (Notes) session and database references, folder collections, mail link lists, export
 * settings, a worker thread and icon lists. Dispose frees the designer component container first
 * and then lets the base Form release its handle and child controls.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Resources;
using System.Management;
using Microsoft.Win32;
using Domino;
using BrightIdeasSoftware;

namespace NSFtoEMLConverter
{
    public partial class Form1 : Form
    {
        #region ''' Attribute '''
        #region '' コントロール ''
        /// <summary>
        /// コンポーネントコンテナ
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The control fields have no initializers, so each is null until assigned. Dispose reaches
        /// the controls only through the components container or through the base Form's Controls
        /// collection.
        /// </summary>
        private SplitContainer mainSplitContainer;
        private TreeView folderTreeView;
        private SplitContainer rightSplitContainer;
        /// <summary>
        /// The WebBrowser hosts a native browser control, so it holds unmanaged resources. If it is
        /// never disposed along with its parent, those resources stay alive.
        /// </summary>
        private WebBrowser previewBrowser;
        private StatusStrip statusStrip;
        /// <summary>
        /// ImageList is a Component, not a Control, so the base Form never disposes it as a child
        /// control. It is freed only if it was added to components.
        /// </summary>
        private ImageList FolderImages;
        /// <summary>
        /// Both dialogs are Components rather than child controls, so the rule for ImageList
        /// applies: only the components container disposes them.
        /// </summary>
        private FolderBrowserDialog folderBrowserDialog;
        private OpenFileDialog openFileDialog;
        /// <summary>
        /// The row labels come in caption and value pairs. When you change one of a pair, check its
        /// partner, because the names give the row but not the caption or value side each label
        /// plays.
        /// </summary>
        private Label row5ValueLabel;
        private Label row5CaptionLabel;
        private Label row4ValueLabel;
        private Label row4CaptionLabel;
        private Label row3ValueLabel;
        private Label row3CaptionLabel;
        /// <summary>
        /// The tab control holds the preview page and the text page, and each page wraps its own
        /// child control. Removing a page from the tab control also takes that child out of the
        /// window.
        /// </summary>
        private TabControl previewTabControl;
        private TabPage previewTabPage;
        private TabPage textTabPage;
        private RichTextBox textRichTextBox;
        private SplitContainer previewSplitContainer;
        private ListView fileListView;
        /// <summary>
        /// The progress bar and the two status labels are ToolStrip items inside statusStrip, not
        /// standalone controls. They must be reached through that strip's Items.
        /// </summary>
        private ToolStripProgressBar progressBar;
        private ToolStripStatusLabel progressLabel;
        private ToolStripStatusLabel statusLabel;
        /// <summary>
        /// The ribbon fields are grouped in tab, panel, button and separator order. A button
        /// appears on screen only after it is added to a panel, and a panel only after it is added
        /// to a tab.
        /// </summary>
        private RibbonTab fileRibbonTab;
        private RibbonTab helpRibbonTab;
        private RibbonPanel fileRibbonPanel;
        private RibbonPanel exitRibbonPanel;
        private RibbonPanel helpRibbonPanel1;
        private RibbonPanel helpRibbonPanel2;
        private RibbonButton openRibbonButton;
        private RibbonSeparator ribbonSeparator1;
        private RibbonButton fileRibbonButton2;
        private RibbonSeparator ribbonSeparator2;
        private RibbonButton fileRibbonButton3;
        private RibbonSeparator ribbonSeparator3;
        private RibbonButton helpRibbonButton;
        private RibbonButton exitRibbonButton;
        private RibbonButton helpRibbonButton1;
        private RibbonButton helpRibbonButton2;
        private RibbonSeparator ribbonSeparator4;
        private RibbonButton settingsRibbonButton;
        private RibbonSeparator ribbonSeparator5;
        private RibbonButton helpExitRibbonButton;
        /// <summary>
        /// FastObjectListView runs as a virtual list from the ObjectListView library, so it creates
        /// rows on demand from its object collection instead of storing ListViewItems. Each
        /// OLVColumn below decides how one column reads its value from those objects.
        /// </summary>
        private FastObjectListView MailList;
        private OLVColumn nameColumn;
        private OLVColumn typeColumn;
        private OLVColumn textColumn1;
        private OLVColumn textColumn2;
        private OLVColumn textColumn3;
        /// <summary>
        /// Like FolderImages, this ImageList is a Component and follows the same disposal rule.
        /// </summary>
        private ImageList mailImages;
        private OLVColumn textColumn4;
        private OLVColumn textColumn5;
        private OLVColumn textColumn6;
        private Label row1CaptionLabel;
        private Label row1ValueLabel;
        private Label sideCaptionLabel;
        private Label row2ValueLabel;
        private Label sideValueLabel;
        private Label row2CaptionLabel;
        private Panel footerPanel;
        private Label footerRightLabel;
        private Label footerMiddleLabel;
        private Label footerLeftLabel;
        /// <summary>
        /// The toolbar buttons alternate with separators, so toolbar order comes from the order in
        /// which items are added to mainToolStrip, not from the field order.
        /// </summary>
        private ToolStrip mainToolStrip;
        private ToolStripButton loadButton;
        private ToolStripSeparator toolSeparator1;
        private ToolStripButton exportOptionsButton;
        private ToolStripSeparator toolSeparator2;
        private ToolStripButton exportButton;
        private ToolStripSeparator toolSeparator3;
        private ToolStripButton office365Button;
        private ToolStripSeparator toolSeparator4;
        private ToolStripButton activateButton;
        private ToolStripSeparator toolSeparator5;
        private ToolStripButton helpButton;
        private ToolStripSeparator toolSeparator6;
        private ToolStripButton exitButton;
        /// <summary>
        /// The menu items nest: fileMenuItem and helpMenuItem are top-level entries, and the other
        /// items belong under one of them.
        /// </summary>
        private MenuStrip mainMenuStrip;
        private ToolStripMenuItem fileMenuItem;
        private ToolStripMenuItem openMenuItem;
        private ToolStripMenuItem scanMenuItem;
        private ToolStripMenuItem exitMenuItem;
        private ToolStripMenuItem helpMenuItem;
        private ToolStripMenuItem settingsMenuItem;
        private ToolStripMenuItem websiteMenuItem;
        private ToolStripMenuItem activationMenuItem;
        /// <summary>
        /// C# names are case-sensitive, so ActivateMenuItem and activationMenuItem are two separate
        /// fields. Assigning or wiring one of them has no effect on the other.
        /// </summary>
        private ToolStripMenuItem ActivateMenuItem;
        #endregion
        #region '' 現在のパス ''
        /// <summary>
        /// 現在のパス
        /// </summary>
        private string currentPath;
        #endregion
        #region '' ソフトウェア状態 ''
        /// <summary>
        /// ソフトウェア状態
        /// </summary>
        private string SoftwareStatus;
        #endregion
        #region '' ライセンス種別 ''
        /// <summary>
        /// ライセンス種別
        /// </summary>
        private string licenseType;
        #endregion
        #region '' 一時テキスト ''
        /// <summary>
        /// 一時テキスト
        /// </summary>
        private string tempText;
        #endregion
        #region '' 所有者名 ''
        /// <summary>
        /// 所有者名
        /// </summary>
        private string OwnerName;
        #endregion
        #region '' レジストリ値 ''
        /// <summary>
        /// レジストリ値
        /// </summary>
        private string registryValue;
        #endregion
        #region '' セッション ''
        /// <summary>
        /// セッション
        /// </summary>
        private NotesSession notesSession = null;
        #endregion
        #region '' データベース ''
        /// <summary>
        /// データベース
        /// </summary>
        private NotesDatabase database = null;
        #endregion
        #region '' フォルダーリストコレクション ''
        /// <summary>
        /// フォルダーリストコレクション
        /// </summary>
        private ListOfFolder DefaultFolders = null;
        #endregion
        #region '' フォルダーリストコレクション ''
        /// <summary>
        /// フォルダーリストコレクション
        /// </summary>
        private ListOfFolder SystemFolders = null;
        #endregion
        #region '' フォルダーリストコレクション ''
        /// <summary>
        /// フォルダーリストコレクション
        /// </summary>
        private ListOfFolder UserFolders = null;
        #endregion
        #region '' リンクファイル情報 ''
        /// <summary>
        /// リンクファイル情報
        /// </summary>
        private List<MailLinkList> mailLinks = null;
        #endregion
        #region '' フォルダーリスト ''
        /// <summary>
        /// フォルダーリスト
        /// </summary>
        private FolderList currentFolder = null;
        #endregion
        #region '' リンクファイル（１ファイル分） ''
        /// <summary>
        /// リンクファイル（１ファイル分）
        /// </summary>
        private MailLinkList currentLink = null;
        #endregion
        #region '' エクスポートオプション''
        /// <summary>
        /// エクスポートオプション
        /// </summary>
        private ExportOptions exportSettings = null;
        #endregion
        #region '' アクティベーションフォーム ''
        /// <summary>
        /// アクティベーションフォーム
        /// </summary>
        private ActivationForm activationDialog = null;
        #endregion
        #region '' スレッド ''
        /// <summary>
        /// スレッド
        /// </summary>
        private Thread loadThread = null;
        #endregion
        #region '' アイテムクラス ''
        /// <summary>
        /// アイテムクラス
        /// </summary>
        private string itemClass = "";
        #endregion
        #region '' 添付ファイルフォルダー ''
        /// <summary>
        /// 添付ファイルフォルダー
        /// </summary>
        private string attachmentFolder = "";
        #endregion
        #region '' イメージコントローラー ''
        /// <summary>
        /// イメージコントローラー
        /// </summary>
        private ImageList smallImages = null;
        #endregion
        #region '' イメージコントローラー ''
        /// <summary>
        /// イメージコントローラー
        /// </summary>
        private ImageList largeImages = null;
        #endregion
        #region '' アイコンリスト管理オブジェクト ''
        /// <summary>
        /// アイコンリスト管理オブジェクト
        /// </summary>
        private IconListManager iconManager = null;
        #endregion
        #region '' 初期設定オブジェクト ''
        /// <summary>
        /// 初期設定オブジェクト
        /// </summary>
        private InitSetting InitialSettings = null;
        #endregion
        #region '' ライセンスオブジェクト ''
        /// <summary>
        /// ライセンスオブジェクト
        /// </summary>
        public Lisense License = null;
        #endregion
        #region '' 設定値 ''
        /// <summary>
        /// 設定値
        /// </summary>
        private string configValue = "";
        #endregion
        #region '' レジストリキーのパス ''
        /// <summary>
        /// レジストリキーのパス
        /// </summary>
        private string registryKeyPath = "";
        #endregion

        #region '''' イベントハンドライベントオブジェクト
        /// <summary>
        /// エクスポートフォームクローズ時のイベントハンドラー
        /// </summary>
        private static FormClosedEventHandler exportFormClosed;
        /// <summary>
        /// Office 365 フォームクローズ時のイベントハンドラー
        /// </summary>
        private static FormClosedEventHandler office365FormClosed;
        /// <summary>
        /// エクスポートオプション用イベントハンドラー
        /// </summary>
        private static FormClosedEventHandler ExportClosedHandler;
        #endregion
        #endregion
        #region ''' Constructor '''
        #region '''' フォームのデストラクタ ''''
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, Dispose is running from the finalizer, where managed
            // objects must not be touched, so only the base class runs. components stays null when
            // nothing was ever added to it, and this check prevents a NullReferenceException.
            if (disposing && (components != null))
            {
                // Disposing the container disposes each component that was added to it. Components
                // that were never added are left untouched.
                components.Dispose();
            }
            // The base Form must run last. It destroys the window handle and disposes the child
            // controls, and skipping it would leak the handle and every control under the form.
            base.Dispose(disposing);
        }
        #endregion
        #endregion
    }
}
