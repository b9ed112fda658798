using UnityEngine;

public class ClassObjectWebservice : FactoryWebservice
{
    public ClassObjectWebservice()
    {
    }

    public WWW Get()
    {
        WWW www = new WWW(URL + CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected);
        return www;
    }

    private readonly string CLASS_NAME = "class/";
}
