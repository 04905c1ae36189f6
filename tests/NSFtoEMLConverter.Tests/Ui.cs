using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NSFtoEMLConverter;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NSFtoEMLConverter.Tests
{
    /// <summary>Drives the program's windows as a user would, and reaches the members it wires up.</summary>
    internal static class Ui
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static Form1 OpenMainWindow()
        {
            Form1 form = new Form1();
            form.Show();
            Pump(300);
            return form;
        }

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static void PumpUntil(Func<bool> done, int milliseconds = 15000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, Members).Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, Members).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, Members).SetValue(target, value);
        }

        public static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                {
                    yield return grandChild;
                }
            }
        }

        /// <summary>A folder of its own under the temp folder, for one test's files.</summary>
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "nsf-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string Base64(string text)
        {
            return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(text));
        }
    }

    /// <summary>
    /// Answers the modal dialogs that open while it is active: message boxes (recording their text,
    /// pressing Yes or OK), the file dialog (typing FileToOpen and pressing Open) and the folder
    /// dialog (pressing OK on the folder it was given).
    /// </summary>
    internal sealed class DialogAnswerer : IDisposable
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
        public readonly List<string> Messages = new List<string>();
        public string FileToOpen;
        /// <summary>Called on each tick for every other visible form, such as the export dialog.</summary>
        public Action<Form> OnOtherForm;

        public DialogAnswerer()
        {
            timer.Tick += OnTick;
            timer.Start();
        }

        private void OnTick(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Visible)
                {
                    continue;
                }
                string type = form.GetType().Name;
                if (type == "MessageBoxForm")
                {
                    FieldInfo text = form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                        .First(f => f.FieldType == typeof(string) && f.Name.Contains("text"));
                    Messages.Add((string)text.GetValue(form));
                    Click(form, new[] { "Yes", "OK" });
                }
                else if (type == "DialogForm" && Ui.Descendants(form).OfType<Button>().Any(b => b.Text.Replace("&", "") == "Open"))
                {
                    ComboBox fileName = Ui.Descendants(form).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                    fileName.Text = FileToOpen;
                    Click(form, new[] { "Open" });
                }
                else if (type == "DialogForm")
                {
                    Click(form, new[] { "OK" });
                }
                else if (OnOtherForm != null)
                {
                    OnOtherForm(form);
                }
            }
        }

        private static void Click(Form form, string[] texts)
        {
            foreach (string text in texts)
            {
                Button button = Ui.Descendants(form).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == text);
                if (button != null)
                {
                    button.PerformClick();
                    return;
                }
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
