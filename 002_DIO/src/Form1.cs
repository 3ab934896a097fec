using System;
using System.Drawing;
using System.Windows.Forms;
using AIOWDMNet;

namespace DIO
{
    public class Form1 : Form
    {
        const uint MAX_CARDS = 10;       // Maximum number of cards this sample will utilize  
        public TCardData CardData;       // This structure defines the card to be utilized in the sample.

        /// <summary>
        /// Holds the result of the most recent library call; it is kept but never checked.
        /// </summary>
        uint  Status = 0;                          // Status value that is returned from library calls to check for errors.
        public int  NumCards = 0;                     // Number of cards installed in the system
        public int  CardNum = 0;                      // The index of the card in the sample that will be utilized.  
                                               // Generally, the sample will default to using the first card of the type that is found, 
                                               // and thus CardNum will be 0.
        public uint Offset = 0;                   // This value represents the I/O offset relative to the card's base address.
        public bool RunFlag = false;                  // The sample program will not run if this value is false.  This value is 
                                               // set in the FindCards() function if no card is found.
        public int i = 0;
        ushort IRQ;
        private static System.Windows.Forms.Timer myTimer = new System.Windows.Forms.Timer();

        // Flag to keep track of when we are running. Used to tell when we
        // should display default control settings for the hardware.

        bool Running;
        /// <summary>
        /// 0 clears the status register, 1 feeds the watchdog, 2 waits for the timeout, and 3 holds
        /// briefly before stopping the timer.
        /// </summary>
        uint State;                   // State is the current state of our state machine.
        /// <summary>
        /// Counts timer ticks within a state; it is reset whenever the state machine is reset.
        /// </summary>
        uint Loop;                    // Counter for waiting stable delays during state transitions
        bool Testing;                 // Flag to track testing
        System.ComponentModel.IContainer components = null;

        private Label label1;
        private Label label2;
        private Label labelCardName;
        private TextBox textBoxWatchdog;
        private Label label8;
        private TextBox textBoxStatus;
        private Button btnPerformIO;
        private Button btnExit;
        private TextBox textBoxUpdate;

