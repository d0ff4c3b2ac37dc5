/*
 * Converts a chosen binary dictionary file into text, behind a small Windows form. The path comes
 * from the text box, filled by hand or by the file dialog. GO checks that the file exists and
 * hands it to _DoConvert. That method loads the whole file, scans for entries that start with a
 * backslash followed by '0' or '1' and are preceded by a two-byte length, and decodes each entry
 * as Shift-JIS. It writes one line per entry to converted.txt beside the input, and logs every hit
 * through _out.
 */
using System;
using System.Windows.Forms;

namespace yse2txt
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Run blocks until the form closes.
            Application.Run(new FrmMain());
        }
    }

    public partial class FrmMain : Form
    {
        /// <summary>
        /// These controls are created and laid out by InitializeComponent, which the constructor
        /// calls.
        /// </summary>
        private TextBox         txtYDFFilePath;
        private TextBox         txtLog;
        private Button          btnYdfText;
        private Button          btnGO;
        private OpenFileDialog  ofdYDF;

        public FrmMain()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// A path that does not exist returns silently, with nothing written to the log.
        /// </summary>
        private void btnGO_Click(object sender, EventArgs e)
        {
            String ydfFile = this.txtYDFFilePath.Text;
            if (!System.IO.File.Exists(ydfFile))
            {
                return;
            }
            this._DoConvert(ydfFile);
        }
        private void _DoConvert(String path)
        {
            // 読み込み元ファイルオブジェクトの作成
            System.IO.FileInfo originalFileInfo = null;
            byte[] originalFileContent  = null;
            System.IO.BinaryReader originalFileReader = null;
            Int64 originalFileSize = 0;
            Int64 seekPos = 0;

            // 読み込みファイルの内容をバイナリ配列にセット
            try
            {
                originalFileInfo = new System.IO.FileInfo( path );
                originalFileSize = originalFileInfo.Length;
                // FileShare.ReadWrite lets the file be opened even while another process holds it
                // open for writing.
                originalFileReader = new System.IO.BinaryReader( originalFileInfo.Open(System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite) );
                originalFileContent = originalFileReader.ReadBytes( (Int32)originalFileSize );
            }
            catch (System.Exception ex) when (ex is System.IO.IOException || ex is System.UnauthorizedAccessException)
            {
                this._out( "入力ファイル"+path+"の読み込みに失敗しました："+ex.Message );
                return;
            }
            finally
            {
                // The finally block closes the reader whether the read succeeded or failed; the
                // content already read stays in the array.
                if (null != originalFileReader)
                {
                    originalFileReader.Close();
                }
            }

            System.IO.FileInfo convertedFileInfo = null;
            System.IO.StreamWriter convertedFileWriter = null;
            try
            {
                // The output name is fixed, and FileMode.Create overwrites any earlier
                // converted.txt in that folder.
                convertedFileInfo = new System.IO.FileInfo( originalFileInfo.DirectoryName + "\\converted.txt" );
                // The writer uses StreamWriter's default UTF-8 encoding, so the Shift-JIS input
                // comes out re-encoded.
                convertedFileWriter = new System.IO.StreamWriter( convertedFileInfo.Open(System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite) );
            }
            catch (System.Exception ex) when (ex is System.IO.IOException || ex is System.UnauthorizedAccessException)
            {
                this._out( "出力ファイル"+originalFileInfo.DirectoryName+"\\converted.txtのオープンに失敗しました："+ex.Message );
                return;
            }

            System.Text.Encoding encodingSJIS = System.Text.Encoding.GetEncoding("Shift-JIS");
            int hitCounter=0;
            // バイナリの配列を上から順に探査
            while (seekPos < originalFileSize)
            {
                // ヘッダー検出
                if ((seekPos >= 2) && (seekPos + 1 < originalFileSize) // 前に長さの2バイト、後に1バイトがあり
                    &&(originalFileContent[seekPos] == (byte)'\\') // '\'がseekPosの位置にあり
                    &&( ((originalFileContent[seekPos+1] == (byte)'0') // かつ'0' or '1'が次
                        ||(originalFileContent[seekPos+1] == (byte)'1'))
                      )
                    )
                {
                    // The length is little-endian, low byte first: 0x2C 0x01 gives 44 + 1×256 =
                    // 300. It counts from the backslash, so it includes the marker itself.
                    int entryLength = originalFileContent[seekPos-2] + originalFileContent[seekPos-1] * 256;
                    // A zero length, or one that runs past the end of the file, marks no entry: step on.
                    if ((0 == entryLength) || (entryLength > originalFileSize - seekPos))
                    {
                        seekPos = seekPos + 1;
                        continue;
                    }
                    // シーク終了位置検出、シフトJISとしてStringで処理
                    String meaning = encodingSJIS.GetString(originalFileContent, (int)seekPos, entryLength);
                    // Jumping past the entry keeps its bytes from being scanned again for markers.
                    seekPos += entryLength;
                    // 読み方解析
                    String yomikata = "";
                    // An entry ending in "\e" is followed by a one-byte reading length (0–255) and
                    // then that many Shift-JIS bytes, cut at the end of the file.
                    if (meaning.EndsWith("\\e") && (seekPos < originalFileSize))
                    {
                        // The reading length is clamped to the bytes left after the length byte.
                        // For example, a length byte of 20 with only 8 bytes remaining reads 8.
                        // The result never exceeds 255, so the Byte cast holds.
                        Byte yomiLength = (Byte)System.Math.Min(originalFileContent[seekPos], originalFileSize - seekPos - 1);
                        seekPos ++;
                        yomikata = encodingSJIS.GetString(originalFileContent, (int)seekPos, yomiLength);
                        seekPos += yomiLength;    
                    }

                    hitCounter++;
                    // The counter is padded to four digits, and the offsets are six hex digits
                    // taken after the entry and its reading.
                    this._out("Hit No."+hitCounter.ToString("D4")+" at "+seekPos.ToString("X6")+"/"+originalFileSize.ToString("X6") );
                    // The meaning and reading are separated by a tab; an entry with no reading is
                    // written alone.
                    if ("" != yomikata)
                    {
                        convertedFileWriter.WriteLine( meaning+"\t"+yomikata );
                    }
                    else
                    {
                        convertedFileWriter.WriteLine( meaning );
                    }
                    // The continue skips the one-byte step, so scanning resumes immediately after
                    // the entry.
                    continue;
                }
                seekPos = seekPos + 1;
            }
            this._out( "Convert Complete." );
            // Closing flushes the buffered lines to converted.txt.
            convertedFileWriter.Close();
        }
        /// <summary>
        /// Text is appended by placing an empty selection at the end and replacing it. This works
        /// on the read-only box and leaves the caret, and the view, at the newest line.
        /// </summary>
        public void _out(String text)
        {
            this.txtLog.SelectionStart = this.txtLog.Text.Length;
            this.txtLog.SelectionLength= 0;
            this.txtLog.SelectedText = text + "\r\n";
            this.txtLog.SelectionStart = this.txtLog.Text.Length;
            this.txtLog.SelectionLength= 0;
        }

        private void btnYdfText_Click(object sender, EventArgs e)
        {
            DialogResult result = this.ofdYDF.ShowDialog(this);

            if ( DialogResult.OK != result )
            {
                return;
            }

            // The path is set only when the dialog returns OK.
            this.txtYDFFilePath.Text = this.ofdYDF.FileName;
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            this._out("yhuna.se to text converter\r\nversion "+Application.ProductVersion+"\r\nby sample author");
        }
    }
}
