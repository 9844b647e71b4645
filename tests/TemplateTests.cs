using Xunit;

public class TemplateTests
{
    [Fact]
    public void DefaultDressupLisFindsEveryEntryUnderLeadingKey()
    {
        var all = DefaultDressupTemplate.Lis(1001);
        Assert.NotEmpty(all);
        foreach (var t in all)
            Assert.StartsWith("1001:", t.key);
    }
}
