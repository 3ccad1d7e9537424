// Stand-in for the iOS native plug-in's StoreKit and pop-up parts (IOSInAppPurchaseManager,
// IOSStoreKitResponse, IOSStoreKitVerificationResponse, IOSNativePopUpManager, CEvent). There is no
// App Store here: the store never reports a purchase by itself. buyProduct answers "transaction_failed".
// Only a test may report a purchase, by calling TestReportPurchase itself.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>
/// An event passed to the listeners that take one argument.
/// </summary>
public class CEvent
{
	public string name;
	public object data;
	public object dispatcher;

	public CEvent(string name, object data, object dispatcher)
	{
		this.name = name;
		this.data = data;
		this.dispatcher = dispatcher;
	}
}

public class IOSStoreKitResponse
{
	public string productIdentifier = "";
	public string receipt = "";
}

public class IOSStoreKitVerificationResponse
{
	public int status;
	public string originalJSON = "";
}

public class IOSInAppPurchaseManager
{
	public const string PRODUCT_BOUGHT = "product_bought";
	public const string TRANSACTION_FAILED = "transaction_failed";
	public const string RESTORE_TRANSACTION_FAILED = "restore_transaction_failed";
	public const string VERIFICATION_RESPONSE = "verification_response";
	public const string STORE_KIT_INITIALIZED = "store_kit_initialized";

	static IOSInAppPurchaseManager mInstance;

	public static IOSInAppPurchaseManager instance
	{
		get
		{
			if (mInstance == null) mInstance = new IOSInAppPurchaseManager();
			return mInstance;
		}
	}

	// Listeners are the project's EventHandlerFunction() and DataEventHandlerFunction(CEvent) delegates,
	// kept as Delegate and called with or without the CEvent by their parameter count.
	Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

	public void addEventListener(string eventName, Delegate handler)
	{
		if (handler == null) return;
		if (!listeners.ContainsKey(eventName)) listeners[eventName] = new List<Delegate>();
		if (!listeners[eventName].Contains(handler)) listeners[eventName].Add(handler);
	}

	public void removeEventListener(string eventName, Delegate handler)
	{
		if (listeners.ContainsKey(eventName)) listeners[eventName].Remove(handler);
	}

	public void dispatch(string eventName, object data)
	{
		if (!listeners.ContainsKey(eventName)) return;
		CEvent e = new CEvent(eventName, data, this);
		foreach (Delegate handler in new List<Delegate>(listeners[eventName]))
		{
			try
			{
				handler.DynamicInvoke(handler.Method.GetParameters().Length == 1 ? new object[] { e } : new object[0]);
			}
			catch (TargetInvocationException ex)
			{
				ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
			}
		}
	}

	/// <summary>
	/// Asks the store for its products; no store answers here, so nothing is dispatched.
	/// </summary>
	public void loadStore() { }

	/// <summary>
	/// Starts a purchase. No App Store is reachable, so it always fails.
	/// </summary>
	public void buyProduct(string productId)
	{
		IOSStoreKitResponse response = new IOSStoreKitResponse();
		response.productIdentifier = productId;
		dispatch(TRANSACTION_FAILED, response);
	}

	/// <summary>
	/// For tests only, never called by the program: reports a bought product as the store would.
	/// </summary>
	public void TestReportPurchase(string productId, string receipt)
	{
		IOSStoreKitResponse response = new IOSStoreKitResponse();
		response.productIdentifier = productId;
		response.receipt = receipt;
		dispatch(PRODUCT_BOUGHT, response);
	}
}

public class IOSNativePopUpManager
{
	/// <summary>
	/// Shows a native message box; here it is printed.
	/// </summary>
	public static void showMessage(string title, string message)
	{
		Debug.Log("[popup] " + title + ": " + message);
	}
}
