using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace MuBockn.Tests
{
    /// <summary>
    /// メインフォームの各機能を、利用者と同じ操作で確かめるテスト
    /// </summary>
    public class FrmMainTests : IDisposable
    {
        /// <summary>
        /// The current directory is process-wide, so Dispose puts this one back after the test
        /// changes it.
        /// </summary>
        private readonly string m_OldDir = Directory.GetCurrentDirectory();

        /// <summary>
        /// Each test instance gets a fresh GUID-named folder, so files from one test never reach
        /// another.
        /// </summary>
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "mubockn-" + Guid.NewGuid().ToString("N"));

        private readonly TextWriter m_OldOut = Console.Out;

        private frmMain m_Form;

        /// <summary>
        /// 作業フォルダを作り、カレントディレクトリにする
        /// </summary>
        public FrmMainTests()
        {
            Directory.CreateDirectory(m_Dir);
            // setting.ini and the list folder are read and written relative to the current
            // directory, so each test starts with neither.
            Directory.SetCurrentDirectory(m_Dir);
        }

        /// <summary>
        /// フォームを捨て、作業フォルダを消す
        /// </summary>
        public void Dispose()
        {
            if (m_Form != null) { m_Form.Dispose(); }
            Console.SetOut(m_OldOut);
            Directory.SetCurrentDirectory(m_OldDir);
            // This fails if a folder inside is still unreadable, which is why the locked folder
            // gets its permissions back in a finally block.
            Directory.Delete(m_Dir, true);
        }

        /// <summary>
        /// 作業フォルダの下にファイルを作る (.wav は 1000 Hz 8 ビットの PCM、それ以外はテキスト)
        /// </summary>
        private string Make(string path, int samples = 3000)
        {
            path = Path.Combine(m_Dir, path);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                // Four bytes of text fail the stub's RIFF check, so such files load with no
                // decoder.
                if (!path.EndsWith(".wav")) { w.Write(Encoding.ASCII.GetBytes("text")); return path; }
                // RIFF ヘッダ、fmt チャンク (PCM、1 チャンネル、1000 Hz、1 バイト/サンプル)、data チャンク
                w.Write(Encoding.ASCII.GetBytes("RIFF"));
                // The RIFF size counts everything after this field: "WAVE" 4 + fmt chunk 24 + data
                // header 8 + samples, e.g. 3000 samples gives 3036.
                w.Write(36 + samples);
                w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16);
                w.Write((short)1);
                w.Write((short)1);
                w.Write(1000);
                // Byte rate is sample rate times block align, 1000 × 1.
                w.Write(1000);
                // Block align 1 makes one data byte one sample, so at 1000 Hz 3000 samples last 3
                // s and 400 last 0.4 s.
                w.Write((short)1);
                w.Write((short)8);
                w.Write(Encoding.ASCII.GetBytes("data"));
                w.Write(samples);
                w.Write(new byte[samples]);
            }
            return path;
        }

        /// <summary>
        /// setting.ini を書く
        /// </summary>
        private static void Ini(int selected, bool random, bool loop, bool start, string volume, params string[] roots)
        {
            // Line order: X, Y, width, height, root count, the roots, then selected root index,
            // random, loop, auto start, volume and a trailing 0; bools are written as True or
            // False.
            List<string> lines = new List<string> { "30", "40", "420", "300", roots.Length.ToString() };
            lines.AddRange(roots);
            lines.AddRange(new[] { selected.ToString(), random.ToString(), loop.ToString(), start.ToString(), volume, "0" });
            File.WriteAllLines("setting.ini", lines);
        }

        /// <summary>
        /// Program と同じようにメインフォームを作って表示する
        /// </summary>
        private void Start()
        {
            m_Form = new frmMain();
            m_Form.Show();
            // Handles the messages queued while showing before the test goes on.
            Application.DoEvents();
        }

        /// <summary>
        /// 名前でコントロールを探す
        /// </summary>
        private T Get<T>(string name) where T : Control
        {
            // Nested controls are searched too; a wrong name throws on the [0] index.
            return (T)m_Form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// 条件が満たされるか時間切れまでイベントを処理する
        /// </summary>
        private static bool Pump(Func<bool> done, int ms = 5000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done())
            {
                // A timeout returns false instead of throwing, so callers that need the condition
                // wrap this in Assert.True; Pump(() => false, 300) is a plain 300 ms wait that
                // keeps the UI running.
                if (sw.ElapsedMilliseconds > ms) { return false; }
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// 公開された発生手段の無いイベントを、コントロール自身の On... メソッドで起こす
        /// </summary>
        private static void Raise(Control control, string method, EventArgs e)
        {
            // The method is looked up by the exact runtime type of e, so EventArgs.Empty matches
            // On...(EventArgs) overloads; no match gives null and the Invoke throws.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }

        /// <summary>
        /// モーダルウィンドウが開いたら操作する
        /// </summary>
        private void OnModal(Action<Form> act)
        {
            // A WinForms timer ticks on the UI thread even inside a modal dialog's message loop,
            // so it can drive the dialog while PerformClick is still blocked; it must be set up
            // before that click.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Picks the most recently opened visible form other than the main one.
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != m_Form && f.Visible);
                if (modal == null) { return; }
                // The timer is disposed before acting, so the action runs once, even if it opens
                // or closes forms.
                timer.Dispose();
                act(modal);
            };
            timer.Start();
        }

        /// <summary>
        /// ルート直下と子フォルダのファイルを、再生される順にルートからの相対パスで返す
        /// </summary>
        private static List<string> PlayOrder(string root)
        {
            // The root's own files come first, then each direct subfolder's files; deeper folders
            // are left out. Paths keep the leading separator, e.g. "/A/1.wav". The order comes
            // from the same unsorted directory calls, so tests never hard-code it.
            return new[] { root }.Concat(Directory.GetDirectories(root)).SelectMany(Directory.GetFiles)
                .Select(f => f.Substring(root.Length)).ToList();
        }

        /// <summary>
        /// テスト中に標準出力へ書かれたもの (スタブの再生と音量の報告)
        /// </summary>
        private static StringWriter CaptureOutput()
        {
            StringWriter output = new StringWriter();
            // Console.Out is process-wide; Dispose puts the old writer back.
            Console.SetOut(output);
            return output;
        }

        /// <summary>
        /// フォルダのアクセス権を変える
        /// </summary>
        [DllImport("libc")]
        private static extern int chmod(string path, int mode);

        /// <summary>
        /// このスレッドがファイルにアクセスする時の利用者を変え、前の利用者を返す
        /// </summary>
        [DllImport("libc")]
        private static extern int setfsuid(int fsuid);

        [Fact]
        public void StartRestoresSettingsAndPlaysTheFirstFile()
        {
            Make("music/1.wav");
            string root = Path.GetDirectoryName(Make("music/2.wav"));
            Ini(0, false, false, true, "40", root);

            Start();

            Assert.Equal(new Point(30, 40), m_Form.Location);
            Assert.Equal(new Size(420, 300), m_Form.Size);
            Assert.True(Get<CheckBox>("cbStart").Checked);
            Assert.False(Get<CheckBox>("cbLoop").Checked);
            Assert.Equal(40, Get<TrackBar>("tbVolume").Value);
            Assert.Equal(root, Get<TreeView>("treeView1").Nodes[0].Text);
            // 停止 (stop) on the button means playback is running.
            Assert.Equal("停止", Get<Button>("btnPlay").Text);
            Assert.Equal(PlayOrder(root)[0], Get<Label>("lbFileName").Text);
        }

        [Fact]
        public void ChoosingARootFolderAddsSelectsAndScansIt()
        {
            string root = Path.GetDirectoryName(Path.GetDirectoryName(Make("music/A/1.wav")));
            Directory.CreateDirectory(Path.Combine(root, "B"));
            Start();
            // This splits on '/', so the test assumes Unix paths; the empty piece before the
            // leading slash is dropped.
            string[] names = root.Split('/').Where(n => n.Length > 0).ToArray();
            OnModal(dialog =>
            {
                TreeView tree = dialog.Controls.OfType<TreeView>().First();
                // Depth 2 lets the first folder name be found up to two levels below the dialog's
                // top node.
                tree.SelectedNode = Seek(tree.Nodes[0], names, 2);
                dialog.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            });

            Get<Button>("btnSelFolder").PerformClick();

            ComboBox roots = Get<ComboBox>("cbRootPath");
            Assert.Equal(new object[] { root }, roots.Items.Cast<object>());
            Assert.Equal(0, roots.SelectedIndex);
            Assert.Equal(new[] { "A", "B" }, Get<TreeView>("treeView1").Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n));
        }

        /// <summary>
        /// フォルダ選択ダイアログのツリーを開いていき、パスの各フォルダ名を順に辿る
        /// </summary>
        private static TreeNode Seek(TreeNode node, string[] names, int depth)
        {
            node.Expand();
            TreeNode next = node.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == names[0]);
            // Once a name matches, depth 0 forces the remaining names to be direct children, one
            // per level.
            TreeNode found = next == null || names.Length == 1 ? next : Seek(next, names.Skip(1).ToArray(), 0);
            if (found != null || depth == 0) { return found; }
            return node.Nodes.Cast<TreeNode>().Select(n => Seek(n, names, depth - 1)).FirstOrDefault(n => n != null);
        }

        [Fact]
        public void SwitchingRootSavesTheOldRootsListAndScansTheNewRoot()
        {
            string folderA = Path.GetDirectoryName(Make("one/A/1.wav"));
            Make("two/C/1.wav");
            Ini(0, false, false, false, "100", Path.Combine(m_Dir, "one"), Path.Combine(m_Dir, "two"));
            Start();

            Get<TreeView>("treeView1").Nodes.Find(folderA, true)[0].Checked = false;
            // Moving to the second root is what writes root 0's unchecked folders to
            // list/folderlist_0.list.
            Get<ComboBox>("cbRootPath").SelectedIndex = 1;

            Assert.Equal(new[] { folderA }, File.ReadAllLines("list/folderlist_0.list"));
            TreeNode top = Get<TreeView>("treeView1").Nodes[0];
            Assert.Equal(Path.Combine(m_Dir, "two"), top.Text);
            Assert.Equal("C", top.Nodes[0].Text);
        }

        [Fact]
        public void RescanFindsNewFoldersRestoresUncheckedOnesAndReportsAMissingRoot()
        {
            string folderA = Path.GetDirectoryName(Make("music/A/1.wav"));
            string root = Path.GetDirectoryName(folderA);
            Ini(0, false, false, false, "100", root);
            Start();
            // B is created after start, so only the rescan can find it; new folders come up
            // checked.
            Directory.CreateDirectory(Path.Combine(root, "B"));
            // Written directly, so the rescan must restore the unchecked state from this file.
            File.WriteAllLines("list/folderlist_0.list", new[] { folderA });

            Get<Button>("btnResearch").PerformClick();

            TreeView tree = Get<TreeView>("treeView1");
            Assert.True(tree.Nodes.Find(Path.Combine(root, "B"), true)[0].Checked);
            Assert.False(tree.Nodes.Find(folderA, true)[0].Checked);

            // 読めないフォルダ (root でも読めないよう、ファイルシステム上の利用者を nobody にして検索する)
            string locked = Path.GetDirectoryName(Make("music/L/1.wav"));
            // Mode 0 removes all permissions, but root ignores them, hence the switch to uid 65534
            // for file access.
            chmod(locked, 0);
            int user = setfsuid(65534);
            try { Get<Button>("btnResearch").PerformClick(); }
            finally { setfsuid(user); chmod(locked, 0x1ed); }
            // The unreadable folder still gets a node, no message form stays open, and the main
            // form is enabled again.
            Assert.NotEmpty(tree.Nodes.Find(locked, true));
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is frmMessage);
            Assert.True(m_Form.Enabled);

            Directory.Delete(root, true);
            string caption = null;
            // Registered before the click, since the click blocks until the error box closes.
            OnModal(box => { caption = box.Text; box.Close(); });
            Get<Button>("btnResearch").PerformClick();

            Assert.Equal("更新エラー", caption);
            Assert.True(m_Form.Enabled);
            Assert.True(Get<Button>("btnResearch").Enabled);
        }

        [Fact]
        public void UncheckingAnExpandedFolderUnchecksItsChildrenAndSkipsTheirFiles()
        {
            string folderA = Path.GetDirectoryName(Make("music/A/1.wav"));
            Make("music/A/X/1.wav");
            Make("music/B/2.wav");
            string root = Path.Combine(m_Dir, "music");
            Ini(0, false, false, false, "100", root);
            Start();

            TreeNode nodeA = Get<TreeView>("treeView1").Nodes.Find(folderA, true)[0];
            nodeA.Checked = false;
            Get<Button>("btnPlay").PerformClick();

            Assert.False(nodeA.Nodes[0].Checked);
            // With A and its child X unchecked and no file in the root, B's file is the first to
            // play.
            Assert.Equal("/B/2.wav", Get<Label>("lbFileName").Text);
        }

        [Fact]
        public void PlayStartsWithTheFirstFileOfTheFirstFolderThatHasFiles()
        {
            Directory.CreateDirectory(Path.Combine(m_Dir, "music/E"));
            string folderF = Path.GetDirectoryName(Make("music/F/1.wav"));
            Make("music/F/2.wav");
            string root = Path.Combine(m_Dir, "music");
            Ini(0, false, false, false, "100", root);
            Start();

            Get<Button>("btnPlay").PerformClick();

            Assert.Equal(Directory.GetFiles(folderF)[0].Substring(root.Length), Get<Label>("lbFileName").Text);
            Assert.Equal(new[] { root }.Concat(Directory.GetDirectories(root)), Get<ListBox>("lbPlayList").Items.Cast<string>());
            Assert.Equal(2, Get<ListBox>("lbFiles").Items.Count);
            Assert.Equal(0, Get<ListBox>("lbFiles").SelectedIndex);
            Assert.Equal("停止", Get<Button>("btnPlay").Text);
            Assert.False(Get<Button>("btnResearch").Enabled || Get<Button>("btnSelFolder").Enabled || Get<ComboBox>("cbRootPath").Enabled);
        }

        [Fact]
        public void StopReleasesTheSoundAndEnablesTheRootControls()
        {
            string root = Path.GetDirectoryName(Make("music/1.wav"));
            Ini(0, false, false, true, "100", root);
            Start();
            Label title = Get<Label>("lbTitle");
            // With auto start on, the title begins with "Playing" once playback progresses.
            Assert.True(Pump(() => title.Text.StartsWith("Playing")));

            Get<Button>("btnPlay").PerformClick();
            // The title taken right after stopping must stay the same for 300 ms, so its updates
            // stopped with the sound.
            string stopped = title.Text;
            Pump(() => false, 300);

            Assert.Equal("再生", Get<Button>("btnPlay").Text);
            Assert.True(Get<Button>("btnResearch").Enabled && Get<Button>("btnSelFolder").Enabled && Get<ComboBox>("cbRootPath").Enabled);
            Assert.Equal(stopped, title.Text);
        }

        [Fact]
        public void NextPlaysTheNextFileAndMovesOnToTheNextFolder()
        {
            Make("music/A/1.wav");
            Make("music/A/2.wav");
            Make("music/B/3.wav");
            List<string> order = PlayOrder(Path.Combine(m_Dir, "music"));
            Ini(0, false, false, true, "100", Path.Combine(m_Dir, "music"));
            Start();
            Label name = Get<Label>("lbFileName");
            Assert.Equal(order[0], name.Text);

            Get<Button>("btnNext").PerformClick();
            Assert.Equal(order[1], name.Text);
            Get<Button>("btnNext").PerformClick();
            Assert.Equal(order[2], name.Text);
        }

        [Fact]
        public void PlaybackFollowsThroughEveryFileSkipsNonSoundFilesAndLoops()
        {
            // 400 samples last 0.4 s in the stub, so the whole list ends well within Pump's 5 s.
            Make("music/A/1.wav", 400);
            Make("music/A/notes.txt");
            Make("music/B/2.wav", 400);
            string root = Path.Combine(m_Dir, "music");
            List<string> order = PlayOrder(root);
            Ini(0, false, false, false, "100", root);
            Start();
            StringWriter output = CaptureOutput();
            Button play = Get<Button>("btnPlay");
            bool progress = false;
            play.PerformClick();

            // progress latches: the title must have shown "Playing " at some point, and the button
            // reading 再生 again means the list ran out.
            Assert.True(Pump(() => (progress |= Get<Label>("lbTitle").Text.StartsWith("Playing ")) && play.Text == "再生"));
            // notes.txt gets a "no decoder" line, so it keeps its place in the expected order; the
            // file path is the first word after the root.
            Assert.Equal(order, output.ToString().Split('\n').Where(l => l.StartsWith("AyameCLR: play ") || l.StartsWith("AyameCLR: no decoder"))
                .Select(l => l.Substring(l.IndexOf(root) + root.Length).Split(' ')[0].Trim()));

            Get<CheckBox>("cbLoop").Checked = true;
            play.PerformClick();
            // C is made after looping playback began; the playlist check below expects the loop to
            // pick it up.
            Make("music/C/3.wav", 400);
            // The first run logged two play lines, so more than four means the looping run has
            // played at least three files.
            Assert.True(Pump(() => output.ToString().Split('\n').Count(l => l.StartsWith("AyameCLR: play ")) > 4));
            Assert.Equal("停止", play.Text);
            Assert.Equal(new[] { root }.Concat(Directory.GetDirectories(root)), Get<ListBox>("lbPlayList").Items.Cast<string>());
        }

        [Fact]
        public void VolumeTrackbarReachesThePlayingSound()
        {
            string file = Make("music/1.wav");
            Ini(0, false, false, true, "40", Path.GetDirectoryName(file));
            Start();
            StringWriter output = CaptureOutput();
            TrackBar volume = Get<TrackBar>("tbVolume");

            volume.Value = 70;
            // Setting Value alone does not raise Scroll, which only user input fires.
            Raise(volume, "OnScroll", EventArgs.Empty);

            Assert.Contains("AyameCLR: volume 70 for " + file, output.ToString());
        }

        [Fact]
        public void ViewButtonSwapsTheTreeAndThePlaylist()
        {
            Start();
            Button view = Get<Button>("button1");

            view.PerformClick();
            Assert.True(Get<ListBox>("lbPlayList").Visible);
            Assert.False(Get<TreeView>("treeView1").Visible);
            Assert.Equal("PlayList", view.Text);

            view.PerformClick();
            Assert.True(Get<TreeView>("treeView1").Visible);
            Assert.Equal("Directory", view.Text);
        }

        [Fact]
        public void DoubleClickingAFileOrAPlaylistFolderPlaysFromThere()
        {
            string folderA = Path.GetDirectoryName(Make("music/A/1.wav"));
            Make("music/A/2.wav");
            string folderB = Path.GetDirectoryName(Make("music/B/3.wav"));
            string root = Path.Combine(m_Dir, "music");
            Ini(0, false, false, false, "100", root);
            Start();
            Get<Button>("btnPlay").PerformClick();
            ListBox playList = Get<ListBox>("lbPlayList");
            ListBox files = Get<ListBox>("lbFiles");

            playList.SelectedIndex = playList.Items.IndexOf(folderA);
            // ListBox has no public way to raise DoubleClick.
            Raise(playList, "OnDoubleClick", EventArgs.Empty);
            files.SelectedIndex = 1;
            Raise(files, "OnDoubleClick", EventArgs.Empty);
            Assert.Equal(Directory.GetFiles(folderA)[1].Substring(root.Length), Get<Label>("lbFileName").Text);

            playList.SelectedIndex = playList.Items.IndexOf(folderB);
            Raise(playList, "OnDoubleClick", EventArgs.Empty);
            Assert.Equal("/B/3.wav", Get<Label>("lbFileName").Text);
        }

        [Fact]
        public void VersionButtonShowsTheAssemblyVersion()
        {
            Start();
            string text = null;
            OnModal(dialog =>
            {
                text = dialog.Controls.Find("lbVersion", true)[0].Text;
                ((Button)dialog.Controls.Find("btnOK", true)[0]).PerformClick();
            });

            Get<Button>("btnVersion").PerformClick();

            // Only the version part is checked, as Version.ToString prints it.
            Assert.Contains(typeof(frmMain).Assembly.GetName().Version.ToString(), text);
        }

        [Fact]
        public void ClosingWritesSettingsThatTheNextStartReadsBack()
        {
            string folderC = Path.GetDirectoryName(Make("two/C/1.wav"));
            string one = Path.Combine(m_Dir, "one");
            string two = Path.Combine(m_Dir, "two");
            Directory.CreateDirectory(one);
            // Selected root 1, random on, loop on, auto start off, volume 25.
            Ini(1, true, true, false, "25", one, two);
            Start();
            Get<TreeView>("treeView1").Nodes.Find(folderC, true)[0].Checked = false;
            m_Form.Location = new Point(55, 66);
            m_Form.Size = new Size(450, 320);

            // Closing writes the settings and list files; the second Start reads them back through
            // a new form.
            m_Form.Close();
            Start();

            Assert.Equal(new[] { folderC }, File.ReadAllLines("list/folderlist_1.list"));
            Assert.Equal(new Point(55, 66), m_Form.Location);
            Assert.Equal(new Size(450, 320), m_Form.Size);
            Assert.Equal(new object[] { one, two }, Get<ComboBox>("cbRootPath").Items.Cast<object>());
            Assert.Equal(1, Get<ComboBox>("cbRootPath").SelectedIndex);
            Assert.True(Get<CheckBox>("cbFolderRandom").Checked && Get<CheckBox>("cbLoop").Checked);
            Assert.False(Get<CheckBox>("cbStart").Checked);
            Assert.Equal(25, Get<TrackBar>("tbVolume").Value);
            Assert.False(Get<TreeView>("treeView1").Nodes.Find(folderC, true)[0].Checked);
        }

        [Fact]
        public void RandomPlaylistHoldsEveryScannedFolderOnce()
        {
            string root = Path.Combine(m_Dir, "music");
            foreach (string name in new[] { "A", "B", "C", "D", "E", "F" }) { Directory.CreateDirectory(Path.Combine(root, name)); }
            Ini(0, true, false, false, "100", root);
            Start();

            Get<Button>("btnPlay").PerformClick();

            // The order is random, so both sides are sorted and the test checks only that each
            // folder, root included, appears once.
            Assert.Equal(new[] { root }.Concat(Directory.GetDirectories(root)).OrderBy(p => p),
                Get<ListBox>("lbPlayList").Items.Cast<string>().OrderBy(p => p));
        }

        [Fact]
        public void MalformedSettingKeepsWhatWasReadBeforeTheBadLine()
        {
            // No roots, index -1 and a volume that does not parse; fields before the bad line must
            // still apply, and the trackbar keeps its default 100.
            Ini(-1, true, false, false, "loud");

            Start();

            Assert.Equal(new Point(30, 40), m_Form.Location);
            Assert.True(Get<CheckBox>("cbFolderRandom").Checked);
            Assert.Equal(100, Get<TrackBar>("tbVolume").Value);
        }
    }
}
