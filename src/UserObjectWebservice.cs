/*
 * Posts login and account-creation requests under "user/", each serializing a UserObject supplied
 * by the caller as UTF-8 JSON.
 */
using UnityEngine;

public class UserObjectWebservice : FactoryWebservice
{
    private readonly string CLASS_NAME = "user/";

    public UserObjectWebservice()
    {
    }

    public WWW Login(UserObject userObject)
    {
        // Both methods overwrite ServerId on the object passed in before serializing, so the body
        // always carries the selected server, and neither reads a user or character id from
        // AppManager.
        userObject.ServerId = AppManager.instance.ServerIdSelected;
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(UserObject), userObject));
        return new WWW(URL + CLASS_NAME + "login/", bytes, this.headers);
    }

    public WWW Create(UserObject userObject)
    {
        userObject.ServerId = AppManager.instance.ServerIdSelected;
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(UserObject), userObject));
        return new WWW(URL + CLASS_NAME + "create/", bytes, this.headers);
    }
}
