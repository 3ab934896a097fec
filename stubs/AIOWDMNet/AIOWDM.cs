// Stand-in for the watchdog card's driver library and for the card itself, written from the calls
// that the two sample programs make. It drives no hardware. The cards come from the environment
// variable AIOWDM_CARDS, read at each scan (GetNumCards): cards separated by ';', each
// "DEVICEID,NAME,BASE,TEMPERATURE" with ID and base in hex and the temperature in degrees C,
// e.g. "22C0,PCI-WDG-CSM,DC00,27.5". Unset, the driver counts as not installed.
// Each card keeps a watchdog that is stopped, running towards a deadline, or timed out.
// Registers: 0-2 load the 82C54's counters (low byte, then high byte), 3 takes its control word,
// 4 reads the status byte (bit 0 is 1 until the card times out), a read of 6 stops the watchdog
// and a write to 6 clears the timeout. Completing counter 1's load runs the watchdog for
// count0 x count1 clock ticks at 2.08333 MHz. Every WDG call and EmergencyReboot writes a line to
// standard error naming the call and its arguments; EmergencyReboot never reboots this machine.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace AIOWDMNet
{
    public static class AIOWDM
    {
        const double ClockMHz = 2.08333;
        const uint Success = 0, NoSuchCard = 87;

        class Card
        {
            public uint DeviceId, Base, IrqAction;
            public string Name;
            public double Temperature, TimeoutMs;
            public bool Running, TimedOut;
            public DateTime Deadline;
            public ushort[] Counts = new ushort[3];
            public bool[] HighByteNext = new bool[3];

            public bool HasTimedOut()
            {
                if (Running && DateTime.UtcNow >= Deadline)
                {
                    Running = false;
                    TimedOut = true;
                }
                return TimedOut;
            }

            public void Run(double milliseconds)
            {
                Running = true;
                Deadline = DateTime.UtcNow.AddMilliseconds(milliseconds);
            }

            public void Stop()
            {
                HasTimedOut();
                Running = false;
            }

            public double Count(int counter)
            {
                return Counts[counter] == 0 ? 65536 : Counts[counter];
            }
        }

        static List<Card> cards = new List<Card>();

        static Card Find(int card)
        {
            return card >= 0 && card < cards.Count ? cards[card] : null;
        }

        /// <summary>Writes "Call(arg, ...)" to standard error and returns the card named first.</summary>
        static Card Told(string call, params object[] args)
        {
            Console.Error.WriteLine(call + "(" + string.Join(", ",
                Array.ConvertAll(args, a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");
            return args.Length > 0 ? Find((int)args[0]) : null;
        }

        public static ushort InPortB(uint port)
        {
            return (ushort)(Environment.GetEnvironmentVariable("AIOWDM_CARDS") == null ? 0xAA55 : 0);
        }

        public static int GetNumCards()
        {
            cards = new List<Card>();
            string list = Environment.GetEnvironmentVariable("AIOWDM_CARDS") ?? "";
            foreach (string entry in list.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] field = entry.Split(',');
                cards.Add(new Card
                {
                    DeviceId = uint.Parse(field[0], NumberStyles.HexNumber),
                    Name = field[1],
                    Base = uint.Parse(field[2], NumberStyles.HexNumber),
                    Temperature = double.Parse(field[3], CultureInfo.InvariantCulture)
                });
            }
            return cards.Count;
        }

        public static uint QueryCardInfo(int card, out uint deviceId, out uint baseAddress, out uint nameSize, out string name)
        {
            Card c = Find(card);
            deviceId = c == null ? 0 : c.DeviceId;
            baseAddress = c == null ? 0 : c.Base;
            name = c == null ? "" : c.Name;
            nameSize = (uint)name.Length;
            return c == null ? NoSuchCard : Success;
        }

        public static uint WDGInit(int card)
        {
            Card c = Told("WDGInit", card);
            if (c == null) return NoSuchCard;
            c.Running = c.TimedOut = false;
            return Success;
        }

        public static uint WDGStart(int card)
        {
            Card c = Told("WDGStart", card);
            if (c == null) return NoSuchCard;
            c.TimedOut = false;
            c.Run(c.TimeoutMs);
            return Success;
        }

        public static uint WDGStop(int card)
        {
            Card c = Told("WDGStop", card);
            if (c == null) return NoSuchCard;
            c.Stop();
            return Success;
        }

        public static uint WDGPet(int card)
        {
            Card c = Told("WDGPet", card);
            if (c == null) return NoSuchCard;
            if (!c.HasTimedOut())
                c.Deadline = DateTime.UtcNow.AddMilliseconds(c.TimeoutMs);
            return Success;
        }

        public static uint WDGHandleIRQ(int card, uint action)
        {
            Card c = Told("WDGHandleIRQ", card, action);
            if (c == null) return NoSuchCard;
            c.IrqAction = action;
            return Success;
        }

        /// <summary>Takes the shortest and longest timeout in seconds; the stand-in uses the shortest.</summary>
        public static double WDGSetTimeout(int card, double shortestSeconds, double longestSeconds)
        {
            Card c = Told("WDGSetTimeout", card, shortestSeconds, longestSeconds);
            if (c == null) return 0;
            c.TimeoutMs = shortestSeconds * 1000;
            return shortestSeconds;
        }

        public static double WDGSetResetDuration(int card, double shortestSeconds, double longestSeconds)
        {
            return Told("WDGSetResetDuration", card, shortestSeconds, longestSeconds) == null ? 0 : shortestSeconds;
        }

        public static uint WDGReadStatus(int card)
        {
            Told("WDGReadStatus", card);
            return RelInPortB(card, 4);
        }

        public static double WDGReadTemp(int card)
        {
            Card c = Told("WDGReadTemp", card);
            return c == null ? 0 : c.Temperature;
        }

        public static uint EmergencyReboot()
        {
            Told("EmergencyReboot");
            return cards.Count == 0 ? 0u : 1u;
        }

        public static ushort RelInPortB(int card, uint register)
        {
            Card c = Find(card);
            if (c != null && register == 4)
                return (ushort)(c.HasTimedOut() ? 0 : 1);
            if (c != null && register == 6)
                c.Stop();
            return 0;
        }

        public static uint RelOutPortB(int card, uint register, byte value)
        {
            Card c = Find(card);
            if (c == null) return NoSuchCard;
            if (register == 3 && value >> 6 < 3)
                c.HighByteNext[value >> 6] = false;
            else if (register < 3)
            {
                int n = (int)register;
                if (c.HighByteNext[n])
                {
                    c.Counts[n] = (ushort)(c.Counts[n] & 0xFF | value << 8);
                    if (n == 1)
                        c.Run(c.Count(0) * c.Count(1) / (ClockMHz * 1000));
                }
                else
                    c.Counts[n] = value;
                c.HighByteNext[n] = !c.HighByteNext[n];
            }
            else if (register == 6)
                c.TimedOut = false;
            return Success;
        }
    }
}
