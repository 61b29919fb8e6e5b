/*
 * Checks that a missing key comes back unchanged, that every regex match is replaced with literal
 * text, and that a localization module can lowercase its text into a TextMeshPro field.
 */
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// The text rules the scenes rest on.
/// </summary>
public class LocalizatorTests
{
    [Fact]
    public void AMissingKeyComesBackAsItselfAndEveryMatchIsReplacedLiterally()
    {
        Game.Language = "en";
        Localizator.Initialize();

        Assert.Equal("no_such_key", Localizator.GetText("no_such_key"));
        // Every "e" and the "%s" in "Welcome, %s!" come out as the literal "$1", not as a group
        // reference.
        Assert.Equal("W$1lcom$1, $1!", Localizator.GetRegexText("title_player_welcome_txt", "e|%s", "$1"));

        LocalizationModule lower = new LocalizationModule { Key = "title_player_welcome_txt", ToLower = true,
            LocalizableMeshText = new GameObject("Text").AddComponent<TextMeshProUGUI>() };
        lower.LocalizeText();
        Assert.Equal("welcome, %s!", lower.LocalizableMeshText.text);
    }
}
