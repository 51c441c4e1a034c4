// Stand-in for the bill splitter assembly "AsunderBill" that telberix.AsunderFactory loads by
// name: its 18 splitters only record which of them took which object.
using System.Collections.Generic;

namespace AsunderBill
{
	public abstract class Splitter : telberix.AsunderInterface
	{
		public static readonly List<KeyValuePair<string, object>> Taken = new List<KeyValuePair<string, object>>();

		public void AsunderBillInfo(object objBill)
		{
			lock (Taken)
				Taken.Add(new KeyValuePair<string, object>(GetType().Name, objBill));
		}
	}

	public class AsunderCheckIn : Splitter { }
	public class AsunderCheckInTY : Splitter { }
	public class AsunderCheckInJM : Splitter { }
	public class AsunderCheckInZS : Splitter { }
	public class AsunderCheckInHZ : Splitter { }
	public class AsunderCheckInZH : Splitter { }
	public class AsunderCheckInGZ : Splitter { }
	public class AsunderCheckInNS : Splitter { }
	public class AsunderCheckInSD : Splitter { }
	public class AsunderCheckOut : Splitter { }
	public class AsunderCheckOutTY : Splitter { }
	public class AsunderCheckOutJM : Splitter { }
	public class AsunderCheckOutZS : Splitter { }
	public class AsunderCheckOutHZ : Splitter { }
	public class AsunderCheckOutZH : Splitter { }
	public class AsunderCheckOutGZ : Splitter { }
	public class AsunderCheckOutNS : Splitter { }
	public class AsunderCheckOutSD : Splitter { }
}
