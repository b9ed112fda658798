/*
 * Requests the current character's quest achievements with a GET whose path is the selected server
 * id, user id and character id, in that order.
 */
using UnityEngine;

public class CharacterAchievementQuestObjectWebservice : FactoryWebservice {
    private readonly string CLASS_NAME = "characterAchievementQuest/";

    public WWW Get() {
        string urlGetCharacterSelection =
            URL +
            CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/" +
                          AppManager.instance.UserId + "/" +
                          AppManager.instance.CharacterObject.Id;

        // AppManager.instance.CharacterObject must already be set, or building the URL above
        // throws a NullReferenceException.
        return new WWW(urlGetCharacterSelection);
    }
}
