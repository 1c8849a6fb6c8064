/*
 * Parses and checks a circuit pack location made of a two-digit cabinet, a carrier letter and a
 * two-digit slot, such as "01A05". Both constructors pass the parts to Init, which tests them
 * against the CircuitPacks limits and sets Valid. Port holds the five-character text only when the
 * parts pass, and stays null otherwise. IsValid builds a short-lived instance just to read Valid.
 */
namespace Galdevia.ProVision.Common.CommonData.Second_Layer {
    using System;



    //--------------------------------------

    public class CarrierPort {

        public const byte LENGTH_FOUR = 4;  // for when the string does not have a 0 in the middle

        public const byte LENGTH_FIVE = 5;

        public const int CARRIER_POS = 2;

        public const string FORMAT = "[cabinet(1-64)][carrier(A-E)][slot(00-20)]";

        public const string REMOVED = "X";

        private bool m_valid;

        private byte m_cabinet;

        private char m_carrier;

        private byte m_slot;

        private string m_port;

        //-------------------------------------

        public CarrierPort(string port) //constructor

        {
            // A four-character string such as "1A05" gets a leading zero and becomes "01A05", so
            // both lengths reach the five-character parse below.
            if (port != null && port.Length == LENGTH_FOUR) {
                port = port.PadLeft(LENGTH_FIVE, '0');
            }

            if (port != null && port.Length == LENGTH_FIVE) {
                // A parse failure, as with "01A5X", is swallowed by the empty catch, which leaves
                // Valid false and Port null.
                try {
                    string cab = port.Substring(0,2);

                    char car = port[CARRIER_POS];

                    byte slot = Byte.Parse(port.Substring(3,2));

                    this.Init(cab,car,slot);

                    if (this.Valid) {
                        m_port = port;
                    }
                }
                catch {}
            }
        }

        //-------------------------------------

        public CarrierPort(string cabinet, char carrier, byte slot) // constructor

        {
            this.Init(cabinet, carrier, slot);

            if (this.Valid) {
                // Pads cabinet and slot to two digits. Cabinet 3, carrier 'B' and slot 7 give
                // "03B07".
                m_port = String.Format("{0,2:0#}{1}{2,2:0#}",m_cabinet,m_carrier,m_slot);
            }
        }

        //---------------------------------------

        private void Init(string cabinet, char carrier, byte slot) {
            // Cleared first, so any early return or exception below leaves the instance invalid.
            m_valid = false;
            try {
                // byte.Parse throws on negative numbers or values over 255, and the catch turns
                // that into an invalid result. "65" parses but then fails the 1 to 64 check.
                byte cab = byte.Parse(cabinet);

                if (cab < CircuitPacks.CABINET_MIN || cab > CircuitPacks.CABINET_MAX) {
                    return;
                }

                // The carrier is accepted in upper or lower case, and a lower-case letter is
                // stored as it was given.
                if (CircuitPacks.CARRIERS.IndexOf(carrier) < 0 &&
                CircuitPacks.CARRIERS.ToLower().IndexOf(carrier) < 0) {
                    return;
                }

                // A byte cannot be negative, so in practice only slots above SLOT_MAX, which is
                // 20, are rejected.
                if (slot < 0 || slot > CircuitPacks.SLOT_MAX) {
                    return;
                }

                m_cabinet = cab;

                m_carrier = carrier;

                m_slot = slot;

                m_valid = true;

            }

            catch {}
        }

        //--------------------------------------

        public static bool IsValid(string port) {
            return new CarrierPort(port).Valid;
        }

        //---------------------------------------

        public bool Valid { get { return m_valid; } }

        public byte Cabinet {

            get{ return m_cabinet; }

            // The setter changes only m_cabinet. Port and Valid keep their old values, so Port can
            // end up disagreeing with Cabinet.
            set{ m_cabinet = value; }

        }
        public char Carrier { get { return m_carrier; } }

        //---------------------------------------
        // Returns the Carrier Number - used for the mappingTable

        public byte CarrierNo { get { return (byte) CircuitPacks.CARRIERS.IndexOf(Char.ToUpper(m_carrier)); } }

        public byte Slot { get { return m_slot; } }

        /// <summary>
        /// Null when the input failed the checks.
        /// </summary>
        public string Port { get { return m_port; } }

    }
}
