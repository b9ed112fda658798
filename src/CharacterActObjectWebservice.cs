/*
 * Reads and changes the current character's acts on the server under the "characterAct/" route.
 * Get sends the ids in the URL path. CreateVote instead packs them into a POSTWebserviceObject,
 * serializes it to JSON and posts the UTF-8 bytes with the shared headers. Both read the selected
 * server, user and character from AppManager.instance, so a character must be chosen before either
 * call.
 */
using System.Text;
using UnityEngine;

public class CharacterActObjectWebservice : FactoryWebservice {
    private readonly string CLASS_NAME = "characterAct/";

    /// <summary>
    /// For server 2, user 15 and character 7 the URL is URL + "characterAct/get/2/15/7".
    /// </summary>
    public WWW Get() {
        string urlGetCharacterSelection =
            URL +
            CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/" +
                          AppManager.instance.UserId + "/" +
                          AppManager.instance.CharacterObject.Id;

        return new WWW(urlGetCharacterSelection);
    }

    /// <summary>
    /// Records the character's choice for one act, identified by idAct, and sends vote to the
    /// server unchanged as VoteOption.
    /// </summary>
    public WWW CreateVote(int idAct, int vote) {
        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;

        postWebserviceObject.UserObject = new UserObject();
        postWebserviceObject.UserObject.Id = AppManager.instance.UserId;

        postWebserviceObject.CharacterObject = new CharacterObject();
        postWebserviceObject.CharacterObject.Id = AppManager.instance.CharacterObject.Id;

        // The act is sent as a nested ActObject that carries only its Id, with the vote beside it
        // on CharacterActObject.
        postWebserviceObject.CharacterActObject = new CharacterActObject();

        postWebserviceObject.CharacterActObject.ActObject = new ActObject();
        postWebserviceObject.CharacterActObject.ActObject.Id = idAct;
        postWebserviceObject.CharacterActObject.VoteOption = vote;

        string json = JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject);
        // UTF-8 bytes of the JSON form the request body, and passing a body makes WWW send a POST.
        byte[] postData = Encoding.UTF8.GetBytes(json);

        return new WWW(URL + CLASS_NAME + "createVote/", postData, headers);
    }
}
