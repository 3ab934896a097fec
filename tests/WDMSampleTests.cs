/*
 * Drives the first sample's window through the driver configured by AIOWDM_CARDS and checks what
 * the window shows and what the card is told. Told swaps standard error for a buffer while one
 * action runs, so each test sees only the driver lines that action caused, such as WDGInit at
 * start or WDGHandleIRQ on a click. Answer clicks message boxes for the user, and PumpUntil lets
 * the window's own timer carry the timing test to its end.
 */
using System;
using System.Windows.Forms;
using Xunit;
using static Window;

/// <summary>The jobs of 001_WDMSample's window, "PCIWDG Sample 1".</summary>
public class WDMSampleTests
{
    /// <summary>
    /// Zero cards, from a null variable or from ";", show "No Card Found"; a card whose device ID
    /// is not the watchdog's shows "No Valid Card Found"; only the null case raises a warning.
    /// </summary>
    [Theory]
    [InlineData(WatchdogCard, "PCI-WDG-CSM", "This sample provides special functions for watchdog cards")]
    [InlineData("1234,PCI-DIO-24,DC00,0", "No Valid Card Found", "No valid card was found!")]
    [InlineData(";", "No Card Found", "No cards were found!")]
    [InlineData(null, "No Card Found", "No cards were found!")]
    public void StartScansForTheCard(string cards, string cardLabel, string message)
    {
        WDMSample.Form1 form = null;
        string told;
        using (Answer warning = new Answer("OK"))
        {
            // The lambda assigns form, so the window is created inside the capture and its
            // start-up calls to the driver are recorded.
            told = Told(() => form = Open<WDMSample.Form1>(cards));
            Assert.Equal(cards == null ? "Warning" : null, warning.Question);
        }
        Assert.Equal("PCIWDG Sample 1", form.Text);
        Assert.Equal(cardLabel, Find(form, "CardLabel").Text);
        Assert.StartsWith(message, Find(form, "textBoxMessage").Text);
        // Only the watchdog card is initialised when the window opens.
        Assert.Equal(cards == WatchdogCard, told.Contains("WDGInit(0)"));
    }

    [Fact]
    public void HandleWatchdogIrqSendsTheChosenAction()
    {
        WDMSample.Form1 form = Open<WDMSample.Form1>(WatchdogCard);
        string[] options = { "radioDoNotRestart", "radioSoft", "radioMostlySoft" };
        for (int option = 0; option < 3; option++)
            foreach (bool disable in new[] { false, true })
            {
                ((RadioButton)Find(form, options[option])).Checked = true;
                ((CheckBox)Find(form, "checkBoxDisableWDGTimer")).Checked = disable;
                // WriteLine ends the driver's line with a newline, which Trim removes before the
                // exact match below.
                string told = Told(() => Click(form, "btnHandleWDGIRQ"));
                // The action sent is twice the option index, plus one when the timer is disabled:
                // "radioMostlySoft" with the box checked gives 2 × 2 + 1 = 5.
                Assert.Equal("WDGHandleIRQ(0, " + (option * 2 + (disable ? 1 : 0)) + ")", told.Trim());
            }
    }

    [Fact]
    public void TestWatchdogTimingPetsThenLetsTheCardTimeOut()
    {
        WDMSample.Form1 form = Open<WDMSample.Form1>(WatchdogCard);
        Control message = Find(form, "textBoxMessage");
        string told = Told(() => Click(form, "btnTestWDGTiming"));
        // The driver keeps the shortest value, 2 s, as the timeout; 2.08333 appears in this form
        // because the arguments are formatted with the invariant culture.
        Assert.Contains("WDGSetTimeout(0, 2, 2.08333)", told);
        Assert.Contains("WDGStart(0)", told);
        // Three pets and the wait for the 2 s timeout must all fit within 15 s.
        PumpUntil(() => message.Text.Contains("Watchdog timed out."), 15);
        string pets = "";
        for (int pet = 1; pet <= 3; pet++)
            pets += "Petting watchdog, pet " + pet + " of 3..." + Environment.NewLine;
        // The log must end with exactly this sequence, with nothing written between the steps.
        Assert.EndsWith("\r\nWatchdog timing started...\r\n" + pets + "Waiting for timeout...\r\nWatchdog timed out.\r\n", message.Text);
        Click(form, "btnReadStatus");
        // Status bit 0 drops to 0 once the card has timed out.
        Assert.Equal("0", Find(form, "labelStatus").Text);
    }

