/*
 * Wraps the character endpoints under "character/". Reads are GETs whose path holds the selected
 * server and user and, for most of them, a character id. Actions are POSTs of a
 * POSTWebserviceObject serialized to UTF-8 JSON with the base-class headers. Get(), Get(int, int),
 * Create and Delete do not read AppManager.instance.CharacterObject, while the other methods read
 * its Id and throw a NullReferenceException when no character is set.
 */
using UnityEngine;

public class CharacterObjectWebservice : FactoryWebservice
{
    private readonly string CLASS_NAME = "character/";

    public CharacterObjectWebservice()
    {
    }

    public WWW Get()
    {
        // The path stops at the user id and has no character segment.
        return new WWW(URL + CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/" + AppManager.instance.UserId);
    }

    /// <summary>
    /// Only ServerId is written, and it is written on the caller's object in place, so every other
    /// field in the body comes from the caller.
    /// </summary>
    public WWW Create(POSTWebserviceObject postWebserviceObject)
    {
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject));
        return new WWW(URL + CLASS_NAME + "create/", bytes, this.headers);
    }

    /// <summary>
    /// GetEnergyTime, GetTavernInformation and RefreshProfile share one path shape: the action
    /// name, then the server, user and selected character ids.
    /// </summary>
    public WWW GetEnergyTime()
    {
        return new WWW(URL + CLASS_NAME + "getEnergyTime/" + AppManager.instance.ServerIdSelected + "/" + AppManager.instance.UserId + "/" + AppManager.instance.CharacterObject.Id);
    }

    public WWW GetTavernInformation()
    {
        return new WWW(URL + CLASS_NAME + "getTavernInformation/" + AppManager.instance.ServerIdSelected + "/" + AppManager.instance.UserId + "/" + AppManager.instance.CharacterObject.Id);
    }

    /// <summary>
    /// Unlike Get(), the user and character ids come from the arguments; for example, Get(9, 4) on
    /// server 1 gives .../get/1/9/4.
    /// </summary>
    public WWW Get(int userID, int characterID)
    {
        return new WWW(URL + CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/" + userID + "/" + characterID);
    }

    public WWW RefreshProfile()
    {
        return new WWW(URL + CLASS_NAME + "refreshProfile/" + AppManager.instance.ServerIdSelected + "/" + AppManager.instance.UserId + "/" + AppManager.instance.CharacterObject.Id);
    }

    /// <summary>
    /// The character to delete comes from the argument, not from the selected character, so this
    /// call works when no character is selected. The user id still comes from AppManager.
    /// </summary>
    public WWW Delete(int characterObjectId)
    {
        POSTWebserviceObject postWebServiceObject = new POSTWebserviceObject
        {
            UserObject = new UserObject
            {
                Id = AppManager.instance.UserId
            },
            CharacterObject = new CharacterObject
            {
                Id = characterObjectId
            },
            ServerId = AppManager.instance.ServerIdSelected
        };
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebServiceObject));
        return new WWW(URL + CLASS_NAME + "delete/", bytes, this.headers);
    }

    /// <summary>
    /// VideoWatched, BuyWine, BuyBeer and ResetSkillPoints build the same body of user, selected
    /// character and server ids. They differ only in the action segment of the URL.
    /// </summary>
    public WWW VideoWatched()
    {
        POSTWebserviceObject postWebServiceObject = new POSTWebserviceObject
        {
            UserObject = new UserObject
            {
                Id = AppManager.instance.UserId
            },
            CharacterObject = new CharacterObject
            {
                Id = AppManager.instance.CharacterObject.Id
            },
            ServerId = AppManager.instance.ServerIdSelected
        };
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebServiceObject));
        return new WWW(URL + CLASS_NAME + "videoWatched/", bytes, this.headers);
    }

    public WWW BuyWine()
    {
        POSTWebserviceObject postWebServiceObject = new POSTWebserviceObject
        {
            UserObject = new UserObject
            {
                Id = AppManager.instance.UserId
            },
            CharacterObject = new CharacterObject
            {
                Id = AppManager.instance.CharacterObject.Id
            },
            ServerId = AppManager.instance.ServerIdSelected
        };
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebServiceObject));
        return new WWW(URL + CLASS_NAME + "buyWine/", bytes, this.headers);
    }

    public WWW BuyBeer()
    {
        POSTWebserviceObject postWebServiceObject = new POSTWebserviceObject
        {
            UserObject = new UserObject
            {
                Id = AppManager.instance.UserId
            },
            CharacterObject = new CharacterObject
            {
                Id = AppManager.instance.CharacterObject.Id
            },
            ServerId = AppManager.instance.ServerIdSelected
        };
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebServiceObject));
        return new WWW(URL + CLASS_NAME + "buyBeer/", bytes, this.headers);
    }

    public WWW ResetSkillPoints()
    {
        POSTWebserviceObject postWebServiceObject = new POSTWebserviceObject
        {
            UserObject = new UserObject
            {
                Id = AppManager.instance.UserId
            },
            CharacterObject = new CharacterObject
            {
                Id = AppManager.instance.CharacterObject.Id
            },
            ServerId = AppManager.instance.ServerIdSelected
        };
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebServiceObject));
        return new WWW(URL + CLASS_NAME + "resetSkillPoints/", bytes, this.headers);
    }
}
