/*
 * Handles the character's equipment on "characterItemEquipment/". Three GET methods list owned or
 * equipped items. Equip, Unequip and Sell post a caller-built POSTWebserviceObject after setting
 * its ServerId.
 */
using System.Text;
using UnityEngine;

public class CharacterItemEquipmentObjectWebservice : FactoryWebservice {
    private readonly string CLASS_NAME = "characterItemEquipment/";

    public WWW Get() {
        string urlGetCharacterSelection =
            URL +
            CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/" +
                          AppManager.instance.UserId + "/" +
                          AppManager.instance.CharacterObject.Id;

        return new WWW(urlGetCharacterSelection);
    }

    /// <summary>
    /// The parameterless overload reads the current character's equipped items, while the one below
    /// takes any user and character.
    /// </summary>
    public WWW GetEquipped() {
        string urlGetCharacterSelection =
            URL +
            CLASS_NAME + "getEquipped/" + AppManager.instance.ServerIdSelected + "/" +
                          AppManager.instance.UserId + "/" +
                          AppManager.instance.CharacterObject.Id;

        return new WWW(urlGetCharacterSelection);
    }

    /// <summary>
    /// The user and character ids come from the arguments and the server from AppManager; for
    /// example server 2, user 40 and character 9 give "getEquipped/2/40/9".
    /// </summary>
    public WWW GetEquipped(int userId, int characterId) {
        string urlGetCharacterSelection =
            URL +
            CLASS_NAME + "getEquipped/" + AppManager.instance.ServerIdSelected + "/" +
                          userId + "/" +
                          characterId;

        return new WWW(urlGetCharacterSelection);
    }

    /// <summary>
    /// Equip, Unequip and Sell set only ServerId, so the caller must put the user, character and
    /// item on the object, which is also changed in place.
    /// </summary>
    public WWW Equip(POSTWebserviceObject postWebserviceObject) {
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;

        string json = JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject);
        byte[] postData = Encoding.UTF8.GetBytes(json);

        return new WWW(URL + CLASS_NAME + "equip/", postData, headers);
    }

    public WWW Unequip(POSTWebserviceObject postWebserviceObject) {
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;

        string json = JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject);
        byte[] postData = Encoding.UTF8.GetBytes(json);

        return new WWW(URL + CLASS_NAME + "unequip/", postData, headers);
    }

    /// <summary>
    /// Builds the same request as Equip but posts to "sell/".
    /// </summary>
    public WWW Sell(POSTWebserviceObject postWebserviceObject) {
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;

        string json = JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject);
        byte[] postData = Encoding.UTF8.GetBytes(json);

        return new WWW(URL + CLASS_NAME + "sell/", postData, headers);
    }
}
