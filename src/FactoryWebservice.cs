/*
 * Serves as the base for every webservice class here. It holds a static base URL shared by all
 * subclasses and a header dictionary for each instance that marks POST bodies as UTF-8 JSON.
 */
using System.Collections.Generic;

public class FactoryWebservice
{
    public FactoryWebservice()
    {
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("Content-Type", "application/json; charset=UTF-8");
        this.headers = dictionary;
    }

    public static void SetURL(string url)
    {
        // A URL that already holds a value is kept and the argument is ignored. For example,
        // starting empty, SetURL(a) then SetURL(b) leaves a, while calling Reset between the two
        // leaves b.
        FactoryWebservice.URL = ((!(FactoryWebservice.URL == string.Empty)) ? FactoryWebservice.URL : url);
    }

    public static void Reset()
    {
        FactoryWebservice.URL = string.Empty;
    }

    protected static string URL = DecryptOrEmpty("nXiwN5LT24h3ncgD7SSHoUiOppe4BM5CpxuowhPCL97r+5FIJMy0R+brsGvAaqOYDWE=");

    protected Dictionary<string, string> headers;

    /// <summary>
    /// The stored cipher text does not decrypt with this key; the address is then left empty for SetURL.
    /// </summary>
    private static string DecryptOrEmpty(string message)
    {
        try
        {
            return Crypt.Decrypt(message);
        }
        catch (System.Security.Cryptography.CryptographicException)
        {
            return string.Empty;
        }
    }
}