        public Form1()
        {
            InitializeComponent();

            // Test if AIOWDM.SYS is properly installed, as well as the presense of an AIOWDM board.
            if (AIOWDM.InPortB(0x61) == 0xAA55)
                MessageBox.Show(" AIOWDM.SYS not detected.\n Please copy AIOWDM.SYS into [Windows]/system32/drivers and re-run this sample.\n Ensure that a board is installed properly.", "Warning");

            this.textBoxStatus.Text = "This program demonstrates how to program the 82C54 counter/timer chip on the Watchdog Timer board.  Hit the Test button to start and the Exit button to exit.";

            FindCardsWDM();  // Look for a WDM type adapter

            // The timer is created as static and only starts on Test, so no tick can run before
            // the card is looked up.
            myTimer.Tick += new EventHandler(TimerEventProcessor);
            // Sets the timer to 60 ms.
            myTimer.Interval = 60;
        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }
        /*----------------------------------------------------------------------------------
            This function locates and determines if WDM compatible cards are installed 
            and available for use.
        ----------------------------------------------------------------------------------*/
        public struct TCardData
        {
            public bool IsValid;
            public bool IsSelected;
            public uint DeviceID;
            public uint Base;
        }
        void FindCardsWDM()
        {
            bool CardFound = false;
            uint DeviceId, Addr;
            uint NameLen = 256;
            ushort[] NameArray = new ushort[256];
            string Name;

            // These values set the CardData structure to an initial state.
            CardData.IsValid = false;
            CardData.IsSelected = false;
            CardData.DeviceID = 0;
            CardData.Base = 0;

            NumCards = AIOWDM.GetNumCards();            // Ask the WDM sybsystem how many cards are installed

            if (NumCards == 0)                    // If no cards are found...
            {
                this.labelCardName.Text = "No Card Found";
                this.textBoxStatus.Text = "No cards were found!";
                this.textBoxStatus.Text += "This may mean the card is not installed. ";
                this.textBoxStatus.Text += "Check Device Manager for a card and its status";
                this.textBoxStatus.Text += "You may consider rebooting your system.";
                RunFlag = false;                  // tell the sample that a card could not be found
            }
            else  //  one or more cards found
            {
                // The returned Status is stored here but not checked before DeviceId is used.
                Status = AIOWDM.QueryCardInfo(CardNum, out DeviceId, out Addr, out NameLen, out Name);   // read card info and place in Variable
                switch (DeviceId)    // Determine which card is currently installed and act accordingly
                {
                    case 0x22C0:     // PCI-WDG-CSM
                        this.labelCardName.Text = "PCI-WDG-CSM Watchdog Card";
                        this.textBoxWatchdog.Text = " Watchdog Status";

                        CardData.IsValid = true;                   // Indicate that the card passed all tests.
                        CardData.DeviceID = DeviceId;            // The TCardData structure will be used to operate on the card
                        CardData.Base = Addr;
                        CardFound = true;
                        RunFlag = true;                            // the sample may run on this card
                        break;
                }
            }
            // This covers both no cards at all and cards whose device ID is not 0x22C0. Only the
            // first card, at index CardNum, is queried.
            if ((NumCards == 0) || (CardFound == false))       // If no cards are found...
            {
                this.labelCardName.Text = "No Valid Card Found.";
                this.textBoxStatus.Text = "No valid card was found!";
                this.textBoxStatus.Text += "This may mean the card is not installed. ";
                this.textBoxStatus.Text += "Check Device Manager for a card and its status";
                this.textBoxStatus.Text += "You may consider rebooting your system.";
                RunFlag = false;                      // tell the sample that a card could not be found
            }
            // RunFlag is true only when the first card is a PCI-WDG-CSM.
            if (RunFlag != false)           // if the card is valid...
            {
                Offset = 0;                   // relative port access starts at the card's base address
                CardData.IsSelected = true;       // set selected flag to selected card
            }
        }
        private void TimerEventProcessor(Object myObject,
                                            EventArgs myEventArgs)
        {
            UpdateState();
        }
        // This procedure implements a simple state machine that manages the sequence of 
        // events in initiating and monitoring the timer.  

