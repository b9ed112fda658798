/*
 * Serves the equipment merchant on the "characterItemEquipmentMerchant/" route. Get reads the
 * current character's offer through a GET path. Buy posts a caller-built object and NewStock posts
 * a freshly built one, both as JSON.
 */
using System.Text;
using UnityEngine;

public class CharacterItemEquipmentMerchantObjectWebservice : FactoryWebservice {
    private readonly string CLASS_NAME = "characterItemEquipmentMerchant/";

    public WWW Get() {
        string urlGetCharacterSelection =
            URL +
            CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/" +
                          AppManager.instance.UserId + "/" +
                          AppManager.instance.CharacterObject.Id;

        return new WWW(urlGetCharacterSelection);
    }

    /// <summary>
    /// Only ServerId is filled in here, so the caller must already have set the user, the character
    /// and the item to buy on the object it passes.
    /// </summary>
    public WWW Buy(POSTWebserviceObject postWebserviceObject) {
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;

        string json = JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject);
        byte[] postData = Encoding.UTF8.GetBytes(json);

        return new WWW(URL + CLASS_NAME + "buy/", postData, headers);
    }

    /// <summary>
    /// Sends just the current server, user and character to "newStock/"; what the new stock
    /// contains is decided by the server.
    /// </summary>
    public WWW NewStock() {
        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
        postWebserviceObject.CharacterObject = new CharacterObject();
        postWebserviceObject.CharacterObject.Id = AppManager.instance.CharacterObject.Id;

        postWebserviceObject.UserObject = new UserObject();
        postWebserviceObject.UserObject.Id = AppManager.instance.UserId;

        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;

        string json = JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject);
        byte[] postData = Encoding.UTF8.GetBytes(json);

        return new WWW(URL + CLASS_NAME + "newStock/", postData, headers);
    }
}
