// Stand-in for the Unibill store plug-in. It answers unpaid: a purchase asked for is not paid
// and nothing is restored. Only a test records a purchase, through RecordPurchase.
using System;
using System.Collections.Generic;
using Unibill;

namespace Unibill {
	public enum UnibillState { SUCCESS }

	public class ProductDefinition {
	}
}

public static class Unibiller {
	public static event Action<UnibillState> onBillerReady;
	static Dictionary<string, int> purchases = new Dictionary<string, int>();

	public static void Initialise(List<ProductDefinition> products) {
		Console.WriteLine("store: ready");
		if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	public static int GetPurchaseCount(string productId) {
		int count;
		purchases.TryGetValue(productId, out count);
		return count;
	}

	public static void initiatePurchase(string productId) {
		Console.WriteLine("store: " + productId + " not paid");
	}

	public static void restoreTransactions() {
		Console.WriteLine("store: nothing to restore");
	}

	internal static void RecordPurchase(string productId) {
		purchases[productId] = GetPurchaseCount(productId) + 1;
	}
}
