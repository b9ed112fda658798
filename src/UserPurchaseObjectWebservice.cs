/*
 * Posts crystal purchase and promotional code requests under "userPurchase/" as UTF-8 JSON bodies
 * with the base-class headers.
 */
using UnityEngine;

public class UserPurchaseObjectWebservice : FactoryWebservice
{
    private readonly string CLASS_NAME = "userPurchase/";

    public UserPurchaseObjectWebservice()
    {
    }

    public WWW PurchaseCrystal(UserPurchaseObject userPurchaseObject)
    {
        // Both ServerId and UserId are overwritten from AppManager, so the body carries the
        // logged-in user's id whatever the caller set.
        userPurchaseObject.ServerId = AppManager.instance.ServerIdSelected;
        userPurchaseObject.UserId = AppManager.instance.UserId;
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(UserPurchaseObject), userPurchaseObject));
        return new WWW(URL + CLASS_NAME + "purchaseCrystal/", bytes, this.headers);
    }

    public WWW PromotionalCode(POSTWebserviceObject postWebserviceObject)
    {
        // Unlike PurchaseCrystal, this method sets only ServerId, and everything else, including
        // any user id, comes from the caller's object.
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject));
        return new WWW(URL + CLASS_NAME + "promotionalCode/", bytes, this.headers);
    }
}
