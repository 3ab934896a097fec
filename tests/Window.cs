using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Both forms keep static timers, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives a window as a user would: the card, clicks, waits and message boxes.</summary>
static class Window
{
    public const string WatchdogCard = "22C0,PCI-WDG-CSM,DC00,27.5";

    /// <summary>The cards the driver reports at the next scan; null: the driver is missing.</summary>
    public static void Cards(string cards)
    {
        Environment.SetEnvironmentVariable("AIOWDM_CARDS", cards);
    }

    /// <summary>Creates the window as its program does, with the given cards, and shows it.</summary>
    public static T Open<T>(string cards) where T : Form, new()
    {
        Cards(cards);
        T form = new T();
        form.Show();
        return form;
    }

    /// <summary>
    /// Runs the window as its program does and clicks the buttons once it shows; true when that
    /// closed the window and so ended the run.
    /// </summary>
    public static bool RunAndClick(Form form, params string[] buttons)
    {
        bool closed = true;
        using (System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 200 })
        {
            user.Tick += (sender, e) =>
            {
                if (user.Interval == 200)
                {
                    user.Interval = 5000;
                    foreach (string button in buttons)
                        Click(form, button);
                }
                else
                {
                    closed = false;
                    form.Dispose();
                }
            };
            user.Start();
            Application.Run(form);
        }
        return closed && form.IsDisposed;
    }

    public static Control Find(Form form, string name)
    {
        return form.Controls.Find(name, true)[0];
    }

    public static void Click(Form form, string name)
    {
        ((Button)Find(form, name)).PerformClick();
    }

    /// <summary>Pumps the window's messages until done holds; fails after the given seconds.</summary>
    public static void PumpUntil(Func<bool> done, double seconds)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(seconds);
        while (!done())
        {
            Assert.True(DateTime.UtcNow < end, "the window did not get there in " + seconds + " s");
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    public static void Pump(double seconds)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(seconds);
        PumpUntil(() => DateTime.UtcNow >= end, seconds + 1);
    }

    /// <summary>What the card was told while action ran: the driver's lines on standard error.</summary>
    public static string Told(Action action)
    {
        TextWriter error = Console.Error;
        StringWriter told = new StringWriter();
        Console.SetError(told);
        try { action(); }
        finally { Console.SetError(error); }
        return told.ToString();
    }
}

/// <summary>
/// Answers the next message box by clicking the named button, as a user would; a box without that
/// button is closed, so no test waits on it for ever.
/// </summary>
sealed class Answer : IDisposable
{
    readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
    public string Question;

    public Answer(string button)
    {
        timer.Tick += (sender, e) =>
        {
            foreach (Form box in Application.OpenForms)
                if (box.Modal)
                {
                    timer.Stop();
                    Question = box.Text;
                    foreach (Control control in box.Controls)
                        if (control is Button && control.Text == button)
                            ((Button)control).PerformClick();
                    box.Close();
                    return;
                }
        };
        timer.Start();
    }

    public void Dispose()
    {
        timer.Dispose();
    }
}
