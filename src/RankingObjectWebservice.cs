/*
 * Builds the ranking requests under "ranking/". The three Get overloads and GetHimself are GETs
 * whose path segments change with what selects the rows. Attack posts a body built by the caller,
 * after filling in the current user and the selected character.
 */
using UnityEngine;

public class RankingObjectWebservice : FactoryWebservice
{
    private readonly string CLASS_NAME = "ranking/";

    public RankingObjectWebservice()
    {
    }

    public WWW Get()
    {
        return new WWW(URL + CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/" + AppManager.instance.UserId + "/" + AppManager.instance.CharacterObject.Id);
    }

    public WWW Get(string nameCharacter)
    {
        // The character name takes the place of the user and character ids and is appended to the
        // path exactly as passed.
        return new WWW(URL + CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/" + nameCharacter);
    }

    public WWW Attack(POSTWebserviceObject postWebserviceObject)
    {
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;
        postWebserviceObject.UserObject = new UserObject
        {
            Id = AppManager.instance.UserId
        };
        // The whole selected CharacterObject goes into the body here, unlike the other methods,
        // which send a new object that carries only the Id.
        postWebserviceObject.CharacterObject = AppManager.instance.CharacterObject;
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject));
        return new WWW(URL + CLASS_NAME + "attack/", bytes, this.headers);
    }

    public WWW Get(bool initial, int ranking)
    {
        // C# turns the bool into "True" or "False"; for example, initial true and ranking 20 on
        // server 1, user 7, character 3 give .../get/1/7/3/True/20.
        return new WWW(URL + CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/" + AppManager.instance.UserId + "/" + AppManager.instance.CharacterObject.Id + "/" + initial + "/" + ranking);
    }

    public WWW GetHimself()
    {
        return new WWW(URL + CLASS_NAME + "getHimself/" + AppManager.instance.ServerIdSelected + "/" + AppManager.instance.UserId + "/" + AppManager.instance.CharacterObject.Id);
    }
}
