/*
 * Patches a chosen Server.exe so that it uses a port the user types instead of the built-in 12345.
 * button1_Click puts the picked path in textBox1. button2_Click checks the port and the file,
 * keeps a one-time .bak copy and writes the patched bytes back. PatchBytes builds two five-byte
 * push patterns, one for the old port and one for the new, and ReplaceBytes swaps the first match.
 * Any exception while patching ends in an error box.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.IO;

namespace Cube_World_Launcher
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// This is the value searched for in the file, so any other number finds no match and the
        /// file is written back unchanged.
        /// </summary>
        static readonly int defaultport = 12345; // dont change

        public Form1()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Select server.exe";
            // Only files named Server.exe are offered; button2_Click strips that name from the
            // path to get the folder.
            dialog.Filter = "(Server.exe)|Server.exe";

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                textBox1.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Overwrites the first run of subject equal to search, in place, with search.Length bytes
        /// of replace, and returns the same array; with no match subject comes back untouched.
        /// </summary>
        private static byte[] ReplaceBytes(byte[] subject, byte[] search, byte[] replace)
        {
            int idx = -1;
            for (int i = 0, j = 0; i < subject.Length && j < search.Length; i++)
                if (subject[i] == search[j])
                {
                    if (j == 0)
                        idx = i;
                    j++;
                }
                else
                {
                    // Resume one byte after the failed start, so an overlapping start is tested.
                    if (j > 0)
                        i = idx;
                    idx = -1;
                    j = 0;
                }

            // A partial match left at the end of subject is no match.
            if (idx < 0 || idx + search.Length > subject.Length) return subject;

            for (int i = idx, j = 0; j < search.Length; i++, j++)
                subject[i] = replace[j];

            return subject;
        }
        /// <summary>
        /// For src 12345 (0x3039) the searched pattern is 68 39 30 00 00, the operand in
        /// little-endian order.
        /// </summary>
        private static byte[] PatchBytes(byte[] orig, int dst, int src)
        {
            byte[] Dst = BitConverter.GetBytes(dst);
            byte[] Src = BitConverter.GetBytes(src);

            if (!BitConverter.IsLittleEndian)
            {
                Array.Reverse(Dst);
                Array.Reverse(Src);
            }

            byte[] Old = new byte[Src.Length + 1];
            byte[] New = new byte[Dst.Length + 1];

            Old[0] = New[0] = 0x68; // push instruction

            for (int i = 0; i < Src.Length; i++)
                Old[i + 1] = Src[i];
            for (int i = 0; i < Dst.Length; i++)
                New[i + 1] = Dst[i];

            return ReplaceBytes(orig, Old, New);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            string portText = textBox2.Text.Trim();
            int port;
            // A TCP port is 1 to 65535; any other number gets the same error box as no number.
            if (int.TryParse(portText, out port) && port > 0 && port <= 65535)
            {
                if (File.Exists(textBox1.Text))
                {
                    try
                    {
                        string path = textBox1.Text;
                        string folder = path.Replace("Server.exe", "");
                        byte[] bytes = File.ReadAllBytes(path);
                        // Written only when absent, so later patches keep the first copy rather
                        // than an already patched one.
                        if (!File.Exists(folder + "Server.exe.bak"))
                            File.WriteAllBytes(folder + "Server.exe.bak", bytes);
                        bytes = PatchBytes(bytes, int.Parse(textBox2.Text), defaultport);
                        // Truncate empties the existing file; the array keeps its read length
                        // because the patch changes no size.
                        using (FileStream fs = new FileStream(path, FileMode.Truncate))
                            fs.Write(bytes, 0, bytes.Length);
                        MessageBox.Show("成功安装修补程序 server.exe 到端口" + textBox2.Text + ".");
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show(err.Message, "哎呀 ！", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show("找不到服务器 ！", "哎呀 ！", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("该端口不是数字 ！", "哎呀 ！", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
