/*
 * Manages the current character's favourite list on the "characterFavoriteBlacksmith/" route. Each
 * of the three methods builds a new POSTWebserviceObject from the selected server, user and
 * character in AppManager.instance. Each then adds the target and posts the JSON. AddFavorite and
 * RemoveFavorite name the target by user id and character id. AddFavoriteByName names it only by
 * character name and sets no target user, so any lookup from the name must happen on the server.
 */
using UnityEngine;
using System.Text;

public class CharacterFavoriteBlacksmithWebservice : FactoryWebservice {
    private readonly string CLASS_NAME = "characterFavoriteBlacksmith/";

    /// <summary>
    /// Adds the character identified by idUserTarget and idCharacterTarget to the current
    /// character's favourites.
    /// </summary>
    public WWW AddFavorite(int idUserTarget, int idCharacterTarget) {
        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;

        postWebserviceObject.UserObject = new UserObject();
        postWebserviceObject.UserObject.Id = AppManager.instance.UserId;

        postWebserviceObject.CharacterObject = new CharacterObject();
        postWebserviceObject.CharacterObject.Id = AppManager.instance.CharacterObject.Id;

        // The target needs both ids: TargetUserObject carries its owning user,
        // TargetCharacterObject the character itself.
        postWebserviceObject.TargetUserObject = new UserObject();
        postWebserviceObject.TargetUserObject.Id = idUserTarget;

        postWebserviceObject.TargetCharacterObject = new CharacterObject();
        postWebserviceObject.TargetCharacterObject.Id = idCharacterTarget;

        string json = JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject);
        byte[] postData = Encoding.UTF8.GetBytes(json);

        return new WWW(URL + CLASS_NAME + "addFavorite/", postData, headers);
    }

    /// <summary>
    /// Takes the same id pair as AddFavorite and differs from it only in the "removeFavorite/"
    /// endpoint.
    /// </summary>
    public WWW RemoveFavorite(int idUserTarget, int idCharacterTarget) {
        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;

        postWebserviceObject.UserObject = new UserObject();
        postWebserviceObject.UserObject.Id = AppManager.instance.UserId;

        postWebserviceObject.CharacterObject = new CharacterObject();
        postWebserviceObject.CharacterObject.Id = AppManager.instance.CharacterObject.Id;

        postWebserviceObject.TargetUserObject = new UserObject();
        postWebserviceObject.TargetUserObject.Id = idUserTarget;

        postWebserviceObject.TargetCharacterObject = new CharacterObject();
        postWebserviceObject.TargetCharacterObject.Id = idCharacterTarget;

        string json = JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject);
        byte[] postData = Encoding.UTF8.GetBytes(json);

        return new WWW(URL + CLASS_NAME + "removeFavorite/", postData, headers);
    }

    /// <summary>
    /// Used when only a typed name is known. No TargetUserObject is created, so that part of the
    /// JSON holds whatever a new POSTWebserviceObject has by default.
    /// </summary>
    public WWW AddFavoriteByName(string nameChar) {
        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;

        postWebserviceObject.UserObject = new UserObject();
        postWebserviceObject.UserObject.Id = AppManager.instance.UserId;

        postWebserviceObject.CharacterObject = new CharacterObject();
        postWebserviceObject.CharacterObject.Id = AppManager.instance.CharacterObject.Id;

        // Only Name is set on the target character; its Id keeps its default.
        postWebserviceObject.TargetCharacterObject = new CharacterObject();
        postWebserviceObject.TargetCharacterObject.Name = nameChar;

        string json = JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject);
        byte[] postData = Encoding.UTF8.GetBytes(json);

        return new WWW(URL + CLASS_NAME + "addFavoriteByName/", postData, headers);
    }
}
