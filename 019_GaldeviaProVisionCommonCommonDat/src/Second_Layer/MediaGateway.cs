using System;

namespace Galdevia.ProVision.Common.CommonData.Second_Layer
{
	/// <summary>
	///    This abstract class represents information related to the media gateway form.
	/// </summary>
	public abstract class MediaGateway
	{
		// The Gateway number is Up to 3 digits from 001 to 250
		public const string FORMAT = "[gateway(001-250)]V[slot(1-9)]";

		/// <summary>
		/// S8300 allows gateways 001 to 050 only.
		/// </summary>
		public const string FORMAT_S8300 = "[gateway(001-050)]V[slot(1-9)]" ;
		public const byte   GATEWAY_NUMBNER_MIN = 1;
		public const byte   GATEWAY_NUMBER_MAX = 250;
		public const byte   GATEWAY_S8300_NUMBER_MAX = 50;
		public const string GATEWAY_SLOT_PREFIX = "V";
		public const byte   GATEWAY_NUMBER_MAX_LEN = 3;


		public const string NUMBER_FIELD_NAME = "Number";

		/// <summary>
		///    The name of this form.
		/// </summary>
		public abstract string Name{get;}

		/// <summary>
		///    The fid for the gateway number.
		/// </summary>
		public abstract int NumberFid{get;}

		/// <summary>
		/// The format is checked first, so the range check only parses strings of 1 to 3 digits and
		/// Int32.Parse cannot overflow.
		/// </summary>
		public static bool   IsValidGatewayNumber(string gatewayNumber, PlatformType platformType)
		{
			return IsValidGatewayNumberFormat( gatewayNumber ) &&
				IsValidGatewayNumberRange( gatewayNumber, platformType );
		}
		/// <summary>
		///    Check if the slot is valid for the gateway numbering.
		/// </summary>
		/// <param name="slot">slot number</param>
		/// <returns>True if valid</returns>

		public static bool IsValidGatewaySlot( string slot, PlatformType platformType)
		{
			// Find the gateway number and the slot number and check them.

			int index = slot.IndexOf(GATEWAY_SLOT_PREFIX);
			// The first 'V' splits the gateway number from the slot. Example: "012V3" gives
			// gateway "012" and slot "3". A null slot throws here.
			if( index == -1  ) return false;

			string gatewayNumber = slot.Substring(0, index);
			string slotNumber = slot.Substring(index+1, slot.Length-index-1);

			if( !IsValidGatewayNumber( gatewayNumber, platformType ) ) return false;

			// The slot must be exactly one digit from 1 to 9.
			if( slotNumber.Length != 1 || !Char.IsNumber( slotNumber[0] ) ||
				slotNumber[0] == '0' )
			{
				return false;
			}
			return true;
			
		}


		private static bool IsValidGatewayNumberRange( string number, PlatformType targetPlatform )
		{
			// Only PlatformType.S8300 uses the lower limit; S8300D and other platforms use 250.
			if(targetPlatform == PlatformType.S8300)
			{
				return (Int32.Parse( number ) <= GATEWAY_S8300_NUMBER_MAX &&
					!(Int32.Parse( number ) < GATEWAY_NUMBNER_MIN ));
			}
			else
				return (Int32.Parse( number ) <= GATEWAY_NUMBER_MAX &&
					!(Int32.Parse( number ) < GATEWAY_NUMBNER_MIN ));		
		}

		private static bool IsValidGatewayNumberFormat( string number )
		{
			// Length is checked before the digit test, so "" and strings longer than three
			// characters fail.
			if( number == String.Empty ||
				number.Length > GATEWAY_NUMBER_MAX_LEN )
			{
				return false;
			}
			for( int i = 0; i < number.Length; ++i )
			{
				// Char.IsNumber also accepts non-ASCII numerals, which Int32.Parse may then reject
				// with an exception.
				if( !Char.IsNumber( number[i] ) ) return false;
			}

			return true;
		}

	}
}
