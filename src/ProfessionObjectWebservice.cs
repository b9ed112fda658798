/*
 * Fetches professions with a GET that carries only the selected server id, followed by a trailing
 * slash.
 */
using UnityEngine;

public class ProfessionObjectWebservice : FactoryWebservice
{
    private readonly string CLASS_NAME = "profession/";

    public ProfessionObjectWebservice()
    {
    }

    public WWW Get()
    {
        return new WWW(URL + CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/");
    }
}
