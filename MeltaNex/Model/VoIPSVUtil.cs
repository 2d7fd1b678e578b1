using System;
using System.Collections.Generic;

namespace MeltaNex.Model
{
	public class VoIPSVUtil
	{
		/// <summary>
		/// Filled by the static constructor before any member runs, and not changed afterwards.
		/// Each key and line pair appears exactly once.
		/// </summary>
		private static List<VoIPSVKey> keyList = null;

		static VoIPSVUtil()
		{
			keyList = new List<VoIPSVKey>();

			// --- Line 1 ---
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_0, 370, 1));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_1, 371, 1));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_2, 372, 1));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_3, 373, 1));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_4, 374, 1));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_5, 375, 1));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_6, 376, 1));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_7, 377, 1));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_8, 378, 1));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_9, 379, 1));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_Pound, 380, 1));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_Star, 381, 1));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_Comma, 382, 1));
			// Reject, PickupHangUp and Hold, on both lines, are the only entries built with
			// DoRelease false. Every other entry uses the three-argument constructor, which sets
			// it to true.
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_Reject, 383, 1, false));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_Clear, 384, 1));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_Delete, 385, 1));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_PickupHangUp, 386, 1, false));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_Redial, 387, 1));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_Hold, 388, 1, false));

			// --- Line 2 ---
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_0, 470, 2));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_1, 471, 2));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_2, 472, 2));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_3, 473, 2));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_4, 474, 2));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_5, 475, 2));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_6, 476, 2));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_7, 477, 2));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_8, 478, 2));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_9, 479, 2));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_Pound, 480, 2));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_Star, 481, 2));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_Comma, 482, 2));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_Reject, 483, 2, false));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_Clear, 484, 2));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_Delete, 485, 2));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_PickupHangUp, 486, 2, false));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_Redial, 487, 2));
			keyList.Add(new VoIPSVKey(VoIPKeypadKeys.Key_Hold, 488, 2, false));
		}

		public static VoIPSVKey GetKey(VoIPKeypadKeys Key, byte Line)
		{
			// Find returns the first match or null, so a line with no entries, such as 0 or 3,
			// yields null.
			VoIPSVKey key = keyList.Find(x => x.Key == Key && x.Line == Line);
            if (key != null)
                return key;
            else
                return null;
		}

		public static ushort GetDialNumberSV(byte Line)
		{
			return (ushort)((Line - 1) * 100 + 390); // Dial Number for Line 1: 390, Line 2: 490
		}

		public static ushort GetRingingSV(byte Line)
		{
			return (ushort)((Line - 1) * 100 + 391); // Ringing for Line 1: 391, Line 2: 491
		}

		public static ushort GetOffHookSV(byte Line)
		{
			return (ushort)((Line - 1) * 100 + 392); // Off-Hook for Line 1: 392, Line 2: 492
		}

		public static ushort GetOnHoldSV(byte Line)
		{
			return (ushort)((Line - 1) * 100 + 393); // On-Hold for Line 1: 393, Line 2: 493
		}

		public static ushort GetCallerIDSV(byte Line)
		{
			return (ushort)((Line - 1) * 100 + 394); // Caller ID for Line 1: 394, Line 2: 494
		}

		public static ushort GetLineStatusSV(byte Line)
		{
			return (ushort)((Line - 1) * 100 + 317); // Line Status for Line 1: 317, Line 2: 417
		}

		public static ushort GetRingerTypeSV(byte Line)
		{
			return (ushort)((Line - 1) * 100 + 340); // Ringer Type for Line 1: 340, Line 2: 440
		}

		public static ushort GetAutoAnswerEnableSV(byte Line)
		{
			return (ushort)((Line - 1) * 100 + 341); // Auto Answer Enable for Line 1: 341, Line 2: 441
		}

		public static ushort GetAutoAnswerRingCountSV(byte Line)
		{
			return (ushort)((Line - 1) * 100 + 342); // Auto Answer Ring Count for Line 1: 342, Line 2: 442
		}
	}

	/// <summary>
	/// The private setters are written only by the two constructors, so an entry does not change
	/// after creation.
	/// </summary>
	public class VoIPSVKey
	{
		/// <summary>
		/// DoRelease defaults to true here, while the four-argument constructor takes it
		/// explicitly.
		/// </summary>
		public VoIPSVKey(VoIPKeypadKeys Key, ushort SV, byte Line)
		{
			this.Key = Key;
			this.SV = SV;
			this.Line = Line;
			this.DoRelease = true;
		}

		public VoIPSVKey(VoIPKeypadKeys Key, ushort SV, byte Line, bool DoRelease)
		{
			this.Key = Key;
			this.SV = SV;
			this.Line = Line;
			this.DoRelease = DoRelease;
		}

		public VoIPKeypadKeys Key { get; private set; }

		public ushort SV { get; private set; }

		public byte Line { get; private set; }

		public bool DoRelease { get; private set; }
	}
}
