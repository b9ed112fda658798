using UnityEngine;

public class CharacterItemMaterialObjectWebservice : FactoryWebservice
{
    public CharacterItemMaterialObjectWebservice()
    {
    }

    public WWW Get()
    {
        WWW www = new WWW(URL + CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/" + AppManager.instance.UserId + "/" + AppManager.instance.CharacterObject.Id);
        return www;
    }

    private readonly string CLASS_NAME = "characterItemMaterial/";
}
