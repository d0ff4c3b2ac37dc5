/*
 * Drives the main form end to end through its named controls. Each test writes a YDF file into a
 * fresh temporary directory, puts its path in the path box and clicks the GO button. It then
 * checks converted.txt, written beside the input, and the text in the log box. xUnit builds a new
 * instance for each test, so the form and the directory are never shared between tests.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace yse2txt.Tests
{
    public class FrmMainTests : IDisposable
    {
        private FrmMain form;
        private String dir;

        public FrmMainTests()
        {
            this.form = new FrmMain();
            this.form.Show();
            // A random subfolder of the temp path keeps the converted.txt files of separate runs
            // apart.
            this.dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            System.IO.Directory.CreateDirectory(this.dir);
        }

        public void Dispose()
        {
            this.form.Dispose();
            // The recursive delete also removes the converted.txt directory that the open-failure
            // test creates.
            System.IO.Directory.Delete(this.dir, true);
        }

        private String Log
        {
            // Indexing Controls by name finds only direct children of the form.
            get { return this.form.Controls["txtLog"].Text; }
        }

        private void ClickGO(String path)
        {
            this.form.Controls["txtYDFFilePath"].Text = path;
            ((Button)this.form.Controls["btnGO"]).PerformClick();
        }

        // 長さ（下位バイトが先）＋エントリ本体
        private static byte[] Entry(byte[] body)
        {
            // The length field is 16 bits, low byte first, so a 300-byte body starts 0x2C, 0x01; a
            // body over 65535 bytes would lose its high bits.
            byte[] result = new byte[body.Length + 2];
            result[0] = (byte)(body.Length & 0xFF);
            result[1] = (byte)(body.Length >> 8);
            Array.Copy(body, 0, result, 2, body.Length);
            return result;
        }

        [Fact]
        public void StartShowsBanner()
        {
            Assert.StartsWith("yhuna.se to text converter\r\nversion " + Application.ProductVersion + "\r\nby sample author\r\n", this.Log);
        }

        [Fact]
        public void GoConvertsEachEntryNextToInput()
        {
            System.Text.Encoding sjis = System.Text.Encoding.GetEncoding("Shift-JIS");
            byte[] reading = sjis.GetBytes("にほん");
            System.IO.MemoryStream ydf = new System.IO.MemoryStream();
            // These six header bytes come before the first entry, and the logged offsets below
            // count them.
            ydf.Write(new byte[] { (byte)'Y', (byte)'D', (byte)'F', 1, 0, 0 }, 0, 6);
            byte[][] parts =
            {
                Entry(sjis.GetBytes("\\0日本\\e")), new byte[] { (byte)reading.Length }, reading,
                Entry(sjis.GetBytes("\\1abc")),
                Entry(sjis.GetBytes("\\0xyz\\e")), new byte[] { 0 },
            };
            foreach (byte[] part in parts)
            {
                ydf.Write(part, 0, part.Length);
            }
            String path = System.IO.Path.Combine(this.dir, "sample.ydf");
            System.IO.File.WriteAllBytes(path, ydf.ToArray());

            this.ClickGO(path);

            // Only the first entry has a nonzero reading, which is appended after a tab; the third
            // entry's zero reading length adds nothing.
            Assert.Equal(new[] { "\\0日本\\e\tにほん", "\\1abc", "\\0xyz\\e" },
                         System.IO.File.ReadAllLines(System.IO.Path.Combine(this.dir, "converted.txt")));
            // Each offset is the position just past an entry and its reading: 6 header + 10 entry
            // + 1 length byte + 6 reading = 23 (0x17), then +7 = 30 (0x1E), then +9 +1 = 40
            // (0x28), which is also the file length.
            Assert.EndsWith("Hit No.0001 at 000017/000028\r\nHit No.0002 at 00001E/000028\r\nHit No.0003 at 000028/000028\r\nConvert Complete.\r\n", this.Log);
        }

        [Fact]
        public void GoStepsOverMarkersWithNoRoomForAnEntry()
        {
            byte[] entry = Entry(System.Text.Encoding.ASCII.GetBytes("\\0abc\\e"));
            // 1: 先頭の印、長さ0の印、残りを超える長さの印、途中で切れた読み 2: 読みの長さなしで終わるエントリ 3: 末尾の'\'
            byte[][] files =
            {
                new byte[] { (byte)'\\', (byte)'0', 0, 0, (byte)'\\', (byte)'1', 0xFF, 0, (byte)'\\', (byte)'0' }
                    .Concat(entry).Concat(new byte[] { 5, (byte)'x', (byte)'y' }).ToArray(),
                entry,
                new byte[] { (byte)'a', (byte)'b', (byte)'\\' },
            };
            String[][] expected = { new[] { "\\0abc\\e\txy" }, new[] { "\\0abc\\e" }, new String[0] };
            String path = System.IO.Path.Combine(this.dir, "sample.ydf");
            // Every pass reuses the same input and output paths, so each assertion relies on
            // converted.txt being rewritten rather than appended to.
            for (int i = 0; i < files.Length; i++)
            {
                System.IO.File.WriteAllBytes(path, files[i]);

                this.ClickGO(path);

                Assert.Equal(expected[i], System.IO.File.ReadAllLines(System.IO.Path.Combine(this.dir, "converted.txt")));
            }
        }

        [Fact]
        public void GoLogsOutputThatCannotBeOpened()
        {
            String path = System.IO.Path.Combine(this.dir, "sample.ydf");
            System.IO.File.WriteAllBytes(path, new byte[0]);
            // A directory named converted.txt makes opening the output file fail.
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(this.dir, "converted.txt"));

            this.ClickGO(path);

            Assert.Contains("出力ファイル" + this.dir + "\\converted.txtのオープンに失敗しました：", this.Log);
            Assert.DoesNotContain("Convert Complete.", this.Log);
        }

        [Fact]
        public void GoIgnoresMissingPath()
        {
            String before = this.Log;

            this.ClickGO(System.IO.Path.Combine(this.dir, "missing.ydf"));

            // For a missing input, nothing is written, not even converted.txt, and the log is left
            // unchanged.
            Assert.Empty(System.IO.Directory.GetFiles(this.dir));
            Assert.Equal(before, this.Log);
        }
    }
}
