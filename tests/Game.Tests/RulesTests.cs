/*
 * Checks StringUtil's input validators and the JsonSerializer used for RESULTWebserviceObject and
 * UserObject. Each case calls one static method and compares its result, with no game session or
 * shared state involved.
 */
using System.Collections.Generic;
using Xunit;

public class RulesTests
{
    /// <summary>
    /// Accented letters, spaces, punctuation and the empty string are all rejected, so only ASCII
    /// letters and digits pass.
    /// </summary>
    [Theory]
    [InlineData("Hero42", true)]
    [InlineData("Héro", false)]
    [InlineData("he ro", false)]
    [InlineData("hero!", false)]
    [InlineData("", false)]
    public void UserNamesTakeLettersAndDigitsOnly(string name, bool valid)
    {
        Assert.Equal(valid, StringUtil.IsValidString(name));
    }

    [Theory]
    [InlineData("Aragorn", true)]
    [InlineData("Aragorn2", false)]
    [InlineData("Arágorn", false)]
    public void CharacterNamesTakeLettersOnly(string name, bool valid)
    {
        // Unlike user names, digits fail here, and so do accented letters.
        Assert.Equal(valid, StringUtil.IsValidNameCharacter(name));
    }

    [Fact]
    public void TextsAllowSpacesAndPunctuationButNotOtherSymbols()
    {
        Assert.True(StringUtil.IsValidText("Hello there, friend! Ready?"));
        // Free text accepts the empty string, while a subject needs at least one character and
        // rejects line breaks.
        Assert.True(StringUtil.IsValidText(""));
        Assert.False(StringUtil.IsValidText("<script>"));
        Assert.True(StringUtil.IsValidSubject("RE: Hello"));
        Assert.False(StringUtil.IsValidSubject(""));
        Assert.False(StringUtil.IsValidSubject("line\nbreak"));
    }

    /// <summary>
    /// An address needs exactly the parts name@domain with a dot in the domain, and no spaces.
    /// </summary>
    [Theory]
    [InlineData("player@mail.com", true)]
    [InlineData("player.one@mail.co.uk", true)]
    [InlineData("playermail.com", false)]
    [InlineData("player@mail", false)]
    [InlineData("pla yer@mail.com", false)]
    public void EmailsNeedNameAtDomain(string email, bool valid)
    {
        Assert.Equal(valid, StringUtil.IsValidEmail(email));
    }

    [Fact]
    public void PasswordCharactersAreAsciiLettersAndDigits()
    {
        Assert.True(StringUtil.IsLowerCase('q') && StringUtil.IsUppercaseLetter('Q') && StringUtil.IsNumber('7'));
        Assert.False(StringUtil.IsLowerCase('Q') || StringUtil.IsUppercaseLetter('q') || StringUtil.IsNumber('x'));
        // Only the ASCII range counts, so é is not a lower-case letter here.
        Assert.False(StringUtil.IsLowerCase('é') || StringUtil.IsLowerCase('_'));
    }

    [Fact]
    public void JsonRoundTripKeepsNestedObjectsUnderFieldNames()
    {
        // Nests objects two levels deep, one of them inside a list, to check that nesting survives
        // both directions.
        RESULTWebserviceObject result = new RESULTWebserviceObject
        {
            Error = true,
            Message = "No",
            CharacterObject = new CharacterObject { Name = "Aragorn", RaceObject = new RaceObject { Name = "Human" } },
            CharacterItemMaterialObjects = new List<CharacterItemMaterialObject>
            {
                new CharacterItemMaterialObject { Quantity = 3, ItemMaterialObject = new ItemMaterialObject { ItemObject = new ItemObject { Id = 5, Name = "Wood" } } }
            }
        };
        string json = JsonSerializer.Serialize(typeof(RESULTWebserviceObject), result);
        // Property names are written with a lower-case first letter, so "characterObject" appears
        // and "CharacterObject" does not.
        Assert.Contains("\"characterObject\":{", json);
        Assert.DoesNotContain("\"CharacterObject\"", json);

        // Deserialize returns object and takes the target type, so the result needs a cast.
        RESULTWebserviceObject back = (RESULTWebserviceObject)JsonSerializer.Deserialize(typeof(RESULTWebserviceObject), json);
        Assert.True(back.Error);
        Assert.Equal("Human", back.CharacterObject.RaceObject.Name);
        Assert.Equal(5, back.CharacterItemMaterialObjects[0].ItemMaterialObject.ItemObject.Id);
        Assert.Equal(3, back.CharacterItemMaterialObjects[0].Quantity);
    }

    [Fact]
    public void UnreadableJsonGivesNull()
    {
        // An HTML error page and truncated JSON both yield null; the test would fail if either
        // threw.
        Assert.Null(JsonSerializer.Deserialize(typeof(UserObject), "<html>Bad gateway</html>"));
        Assert.Null(JsonSerializer.Deserialize(typeof(UserObject), "{\"id\":"));
    }
}
