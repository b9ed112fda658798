/*
 * Reads the selected character's quests with a GET keyed by server, user and character ids.
 * DoQuest posts a POSTWebserviceObject built by the caller as UTF-8 JSON.
 */
using UnityEngine;

public class CharacterQuestObjectWebservice : FactoryWebservice
{
    private readonly string CLASS_NAME = "characterQuest/";

    public CharacterQuestObjectWebservice()
    {
    }

    public WWW Get()
    {
        return new WWW(URL + CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/" + AppManager.instance.UserId + "/" + AppManager.instance.CharacterObject.Id);
    }

    /// <summary>
    /// Only ServerId is filled in, on the caller's object in place; every other field comes from
    /// the caller.
    /// </summary>
    public WWW DoQuest(POSTWebserviceObject postWebserviceObject)
    {
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject));
        return new WWW(URL + CLASS_NAME + "doQuest/", bytes, this.headers);
    }
}
