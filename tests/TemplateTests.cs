/*
 * Checks the template lookups: Tem with separate key parts finds the same entry as with the parts
 * joined by a colon, and Lis returns the entries whose key starts with the given part and a colon.
 */
using Xunit;

public class TemplateTests
{
    [Fact]
    public void EntryIsFoundByItsJoinedKeyPartsAndLisFindsEveryEntryUnderALeadingKey()
    {
        var brow = DefaultDressupTemplate.Tem(1001, "Brow");
        Assert.NotNull(brow);
        Assert.Same(brow, DefaultDressupTemplate.Tem("1001:Brow"));
        Assert.Null(DefaultDressupTemplate.Tem(1001, "Nothing"));

        var all = DefaultDressupTemplate.Lis(1001);
        Assert.Contains(brow, all);
        // Checked both ways over the whole table: no entry outside the prefix may be in the list.
        foreach (var t in DefaultDressupTemplate.Dic().Values)
            Assert.Equal(t.key.StartsWith("1001:"), all.Contains(t));

        var bgm = SoundTemplate.Lis("BGM");
        Assert.Contains(SoundTemplate.Tem("BGM", "001"), bgm);
        Assert.All(bgm, t => Assert.StartsWith("BGM:", t.key));
    }
}
