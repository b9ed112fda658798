/*
 * Covers the equipment auction under "characterItemEquipmentAuction/". Two GET methods read
 * listings through path segments. PutToSell and Buy post JSON POSTWebserviceObjects filled from
 * AppManager.instance plus the item, prices and seller. Like the card auction, selling names the
 * owned item while buying names the auction entry.
 */
using System.Text;
using UnityEngine;

public class CharacterItemEquipmentAuctionObjectWebservice : FactoryWebservice {
    private readonly string CLASS_NAME = "characterItemEquipmentAuction/";

    /// <summary>
    /// Equipment type and rarity are appended after the three ids. For example server 2, user 15,
    /// character 7, type 4 and rarity 1 give "getToBuy/2/15/7/4/1".
    /// </summary>
    public WWW GetToBuy(int equipmentTypeId, int equipmentRarityId) {
        string urlGetCharacterSelection =
            URL +
            CLASS_NAME + "getToBuy/" + AppManager.instance.ServerIdSelected + "/" +
                          AppManager.instance.UserId + "/" +
                          AppManager.instance.CharacterObject.Id + "/" +
                          equipmentTypeId + "/" + equipmentRarityId;

        return new WWW(urlGetCharacterSelection);
    }

    public WWW Get() {
        string urlGetCharacterSelection =
            URL +
            CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/" +
                          AppManager.instance.UserId + "/" +
                          AppManager.instance.CharacterObject.Id;

        return new WWW(urlGetCharacterSelection);
    }
    
    /// <summary>
    /// Unlike the card version, the item is passed by id and wrapped in a new
    /// CharacterItemEquipmentObject, not embedded whole.
    /// </summary>
    public WWW PutToSell(int idEquipment, int priceGold, int priceCrystal) {
        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;

        postWebserviceObject.UserObject = new UserObject();
        postWebserviceObject.UserObject.Id = AppManager.instance.UserId;
        
        postWebserviceObject.CharacterObject = new CharacterObject();
        postWebserviceObject.CharacterObject.Id = AppManager.instance.CharacterObject.Id;
        
        postWebserviceObject.CharacterItemEquipmentObject = new CharacterItemEquipmentObject();
        postWebserviceObject.CharacterItemEquipmentObject.Id = idEquipment;
        
        // Gold and crystal prices are both sent unconditionally.
        postWebserviceObject.Gold = priceGold;
        postWebserviceObject.Crystal = priceCrystal;

        string json = JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject);
        byte[] postData = Encoding.UTF8.GetBytes(json);

        return new WWW(URL + CLASS_NAME + "putToSell/", postData, headers);
    }

    /// <summary>
    /// idEquipment here is the Id of the auction entry, placed on
    /// CharacterItemEquipmentAuctionObject, not the owned item's id used by PutToSell.
    /// </summary>
    public WWW Buy(int targetUserId, int targetCharacterId, int idEquipment, bool isBuyWithGold) {
        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;
        
        postWebserviceObject.UserObject = new UserObject();
        postWebserviceObject.UserObject.Id = AppManager.instance.UserId;

        postWebserviceObject.CharacterObject = new CharacterObject();
        postWebserviceObject.CharacterObject.Id = AppManager.instance.CharacterObject.Id;
        
        postWebserviceObject.CharacterItemEquipmentAuctionObject = new CharacterItemEquipmentAuctionObject();
        postWebserviceObject.CharacterItemEquipmentAuctionObject.Id = idEquipment;

        // The seller is identified by both a user and a character. isBuyWithGold then picks the
        // currency.
        postWebserviceObject.TargetUserObject = new UserObject();
        postWebserviceObject.TargetUserObject.Id = targetUserId;
        
        postWebserviceObject.TargetCharacterObject = new CharacterObject();
        postWebserviceObject.TargetCharacterObject.Id = targetCharacterId;
     
        postWebserviceObject.BuyWithGold = isBuyWithGold;

        string json = JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject);
        byte[] postData = Encoding.UTF8.GetBytes(json);

        return new WWW(URL + CLASS_NAME + "buy/", postData, headers);
    }
}
