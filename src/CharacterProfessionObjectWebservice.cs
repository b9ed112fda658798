/*
 * Builds the profession requests under "characterProfession/". Mine and Explore post the selected
 * user and character. Refine and Craft post an acting user and character plus a target pair, all
 * taken from their arguments. SetRefineCost and SetCraftCost post a gold price for the selected
 * character. The three reads are GETs with the server, user and character ids in the path, and
 * each POST is a POSTWebserviceObject serialized to UTF-8 JSON with the JSON Content-Type headers
 * from FactoryWebservice.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterProfessionObjectWebservice : FactoryWebservice
{
    private readonly string CLASS_NAME = "characterProfession/";

    public CharacterProfessionObjectWebservice()
    {
    }

    /// <summary>
    /// Mine and Explore build identical bodies and differ only in the action segment.
    /// </summary>
    public WWW Mine()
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
        return new WWW(URL + CLASS_NAME + "mine/", bytes, this.headers);
    }

    public WWW Explore()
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
        return new WWW(URL + CLASS_NAME + "explore/", bytes, this.headers);
    }

    /// <summary>
    /// The four user and character ids come from the caller, not from AppManager, so the acting
    /// character need not be the selected one. Only ServerId is read from AppManager.
    /// </summary>
    public WWW Refine(int userId, int characterId, int userIdTarget, int characterIdTarget, int characterItemEquipmentIdtarget)
    {
        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
        postWebserviceObject.UserObject = new UserObject
        {
            Id = userId
        };
        postWebserviceObject.CharacterObject = new CharacterObject
        {
            Id = characterId
        };
        postWebserviceObject.TargetUserObject = new UserObject
        {
            Id = userIdTarget
        };
        postWebserviceObject.TargetCharacterObject = new CharacterObject
        {
            Id = characterIdTarget
        };
        // Only the Id of the equipment item goes into the body, and it names the item being
        // refined.
        postWebserviceObject.CharacterItemEquipmentObject = new CharacterItemEquipmentObject
        {
            Id = characterItemEquipmentIdtarget
        };
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject));
        return new WWW(URL + CLASS_NAME + "refine/", bytes, this.headers);
    }

    /// <summary>
    /// Works like Refine, but a list of material objects takes the place of the single equipment
    /// id.
    /// </summary>
    public WWW Craft(int userId, int characterId, int userIdTarget, int characterIdTarget, List<CharacterItemMaterialObject> characterItemMaterialObjects)
    {
        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
        postWebserviceObject.UserObject = new UserObject
        {
            Id = userId
        };
        postWebserviceObject.CharacterObject = new CharacterObject
        {
            Id = characterId
        };
        postWebserviceObject.TargetUserObject = new UserObject
        {
            Id = userIdTarget
        };
        postWebserviceObject.TargetCharacterObject = new CharacterObject
        {
            Id = characterIdTarget
        };
        // The caller's list goes into the body as it is, and this method does no check on an empty
        // or null list.
        postWebserviceObject.CharacterItemMaterialObjects = characterItemMaterialObjects;
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject));
        return new WWW(URL + CLASS_NAME + "craft/", bytes, this.headers);
    }

    public WWW Get()
    {
        return new WWW(URL + CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/" + AppManager.instance.UserId + "/" + AppManager.instance.CharacterObject.Id);
    }

    /// <summary>
    /// GetForRefine and GetBlacksmiths use the same path shape as Get and differ only in the action
    /// name.
    /// </summary>
    public WWW GetForRefine()
    {
        return new WWW(URL + CLASS_NAME + "getForRefine/" + AppManager.instance.ServerIdSelected + "/" + AppManager.instance.UserId + "/" + AppManager.instance.CharacterObject.Id);
    }

    public WWW GetBlacksmiths()
    {
        return new WWW(URL + CLASS_NAME + "getBlacksmiths/" + AppManager.instance.ServerIdSelected + "/" + AppManager.instance.UserId + "/" + AppManager.instance.CharacterObject.Id);
    }

    /// <summary>
    /// The price goes in the Gold field, and no crystal value is set.
    /// </summary>
    public WWW SetRefineCost(int price)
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
            Gold = price,
            ServerId = AppManager.instance.ServerIdSelected
        };
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebServiceObject));
        return new WWW(URL + CLASS_NAME + "setRefineCost/", bytes, this.headers);
    }

    /// <summary>
    /// The body is the same as in SetRefineCost, so only the endpoint tells a craft price from a
    /// refine price.
    /// </summary>
    public WWW SetCraftCost(int price)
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
            Gold = price,
            ServerId = AppManager.instance.ServerIdSelected
        };
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebServiceObject));
        return new WWW(URL + CLASS_NAME + "setCraftCost/", bytes, this.headers);
    }
}
