using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PDFPresenter.Tests {
    /// <summary>
    /// Per-user data (settings, annotation store, thumbnails) goes to a folder of this test run,
    /// so a test uses TestEnv before it makes any of the program's windows.
    /// </summary>
    internal static class TestEnv {
        private static readonly string root = Path.Combine(Path.GetTempPath(), "PDFPresenter.Tests." + Guid.NewGuid().ToString("N"));

        static TestEnv() {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(root, "data"));
        }

        public static string NewFolder() {
            return Directory.CreateDirectory(Path.Combine(root, Guid.NewGuid().ToString("N"))).FullName;
        }

        private const BindingFlags AnyMember = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Field<T>(object owner, string name) {
            Type type = owner as Type ?? owner.GetType();
            return (T)type.GetField(name, AnyMember).GetValue(owner is Type ? null : owner);
        }

        public static void SetField(object owner, string name, object value) {
            owner.GetType().GetField(name, AnyMember).SetValue(owner, value);
        }

        public static object Call(object owner, string method, params object[] args) {
            return owner.GetType().GetMethod(method, AnyMember).Invoke(owner, args);
        }

        /// <summary>
        /// The first control of that type, and with that text if one is given, on the form
        /// </summary>
        public static T Find<T>(Control parent, string text = null) where T : Control {
            return parent.Controls.OfType<T>().First(c => text == null || c.Text == text);
        }

        /// <summary>
        /// A folder of blank white pages 0001.png ... of the given size
        /// </summary>
        public static string MakePages(int count, int width = 600, int height = 800) {
            string folder = NewFolder();
            for (int i = 1; i <= count; i++) {
                using (Bitmap page = new Bitmap(width, height)) {
                    using (Graphics g = Graphics.FromImage(page)) {
                        g.Clear(Color.White);
                    }
                    page.Save(Path.Combine(folder, i.ToString("D4") + ".png"));
                }
            }
            return folder;
        }

        public static void DoEvents(int milliseconds = 0) {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do {
                Application.DoEvents();
            } while (DateTime.Now < end);
        }
    }

    /// <summary>
    /// The main window as Program starts it, shown and loaded. Dispose closes every window.
    /// </summary>
    internal sealed class RunningApp : IDisposable {
        public readonly FrmMain Form;

        public RunningApp() {
            TestEnv.DoEvents();
            Form = new FrmMain();
            Form.Show();
            TestEnv.DoEvents(100);
        }

        public GlassLayer Glass {
            get { return TestEnv.Field<GlassLayer>(Form, "glassLayer"); }
        }

        public PageFavList List {
            get { return TestEnv.Field<PageFavList>(Form, "pageFavList"); }
        }

        public string StorePath {
            get { return TestEnv.Field<string>(Glass, "annotationPath"); }
        }

        public void Click(string menuItem) {
            TestEnv.Field<ToolStripItem>(Form, menuItem).PerformClick();
            TestEnv.DoEvents();
        }

        /// <summary>
        /// Lists the folder's pages and picks one, as a click on its thumbnail does
        /// </summary>
        public string ShowPage(string folder, int number) {
            List.PopulateFromPDFImagesFolder(folder);
            if (!Form.PagesSelected) {
                Click("pagesToolStripMenuItem");
            }
            List.SelectedImagePath = Path.Combine(folder, number.ToString("D4") + ".png");
            TestEnv.DoEvents();
            return List.SelectedImagePath;
        }

        /// <summary>
        /// Answers the next message box that opens with the given button
        /// </summary>
        public void AnswerNextMessageBox(DialogResult answer) {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) => {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box != null) {
                    timer.Dispose();
                    box.DialogResult = answer;
                }
            };
            timer.Start();
        }

        public void Dispose() {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) {
                f.Close();
                f.Dispose();
            }
        }
    }
}
