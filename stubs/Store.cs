// Stand-in for the app store's billing service (not rebuilt). It answers unpaid: a purchase fails and
// a restore finds nothing, unless a test's own call has marked the product paid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public static class Store
	{
		static readonly HashSet<string> paid = new HashSet<string>();
		internal static void Clear() { paid.Clear(); }

		/// <summary>For a test's own call only.</summary>
		public static void MarkPaid(string productId) { paid.Add(productId); }

		public static bool Purchase(string productId)
		{
			bool ok = paid.Contains(productId);
			Console.WriteLine("[Store] purchase " + productId + (ok ? ": paid" : ": failed, not paid"));
			return ok;
		}

		public static string[] RestorePurchases()
		{
			Console.WriteLine("[Store] restore: " + (paid.Count == 0 ? "nothing found" : string.Join(", ", paid)));
			return paid.ToArray();
		}
	}
}
