using Xunit;

public class StartTests : Play
{
    [Fact]
    public void TheSceneLoadsAndTheLogOpens()
    {
        Assert.Contains("你神识一动，忽然再度闯入了这修仙异界。", game.Output() + Do("wait 0.1"));
    }
}
