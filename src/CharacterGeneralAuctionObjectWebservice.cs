/*
 * Cancels a general auction listing by posting a caller-built POSTWebserviceObject to
 * "characterGeneralAuction/cancel/" after stamping it with the current server, user and character.
 */
using System.Text;
using UnityEngine;

public class CharacterGeneralAuctionObjectWebservice : FactoryWebservice {
    private readonly string CLASS_NAME = "characterGeneralAuction/";
    
    /// <summary>
    /// The caller fills in what identifies the listing. This method then writes into that same
    /// object, replacing any ServerId, UserObject and CharacterObject it already had.
    /// </summary>
    public WWW Cancel(POSTWebserviceObject postWebserviceObject) {
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;
        
        postWebserviceObject.UserObject = new UserObject();
        postWebserviceObject.UserObject.Id = AppManager.instance.UserId;

        postWebserviceObject.CharacterObject = new CharacterObject();
        postWebserviceObject.CharacterObject.Id = AppManager.instance.CharacterObject.Id;

        string json = JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject);
        byte[] postData = Encoding.UTF8.GetBytes(json);

        return new WWW(URL + CLASS_NAME + "cancel/", postData, headers);
    }
}