        void UpdateState()
        {
            ushort Port;
            String LoopString;

            switch (State)
            {
                case 0:
                    AIOWDM.RelInPortB(CardNum, Offset + 0x04);   //force Strobe clear Status register 
                    AIOWDM.RelOutPortB(CardNum, Offset + 0x07, 0);
                    State++;
                    break;

                case 1:
                    // Reprogramming and reloading counter 1 on every tick is what feeds the
                    // watchdog. Once State leaves 1 the reloads stop, so the card is left to time
                    // out.
                    CtrMode(0x01, 0x02);    // counter 1 gets kicked if it underflows
                    CtrLoad(0x01, 0x0010);   // load counter 1 with 16 once top byte of counter 0 becomes 0
                    // Loop reaches 100 after about 100 ticks of 60 ms, roughly 6 seconds of
                    // feeding before the timeout is allowed.
                    Loop++;
                    if (Loop == 100)
                        State++;
                    // wait for 100 cycles before letting the watchdog run out.
                    LoopString = Convert.ToString(Loop);
                    this.textBoxUpdate.Text = " Updating counter 1 ... loop number: " + LoopString;
                    break;

                case 2:
                    Port = AIOWDM.RelInPortB(CardNum, Offset + 0x04);  //reads the Watchdog status
                    // Bit 0 of the status register reads 0 once the watchdog has timed out; any
                    // other value keeps the machine in this state and it is checked again on the
                    // next tick.
                    if ((Port & 0x1) == 0)  // LED output is low, so it has timed out
                    {
                        this.textBoxUpdate.Text = " Watchdog Timed Out";
                        btnPerformIO.Text = "Test";
                        Testing = false;
                        State++;
                        Loop = 0;
                    }
                    else    //not timed out,  continue until it does
                        this.textBoxUpdate.Text = " Waiting for Timeout";
                    break;

                case 3:
                    Loop++;
                    // Holding here for 5 ticks (about 300 ms) before the read of register 6 leaves
                    // the timed-out state visible for a moment before the timer is stopped.
                    if (Loop == 5)    // allows blink on led.
                    {
                        AIOWDM.RelInPortB(CardNum, Offset + 0x06);  //stop timer
                        myTimer.Enabled = false;
                        myTimer.Stop();
                        // Resetting both to 0 lets the next Test press start from state 0 again.
                        Loop = State = 0;           // reset the state machine
                    }
                    break;

            }

        }
        private void btnPerformIO_Click(object sender, EventArgs e)
        {
            // While the timer runs, the same button acts as Abort. Register 6 must be read to stop
            // the watchdog before the state machine and the button text are reset.
            if (myTimer.Enabled)
            {
                AIOWDM.RelInPortB(CardNum, Offset + 0x06);    //port must be read from #6 register to stop
                AIOWDM.RelInPortB(CardNum, Offset + 0x07);
                Loop = State = 0;
                Testing = false;
                myTimer.Enabled = false;
                myTimer.Stop();
                btnPerformIO.Text = "Test";
            }
            else if (RunFlag)   // Test programs the card only when the scan found a watchdog card
            {
                // The card is programmed before the timer is enabled, so the first tick finds the
                // counters already set up.
                SetCounter();  // start timer 0, and clear time out strobe and led
                Testing = true;
                // State and Loop start at 0 so every test runs the full sequence from the status
                // clear onward.
                Loop = State = 0;
                this.textBoxWatchdog.Text = " Watchdog Okay";
                myTimer.Enabled = true;
                btnPerformIO.Text = "Abort";
            }
        }
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing from the title bar aborts a running test, as Exit Program does, so the
            // watchdog cannot time out after the program ends, and the static timer drops this form.
            if (myTimer.Enabled)
                btnPerformIO_Click(sender, e);
            myTimer.Tick -= new EventHandler(TimerEventProcessor);
        }
        private void btnExit_Click(object sender, EventArgs e)
        {
            myTimer.Stop();
            myTimer.Enabled = false;
            myTimer.Dispose();
            // The watchdog is stopped before closing, so it cannot time out after the tool exits.
            AIOWDM.RelInPortB(CardNum, Offset + 0x06);  //stop timer
            AIOWDM.RelInPortB(CardNum, Offset + 0x07);
            this.Close();
        }
        // These procedures change the mode on a counter of the counter chip
        // and load the counter.

        void CtrMode(byte cntr, byte mode)
        {
            // The control word packs the counter number into bits 7-6, 0x30 selects
            // low-byte-then-high-byte loading, and the mode goes in bits 3-1. Example: counter 1,
            // mode 2 gives 0x40 | 0x30 | 0x04 = 0x74.
            AIOWDM.RelOutPortB(CardNum, Offset + 0x03, (byte)((cntr << 6) | 0x30 | (mode << 1)));
        }

        /// <summary>
        /// The counter's data port is its number as an offset (0, 1 or 2). The low byte must be
        /// written before the high byte, matching the 0x30 access mode set by CtrMode; only the low
        /// 16 bits of val are used.
        /// </summary>
        void CtrLoad(int cntr, int val)
        {
            AIOWDM.RelOutPortB(CardNum, Offset + (uint)cntr, (byte)(val & 0xFF));
            AIOWDM.RelOutPortB(CardNum, Offset + (uint)cntr, (byte)((val >> 8) & 0xFF));
        }

