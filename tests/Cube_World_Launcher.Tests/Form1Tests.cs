/*
 * Exercises Form1 through reflection: the tests set its private text boxes, invoke its private
 * click handlers and its static PatchBytes method, and check the icon, controls, patched file and
 * backup. Handlers that open a modal form run through WithModal, whose timer ticks inside the
 * modal message loop to record and answer each dialog. Patch tests write Server.exe into a fresh
 * temporary folder, so no backup file exists at the start. Test parallelization is turned off
 * because WithModal treats any visible form other than the one under test as the dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cube_World_Launcher;
using ResourceLoaders;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cube_World_Launcher.Tests
{
    public class Form1Tests
    {
        /// <summary>
        /// Reads a private instance field of Form1 by name, cast to the type the caller asks for.
        /// </summary>
        static T Field<T>(Form1 form, string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Calls a private handler with the (sender, EventArgs) shape, passing the form itself as
        /// sender, the way a real click would.
        /// </summary>
        static void Click(Form1 form, string handler)
        {
            typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { form, EventArgs.Empty });
        }

        /// <summary>
        /// Yields the whole control tree depth-first, each control before its children, so
        /// ElementAt indexes follow that order.
        /// </summary>
        static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }

        // Runs a handler that opens a modal form; a Timer hands each modal form that opens to
        // answer, which must close it. Returns the captions of the forms it was handed.
        static List<string> WithModal(Form1 form, string handler, Action<Form> answer)
        {
            List<string> captions = new List<string>();
            Timer timer = new Timer { Interval = 200 };
            // The Windows Forms timer ticks only while a message loop runs, and the dialog's modal
            // loop is that loop. If the handler opens no dialog, no tick fires and the list stays
            // empty.
            timer.Tick += delegate
            {
                Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible);
                if (modal != null)
                {
                    captions.Add(modal.Text);
                    // If answer leaves the dialog open, the next tick finds it again and records
                    // its caption a second time.
                    answer(modal);
                }
            };
            timer.Start();
            try
            {
                Click(form, handler);
            }
            finally
            {
                // Disposing stops the timer even if the handler throws, so it cannot fire during a
                // later test.
                timer.Dispose();
            }
            return captions;
        }

        static List<string> Patch(Form1 form, string path, string port)
        {
            Field<TextBox>(form, "textBox1").Text = path;
            Field<TextBox>(form, "textBox2").Text = port;
            // Closing each message box lets the handler return; its caption is empty on success
            // and the error caption on failure.
            return WithModal(form, "button2_Click", f => f.Close());
        }

        static string TempServer(byte[] bytes)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "Server.exe");
            // With null bytes, the path points at a missing file inside an existing empty folder,
            // for the missing-file case.
            if (bytes != null)
                File.WriteAllBytes(path, bytes);
            return path;
        }

        static byte[] PatchBytes(byte[] bytes)
        {
            // Arguments are the buffer, 8080 and 12345; the tests show the 12345 operand being
            // replaced by 8080.
            return (byte[])typeof(Form1).GetMethod("PatchBytes", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { bytes, 8080, 12345 });
        }

        [Fact]
        public void Start_BuildsFormWithResourceIconAndControls()
        {
            using (Form1 form = new Form1())
            {
                Assert.Equal(new Size(16, 16), form.Icon.Size);
                Assert.Equal(2, form.Controls.OfType<Button>().Count());
                Assert.Equal(2, form.Controls.OfType<TextBox>().Count());
                Assert.Single(form.Controls.OfType<Label>());
            }
        }

        [Fact]
        public void Loaders_PutTheResourceIconBack()
        {
            using (Form1 form = new Form1())
            {
                form.Icon = SystemIcons.Application;
                ControlResourceLoader.load_resources(form);
                // A fresh SystemIcons.Application icon is not 16×16, so a 16×16 size here shows
                // the resource icon was loaded again.
                Assert.Equal(new Size(16, 16), form.Icon.Size);

                form.Icon = SystemIcons.Application;
                ControlResourceApplier.load_resources(form);
                Assert.Equal(new Size(16, 16), form.Icon.Size);
            }
        }

        [Fact]
        public void Loaders_LeaveNullAndObjectsWithoutResourcesAlone()
        {
            // Passing null must not throw.
            ControlResourceLoader.load_resources(null);
            ControlResourceApplier.load_resources(null);

            Control plain = new Control { Text = "plain" };
            ControlResourceLoader.load_resources(plain);
            ControlResourceApplier.load_resources(plain);
            Assert.Equal("plain", plain.Text);
        }

        [Fact]
        public void Browse_PutsChosenPathInTextBox()
        {
            string path = TempServer(new byte[] { 0x90 });
            using (Form1 form = new Form1())
            {
                WithModal(form, "button1_Click", dialog =>
                {
                    // The second ComboBox in the dialog's tree takes the typed path before Open is
                    // clicked.
                    All(dialog).OfType<ComboBox>().ElementAt(1).Text = path;
                    All(dialog).OfType<Button>().First(b => b.Text == "Open").PerformClick();
                });
                Assert.Equal(path, Field<TextBox>(form, "textBox1").Text);
            }
        }

        [Fact]
        public void Patch_SwapsFirstPushAndBacksUpOnce()
        {
            // 0x68 followed by 39 30 00 00 pushes 12345 (0x3039, little-endian). The 0x68 at index
            // 1 is followed by another 0x68, so the first full match is at index 2, and a second
            // match follows at index 8.
            byte[] original = { 0x90, 0x68, 0x68, 0x39, 0x30, 0x00, 0x00, 0xC3, 0x68, 0x39, 0x30, 0x00, 0x00 };
            string path = TempServer(original);
            using (Form1 form = new Form1())
            {
                Assert.Equal(new[] { "" }, Patch(form, path, "8080"));
                // 8080 is 0x1F90, so index 2 onward becomes 90 1F 00 00; the match at index 8
                // stays as it was.
                Assert.Equal(new byte[] { 0x90, 0x68, 0x68, 0x90, 0x1F, 0x00, 0x00, 0xC3, 0x68, 0x39, 0x30, 0x00, 0x00 }, File.ReadAllBytes(path));
                Assert.Equal(original, File.ReadAllBytes(path + ".bak"));

                // A second patch must not overwrite the backup, so the .bak file still holds the
                // bytes from before any patch.
                Patch(form, path, "9090");
                Assert.Equal(original, File.ReadAllBytes(path + ".bak"));
            }
        }

        [Fact]
        public void Patch_ErrorsChangeNothing()
        {
            byte[] original = { 0x68, 0x39, 0x30, 0x00, 0x00 };
            string path = TempServer(original);
            string missing = TempServer(null);
            using (Form1 form = new Form1())
            {
                // A port that does not parse shows the error caption and leaves both the file and
                // the backup untouched.
                Assert.Equal(new[] { "哎呀 ！" }, Patch(form, path, "abc"));
                Assert.Equal(original, File.ReadAllBytes(path));
                Assert.False(File.Exists(path + ".bak"));

                Assert.Equal(new[] { "哎呀 ！" }, Patch(form, missing, "8080"));
                // With the file missing, neither a backup nor a new Server.exe appears in the
                // folder.
                Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(missing)));
            }
        }

        [Fact]
        public void ReplaceBytes_WithoutFullMatchReturnsBytesUnchanged()
        {
            // 0x68 followed by only one more byte is not a full five-byte match, so nothing is
            // replaced.
            byte[] trailing = { 0x90, 0x90, 0x68, 0x39 };
            Assert.Equal(new byte[] { 0x90, 0x90, 0x68, 0x39 }, PatchBytes(trailing));

            byte[] none = { 0x90, 0x68, 0x90 };
            Assert.Equal(new byte[] { 0x90, 0x68, 0x90 }, PatchBytes(none));
        }
    }
}
