/*
 * Test helpers that create the real main window and drive it through its own controls, much as a
 * user would. Controls are found by the names MainForm gives them. Private members are reached by
 * reflection only where no control exposes them. Because tests call these helpers on the UI
 * thread, PumpUntil and Calculate pump the message loop themselves so that updates posted with
 * BeginInvoke from the sweep thread still run.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ColdplayUncertaintyCalculator;
using ParameterEntry;
using Presenters;
using SweepController;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the main window that the program's own start builds, through its controls.
/// </summary>
internal static class FormDriver
{
    public static MainForm Start()
    {
        MainForm form = new MainForm();
        form.Show();
        // Pumps once so that messages posted while the window was first shown are handled before a
        // test starts.
        Application.DoEvents();
        return form;
    }

    public static T Find<T>(Control root, string name) where T : Control
    {
        // Indexing element 0 throws when no control has that name. Tests use a bare Find as an
        // assertion that a control exists.
        return (T)root.Controls.Find(name, true)[0];
    }

    public static NumericTextBox Box(MainForm form, string setting)
    {
        return Find<ParameterEntryControl>(form, setting + "Entry").NumericEntryTextBox;
    }

    public static void PumpUntil(Func<bool> done)
    {
        // Gives up after three minutes instead of hanging the test run.
        DateTime end = DateTime.Now.AddMinutes(3);
        while (!done())
        {
            if (DateTime.Now > end)
                throw new TimeoutException();
            Application.DoEvents();
            Thread.Sleep(5);
        }
    }

    public static void Press(NumericTextBox box, char key)
    {
        // Calls the box's protected key-press handler directly, as a real key press would, without
        // needing keyboard focus.
        typeof(NumericTextBox).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(box, new object[] { new KeyPressEventArgs(key) });
    }

    /// <summary>
    /// Starts an entry with its first key, fills in the text and ends it with Enter.
    /// </summary>
    public static void Type(MainForm form, string setting, string text)
    {
        NumericTextBox box = Box(form, setting);
        // An empty text starts the entry with a backspace.
        Press(box, text.Length > 0 ? text[0] : '\b');
        box.Text = text;
        // Enter commits the text, which is then parsed and stored in the bound parameter.
        Press(box, '\r');
    }

    public static void Click(Control root, string name)
    {
        Find<Button>(root, name).PerformClick();
    }

    public static void Calculate(MainForm form)
    {
        Click(form, "CalculateButton");
        // The button is enabled again at 100 percent progress. The extra pump below runs anything
        // still posted from the sweep.
        PumpUntil(() => Find<Button>(form, "CalculateButton").Enabled);
        Application.DoEvents();
    }

    /// <summary>
    /// Runs the action, closing the message box it shows; tells whether one was shown.
    /// </summary>
    public static bool ShowsMessageBox(Action action)
    {
        bool shown = false;
        // A Windows Forms timer ticks on the UI thread, including inside the modal loop a message
        // box runs. It can therefore close the box while action is still blocked in it.
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 50;
        timer.Tick += delegate
        {
            foreach (Form open in Application.OpenForms)
            {
                if (open.GetType().Name.Contains("MessageBox"))
                {
                    shown = true;
                    open.Close();
                    break;
                }
            }
        };
        timer.Start();
        action();
        timer.Stop();
        timer.Dispose();
        return shown;
    }

    public static SweepControllerManager Sweep(MainForm form)
    {
        // Reads the presenter's private sweep manager so tests can inspect the computed data.
        return (SweepControllerManager)typeof(UserActionPresenter)
            .GetField("sweepControllerManagerObj", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(form.userActionPresenterObj);
    }

    public static string WriteFile(string name, string text)
    {
        // Every call writes into one shared temp folder, and a file with the same name is
        // overwritten.
        string directory = Path.Combine(Path.GetTempPath(), "nfuc-tests");
        Directory.CreateDirectory(directory);
        string path = Path.Combine(directory, name);
        File.WriteAllText(path, text);
        return path;
    }
}
