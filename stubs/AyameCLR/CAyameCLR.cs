// Ayame サウンドドライバ (ayame.dll と、その .NET ラッパーの AyameCLR) の代わりのスタブです。
// 音は鳴らしません。非圧縮 PCM の WAVE ファイルのヘッダだけを読み、再生位置を実時間で進めて、
// デバイスが今何をするのか (再生、音量) を標準出力に1行ずつ書きます。
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace AyameCLR
{
    /// <summary>
    /// Ayame サウンドドライバの代わり (音は鳴らさない)
    /// </summary>
    public class CAyameCLR
    {
        /// <summary>
        /// 音のインスタンス
        /// </summary>
        private class Instance
        {
            public string FileName;
            public bool HasDecoder;
            public uint SampleRate;
            public uint TotalSample;
            public float Volume = 100;
            public Stopwatch Clock;
        }

        /// <summary>
        /// ハンドルごとのインスタンス
        /// </summary>
        private Dictionary<IntPtr, Instance> m_Instances = new Dictionary<IntPtr, Instance>();

        /// <summary>
        /// 最後に渡したハンドル
        /// </summary>
        private long m_nLastHandle;

        /// <summary>
        /// DLL を読み込む (読み込む DLL は無いので常に成功する)
        /// </summary>
        public bool LoadDLL(IntPtr hWnd, string dllName)
        {
            return true;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// 解放 (全てのインスタンスを捨てる)
        /// </summary>
        public void Uninitialize()
        {
            m_Instances.Clear();
        }

        /// <summary>
        /// ファイルからインスタンスを作る。PCM の WAVE 以外はデコーダ無しになる
        /// </summary>
        public IntPtr CreateInstanceFromFile(string fileName, uint start, uint size, bool global)
        {
            Instance inst = new Instance();
            inst.FileName = fileName;
            try
            {
                ReadWaveHeader(inst);
            }
            catch (Exception)
            {
                inst.HasDecoder = false;
            }
            IntPtr handle = new IntPtr(++m_nLastHandle);
            m_Instances[handle] = inst;
            return handle;
        }

        /// <summary>
        /// RIFF/WAVE の fmt チャンクと data チャンクから、サンプルレートと総サンプル数を読む
        /// </summary>
        private static void ReadWaveHeader(Instance inst)
        {
            using (BinaryReader br = new BinaryReader(File.OpenRead(inst.FileName)))
            {
                if (ReadId(br) != "RIFF") { return; }
                br.ReadUInt32();
                if (ReadId(br) != "WAVE") { return; }
                ushort format = 0;
                ushort blockAlign = 0;
                while (true)
                {
                    string id = ReadId(br);
                    long length = br.ReadUInt32();
                    if (id == "data")
                    {
                        inst.HasDecoder = format == 1 && blockAlign != 0 && inst.SampleRate != 0;
                        inst.TotalSample = inst.HasDecoder ? (uint)(length / blockAlign) : 0;
                        return;
                    }
                    long next = br.BaseStream.Position + length + (length & 1);
                    if (id == "fmt ")
                    {
                        format = br.ReadUInt16();
                        br.ReadUInt16();
                        inst.SampleRate = br.ReadUInt32();
                        br.ReadUInt32();
                        blockAlign = br.ReadUInt16();
                    }
                    br.BaseStream.Position = next;
                }
            }
        }

        /// <summary>
        /// チャンクの ID を読む (途中で終わったファイルは例外)
        /// </summary>
        private static string ReadId(BinaryReader br)
        {
            byte[] id = br.ReadBytes(4);
            if (id.Length < 4) { throw new EndOfStreamException(); }
            return Encoding.ASCII.GetString(id);
        }

        /// <summary>
        /// 再生を始める
        /// </summary>
        public void Play(IntPtr handle, uint loop, uint loopInSample)
        {
            Instance inst;
            if (!m_Instances.TryGetValue(handle, out inst)) { return; }
            inst.Clock = Stopwatch.StartNew();
            Console.WriteLine(inst.HasDecoder
                ? "AyameCLR: play " + inst.FileName + " (" + inst.TotalSample + " samples at " + inst.SampleRate + " Hz), volume " + inst.Volume
                : "AyameCLR: no decoder for " + inst.FileName);
        }

        /// <summary>
        /// 再生位置 (サンプル数)
        /// </summary>
        public uint GetPlayingPoint(IntPtr handle)
        {
            Instance inst;
            if (!m_Instances.TryGetValue(handle, out inst) || inst.Clock == null) { return 0; }
            double played = inst.Clock.Elapsed.TotalSeconds * inst.SampleRate;
            return played >= inst.TotalSample ? inst.TotalSample : (uint)played;
        }

        /// <summary>
        /// 総サンプル数
        /// </summary>
        public uint GetTotalSample(IntPtr handle)
        {
            Instance inst;
            return m_Instances.TryGetValue(handle, out inst) ? inst.TotalSample : 0;
        }

        /// <summary>
        /// 再生中かどうか
        /// </summary>
        public bool IsPlay(IntPtr handle)
        {
            Instance inst;
            return m_Instances.TryGetValue(handle, out inst) && inst.HasDecoder && inst.Clock != null
                && GetPlayingPoint(handle) < inst.TotalSample;
        }

        /// <summary>
        /// デコーダが無いファイルかどうか
        /// </summary>
        public bool IsNotDecoder(IntPtr handle)
        {
            Instance inst;
            return m_Instances.TryGetValue(handle, out inst) && !inst.HasDecoder;
        }

        /// <summary>
        /// 音量 (0 ～ 100) を設定する
        /// </summary>
        public void SetVolume(IntPtr handle, float volume)
        {
            Instance inst;
            if (!m_Instances.TryGetValue(handle, out inst)) { return; }
            inst.Volume = volume;
            Console.WriteLine("AyameCLR: volume " + volume + " for " + inst.FileName);
        }

        /// <summary>
        /// インスタンスを解放する
        /// </summary>
        public void Release(IntPtr handle)
        {
            m_Instances.Remove(handle);
        }
    }
}
