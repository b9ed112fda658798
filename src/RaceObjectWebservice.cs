/*
 * Fetches races with a GET whose path holds only the selected server id and a trailing slash.
 */
using UnityEngine;

public class RaceObjectWebservice : FactoryWebservice
{
    private readonly string CLASS_NAME = "race/";

    public RaceObjectWebservice()
    {
    }

    public WWW Get()
    {
        return new WWW(URL + CLASS_NAME + "get/" + AppManager.instance.ServerIdSelected + "/");
    }
}
