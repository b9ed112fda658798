/*
 * Covers the item card auction under "characterItemCardAuction/". GetToBuy and Get read listings
 * through GET paths built from the selected server, user and character. PutToSell and Buy post a
 * JSON POSTWebserviceObject carrying prices or the chosen listing. Every method depends on
 * AppManager.instance already holding a chosen character.
 */
using System.Text;
using UnityEngine;

public class CharacterItemCardAuctionObjectWebservice : FactoryWebservice {
    private readonly string CLASS_NAME = "characterItemCardAuction/";
    
    /// <summary>
    /// typeCard is appended as a fourth path segment; for example server 2, user 15, character 7
    /// and type 3 give "getToBuy/2/15/7/3".
    /// </summary>
    public WWW GetToBuy(int typeCard) {
        string urlGetCharacterSelection =
            URL +
            CLASS_NAME + "getToBuy/" + AppManager.instance.ServerIdSelected + "/" +
                          AppManager.instance.UserId + "/" +
                          AppManager.instance.CharacterObject.Id + "/" + typeCard;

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
    /// Lists a card for sale with both a gold price and a crystal price. The caller-supplied card
    /// object is embedded in the request as is.
    /// </summary>
    public WWW PutToSell(CharacterItemCardObject characterItemCardObject, int priceGold, int priceCrystal) {
        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;

        postWebserviceObject.UserObject = new UserObject();
        postWebserviceObject.UserObject.Id = AppManager.instance.UserId;

        postWebserviceObject.CharacterObject = new CharacterObject();
        postWebserviceObject.CharacterObject.Id = AppManager.instance.CharacterObject.Id;

        postWebserviceObject.CharacterItemCardObject = characterItemCardObject;

        // Both prices are always sent, even when one of them is zero.
        postWebserviceObject.Gold = priceGold;
        postWebserviceObject.Crystal = priceCrystal;

        string json = JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject);
        byte[] postData = Encoding.UTF8.GetBytes(json);

        return new WWW(URL + CLASS_NAME + "putToSell/", postData, headers);
    }

    /// <summary>
    /// Buys listing idCard from the seller identified by targetUserId and targetCharacterId.
    /// isBuyWithGold picks which of the listing's two prices is paid.
    /// </summary>
    public WWW Buy(int targetUserId, int targetCharacterId, int idCard, bool isBuyWithGold) {
        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;
        
        postWebserviceObject.UserObject = new UserObject();
        postWebserviceObject.UserObject.Id = AppManager.instance.UserId;

        postWebserviceObject.CharacterObject = new CharacterObject();
        postWebserviceObject.CharacterObject.Id = AppManager.instance.CharacterObject.Id;
        
        // The purchase names the auction entry by Id, not the card itself, unlike PutToSell, which
        // sends the card.
        postWebserviceObject.CharacterItemCardAuctionObject = new CharacterItemCardAuctionObject();
        postWebserviceObject.CharacterItemCardAuctionObject.Id = idCard;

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
