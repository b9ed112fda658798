/*
 * Talks to the "characterBoss/" route for the current character. Get fetches boss data through a
 * URL path of server, user and character ids. Attack posts a JSON POSTWebserviceObject naming the
 * boss and whether gold is spent. Both take their identity from AppManager.instance.
 */
using System.Text;
using UnityEngine;

public class CharacterBossObjectWebservice : FactoryWebservice {
    private readonly string CLASS_NAME = "characterBoss/";

    public WWW Get() {
        string urlGetCharacterSelection =
            URL +
            CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/" +
                          AppManager.instance.UserId + "/" +
                          AppManager.instance.CharacterObject.Id;

        return new WWW(urlGetCharacterSelection);
    }

    /// <summary>
    /// The boss is sent as a BossObject holding only its Id, so the caller passes just the number.
    /// </summary>
    public WWW Attack(int idBoss, bool isWithGold) {
        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;

        postWebserviceObject.UserObject = new UserObject();
        postWebserviceObject.UserObject.Id = AppManager.instance.UserId;

        postWebserviceObject.CharacterObject = new CharacterObject();
        postWebserviceObject.CharacterObject.Id = AppManager.instance.CharacterObject.Id;

        postWebserviceObject.BossObject = new BossObject();
        postWebserviceObject.BossObject.Id = idBoss;

        // WithGold travels as a separate flag beside the boss, outside BossObject.
        postWebserviceObject.WithGold = isWithGold;

        string json = JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject);
        byte[] postData = Encoding.UTF8.GetBytes(json);

        // The shared headers go with the body; the response is read from the returned WWW once it
        // finishes.
        return new WWW(URL + CLASS_NAME + "attack/", postData, headers);
    }
}
