using System;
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
            this.dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            System.IO.Directory.CreateDirectory(this.dir);
        }

        public void Dispose()
        {
            this.form.Dispose();
            System.IO.Directory.Delete(this.dir, true);
        }

        private String Log
        {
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

            Assert.Equal(new[] { "\\0日本\\e\tにほん", "\\1abc", "\\0xyz\\e" },
                         System.IO.File.ReadAllLines(System.IO.Path.Combine(this.dir, "converted.txt")));
            Assert.EndsWith("Hit No.0001 at 000017/000028\r\nHit No.0002 at 00001E/000028\r\nHit No.0003 at 000028/000028\r\nConvert Complete.\r\n", this.Log);
        }

        [Fact]
        public void GoIgnoresMissingPath()
        {
            String before = this.Log;

            this.ClickGO(System.IO.Path.Combine(this.dir, "missing.ydf"));

            Assert.Empty(System.IO.Directory.GetFiles(this.dir));
            Assert.Equal(before, this.Log);
        }
    }
}
