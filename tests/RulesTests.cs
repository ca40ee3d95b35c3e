using UnityEngine;
using Xunit;

public class RulesTests : Game
{
    [Fact]
    public void ExpTableGivesTheGoldEachLevelNeeds()
    {
        Start();
        Engine.Step();
        Assert.Equal(14, StateMain.ExpJin[0]);
        Assert.Equal(715, StateMain.ExpJin[9]);
        Assert.Equal(11916, StateMain.ExpJin[30]);
    }
}
