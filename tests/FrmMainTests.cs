using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace MuBockn.Tests
{
    /// <summary>
    /// メインフォームの各機能を、利用者と同じ操作で確かめるテスト
    /// </summary>
    public class FrmMainTests : IDisposable
    {
        private readonly string m_OldDir = Directory.GetCurrentDirectory();

        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "mubockn-" + Guid.NewGuid().ToString("N"));

        private frmMain m_Form;

        /// <summary>
        /// 作業フォルダを作り、カレントディレクトリにする
        /// </summary>
        public FrmMainTests()
        {
            Directory.CreateDirectory(m_Dir);
            Directory.SetCurrentDirectory(m_Dir);
        }

        /// <summary>
        /// フォームを捨て、作業フォルダを消す
        /// </summary>
        public void Dispose()
        {
            if (m_Form != null) { m_Form.Dispose(); }
            Directory.SetCurrentDirectory(m_OldDir);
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
                if (!path.EndsWith(".wav")) { w.Write(Encoding.ASCII.GetBytes("text")); return path; }
                // RIFF ヘッダ、fmt チャンク (PCM、1 チャンネル、1000 Hz、1 バイト/サンプル)、data チャンク
                w.Write(Encoding.ASCII.GetBytes("RIFF"));
                w.Write(36 + samples);
                w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16);
                w.Write((short)1);
                w.Write((short)1);
                w.Write(1000);
                w.Write(1000);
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
            Application.DoEvents();
        }

        /// <summary>
        /// 名前でコントロールを探す
        /// </summary>
        private T Get<T>(string name) where T : Control
        {
            return (T)m_Form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// ルート直下と子フォルダのファイルを、再生される順にルートからの相対パスで返す
        /// </summary>
        private static List<string> PlayOrder(string root)
        {
            return new[] { root }.Concat(Directory.GetDirectories(root)).SelectMany(Directory.GetFiles)
                .Select(f => f.Substring(root.Length)).ToList();
        }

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
            Assert.Equal("停止", Get<Button>("btnPlay").Text);
            Assert.Equal(PlayOrder(root)[0], Get<Label>("lbFileName").Text);
        }
    }
}
