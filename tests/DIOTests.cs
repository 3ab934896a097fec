/*
 * Drives the 82C54 sample window through the driver that the AIOWDM_CARDS variable describes. It
 * checks the card scan at start, the Test run that reloads counter 1 in a loop and then lets the
 * card time out, Abort, Exit and closing the window mid-run. Whether a run is active is read from
 * the window's private static timer. Whether the watchdog was left armed is read straight from the
 * card's status register.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static Window;

/// <summary>The jobs of 002_DIO's window, "PCIWDG Sample", which programs the card's 82C54.</summary>
public class DIOTests
{
    static bool TimerRuns()
    {
        // The field is static, so GetValue takes null; if the field were renamed, GetField would
        // return null and every test using TimerRuns would fail.
        FieldInfo timer = typeof(DIO.Form1).GetField("myTimer", BindingFlags.NonPublic | BindingFlags.Static);
        return ((Timer)timer.GetValue(null)).Enabled;
    }

    /// <summary>
    /// A null variable means no driver, the only case that raises the warning box; ";" splits into
    /// no entries and so, like a card whose device ID is not the watchdog's, gives no valid card.
    /// </summary>
    [Theory]
    [InlineData(WatchdogCard, "PCI-WDG-CSM Watchdog Card", " Watchdog Status")]
    [InlineData("1234,PCI-DIO-24,DC00,0", "No Valid Card Found.", "")]
    [InlineData(";", "No Valid Card Found.", "")]
    [InlineData(null, "No Valid Card Found.", "")]
    public void StartScansForTheCard(string cards, string cardName, string watchdog)
    {
        DIO.Form1 form;
        using (Answer warning = new Answer("OK"))
        {
            form = Open<DIO.Form1>(cards);
            // Question stays null when no box showed up while the window opened.
            Assert.Equal(cards == null ? "Warning" : null, warning.Question);
        }
        Assert.Equal("PCIWDG Sample", form.Text);
        Assert.Equal(cardName, Find(form, "labelCardName").Text);
        Assert.Equal(watchdog, Find(form, "textBoxWatchdog").Text);
        // Test programs the card only when it is the watchdog card.
        Click(form, "btnPerformIO");
        // String == compares by value, so only the watchdog row expects the timer to run after the
        // click.
        Assert.Equal(cards == WatchdogCard, TimerRuns());
        form.Close();
    }

    [Fact]
    public void TestFeedsTheWatchdogThenLetsItTimeOut()
    {
        DIO.Form1 form = Open<DIO.Form1>(WatchdogCard);
        Control button = Find(form, "btnPerformIO"), update = Find(form, "textBoxUpdate");
        Click(form, "btnPerformIO");
        Assert.Equal("Abort", button.Text);
        Assert.Equal(" Watchdog Okay", Find(form, "textBoxWatchdog").Text);
        // Each stage gets its own time budget, and PumpUntil fails the test if that text is not
        // seen in time.
        PumpUntil(() => update.Text == " Updating counter 1 ... loop number: 100", 10);
        PumpUntil(() => update.Text == " Waiting for Timeout", 2);
        PumpUntil(() => update.Text == " Watchdog Timed Out", 3);
        Assert.Equal("Test", button.Text);
        PumpUntil(() => !TimerRuns(), 2);
    }

    [Fact]
    public void AbortStopsTheRunningTest()
    {
        DIO.Form1 form = Open<DIO.Form1>(WatchdogCard);
        Control button = Find(form, "btnPerformIO"), update = Find(form, "textBoxUpdate");
        Click(form, "btnPerformIO");
        PumpUntil(() => update.Text.EndsWith("loop number: 3"), 5);
        Click(form, "btnPerformIO");
        Assert.Equal("Test", button.Text);
        Assert.False(TimerRuns());
        // Pumping for 0.3 s after Abort shows that no further tick advances the loop number.
        Pump(0.3);
        Assert.EndsWith("loop number: 3", update.Text);
        // The state machine starts again from the beginning.
        Click(form, "btnPerformIO");
        PumpUntil(() => !update.Text.EndsWith("loop number: 3"), 5);
        Assert.EndsWith("loop number: 1", update.Text);
        // Aborts again so that no static timer keeps running into the next test.
        Click(form, "btnPerformIO");
    }

    [Fact]
    public void ExitProgramStopsTheTimerAndEndsTheProgram()
    {
        Cards(WatchdogCard);
        DIO.Form1 form = new DIO.Form1();
        // RunAndClick clicks Test then Exit on its first tick, so Exit lands while the run is
        // active; if Exit did nothing, its 5 s timer disposes the form and the result is false.
        Assert.True(RunAndClick(form, "btnPerformIO", "btnExit"), "Exit Program did not close the window");
        Assert.False(TimerRuns());
    }

    [Fact]
    public void ClosingTheWindowDuringTheTestStopsTheTimerAndTheWatchdog()
    {
        DIO.Form1 form = Open<DIO.Form1>(WatchdogCard);
        Click(form, "btnPerformIO");
        Pump(0.2);
        form.Close();
        // Counter 1 is no longer reloaded, so an armed watchdog would time out within 0.6 s.
        System.Threading.Thread.Sleep(700);
        Assert.False(TimerRuns());
        // Register 4 reads 1 until the card times out, so after 700 ms a 1 means closing did not
        // leave the watchdog armed.
        Assert.Equal(1, AIOWDMNet.AIOWDM.RelInPortB(0, 4));
    }
}
