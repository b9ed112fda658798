/*
 * Builds the character message requests. Get reads the messages of one type through the URL path,
 * and SendWithName posts a message as a JSON body. Both identify the sender by the selected
 * server, user and character from AppManager.
 */
using UnityEngine;

public class CharacterMessageObjectWebservice : FactoryWebservice
{
    public CharacterMessageObjectWebservice()
    {
    }

    public WWW Get(int messageTypeId)
    {
        // messageTypeId is a fourth path segment after the sender's three ids.
        return new WWW(URL + CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/" + AppManager.instance.UserId + "/" + AppManager.instance.CharacterObject.Id + "/" + messageTypeId);
    }

    public WWW SendWithName(string nameCharacterTarget, string subject, string message)
    {
        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
        postWebserviceObject.ServerId = AppManager.instance.ServerIdSelected;
        postWebserviceObject.UserObject = new UserObject
        {
            Id = AppManager.instance.UserId
        };
        postWebserviceObject.CharacterObject = new CharacterObject
        {
            Id = AppManager.instance.CharacterObject.Id
        };
        // The recipient is given only by Name, and its Id is left unset.
        postWebserviceObject.TargetCharacterObject = new CharacterObject
        {
            Name = nameCharacterTarget
        };
        // A new message object carries only the subject and text; sender and recipient travel in
        // the surrounding CharacterObject fields.
        postWebserviceObject.CharacterMessageObject = new CharacterMessageObject();
        postWebserviceObject.CharacterMessageObject.Text = message;
        postWebserviceObject.CharacterMessageObject.Subject = subject;
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(typeof(POSTWebserviceObject), postWebserviceObject));
        return new WWW(URL + CLASS_NAME + "sendWithName/", bytes, this.headers);
    }

    private readonly string CLASS_NAME = "characterMessage/";
}
