using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace nortafen.Tests
{
    /// <summary>
    ///   Shows Main as the program does and answers the modal dialogs it opens.
    /// </summary>
    public abstract class Window : IDisposable
    {
        protected readonly Main main;

        protected Window()
        {
            // Relative names such as the SDK assembly then resolve against the test output folder.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            main = new Main();
            main.Show();
        }

        public void Dispose()
        {
            main.Dispose();
        }

        protected T Get<T>(string name) where T : Control
        {
            // Finds only direct children of main; an unknown name gives null.
            return (T)main.Controls[name];
        }

        /// <summary>Clicks the button; each modal form it opens is handed to answer, which closes it.</summary>
        protected void Click(string button, Action<Form> answer)
        {
            // Records answered forms so a later tick does not answer a form again before it
            // closes.
            var answered = new HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread, so it still fires inside the modal
            // loop PerformClick enters.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // The list is copied because answering closes forms and changes OpenForms.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        if (form.Modal && answered.Add(form))
                            answer(form);
                };
                timer.Start();
                Get<Button>(button).PerformClick();
            }
        }
    }
}
