/*
 * Checks connectivity with a blocking read of a public web page, returning false on any exception,
 * and reports a Unity WWW request as failed when its error text is non-empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Net;

public class InternetUtil
{
    public static bool IsConnectedToInternet()
    {
        WebClient client = new WebClient();
        try
        {
            using (client.OpenRead("http://www.google.com"))
            {
                return true;
            }
        }
        catch
        {
            return false;
        }
        finally
        {
            if (client != null) client.Dispose();
        }
    }

    public static bool ConectionServerError(WWW www)
    {
        return !string.IsNullOrEmpty(www.error);
    }
}
