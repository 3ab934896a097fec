/*
 * Finds the first card through the AIOWDM library, keeps what it learns in CardData, and drives
 * the card's watchdog functions from button clicks. Form1_Load calls FindCardsWDM, which calls
 * WDGInit only for the recognised device IDs; every later button passes the shared CardNum to the
 * library. The timing test starts the card's watchdog, then uses one static WinForms Timer whose
 * Tick handler is swapped between a petting handler and a waiting handler. Each handler polls bit
 * 0 of the card byte at Offset + 4.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using AIOWDMNet;

namespace WDMSample
{
    public partial class Form1 : Form
    {
        #region Helper Classes
        public class TCOSData
        {
            public byte A, B, C;
            /// <summary>
            /// All three bytes get the same starting value; the form passes 0.
            /// </summary>
            public TCOSData(byte i)
            {
                C = B = A = i;
            }
        }

        /// <summary>
        /// Holds the state of the one card the form works with; the form builds a single instance
        /// and FindCardsWDM resets it before each detection.
        /// </summary>
        public class TCardData
        {
            public int mi;                                  //Openned index
            public bool IsValid;
            public bool IsSelected;
            public UInt32 DeviceID;                         //WDM constant for device
            public UInt32 Base;                             //Base address of board
            public UInt32 PPIs;                             //Number of bytes in COS Port
            public bool IsWDG;                              //Card has an onboard watchdog
            public UInt32 IRQCount;                         //Number of acknowledged interrupts
            public TCOSData[] LastCOSData;                  //For COS cards
            public string Log;                              //Message when no other info
            public UInt32 WDGPets;                             //Number of times watchdog is serviced
            //Constructor
            public TCardData(int sizeCOS)
            {
                mi = sizeCOS;
                IsValid = false;
                IsSelected = false;
                DeviceID = 0;
                Base = 0;
                PPIs = 0;
                IsWDG = false;
                IRQCount = 0;
                // The four slots start out null; the form constructor fills them, and FindCardsWDM
                // writes through them, so that filling must come first.
                LastCOSData = new TCOSData[4];
                Log = "No info for this card.";
                WDGPets = 0;
            }
        }
        #endregion

        private UInt32 Status = 0;                      //Function return codes
        /// <summary>
        /// NumCards and CardNum are static, so they are shared by every Form1; CardNum stays 0, so
        /// only the first card is queried and driven.
        /// </summary>
        private static int NumCards = 0;                 //Number of cards we found
        private static int CardNum = 0;

        public UInt32 Offset = 0;                       //For relative addressing
        public TCardData CardData;                      // Data about the card
        public bool RunFlag = false;                     // keeps track if a card was detected
        /// <summary>
        /// A WinForms Timer, so its Tick handlers run on the UI thread and may update controls
        /// directly.
        /// </summary>
        private static Timer myWDGTimer = new Timer();  // Watch Dog Timer
 
        // constructor
        public Form1()
        {
            InitializeComponent();

            // The loop below must run before FindCardsWDM, which dereferences every LastCOSData
            // entry.
            CardData = new TCardData(4);
            for (int k = 0; k < 4; k++)
            {
                CardData.LastCOSData[k] = new TCOSData(0);
            }
            // The constructor attaches the petting handler; btnTestWDGTiming_Click removes and
            // re-adds it so that only one copy runs per Tick.
            myWDGTimer.Tick += new EventHandler(WDGTimerEventProcessor);

        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Check to see if the CALDAVEL NT driver is installed
            // PCiDIO96/72 can be read while they have no driver
            if (AIOWDM.InPortB(0x61) == 0xAA55)
            {
                MessageBox.Show("ACCESNT.SYS not detected. Please copy ACCESNT.SYS into [NT]/system32/drivers and re-run this sample.", "Warning");
            }
            // Detection runs even when the warning above was shown.
            FindCardsWDM();
        }

        /// <summary>
        /// Fills CardData and CardLabel from the first card, or writes a 'not found' message.
        /// RunFlag ends true only when a card with a recognised device ID was found.
        /// </summary>
        private void FindCardsWDM()                 // Discover any installed cards from the CaldavelNT Driver
        {
            bool cardFound = false;
            string CardName = "";
            UInt32 CardBase;
            UInt32 DevId;
            UInt32 nameLen = 256;
            UInt16[] nameArray = new UInt16[256];

            // Reset first so that a card with an unrecognised ID leaves CardData invalid and
            // without a base address.
            CardData.IsValid = false;               // set these to be "Empty" before other checks
            CardData.IsSelected = false;
            CardData.DeviceID = 0;
            CardData.Base = 0;
            CardData.PPIs = 0;
            CardData.IRQCount = 0;
            CardData.WDGPets = 0;
            CardData.IsWDG = false;
            for (int j = 0; j < 4; j++)
            {
                CardData.LastCOSData[j].A = 0;
                CardData.LastCOSData[j].B = 0;
                CardData.LastCOSData[j].C = 0;
            }

            // get start with 1 card and if the user installs more we increment just the card count.
            RunFlag = true;
            // With no cards, QueryCardInfo is never called and the default Log text is what gets
            // appended at the end.
            NumCards = AIOWDM.GetNumCards();
            if (NumCards == 0)
            {
                CardName = String.Format("No Card Found");
                CardLabel.Text = CardName;
                textBoxMessage.Text = "No cards were found!";
                textBoxMessage.Text += "This may mean the card is not installed. ";
                textBoxMessage.Text += "Check Device Manager for a card and its status";
                textBoxMessage.Text += "You may consider rebooting your system.";
                RunFlag = false;
            }
            else
            {
            	// Store addressing information if the card is a WDG card
            	CardData.IsWDG = false;
				// Only index CardNum, which is 0 here, is queried, even when NumCards is greater
				// than 1.
				Status = AIOWDM.QueryCardInfo(CardNum, out DevId, out CardBase, out nameLen, out CardName);
                 //Show the correct card selected
                switch (DevId)
                {
                    // Only these four device IDs mark the card as a watchdog card; WDGInit must
                    // run before the WDG calls made by the buttons. Any other ID leaves cardFound
                    // false.
                    case 0x22C0:
                    case 0x25C0:
                    case 0x2FC0:
                    case 0x2FC1:
                        CardLabel.Text = CardName;
                        CardData.IsWDG = true;
                        AIOWDM.WDGInit(CardNum);
						CardData.Base = CardBase;
                        CardData.IsValid = true;
                        CardData.DeviceID = DevId;
                        cardFound = true;
                        break;
                    default:
                        break;
                }



                // not used in this sample but nice to see everything that is going on  
                if (CardData.PPIs != 0)
                {
                        CardData.Log = "There is a COS card present. \r\n";
                    }
                    else if (CardData.IsWDG == true)
                    {
                        CardData.Log = "This sample provides special functions for watchdog cards like this one.\r\n" +
                                        "\r\nClick 'Handle Watchdog IRQ' to handle the next IRQ for the card selected above with the selected action.\r\n" +
                                        "\r\nYou can also click 'Test Watchdog Timing' to set the watchdog timer, pet it a few times, then let it time out, " +
                                        "'Read Temp' to read the temperature(if installed),'Read Status' to read the card''s status byte,or 'Reboot' to quickly reboot your computer." +
                                        "\r\n\r\n";
                    }
                    else
                    {
                        CardData.Log = "There is a non WDG card present. \r\n";
                    }
             }
                    

            // Reached when cards exist but none of them has one of the IDs listed above.
            if (NumCards != 0 && cardFound != true)
            {
                CardName = String.Format("No Valid Card Found");
                CardLabel.Text = CardName;
                textBoxMessage.Text = "No valid card was found!";
                textBoxMessage.Text += "This may mean the card is not installed. ";
                textBoxMessage.Text += "Check Device Manager for a card and its status";
                textBoxMessage.Text += "You may consider rebooting your system.";
                RunFlag = false;
            }

            if (RunFlag)
            {
                CardNum = 0;                            // default to the first card
                Offset = 0;
            }


            // Select with a start at the end of the text puts the caret at the end, and
            // ScrollToCaret then brings the newest line into view; the same three steps follow
            // each message added below.
            textBoxMessage.Text += CardData.Log;
            int end = textBoxMessage.TextLength;
            textBoxMessage.Select(end, textBoxMessage.TextLength - 1);
            textBoxMessage.ScrollToCaret();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {   
            // nothing to do in this sample
        }

        private void btnReboot_Click(object sender, EventArgs e)
        {

            DialogResult Result;

            Result = MessageBox.Show(
                            "Are you certain you want to reboot? ",         // Message to Display
                            "        Emergency Reboot !!! ",                // Caption of dialog
                            MessageBoxButtons.YesNo,                        // Type of Dialog Buttoms
                            MessageBoxIcon.Exclamation);                    // Icon and Sound displayed
            // test the answer
            if (Result == DialogResult.Yes)
            {
                // A nonzero return from EmergencyReboot is read as success.
                if (AIOWDM.EmergencyReboot() != 0)
                    textBoxMessage.Text += "Rebooting...\r\n";
                else
                    textBoxMessage.Text += "Reboot failed!\r\n";
            }
        }

        private void btnReadStatus_Click(object sender, EventArgs e)
        {
            // This local hides the Status field; the value is shown in uppercase hex, so 255 shows
            // as "FF".
            UInt32 Status = AIOWDM.WDGReadStatus(CardNum);
            labelStatus.Text = Status.ToString("X");
        }

        private void btnReadTemp_Click(object sender, EventArgs e)
        {
            // "F" gives fixed-point with the culture's default decimal digits, for example 23.5
            // shown as "23.50" where that default is two.
            double Temperature = AIOWDM.WDGReadTemp(CardNum);
            labelTemperature.Text = Temperature.ToString("F");
        }

        private void btnCancelWDGTiming_Click(object sender, EventArgs e)
        {
            // Stopping the card first and then the polling timer means no later Tick can report a
            // timeout for a cancelled run.
            AIOWDM.WDGStop(CardNum);
            myWDGTimer.Stop();
            myWDGTimer.Enabled = false;
            textBoxMessage.Text += "Watchdog timing cancelled.\r\n";
            int end = textBoxMessage.TextLength;
            textBoxMessage.Select(end, textBoxMessage.TextLength - 1);
            textBoxMessage.ScrollToCaret();
        }

        private void btnHandleWDGIRQ_Click(object sender, EventArgs e)
        {
            // The action code is 2 for Soft, 4 for Mostly Soft and 0 for Do Not Restart, plus 1
            // when the disable box is checked; for example, Soft with the box checked sends 3, and
            // the startup defaults send 1.
            uint myIRQAction;
            if (radioSoft.Checked)
                myIRQAction = 2;
            else if (radioMostlySoft.Checked)
                myIRQAction = 4;
            else
                myIRQAction = 0;

            if (checkBoxDisableWDGTimer.Checked)
                myIRQAction++;
            AIOWDM.WDGHandleIRQ(CardNum, myIRQAction);
        }

        private void btnTestWDGTiming_Click(object sender, EventArgs e)
        {
            /* Example that sets the watchdog timeout to 2 seconds minimum,
             * 2.08333 seconds maximum, sets the reset duration to 1 second
             * minimum, 2.08333 seconds maximum, and then starts the watchdog timer.
             */
            AIOWDM.WDGSetTimeout(CardNum, 2.0, 2.08333);
            // Timeout and reset duration are both set before WDGStart, so the run starts with
            // these limits.
            AIOWDM.WDGSetResetDuration(CardNum, 1.0, 2.08333);
            AIOWDM.WDGStart(CardNum);
            textBoxMessage.Text += "\r\nWatchdog timing started...\r\n";
            int end = textBoxMessage.TextLength;
            textBoxMessage.Select(end, textBoxMessage.TextLength - 1);
            textBoxMessage.ScrollToCaret();

            // The pet count restarts at 0 so that a repeated test again pets three times.
            CardData.WDGPets = 0;
            // Removing a handler that is not attached does nothing, so these three lines leave
            // exactly one petting handler, even if an earlier run ended with the waiting handler
            // attached.
            myWDGTimer.Tick -= new EventHandler(WDGTimerWaitProcessor);
            myWDGTimer.Tick -= new EventHandler(WDGTimerEventProcessor);
            myWDGTimer.Tick += new EventHandler(WDGTimerEventProcessor);
            
            // Polling every 1000 ms keeps each pet inside the 2-second timeout set above.
            myWDGTimer.Interval = 1000;
            myWDGTimer.Enabled = true;
            myWDGTimer.Start();

        }
        /// <summary>
        /// On each Tick, checks bit 0 first; if set, counts it, petting on counts 1 to 3. On count
        /// 4 it stops petting and hands the timer to WDGTimerWaitProcessor, so the card's timeout
        /// then runs out.
        /// </summary>
        private void WDGTimerEventProcessor(object myObject, EventArgs myEventArgs)
        {
            // Offset stays 0 in this code, so this reads byte 4 of the card's registers and keeps
            // bit 0.
            uint bitval = (uint)(AIOWDM.RelInPortB(CardNum, Offset + 4) & 1);

            if (bitval == 0)            //if PETTED bit is 0 (not petted) then timeout occurred early
            {
                textBoxMessage.Text += "Watchdog timed out early!\r\n";
                int end = textBoxMessage.TextLength;
                textBoxMessage.Select(end, textBoxMessage.TextLength - 1);
                textBoxMessage.ScrollToCaret();
                myWDGTimer.Stop();
                myWDGTimer.Enabled = false;
            }
            else
            {
                CardData.WDGPets = CardData.WDGPets + 1;    //pet was OK
                // With the count going 1, 2, 3 on the first three good ticks, the fourth good tick
                // reaches here without petting.
                if (CardData.WDGPets >= 4)
                {
                    textBoxMessage.Text += "Waiting for timeout...\r\n";
                    int end = textBoxMessage.TextLength;
                    textBoxMessage.Select(end, textBoxMessage.TextLength - 1);
                    textBoxMessage.ScrollToCaret();
                    // Swapping handlers inside a Tick takes effect from the next Tick; the shorter
                    // 100 ms interval catches the timeout sooner after it happens.
                    myWDGTimer.Tick -= new EventHandler(WDGTimerEventProcessor);
                    myWDGTimer.Tick += new EventHandler(WDGTimerWaitProcessor);
                    myWDGTimer.Interval = 100;
                }
                else
                {
                    AIOWDM.WDGPet(CardNum);
                    textBoxMessage.Text = (textBoxMessage.Text + "Petting watchdog, pet " +
                       CardData.WDGPets.ToString() + " of 3..." + System.Environment.NewLine);
                    int end = textBoxMessage.TextLength;
                    textBoxMessage.Select(end, textBoxMessage.TextLength - 1);
                    textBoxMessage.ScrollToCaret();
                }
            }
        }
        /// <summary>
        /// Does nothing while bit 0 is set and keeps polling every 100 ms; once it reads 0 it
        /// reports the timeout and stops the timer. It stays attached until the next test run
        /// removes it.
        /// </summary>
        private void WDGTimerWaitProcessor(object myObject, EventArgs myEventArgs)
        {
            uint bitval = (uint)(AIOWDM.RelInPortB(CardNum, Offset + 4) & 1);

            if (bitval == 0)
            {
                textBoxMessage.Text += "Watchdog timed out.\r\n";
                int end = textBoxMessage.TextLength;
                textBoxMessage.Select(end, textBoxMessage.TextLength - 1);
                textBoxMessage.ScrollToCaret();
                myWDGTimer.Stop();
                myWDGTimer.Enabled = false;
            }
        }
    }
}
