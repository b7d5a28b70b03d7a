using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace RalvoDor.Tests
{
    /// <summary>
    /// Drives the program's forms from a test: private members by reflection, and the modal
    /// windows (dialogs, message boxes) that a handler opens, answered from a timer.
    /// </summary>
    public static class Ui
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static object Call(object target, string method, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            try
            {
                return type.GetMethod(method, All).Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>Calls a handler with (null, EventArgs.Empty).</summary>
        public static void Click(object target, string handler)
        {
            Call(target, handler, null, EventArgs.Empty);
        }

        public static T Get<T>(object target, string field)
        {
            Type type = target as Type ?? target.GetType();
            return (T)type.GetField(field, All).GetValue(target is Type ? null : target);
        }

        public static void Set(object target, string field, object value)
        {
            Type type = target as Type ?? target.GetType();
            type.GetField(field, All).SetValue(target is Type ? null : target, value);
        }

        /// <summary>The text a Mono message box shows, or the window's caption for any other form.</summary>
        public static string TextOf(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", All);
            return text != null ? (string)text.GetValue(form) : form.Text;
        }

        /// <summary>
        /// Runs body; each modal window opened meanwhile is handed to answer, which fills it and
        /// closes it (by default it is closed with OK). Returns the texts of the windows in order.
        /// </summary>
        public static List<string> Answering(Action body, Func<Form, DialogResult> answer = null)
        {
            List<string> seen = new List<string>();
            Timer timer = new Timer { Interval = 50 };
            HashSet<Form> handled = new HashSet<Form>();
            timer.Tick += delegate
            {
                foreach (Form form in new List<Form>(FormsOpen()))
                {
                    if (form.Modal && form.Visible && handled.Add(form))
                    {
                        seen.Add(TextOf(form));
                        DialogResult result = answer == null ? DialogResult.OK : answer(form);
                        if (result != DialogResult.None)
                        {
                            form.DialogResult = result;
                        }
                    }
                }
            };
            timer.Start();
            try
            {
                body();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return seen;
        }

        static IEnumerable<Form> FormsOpen()
        {
            foreach (Form form in Application.OpenForms)
            {
                yield return form;
            }
        }
    }
}
