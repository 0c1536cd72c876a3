using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Drives a window as its program shows it: the handlers' message boxes are answered by a
    /// Windows Forms timer, which records each one's text.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, Any).GetValue(owner);
        }

        /// <summary>
        /// Calls a protected On... method or a handler, as the object's own event would.
        /// </summary>
        public static void Raise(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, Any).Invoke(target, args);
        }

        /// <summary>
        /// Runs the action, answering every message box it opens, and returns their texts.
        /// </summary>
        public static List<string> Answer(Action action, DialogResult answer = DialogResult.OK)
        {
            List<string> texts = new List<string>();
            using (Timer timer = new Timer { Interval = 20 })
            {
                timer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                    {
                        texts.Add((string)box.GetType().GetField("msgbox_text", Any).GetValue(box));
                        box.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        public static List<string> Click(Button button)
        {
            return Answer(button.PerformClick);
        }

        /// <summary>
        /// Opens a context menu with the action and picks the item of that text, as a tap would.
        /// Mono's menu loop runs no timers, so the pick comes from another thread by BeginInvoke.
        /// </summary>
        public static void Pick(Control owner, ContextMenu menu, Action open, string item)
        {
            bool picked = false;
            new System.Threading.Thread(delegate ()
            {
                System.Threading.Thread.Sleep(200);
                owner.BeginInvoke((Action)delegate
                {
                    menu.GetType().GetMethod("Hide", Any).Invoke(menu, null);
                    menu.MenuItems.Cast<MenuItem>().First(i => i.Text == item).PerformClick();
                    picked = true;
                });
            }).Start();
            open();
            Pump(2000, () => picked);
        }

        /// <summary>
        /// Lets the window's own timers and queued calls run for a while, or until done.
        /// </summary>
        public static void Pump(int milliseconds, Func<bool> done = null)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end && (done == null || !done()))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Writes a stand-in's state file and points its environment variable at it.
        /// </summary>
        public static void StandIn(string variable, params string[] lines)
        {
            string path = Path.Combine(Path.GetTempPath(), variable + ".txt");
            File.WriteAllLines(path, lines);
            Environment.SetEnvironmentVariable(variable, path);
        }
    }
}
