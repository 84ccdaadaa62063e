using Xunit;

public class SmokeTest
{
    [Fact]
    public void MenuOpens()
    {
        Assert.Contains("[Play]", new Host().Screen());
    }
}
