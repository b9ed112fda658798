/*
 * Issues one GET for the selected character's materials, with the server, user and character ids
 * as path segments after "characterItemMaterial/get/".
 */
using UnityEngine;

public class CharacterItemMaterialObjectWebservice : FactoryWebservice
{
    public CharacterItemMaterialObjectWebservice()
    {
    }

    public WWW Get()
    {
        return new WWW(URL + CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/" + AppManager.instance.UserId + "/" + AppManager.instance.CharacterObject.Id);
    }

    private readonly string CLASS_NAME = "characterItemMaterial/";
}
