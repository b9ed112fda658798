/*
 * Fetches the class list with a GET that carries only the selected server id and reads no user or
 * character from AppManager.
 */
using UnityEngine;

public class ClassObjectWebservice : FactoryWebservice
{
    public ClassObjectWebservice()
    {
    }

    public WWW Get()
    {
        return new WWW(URL + CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected);
    }

    private readonly string CLASS_NAME = "class/";
}