        /// <summary>
        /// The order of steps matters: counter 2 is set up first, then the timeout status at
        /// register 6 is reset, and only then are counter 0 (full 0xFFFF load) and counter 1
        /// loaded, with counter 2 given its final mode last.
        /// </summary>
        void SetCounter()
        {
            AIOWDM.RelInPortB(CardNum, Offset + 0x07);
            // Mode 0 is "interrupt on terminal count".
            CtrMode(2, 0);   //set counter to interrupt on terminal count
            AIOWDM.RelOutPortB(CardNum, Offset + 0x07, 0);
            AIOWDM.RelInPortB(CardNum, Offset + 0x07);
            AIOWDM.RelOutPortB(CardNum, Offset + 0x06, 0); // resets the watchdog timeout status
            AIOWDM.RelOutPortB(CardNum, Offset + 0x0C, 0);
            AIOWDM.RelInPortB(CardNum, Offset + 0x0D);
            AIOWDM.RelInPortB(CardNum, Offset + 0x0E);
            AIOWDM.RelInPortB(CardNum, Offset + 0x0F);
            CtrMode(0x00, 0x03);   // set counter 0, to be used as a clock counter 
            // 0xFFFF is the largest count a 16-bit counter can take, so counter 0 runs as a free
            // clock for the longest period.
            CtrLoad(0x00, 0xFFFF); //maximum load
            CtrMode(0x01, 0x02);   // counter 1 in mode 2
            CtrLoad(0x01, 0x0010);   // load counter 1 with 16 once top byte of counter 0 becomes 0
            CtrMode(0x02, 0x01);   // counter 2 in mode 1
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.labelCardName = new Label();
            this.textBoxWatchdog = new TextBox();
            this.label8 = new Label();
            this.textBoxStatus = new TextBox();
            this.btnPerformIO = new Button();
            this.btnExit = new Button();
            this.textBoxUpdate = new TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(152, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(136, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Windows PCIWDG Sample";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(46, 41);
            this.label2.Name = "label2";
            this.label2.Size = new Size(63, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Card Name:";
            // 
            // labelCardName
            // 
            this.labelCardName.AutoSize = true;
            this.labelCardName.Location = new Point(114, 41);
            this.labelCardName.Name = "labelCardName";
            this.labelCardName.Size = new Size(28, 13);
            this.labelCardName.TabIndex = 2;
            this.labelCardName.Text = "card";
            // 
            // textBoxWatchdog
            // 
            this.textBoxWatchdog.Location = new Point(19, 311);
            this.textBoxWatchdog.Name = "textBoxWatchdog";
            this.textBoxWatchdog.Size = new Size(355, 20);
            this.textBoxWatchdog.TabIndex = 8;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(16, 78);
            this.label8.Name = "label8";
            this.label8.Size = new Size(40, 13);
            this.label8.TabIndex = 11;
            this.label8.Text = "Status:";
            // 
            // textBoxStatus
            // 
            this.textBoxStatus.Location = new Point(19, 104);
            this.textBoxStatus.Multiline = true;
            this.textBoxStatus.Name = "textBoxStatus";
            this.textBoxStatus.ScrollBars = ScrollBars.Vertical;
            this.textBoxStatus.Size = new Size(437, 156);
            this.textBoxStatus.TabIndex = 12;
            // 
            // btnPerformIO
            // 
            this.btnPerformIO.Location = new Point(381, 281);
            this.btnPerformIO.Name = "btnPerformIO";
            this.btnPerformIO.Size = new Size(75, 23);
            this.btnPerformIO.TabIndex = 13;
            this.btnPerformIO.Text = "Test";
            this.btnPerformIO.UseVisualStyleBackColor = true;
            this.btnPerformIO.Click += new EventHandler(this.btnPerformIO_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new Point(381, 310);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(75, 23);
            this.btnExit.TabIndex = 14;
            this.btnExit.Text = "Exit Program";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            // 
            // textBoxUpdate
            // 
            this.textBoxUpdate.Location = new Point(19, 281);
            this.textBoxUpdate.Name = "textBoxUpdate";
            this.textBoxUpdate.Size = new Size(355, 20);
            this.textBoxUpdate.TabIndex = 9;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(474, 359);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnPerformIO);
            this.Controls.Add(this.textBoxStatus);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.textBoxUpdate);
            this.Controls.Add(this.textBoxWatchdog);
            this.Controls.Add(this.labelCardName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "Form1";
            this.Text = "PCIWDG Sample";
            this.Load += new EventHandler(this.Form1_Load);
            this.FormClosing += new FormClosingEventHandler(this.Form1_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
