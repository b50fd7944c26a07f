/*
 * Drives a folder-based music player window. It scans a chosen root folder recursively into a
 * checkable tree and a flat list of paths, builds a play order from that list (shuffled if asked),
 * and plays each checked folder's files one at a time through the CAyameCLR wrapper. Form1_Load
 * restores window geometry, saved roots and options from setting.ini, and frmMain_FormClosing
 * writes the same fields back in the same order. m_nFolderIndex and m_nFileNumber form a shared
 * cursor into m_aPlayList: the Next button, list double-clicks and the timer move it, then call
 * PlayNextMusic. Unchecked folders per root are saved to list\folderlist_N.list by
 * WriteFolderStatus and reapplied by SearchDirectory.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using AyameCLR;

namespace MuBockn
{
    /// <summary>
    /// メインフォーム
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// Ayame
        /// </summary>
        private CAyameCLR m_Ayame;

        /// <summary>
        /// AyameInstance
        /// </summary>
        private IntPtr m_AyameInstance;

        /// <summary>
        /// フォルダリスト
        /// </summary>
        private ArrayList m_aDirectory;

        /// <summary>
        /// プレイリスト
        /// </summary>
        private ArrayList m_aPlayList;

        /// <summary>
        /// 現在のフォルダ番号
        /// </summary>
        private int m_nFolderIndex;

        /// <summary>
        /// ファイル番号
        /// </summary>
        private int m_nFileNumber;

        /// <summary>
        /// 選択されているルートパス番号
        /// </summary>
        private int m_nNowSelRootPath;

        /// <summary>
        /// プレイリストが変更されたかどうかの判定フラグ
        /// </summary>
        private bool m_bChangePlayList;

        /// <summary>
        /// 演奏しているかどうかの判定フラグ
        /// </summary>
        private bool m_bPlay;

        /// <summary>
        /// ウィンドウの位置情報
        /// </summary>
        private Point m_nowPos;

        /// <summary>
        /// ウィンドウのサイズ情報
        /// </summary>
        private Size m_nowSize;

        /// <summary>
        /// フォルダ表示かプレイリスト表示か
        /// </summary>
        private bool m_nowView;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmMain()
        {
            // All runtime state is set up in Form1_Load, not here.
            InitializeComponent();
        }

        /// <summary>
        /// フォームロードイベント
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // 変数の初期化
            int rootPathIndex = -1;

            // -1 means no root has been scanned yet, so WriteFolderStatus writes nothing until
            // SelectRootPath records a real index.
            m_nNowSelRootPath = -1;
            m_bChangePlayList = false;
            lbFileName.Text = "";
            lbTitle.Text = "";
            cbRootPath.Text = Directory.GetCurrentDirectory();
            // The "list" folder is relative to the current directory and holds one
            // unchecked-folder file per root index. CreateDirectory does nothing if it already
            // exists.
            Directory.CreateDirectory("list");
            m_nowPos.X = 0;
            m_nowPos.Y = 0;
            m_nowView = false;

            // ファイルから初期状態を読みだす。指定されたサイズ、表示位置は一応有効範囲かどうかチェックをした後、反映する
            try
            {
                // Lines are read in a fixed order. A missing line or a bad number throws into the
                // catch below. Values applied before the failure stay in place, and the rest keep
                // their defaults.
                using (StreamReader sin = new StreamReader("setting.ini"))
                {
                    string line;

                    line = sin.ReadLine();
                    m_nowPos.X = int.Parse(line);
                    line = sin.ReadLine();
                    m_nowPos.Y = int.Parse(line);
                    line = sin.ReadLine();
                    m_nowSize.Width = int.Parse(line);
                    line = sin.ReadLine();
                    m_nowSize.Height = int.Parse(line);
                    // Only a lower bound is enforced. For example, a saved width of 200 becomes
                    // the MinimumSize width of 380.
                    m_nowSize.Width = m_nowSize.Width < MinimumSize.Width ? MinimumSize.Width : m_nowSize.Width;
                    m_nowSize.Height = m_nowSize.Height < MinimumSize.Height ? MinimumSize.Height : m_nowSize.Height;
                    Location = m_nowPos;
                    Size = m_nowSize;

                    line = sin.ReadLine();
                    // The number of saved root paths. Exactly that many path lines follow.
                    int count = int.Parse(line);
                    for (int i=0; i<count; i++)
                    {
                        line = sin.ReadLine();
                        cbRootPath.Items.Add(line);
                    }
                    line = sin.ReadLine();
                    // The saved selection is held here and applied only after the DLL has loaded,
                    // because selecting it starts a directory scan.
                    rootPathIndex = int.Parse(line);
                    line = sin.ReadLine();
                    if (line.Equals("True"))
                    {
                        cbFolderRandom.Checked = true;
                    }
                    line = sin.ReadLine();
                    if (line.Equals("True"))
                    {
                        cbLoop.Checked = true;
                    }
                    line = sin.ReadLine();
                    if (line.Equals("True"))
                    {
                        cbStart.Checked = true;
                    }
                    line = sin.ReadLine();
                    // The TrackBar accepts 0 to 100. Any other value throws, which skips the
                    // window-state line below.
                    tbVolume.Value = int.Parse(line);
                    line = sin.ReadLine();
                    // 1 means minimized, 2 means maximized, and anything else means normal. These
                    // match the codes written in frmMain_FormClosing.
                    int state = int.Parse(line);
                    if (state == 1)
                    {
                        WindowState = FormWindowState.Minimized;
                    } 
                    else if (state==2)
                    {
                        WindowState = FormWindowState.Maximized;
                    }
                    else
                    {
                        WindowState = FormWindowState.Normal;
                    }
                }
            }
            catch(Exception)
            {
                // ファイルが無いか何かした時はデフォルト値が用いられる
            }
            // The form is shown before LoadDLL. MainWindowHandle is only non-zero for a visible
            // main window.
            Show();

            // 変数の初期化
            m_bPlay  = false;

            // 配列の初期化
            m_aDirectory = new ArrayList();
            // Both lists must exist before SelectedIndex is set below. That assignment fires
            // SelectedIndexChanged, which runs SearchDirectory on m_aDirectory.
            m_aPlayList = new ArrayList();

            // AyameDLLの初期化
            m_Ayame = new CAyameCLR();

            // If the DLL fails to load, the form closes at once. The resize, the root selection
            // and the autoplay steps are skipped.
            if (m_Ayame.LoadDLL(Process.GetCurrentProcess().MainWindowHandle, "ayame.dll") == false)
            {
                Close();
                return;
            }

            // リサイズ
            frmMainResize();

            // ルートフォルダ読み込み
            cbRootPath.SelectedIndex = rootPathIndex;

            // 起動時の自動再生
            if ( cbStart.Checked ) { Play(); }
        }

        /// <summary>
        /// ルートパスを決める
        /// </summary>
        private void btnSelFolder_Click(object sender, EventArgs e)
        {
            // ダイアログの設定
            fbdFolder.Description = "ルートフォルダを指定してください";
            fbdFolder.ShowNewFolderButton = false;

            // ダイアログ表示
            if (fbdFolder.ShowDialog(this) == DialogResult.OK)
            {
                // A new path is appended, so the existing root indices, and their folderlist file
                // names, stay the same. Either branch changes the selected index, which triggers
                // SelectRootPath. Re-choosing the path that is already selected changes nothing
                // and starts no rescan.
                cbRootPath.Text = fbdFolder.SelectedPath;
                int pos = cbRootPath.Items.IndexOf(fbdFolder.SelectedPath);
                if (pos == -1)
                {
                    cbRootPath.Items.Add(fbdFolder.SelectedPath);
                    cbRootPath.SelectedIndex = cbRootPath.Items.Count - 1;
                }
                else
                {
                    cbRootPath.SelectedIndex = pos;
                }
            }
        }

        /// <summary>
        /// 再検索
        /// </summary>
        private void btnResearch_Click(object sender, EventArgs e)
        {
            // Rebuilds the tree and the flat list for the root that is currently selected.
            SearchDirectory();
        }

        /// <summary>
        /// ディレクトリを再帰的に検索してツリーに追加する
        /// </summary>
        private void SearchDirectory()
        {
            // コントロールは使わせない
            Enabled = false;

            // 同期
            m_aDirectory.Clear();
            // The root node's key is its full path, like every child's key, so Nodes.Find with a
            // path string can locate any folder. Image 0 is used normally and image 1 when the
            // node is selected.
            treeView1.Nodes.Clear();
            TreeNode top = treeView1.Nodes.Add(cbRootPath.Text, cbRootPath.Text, 0, 1);
            treeView1.ImageList = this.imageList1;
            top.Checked = true;

            // 指定したフォルダをチェック
            DirectoryInfo info = new DirectoryInfo(cbRootPath.Text);
            // If the root is missing, only the root node remains and m_aDirectory stays empty.
            // Play then does nothing.
            if (info.Exists==false)
            {
                MessageBox.Show(this, "ディレクトリが存在しません。", "更新エラー");
                Enabled = true;
                return;
            }

            // メッセージを出す
            frmMessage fm = new frmMessage();
            fm.SetMessageString("ただ今フォルダを検索しています...");
            fm.StartPosition = FormStartPosition.Manual;
            // Centres the message box over this form. For example, Left 100, Width 380 and a box
            // 200 wide give 100 + 90 = 190.
            fm.Left = Left + ( Width - fm.Width ) / 2;
            fm.Top = Top + ( Height - fm.Height ) / 2;
            fm.Owner = this;
            fm.Show();

            // ルートパスの子供から走査する   
            m_aDirectory.Add(cbRootPath.Text);
            // The root comes first, followed by every subfolder in depth-first pre-order. This is
            // the unshuffled play order.
            SearchDirectory_sub(cbRootPath.Text, this.m_aDirectory, treeView1.Nodes[0]);
            // Everything is expanded so that later user checks cascade: treeView1_AfterCheck only
            // copies a check to the children of an expanded node.
            treeView1.ExpandAll();

            // ファイルに書かれている情報から、表示、非表示を決定する
            try
            {
                // The file name comes from the combo index. For example, index 2 gives
                // list\folderlist_2.list. Each line is the full-path key of one unchecked folder.
                string filename = "list\\folderlist_" + cbRootPath.SelectedIndex.ToString() + ".list";
                using (StreamReader sr = new StreamReader(filename))
                {
                    string line;
                    while ((line = sr.ReadLine())!=null)
                    {
                        TreeNode[] nodes = treeView1.Nodes.Find(line, true);
                        // Controls are disabled here, so unchecking does not cascade, and each
                        // saved folder is restored on its own. AfterCheck still sets
                        // m_bChangePlayList, so the next WriteFolderStatus rewrites the file.
                        if ( nodes.Length > 0) { nodes[0].Checked = false; }
                    }
                }
            }
            catch (Exception) { }

            // コントロール使わせる
            Enabled = true;
            fm.Dispose();
        }

        /// <summary>
        /// ディレクトリを再帰的に検索してツリーに追加する(サブルーチン)
        /// </summary>
        /// <param name="startDir">検索開始位置</param>
        /// <param name="array">フィルタパス格納用</param>
        /// <param name="node">追加対象のノード</param>
        private void SearchDirectory_sub(string startDir, ArrayList array, TreeNode node)
        {
            // 指定したフォルダをチェック
            DirectoryInfo info = new DirectoryInfo(startDir);
            // This also catches a subfolder that vanished between being listed and being visited.
            if (info.Exists == false)
            {
                MessageBox.Show(this, "ディレクトリが存在しません。", "更新エラー");
                return;
            }

            // サブルート検索 (読めないフォルダは、子フォルダが無いものとして扱う)
            DirectoryInfo[] subinfos;
            // Only access-denied errors are absorbed. Other exceptions from GetDirectories
            // propagate to the caller.
            try { subinfos = info.GetDirectories(); }
            catch (UnauthorizedAccessException) { return; }
            foreach (DirectoryInfo subinfo in subinfos)
            {
                // 配列に保存
                array.Add(subinfo.FullName);

                // ノードに追加
                TreeNode tn = node.Nodes.Add(subinfo.FullName, subinfo.Name, 0, 1);
                // This fires AfterCheck. The form is disabled during the scan, so the handler only
                // marks the playlist as changed.
                tn.Checked = true;

                // 再帰的に呼び出す
                SearchDirectory_sub(subinfo.FullName, array, tn);

                // 溜まったイベントを処理する
                Application.DoEvents();
            }
        }

        /// <summary>
        /// 再生ボタンイベント
        /// </summary>
        private void btnPlay_Click(object sender, EventArgs e)
        {
            // The same button acts as a stop button while playing.
            if (m_bPlay)
            {
                // インスタンスの解放
                m_Ayame.Release(m_AyameInstance);
                // A zero handle makes timer1_Tick do nothing until the next track starts.
                m_AyameInstance = IntPtr.Zero;

                // タイマー停止
                timer1.Enabled = false;

                // 停止フラグ設定
                m_bPlay = false;

                // 変更ボタンを活性
                btnResearch.Enabled = true;
                // Changing the root is allowed again only once playback has stopped.
                btnSelFolder.Enabled = true;

                cbRootPath.Enabled = true;

                // ボタンの文字変更
                btnPlay.Text = "再生";
            }
            else
            {
                Play();
            }
        }

        /// <summary>
        /// 演奏を開始する
        /// </summary>
        private void Play()
        {
            // ディレクトリの準備
            m_nFolderIndex = 0;
            // The cursor is set to the first file of the first playlist entry.
            m_nFileNumber = 0;

            // With no scanned folders nothing happens, and the button keeps its play caption.
            if ( m_aDirectory.Count > m_nFolderIndex)
            {

                // シャッフルの為の準備
                m_aPlayList.Clear();
                // The playlist is a separate shallow copy, so shuffling never reorders
                // m_aDirectory or the tree.
                m_aPlayList = (ArrayList)m_aDirectory.Clone();

                // シャッフルする場合
                if (cbFolderRandom.Checked)
                {
                    ShufflePlaylist();
                }

                // 始めのプレイリストの表示
                lbPlayList.Items.Clear();
                // Each lbPlayList row index equals the m_aPlayList index. PlayNextMusic and
                // lbPlayList_DoubleClick rely on that.
                lbPlayList.BeginUpdate();
                foreach (string now in m_aPlayList)
                {
                    // 表示
                    lbPlayList.Items.Add(now);
                }
                lbPlayList.EndUpdate();

                // 演奏に行く
                PlayNextMusic();
            }
        }

        /// <summary>
        /// 次の曲に遷移する
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            // This is ignored while stopped. Moving past the last file makes PlayNextMusic go on
            // to the next folder with file 0.
            if (m_bPlay)
            {
                // ファイル進める
                m_nFileNumber++;
                PlayNextMusic();
            }
        }

        /// <summary>
        /// 音量調整ボタンスクロールイベント
        /// </summary>
        private void tbVolume_Scroll(object sender, EventArgs e)
        {
            // The TrackBar value, 0 to 100, is passed straight to the library for the current
            // instance.
            m_Ayame.SetVolume(m_AyameInstance, tbVolume.Value);
        }

        /// <summary>
        /// 表示フォーマット変更ボタン
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            m_nowView = !m_nowView;
            // The tree and the playlist occupy the same panel position, so only one is shown. The
            // button caption names the current view.
            treeView1.Visible = !m_nowView;
            lbPlayList.Visible = m_nowView;
            button1.Text = !m_nowView ? "Directory" : "PlayList";
        }

        /// <summary>
        /// 再生状態チェックタイマー
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The handle is zero while stopped and while PlayNextMusic is between tracks.
            if (m_AyameInstance != IntPtr.Zero)
            {
                // 特定の拡張子の時はデコーダが DLL 内に無いので、そのような場合は、
                // 次の曲に行くようにしておく。
                if (m_Ayame.IsNotDecoder(m_AyameInstance) == true)
                {
                    // 次の曲へ行く
                    m_nFileNumber++;
                    PlayNextMusic();
                } 
                else if (m_Ayame.IsPlay(m_AyameInstance) == false)
                {

                    // 演奏が、曲の最後まで行ったので、次の曲に行くようにしてみる
                    m_nFileNumber++;
                    PlayNextMusic();

                } 
                else
                {
                    // 再生時間の取得
                    uint allSample = m_Ayame.GetTotalSample(m_AyameInstance);
                    // A zero total would divide by zero, so it is shown as 0%.
                    if ( allSample != 0 ) 
                    {
                        uint playSample = m_Ayame.GetPlayingPoint(m_AyameInstance);
                        // Widening to ulong keeps playSample * 100 from overflowing uint. For
                        // example, 50,000,000 of 100,000,000 samples gives 5,000,000,000 /
                        // 100,000,000 = 50%.
                        lbTitle.Text = "Playing " + ((ulong)playSample * 100 / allSample) + "%";
                    } 
                    else
                    {
                        lbTitle.Text = "Playing 0%";
                    }
                }
            }
        }

        /// <summary>
        /// 再生ポインタを次の曲に進める(音も止められる)
        /// </summary>
        private void PlayNextMusic()
        {
            // Ayameの解放
            m_Ayame.Uninitialize();
            // Every track change resets the library and clears the handle first, so timer ticks
            // ignore the old track while the next file is searched for.
            m_AyameInstance = IntPtr.Zero;
            m_Ayame.Initialize();

            string[] files;

            // Allows one wrap-around per call. If the rescanned list still yields no playable
            // folder, the second pass past the end stops playback instead of looping forever.
            bool retryFlag = false;
            // 次のファイルを取得する
            while(true)
            {
                // インデックスを次のフォルダに進める
                if (m_aPlayList.Count <= m_nFolderIndex)
                {
                    // ループ指定されていたら、初めのファイルから再生する
                    if ( cbLoop.Checked && retryFlag == false )
                    {
                        // 始めに戻す
                        m_nFolderIndex = 0;

                        // フォルダチェックの状態を保存する
                        WriteFolderStatus();

                        // ディレクトリの再検索をする
                        SearchDirectory();

                        // 新しいフォルダリストからプレイリストを作り直し、ランダム指定ならシャッフル
                        m_aPlayList = (ArrayList)m_aDirectory.Clone();
                        // The check state was saved before the rescan, which rebuilds the tree
                        // from disk and the saved file. The playlist is then rebuilt from the
                        // fresh m_aDirectory and reshuffled if random order is on.
                        if (cbFolderRandom.Checked) { ShufflePlaylist(); }

                        // プレイリスト再表示
                        lbPlayList.Items.Clear();
                        lbPlayList.BeginUpdate();
                        foreach (string now in m_aPlayList)
                        {
                            lbPlayList.Items.Add(now);
                        }
                        lbPlayList.EndUpdate();

                        // retry有効
                        retryFlag = true;

                    } 
                    else
                    {
                        // ファイルを全部再生した(*´Д｀)=3
                        // 状態を戻す
                        timer1.Enabled = false;
                        // Same end state as the stop button. There is no Release call, because the
                        // handle was already cleared above.
                        m_bPlay = false;
                        btnResearch.Enabled = true;
                        btnSelFolder.Enabled = true;
                        cbRootPath.Enabled = true;
                        btnPlay.Text = "再生";
                        return;
                    }
                }
                // チェックされているフォルダのファイルを取得する
                files = null;
                // A folder is skipped when its node is missing or unchecked, because files stays
                // null.
                TreeNode[] nodes = treeView1.Nodes.Find((string)m_aPlayList[m_nFolderIndex], true);
                if ( nodes.Length > 0 && nodes[0].Checked )
                {
                    try {
                        // Every file in the folder is listed, whatever its extension. Files with
                        // no decoder are skipped later by timer1_Tick. A folder that cannot be
                        // read is skipped.
                        files= Directory.GetFiles((string)m_aPlayList[m_nFolderIndex]);
                    } catch (Exception) { }
                }
                // For example, a folder with 3 files and m_nFileNumber 3, after Next on the last
                // file, moves to the next folder at file 0.
                if (files == null || files.Length <= m_nFileNumber)
                {
                    // ファイルがみつからないので、次のフォルダに行く
                    m_nFolderIndex++;
                    m_nFileNumber = 0;
                }
                else
                {
                    // 演奏できるぽ
                    break;
                }

                // 溜まったイベントを処理する
                Application.DoEvents();
            }

            // 現在の場所をハイライト
            lbPlayList.SelectedIndex = m_nFolderIndex;
            // The playlist row and the tree node both follow the folder now playing.
            treeView1.SelectedNode = treeView1.Nodes.Find((string)m_aPlayList[m_nFolderIndex], true)[0];

            // 演奏中のファイルリストを表示
            lbFiles.Items.Clear();
            lbFiles.BeginUpdate();
            foreach (string filename in files)
            {
                // Only the part after the last backslash is shown, so C:\Music\a\01.mp3 is listed
                // as 01.mp3.
                lbFiles.Items.Add(filename.Substring(filename.LastIndexOf('\\') + 1));
            }
            lbFiles.EndUpdate();

            // 現在の場所をハイライト
            lbFiles.SelectedIndex = m_nFileNumber;

            // 次の音を流す
            lbFileName.Text = files[m_nFileNumber].Substring(cbRootPath.Text.Length);
            // Volume is set again after Play because a new instance is created for every track.
            m_AyameInstance = m_Ayame.CreateInstanceFromFile(files[m_nFileNumber], 0, 0, true);
            m_Ayame.Play(m_AyameInstance, 0, 0);

            // 音量を変更する
            m_Ayame.SetVolume(m_AyameInstance, tbVolume.Value);

            // タイマーをセット
            timer1.Enabled = true;

            // 演奏中に切り替える
            m_bPlay = true;

            // 変更ボタンを非活性
            btnResearch.Enabled = false;
            // These stay disabled during playback, so the tree searched by path is not rebuilt
            // under the running playlist. The loop rescan above is the only exception.
            btnSelFolder.Enabled = false;
            cbRootPath.Enabled = false;

            // ボタンの文字
            btnPlay.Text = "停止";

        }

        /// <summary>
        /// プレイリスト位置移動
        /// </summary>
        private void lbPlayList_DoubleClick(object sender, EventArgs e)
        {
            if ( m_bPlay )
            {
                // プレイリストの位置変更
                m_nFolderIndex = lbPlayList.SelectedIndex;
                // Jumps to the first file of the chosen playlist entry. Unchecked or empty folders
                // after it are skipped as usual.
                m_nFileNumber = 0;
                PlayNextMusic();
            }
        }

        /// <summary>
        /// ファイル位置変更
        /// </summary>
        private void lbFiles_DoubleClick(object sender, EventArgs e)
        {
            if( m_bPlay ) 
            {
                // ファイルの位置変更
                m_nFileNumber = lbFiles.SelectedIndex;
                // The index refers to the file list of the folder now playing, which PlayNextMusic
                // lists again in the same order.
                PlayNextMusic();
            }
        }

        /// <summary>
        /// リサイズイベント 
        /// </summary>
        private void frmMain_Resize(object sender, EventArgs e)
        {
            // Keeps the combo width and the remembered size in step with the window.
            frmMainResize();
        }

        /// <summary>
        /// スプリッターを動かした時のイベント 
        /// </summary>
        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Uses the same width update and size record as a window resize.
            frmMainResize();
        }

        /// <summary>
        /// リサイズ
        /// </summary>
        private void frmMainResize()
        {
            // [最大化] [最小化] 以外の状態の時は、コンポーネントの幅を合わせてサイズを記録する
            if (WindowState == FormWindowState.Normal)
            {
                // For example, a window 380 wide gives a 250-wide combo. Size is saved only in the
                // normal state, so a maximized size is never saved as the restore size.
                this.cbRootPath.Width = this.Width - 130;
                m_nowSize = Size;
            }
        }

        /// <summary>
        /// 移動イベント
        /// </summary>
        private void frmMain_Move(object sender, EventArgs e)
        {
            // [最大化] [最小化] 以外の状態の時は、位置を記録する
            if (WindowState == FormWindowState.Normal)
            {
                // Minimized or maximized coordinates are not recorded, so the last normal position
                // is what gets saved.
                m_nowPos = Location;
            }
        }

        /// <summary>
        /// ディレクトリリストのチェックを入れた時の処理
        /// </summary>
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // The cascade only happens while the form is enabled (not during scans), and only into
            // expanded nodes. Each child's AfterCheck continues the cascade down its own expanded
            // subtree.
            if (Enabled == true && e.Node.IsExpanded == true)
            {
                //　子ノードも同じようにチェック状態にする
                foreach (TreeNode node in e.Node.Nodes)
                {
                    node.Checked = e.Node.Checked;
                }
            }

            // Any check change marks the folder status as needing a save.
            m_bChangePlayList = true;
        }

        /// <summary>
        /// 終了時の状態の保存
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // フォルダリストの状態を保存する
            WriteFolderStatus();

            // 自分自身の状態の保存
            using (StreamWriter writer = new StreamWriter("setting.ini"))
            {
                // The write order must match the read order in Form1_Load. Booleans are written as
                // "True" or "False", which is what the load compares against.
                writer.WriteLine(m_nowPos.X);
                writer.WriteLine(m_nowPos.Y);
                writer.WriteLine(m_nowSize.Width);
                writer.WriteLine(m_nowSize.Height);
                writer.WriteLine(cbRootPath.Items.Count);
                for (int i = 0; i < cbRootPath.Items.Count; i++)
                {
                    writer.WriteLine(cbRootPath.Items[i].ToString());
                }
                // -1 is written when nothing is selected, and it restores to no selection.
                writer.WriteLine(cbRootPath.SelectedIndex);
                writer.WriteLine(cbFolderRandom.Checked);
                writer.WriteLine(cbLoop.Checked);
                writer.WriteLine(cbStart.Checked);
                writer.WriteLine(tbVolume.Value);
                // Window-state codes: 1 for minimized, 2 for maximized, 0 otherwise.
                if(WindowState == FormWindowState.Minimized)
                {
                    writer.WriteLine("1");
                }
                else if(WindowState == FormWindowState.Maximized)
                {
                    writer.WriteLine("2");
                }
                else
                {
                    writer.WriteLine("0");
                }
            }
        }

        /// <summary>
        /// Versionボタンを押した時
        /// </summary>
        private void btnVersion_Click(object sender, EventArgs e)
        {
            // Shown modally, so the main form waits until it is closed.
            frmVersion f = new frmVersion();
            f.ShowDialog();
        }

        /// <summary>
        /// フォルダを選択した時
        /// </summary>
        private void cbRootPath_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectRootPath first writes the outgoing root's unchecked folders under the old
            // index, then records the new index and rescans.
            SelectRootPath();
        }

        /// <summary>
        /// ルートパスを選択した時
        /// </summary>
        private void SelectRootPath()
        {
            // フォルダの状態をファイルに書く
            WriteFolderStatus();

            // 選択されたルートパスの番号を確認
            m_nNowSelRootPath = cbRootPath.SelectedIndex;

            // 今使うプレイリストを検索する
            SearchDirectory();

        }

        /// <summary>
        /// プレイリストの状態をファイルに保存する
        /// </summary>
        private void WriteFolderStatus()
        {
            // 何かが変更されていなかったなら情報保存してあげない
            if (m_bChangePlayList == false || m_nNowSelRootPath == -1) { return; }

            // 選択されたルートパスの番号でファイル名を作る
            // その番号ファイルに書き込みをする
            try
            {
                // Uses m_nNowSelRootPath, the root the tree was built for, rather than the combo's
                // current index.
                string filename = "list\\folderlist_" + m_nNowSelRootPath + ".list";
                using (StreamWriter sw = new StreamWriter(filename))
                {
                    // 再帰的書き込み
                    WriteFolderStatus_sub(treeView1.Nodes, sw);
                }
            }
            catch (Exception) { }

            // The flag is cleared even if the write failed inside the try.
            m_bChangePlayList = false;
        }

        /// <summary>
        /// プレイリストの状態をファイルに保存する(サブルーチン)
        /// </summary>
        private void WriteFolderStatus_sub(TreeNodeCollection nodes, StreamWriter sout)
        {
            // ディレクトリの表示非表示を書き込む(非表示のみ)
            foreach (TreeNode node in nodes)
            {
                if (node.Checked == false)
                {
                    // Only unchecked folders are written, by their full-path key. Everything
                    // absent is treated as checked when loaded.
                    sout.WriteLine(node.Name);
                }
                // Recursion reaches all descendants, including those under unchecked parents, so
                // each one keeps its own state.
                WriteFolderStatus_sub(node.Nodes, sout);
            }
        }

        /// <summary>
        /// プレイリストをシャッフルする(サブルーチン)
        /// </summary>
        private void ShufflePlaylist()
        {
            Random rand = new Random();
            // Makes 2 × Count random swap attempts, so 5 entries get 10 attempts. Pairs with the
            // same index are skipped. An empty list runs no iterations, and a single entry never
            // swaps.
            for (int i = 0; i < (m_aPlayList.Count * 2); i++)
            {
                int p1 = rand.Next(m_aPlayList.Count);
                int p2 = rand.Next(m_aPlayList.Count);
                if (p1 != p2)
                {
                    string temp = (string)m_aPlayList[p1];
                    m_aPlayList[p1] = m_aPlayList[p2];
                    m_aPlayList[p2] = temp;
                }
            }
        }
    }
}
