using System;
using Crestron.SimplSharp;

namespace MeltaNex.RALRAREX_Support
{
	/// <summary>
	/// A BaseMessage that carries a Int32 Data Member.
	/// Child Objects of this BaseMessage allow for queries and issueing of commands to a DP-88.
	/// </summary>
	public class PresetMessage : BaseMessage
	{
		/// <summary>
		/// Integer value the preset message carries.
		/// </summary>
		public int Data { get; set; }
	}
}
