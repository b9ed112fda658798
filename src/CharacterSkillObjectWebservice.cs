/*
 * Serves the skill endpoints under "characterSkill/". Get is a GET for the selected character.
 * Learn, SelectSkill and CleanSelect each write the selected server id onto a POSTWebserviceObject
 * built by the caller, serialize it to UTF-8 JSON and post it.
 */
using UnityEngine;

public class CharacterSkillObjectWebservice : FactoryWebservice
{
    private readonly string CLASS_NAME = "characterSkill/";

    public CharacterSkillObjectWebservice()
    {
    }

    public WWW Get()
    {
        return new WWW(URL + CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/" + AppManager.instance.UserId + "/" + AppManager.instance.CharacterObject.Id);
    }

    /// <summary>
    /// Each of the three writes overwrites ServerId on the object passed in, so any server id the
    /// caller set is replaced.
    /// </summary>
    public WWW Learn(POSTWebserviceObject postWebserviceObject)
    {
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject));
        return new WWW(URL + CLASS_NAME + "learn/", bytes, this.headers);
    }

    /// <summary>
    /// The method name and the endpoint differ: SelectSkill posts to "select/".
    /// </summary>
    public WWW SelectSkill(POSTWebserviceObject postWebserviceObject)
    {
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject));
        return new WWW(URL + CLASS_NAME + "select/", bytes, this.headers);
    }

    public WWW CleanSelect(POSTWebserviceObject postWebserviceObject)
    {
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject));
        return new WWW(URL + CLASS_NAME + "cleanSelect/", bytes, this.headers);
    }
}
