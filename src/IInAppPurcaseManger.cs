/*
 * Declares a store manager's members: init state, connection check, restore, purchase and price
 * lookup.
 */
using UnityEngine;


interface IInAppPurcaseManger {

	bool IsInited { get; }

	bool IsConnectingToServiceInProcess();

	void restore();

	void purchase(string SKU);

	string GetPrice(string SKU);
}