    [Fact]
    public void TestWatchdogTimingReportsAnEarlyTimeout()
    {
        WDMSample.Form1 form = Open<WDMSample.Form1>(WatchdogCard);
        Control message = Find(form, "textBoxMessage");
        Click(form, "btnTestWDGTiming");
        // The window hangs past the 2 s timeout before its first pet.
        System.Threading.Thread.Sleep(2200);
        // The blocked thread ran no timer ticks, so the card's deadline passed unfed and the
        // window must report the timeout as early, without logging any pet.
        PumpUntil(() => message.Text.Contains("Watchdog timed out early!"), 5);
        Assert.DoesNotContain("Petting", message.Text);
    }

    [Fact]
    public void CancelWatchdogTimingStopsCardAndTimer()
    {
        WDMSample.Form1 form = Open<WDMSample.Form1>(WatchdogCard);
        Control message = Find(form, "textBoxMessage");
        Click(form, "btnTestWDGTiming");
        string told = Told(() => Click(form, "btnCancelWDGTiming"));
        // Cancelling tells the card nothing but WDGStop.
        Assert.Equal("WDGStop(0)", told.Trim());
        Assert.EndsWith("Watchdog timing cancelled.\r\n", message.Text);
        // Pumping for 1.5 s with no pet logged shows that the window's timer stopped as well.
        Pump(1.5);
        Assert.DoesNotContain("Petting", message.Text);
    }

    [Fact]
    public void ReadTemperatureAndStatus()
    {
        WDMSample.Form1 form = Open<WDMSample.Form1>(WatchdogCard);
        Click(form, "btnReadTemp");
        // The 27.5 from WatchdogCard is shown with two decimals.
        Assert.Equal("27.50", Find(form, "labelTemperature").Text);
        Click(form, "btnReadStatus");
        // The watchdog was never started, so it has not timed out and bit 0 reads 1.
        Assert.Equal("1", Find(form, "labelStatus").Text);
    }

    /// <summary>
    /// EmergencyReboot returns 0 when no cards are known, which the window must report as a failed
    /// reboot; answering No leaves the log unchanged and the driver uncalled.
    /// </summary>
    [Theory]
    [InlineData(WatchdogCard, "Yes", "Rebooting...\r\n")]
    [InlineData(";", "Yes", "Reboot failed!\r\n")]
    [InlineData(WatchdogCard, "No", "")]
    public void RebootAsksFirst(string cards, string button, string said)
    {
        WDMSample.Form1 form = Open<WDMSample.Form1>(cards);
        Control message = Find(form, "textBoxMessage");
        string before = message.Text, told;
        using (Answer question = new Answer(button))
        {
            told = Told(() => Click(form, "btnReboot"));
            Assert.Contains("Emergency Reboot", question.Question);
        }
        Assert.Equal(before + said, message.Text);
        Assert.Equal(button == "Yes", told.Contains("EmergencyReboot()"));
    }

    [Fact]
    public void ExitClosesTheWindowAndEndsTheProgram()
    {
        // Cards are set first, as Open does, so that the window's scan finds the watchdog card.
        Cards(WatchdogCard);
        WDMSample.Form1 form = new WDMSample.Form1();
        // Only Exit is clicked; if the window stays open, the 5 s timer disposes it and the result
        // is false.
        Assert.True(RunAndClick(form, "btnExit"), "Exit did not close the window");
    }
}
