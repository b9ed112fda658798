/*
 * Builds requests for the material auction endpoints by joining the shared base URL, the
 * "characterItemMaterialAuction/" segment and an action name. The two reads are GETs with the
 * selected server, user and character ids in the path. The two writes fill a POSTWebserviceObject
 * from AppManager, serialize it to UTF-8 JSON and post it with the JSON headers set by the base
 * constructor. Every method reads AppManager.instance.CharacterObject.Id, so it throws a
 * NullReferenceException when no character is set.
 */
using UnityEngine;

public class CharacterItemMaterialAuctionObjectWebservice : FactoryWebservice
{
    private readonly string CLASS_NAME = "characterItemMaterialAuction/";

    public CharacterItemMaterialAuctionObjectWebservice()
    {
    }

    /// <summary>
    /// The material type id is appended after the three ids; for example, server 1, user 7,
    /// character 3 and type 5 give .../getToBuy/1/7/3/5.
    /// </summary>
    public WWW GetToBuy(int idTypeMaterial)
    {
        return new WWW(URL + CLASS_NAME + "getToBuy/" + AppManager.instance.ServerIdSelected + "/" + AppManager.instance.UserId + "/" + AppManager.instance.CharacterObject.Id + "/" + idTypeMaterial);
    }

    public WWW Get()
    {
        return new WWW(URL + CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/" + AppManager.instance.UserId + "/" + AppManager.instance.CharacterObject.Id);
    }

    /// <summary>
    /// Only the seller's ids are rebuilt from AppManager, while the material object passed in goes
    /// into the body whole, and both prices are sent as given.
    /// </summary>
    public WWW PutToSell(CharacterItemMaterialObject characterItemMaterialObject, int quantity, int priceGold, int priceCrystal)
    {
        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;
        postWebserviceObject.UserObject = new UserObject
        {
            Id = AppManager.instance.UserId
        };
        postWebserviceObject.CharacterObject = new CharacterObject
        {
            Id = AppManager.instance.CharacterObject.Id
        };
        postWebserviceObject.CharacterItemMaterialObject = characterItemMaterialObject;
        postWebserviceObject.Gold = priceGold;
        postWebserviceObject.Crystal = priceCrystal;
        postWebserviceObject.Quantity = quantity;
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject));
        return new WWW(URL + CLASS_NAME + "putToSell/", bytes, this.headers);
    }

    /// <summary>
    /// The buyer comes from AppManager and the seller comes from the two target ids. idMaterial is
    /// sent as the Id of a CharacterItemMaterialAuctionObject, not of a material object.
    /// </summary>
    public WWW Buy(int targetUserId, int targetCharacterId, int idMaterial, bool isBuyWithGold)
    {
        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;
        postWebserviceObject.UserObject = new UserObject
        {
            Id = AppManager.instance.UserId
        };
        postWebserviceObject.CharacterObject = new CharacterObject
        {
            Id = AppManager.instance.CharacterObject.Id
        };
        postWebserviceObject.CharacterItemMaterialAuctionObject = new CharacterItemMaterialAuctionObject
        {
            Id = idMaterial
        };
        postWebserviceObject.TargetUserObject = new UserObject
        {
            Id = targetUserId
        };
        postWebserviceObject.TargetCharacterObject = new CharacterObject
        {
            Id = targetCharacterId
        };
        // No price is sent with a purchase, so this flag carries the only currency choice.
        postWebserviceObject.BuyWithGold = isBuyWithGold;
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject));
        return new WWW(URL + CLASS_NAME + "buy/", bytes, this.headers);
    }
}
