/*
 * Plain record pairing a package id with its id in a store.
 */
using LitJson;
using UnityEngine;
	
public class IAPStorePackageData
{
    public string id;
    public string storeId;
}
