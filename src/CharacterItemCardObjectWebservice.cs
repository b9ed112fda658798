/*
 * Reads and changes item cards on the "characterItemCard/" route. Get lists the current
 * character's cards and GetEquipped reads the equipped cards of any user and character. Equip and
 * Unequip post the given card inside a POSTWebserviceObject stamped with the current server, user
 * and character.
 */
using System.Text;
using UnityEngine;

public class CharacterItemCardObjectWebservice : FactoryWebservice {
    private readonly string CLASS_NAME = "characterItemCard/";

    public WWW Get() {
        string urlGetCharacterSelection =
            URL +
            CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/" +
                          AppManager.instance.UserId + "/" +
                          AppManager.instance.CharacterObject.Id;

        return new WWW(urlGetCharacterSelection);
    }

    /// <summary>
    /// Only the server comes from AppManager, so this can read another player's equipped cards. For
    /// example server 2 with user 40 and character 9 gives "getEquipped/2/40/9".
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
    /// The whole card object is serialized into the body, so whatever fields it holds are sent
    /// along with its id.
    /// </summary>
    public WWW Equip(CharacterItemCardObject characterItemCardObject) {
        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;

        postWebserviceObject.UserObject = new UserObject();
        postWebserviceObject.UserObject.Id = AppManager.instance.UserId;

        postWebserviceObject.CharacterObject = new CharacterObject();
        postWebserviceObject.CharacterObject.Id = AppManager.instance.CharacterObject.Id;

        postWebserviceObject.CharacterItemCardObject = characterItemCardObject;

        string json = JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject);
        byte[] postData = Encoding.UTF8.GetBytes(json);

        return new WWW(URL + CLASS_NAME + "equip/", postData, headers);
    }

    /// <summary>
    /// Builds the same request as Equip and differs from it only in the "unequip/" endpoint.
    /// </summary>
    public WWW Unequip(CharacterItemCardObject characterItemCardObject) {
        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;

        postWebserviceObject.UserObject = new UserObject();
        postWebserviceObject.UserObject.Id = AppManager.instance.UserId;

        postWebserviceObject.CharacterObject = new CharacterObject();
        postWebserviceObject.CharacterObject.Id = AppManager.instance.CharacterObject.Id;

        postWebserviceObject.CharacterItemCardObject = characterItemCardObject;

        string json = JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject);
        byte[] postData = Encoding.UTF8.GetBytes(json);

        return new WWW(URL + CLASS_NAME + "unequip/", postData, headers);
    }
}
