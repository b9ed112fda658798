/*
 * Requests the current character's enemy achievements with a GET whose path is server, user and
 * character id, for example URL + "characterAchievementEnemy/get/2/15/7".
 */
using UnityEngine;

public class CharacterAchievementEnemyWebservice : FactoryWebservice {
    private readonly string CLASS_NAME = "characterAchievementEnemy/";

    public WWW Get() {
        string urlGetCharacterSelection =
            URL +
            CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/" +
                          AppManager.instance.UserId + "/" +
                          AppManager.instance.CharacterObject.Id;
        
        // The WWW starts downloading when constructed, so the caller only waits on it and reads
        // the response.
        return new WWW(urlGetCharacterSelection);
    }
}
