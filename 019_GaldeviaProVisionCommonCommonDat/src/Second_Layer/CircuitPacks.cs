namespace Galdevia.ProVision.Common.CommonData.Second_Layer 
{
	using System;

	using System.Collections;

	/// <summary>
	///    This abstract class represents information related to the circuit packs form.
	/// </summary>
    public abstract class CircuitPacks
    {
        //Cabinet and Carriers and Slots

        public const byte CABINET_MIN = 1;
        public const byte CABINET_MAX = 64;
        public const string CARRIERS = "ABCDE";
        /// <summary>
        /// Each carrier spans 22 FIDs, which covers slots 00 through 20 (21 values).
        /// </summary>
        public const byte CARRIER_OFFSET = 22; // The FID offset
        public const byte SLOT_MIN = 00;
        public const byte SLOT_MAX = 20;

        public const string CABINET_FIELD_NAME = "Cabinet";

        public const string BOARD_FIELD_NAME = "Board";

        /// <summary>
        ///    The name of this form.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        ///    The fid for the first cabinet number of each slot.
        /// </summary>
        public abstract int CabinetFid { get; }

        /// <summary>
        ///    The fid for the board type of the first slot.
        /// </summary>
        public abstract int BoardFid { get; }

        /// <summary>
        ///    The collection of CircuitPackFields.
        /// </summary>
        public abstract ArrayList CircuitPackFileds { get; }

        /// <summary>
        ///    Build the Fid for the circuit packs given carrier number, slot number and the base fid.
        /// </summary>
        /// <param name="carrier">The carrier letter. 'A' through 'E'.</param>
        /// <param name="slotNo">The slot number. has to be 00 through 20.</param>
        /// <param name="baseFid">Base fid of the carrier/slot.</param>
        /// <returns>The fid for the slot of the carrier.</returns>
        public static int GetCircuitPackFid(char carrier, byte slotNo, int baseFid)
        {
            // Only upper-case carriers are found here, unlike CarrierPort, which also accepts
            // lower case.
            int c = CARRIERS.IndexOf(carrier);
            if( c < 0 )
                throw new ArgumentOutOfRangeException( String.Format( "Invalid carrier '{0}'!", carrier ) );
            // Example: carrier 'C' (index 2), slot 5 and base 1000 give 1000 + 2 * 22 + 5 = 1049.
            // The slot is not checked against SLOT_MAX.
            return baseFid + c * CARRIER_OFFSET + slotNo;
        }
	}
}
